/*
 * Declares the COM-visible interface through which COM clients read and set how OPC reads and
 * writes may be performed: whether the synchronous and asynchronous methods are allowed, and which
 * DAReadWriteMethod value is preferred. The System.Object members are declared again so COM
 * callers can reach them through the interface, and DisplayString is the default member. With no
 * InterfaceType attribute shown, a ComVisible interface is exposed as dual, so the fixed Guid and
 * the member order form the layout that compiled COM clients bind to. Changing either breaks those
 * clients.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;
using BriviNex.BaseLib;

namespace BriviNex.EasyOpc.DataAccess.Engine
{
    /// <summary>
    /// DAClientMode COM interface.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [CLSCompliant(false)]
    [ComVisible(true)]
    [Description("Specifies allowed and desired methods of accessing the data in the OPC server.")]
    [Guid("9F0C5C73-73B9-4675-9136-B28020C0C2AF")]
    [BriviNex.BaseLib.Annotations.InterfaceKind(BriviNex.BaseLib.Annotations.ComInterfaceKind.Dual)]
    [BriviNex.BaseLib.Annotations.MembersFrom(typeof(_Parameters))]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    public interface _DAClientMode
    {
        /// <summary>
        /// The new modifier hides the System.Object member of the same name, so an implementing
        /// class's public ToString fills this slot and is callable through the interface.
        /// </summary>
        [Description("Returns a string that represents the current object.")]
        [CanBeNull]
        new string ToString();

        /// <summary>
        /// Equals takes an untyped object so any COM value can be compared, and the annotation
        /// allows null.
        /// </summary>
        [Description("Determines whether the specified object is equal to the current object.")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
        new bool Equals([CanBeNull] object obj);

        [Description("Returns a hash code for the current object.")]
        new int GetHashCode();

        /// <summary>
        /// GetType stays a method, as on System.Object, which is why the CA1024 warning is
        /// suppressed.
        /// </summary>
        [Description("Gets the Type of the current instance.")]
        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        new Type GetType();

        /// <summary>
        /// DISPID 0 is the COM default member, so a client that uses the object itself as a value,
        /// such as printing it from a script, gets DisplayString.
        /// </summary>
        [DispId(0)]
        [CanBeNull]
        string DisplayString { [Description("The display string for the current object.")] get; }

        /// <summary>
        /// The annotations give an asymmetric contract: the setter accepts null, but the getter is
        /// declared never to return null. An empty string means the current combination has no
        /// standard name.
        /// </summary>
        [NotNull]
        string StandardName
        {
            [Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
            get;
            [param: CanBeNull]
            set;
        }

        /// <summary>
        /// Determines whether asynchronous OPC reads and writes are allowed.
        /// </summary>
        bool AllowAsynchronousMethod { [Description("When True, asynchronous OPC reads and writes will be allowed.")] get; set; }

        /// <summary>
        /// Determines whether synchronous OPC reads and writes are allowed.
        /// </summary>
        bool AllowSynchronousMethod { [Description("When True, synchronous OPC reads and writes will be allowed.")] get; set; }

        /// <summary>
        /// Determines whether asynchronous or synchronous OPC reads and writes are preferred.
        /// </summary>
        DAReadWriteMethod DesiredMethod { [Description("Determines whether synchronous or asynchronous OPC reads and writes will be preferred.")] get; set; }
    }
}

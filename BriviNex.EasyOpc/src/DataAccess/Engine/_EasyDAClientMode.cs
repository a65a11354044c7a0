/*
 * Declares the COM-visible interface for the common client mode: whether synchronous and
 * asynchronous OPC reads and writes are allowed, and which method is preferred. Its MembersFrom
 * attribute names _DAClientMode, and its members match that interface's, but it has its own Guid,
 * so COM clients bind to it separately. The System.Object members are declared again so COM
 * callers can reach them, and DisplayString is the default member. Member order and the Guid form
 * the layout compiled clients depend on.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.DataAccess.Engine
{
    /// <summary>
    /// EasyDAClientMode COM interface.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [CLSCompliant(false)]
    [ComVisible(true)]
    [Description("Specifies common parameters such as allowed and desired methods of accessing the data in the OPC server.")]
    [Guid("2F4DD571-2B72-4B1F-BCE6-128D19B8A786")]
    [BriviNex.BaseLib.Annotations.InterfaceKind(BriviNex.BaseLib.Annotations.ComInterfaceKind.Dual)]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [BriviNex.BaseLib.Annotations.MembersFrom(typeof(_DAClientMode))]
    public interface _EasyDAClientMode
    {
#pragma warning disable BL0001 // Copying the class to an interface should be trivial
        /// <summary>
        /// The new modifier hides the System.Object member, so the implementing class's public
        /// ToString is what COM callers reach here.
        /// </summary>
        [Description("Returns a string that represents the current object.")]
        [CanBeNull]
        new string ToString();

        [Description("Determines whether the specified object is equal to the current object.")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
        new bool Equals([CanBeNull] object obj);

        [Description("Returns a hash code for the current object.")]
        new int GetHashCode();

        /// <summary>
        /// System.Type is written fully qualified here. The file imports
        /// BriviNex.BaseLib.Annotations and not System-only usings for Type.
        /// </summary>
        [Description("Gets the Type of the current instance.")]
        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        new System.Type GetType();

        /// <summary>
        /// DISPID 0 is the COM default member, so a script that prints the object itself gets
        /// DisplayString.
        /// </summary>
        [DispId(0)]
        [CanBeNull]
        string DisplayString { [Description("The display string for the current object.")] get; }

        /// <summary>
        /// Null may be assigned, but reading is declared never to yield null. An empty string
        /// signals that the combination has no standard name.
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
        /// The two Allow flags are independent booleans and may both be true, in which case
        /// DesiredMethod states which of the allowed methods is preferred.
        /// </summary>
        bool AllowAsynchronousMethod { [Description("When True, asynchronous OPC reads and writes will be allowed.")] get; set; }

        bool AllowSynchronousMethod { [Description("When True, synchronous OPC reads and writes will be allowed.")] get; set; }

        /// <summary>
        /// DAReadWriteMethod declares Synchronous first and Asynchronous second with no explicit
        /// values, so as a COM integer Synchronous is 0 and Asynchronous is 1.
        /// </summary>
        DAReadWriteMethod DesiredMethod { [Description("Determines whether synchronous or asynchronous OPC reads and writes will be preferred.")] get; set; }
#pragma warning restore BL0001 // Copying the class to an interface should be trivial
    }
}

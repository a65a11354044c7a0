/*
 * Declares the COM-visible interface for the adaptable parameters of non-isolated client objects.
 * It carries only the System.Object members declared again for COM callers, the DisplayString
 * default member and the StandardName property, and its MembersFrom attribute names _Parameters.
 * Because the interface is exposed to COM under a fixed Guid, adding, removing or reordering
 * members changes the layout that compiled clients depend on.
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
    /// EasyDAAdaptableParameters COM interface.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [CLSCompliant(false)]
    [ComVisible(true)]
    [Description("Adaptable parameters for non-isolated client objects.")]
    [Guid("29B6A79E-4923-46BF-ABC2-3145F80D2881")]
    [BriviNex.BaseLib.Annotations.InterfaceKind(BriviNex.BaseLib.Annotations.ComInterfaceKind.Dual)]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [BriviNex.BaseLib.Annotations.MembersFrom(typeof(_Parameters))]
    public interface _EasyDAAdaptableParameters
    {
#pragma warning disable BL0001 // Copying the class to an interface should be trivial
        /// <summary>
        /// The new modifier hides the System.Object member, so the implementing class's public
        /// ToString answers COM calls made through this interface.
        /// </summary>
        [Description("Returns a string that represents the current object.")]
        [CanBeNull]
        new string ToString();

        [Description("Determines whether the specified object is equal to the current object.")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
        new bool Equals([CanBeNull] object obj);

        [Description("Returns a hash code for the current object.")]
        new int GetHashCode();

        [Description("Gets the Type of the current instance.")]
        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        new Type GetType();

        /// <summary>
        /// DISPID 0 makes DisplayString the COM default member, so scripting clients that read the
        /// object as a plain value receive this string.
        /// </summary>
        [DispId(0)]
        [CanBeNull]
        string DisplayString { [Description("The display string for the current object.")] get; }

        /// <summary>
        /// Callers may pass null to the setter, but the getter is declared non-null. A parameter
        /// combination without a standard name reads back as an empty string, not null.
        /// </summary>
        [NotNull]
        string StandardName
        {
            [Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
            get;
            [param: CanBeNull]
            set;
        }
#pragma warning restore BL0001 // Copying the class to an interface should be trivial
    }
}

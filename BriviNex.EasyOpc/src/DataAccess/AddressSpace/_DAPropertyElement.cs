using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.DataAccess.AddressSpace
{
    /// <summary>
    /// Information about an OPC property, accessible to COM consumers.
    /// </summary>
    [ComVisible(true)]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_ProgID")]
    [CLSCompliant(false)]
    [Description("Contains information gathered about an OPC property.")]
    [Guid("2D7C4394-02A6-4488-8859-E4F1B69FC457")]
    [BriviNex.BaseLib.Annotations.InterfaceKind(BriviNex.BaseLib.Annotations.ComInterfaceKind.Dual)]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    public interface _DAPropertyElement
    {
#pragma warning disable BL0001 // Copying the class to an interface should be trivial
        /// <summary>
        /// As on the node element, the object members are redeclared with "new" so that COM clients
        /// can call them. The implementing class satisfies them through System.Object.
        /// </summary>
        [Description("Returns a string that represents the current object.")]
        [CanBeNull]
        new string ToString();

        /// <summary>
        /// Equals takes a nullable object. A null argument must return false rather than throw,
        /// since scripting clients may pass Nothing.
        /// </summary>
        [Description("Determines whether the specified object is equal to the current object.")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
        new bool Equals([CanBeNull] object obj);

        /// <summary>
        /// The hash code must stay consistent with Equals, because property elements are stored in
        /// keyed collections.
        /// </summary>
        [Description("Returns a hash code for the current object.")]
        new int GetHashCode();

        /// <summary>
        /// GetType returns a managed Type. COM clients see it only through IDispatch, and it is
        /// kept here for parity with the class.
        /// </summary>
        [Description("Gets the Type of the current instance.")]
        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        new Type GetType();

        /// <summary>
        /// Returns the display string for the item element.
        /// </summary>
        [DispId(0)]
        [CanBeNull]
        string DisplayString { [Description("The display string for the current object.")] get; }

        /// <summary>
        /// The Variant.Net type that properly represents the data type of this property.
        /// </summary>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        VarType DataType { [Description("The canonical data type of this property.")] get; set; }

        /// <summary>
        /// A non-localized text description of the property.
        /// </summary>
            [NotNull]
        string Description { [Description("A non-localized text description of the property.")] get; [param: CanBeNull] set; }

        /// <summary>
        /// A fully-qualified string that the client can use to access this property via OPC.
        /// </summary>
            [NotNull]
        string ItemId { [Description("A fully qualified Item Id that can be used to access this property.")] get; [param: CanBeNull] set; }

        /// <summary>
        /// Understood property name. An empty string if the property is not known.
        /// </summary>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        string Name { [Description("A string identifier of the property, for pre-defined properties. An empty string if the property is not known.")] get; }

        /// <summary>
        /// Contains node path (empty string for the root, null reference if unknown).
        /// Only used with OPC XML.
        /// </summary>
        [NotNull]
        string ItemPath { [Description("Contains node path (empty string for the root, null reference if unknown). Only used with OPC XML.")] get; [param: CanBeNull] set; }

        /// <summary>
        /// The Property ID for this property.
        /// </summary>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        DAPropertyId PropertyId { [Description("The Property ID for this property.")] get; set; }

        /// <summary>
        /// The string form of the qualified name for this property (used with OPC XML-DA).
        /// </summary>
        [NotNull]
        string QualifiedNameString { [Description("The string form of the qualified name for this property (used with OPC XML-DA).")] get; [param: CanBeNull] set; }
#pragma warning restore BL0001 // Copying the class to an interface should be trivial
    }
}

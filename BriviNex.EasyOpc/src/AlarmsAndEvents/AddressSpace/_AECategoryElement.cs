/*
 * Declares the COM-visible automation interface for an OPC event category element. It holds a
 * numeric category ID, a description, and two nested collections: the event attributes the
 * category can carry and its conditions. The attribute collection is an
 * AEAttributeElementCollection, so each category holds attribute elements looked up by attribute
 * ID. DisplayString has dispatch ID 0 and is the default member, and the System.Object members are
 * repeated for automation clients.
 */
namespace BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace
{
    #region Interfaces

    /// <summary>
    /// Contains information gathered about an OPC event category.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_ProgID")]
    [System.CLSCompliant(false)]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [System.ComponentModel.Description("Contains information gathered about an OPC event category.")]
    [System.Runtime.InteropServices.Guid("3306C0FE-3AEE-47F7-A6C3-2185787D9665")]
    [BriviNex.BaseLib.Annotations.InterfaceKindAttribute(BriviNex.BaseLib.Annotations.ComInterfaceKind.AutomationVisibleInterface)]
    public interface _AECategoryElement
    {
        #region Object Members

        /// <summary>
        /// As on the attribute element interface, these System.Object members are repeated so that
        /// automation clients can call them. Implementing classes satisfy them with their inherited
        /// methods.
        /// </summary>
        [System.ComponentModel.Description("Returns a string that represents the current object.")]
        [JetBrains.Annotations.CanBeNull]
        string ToString();

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
        [System.ComponentModel.Description("Determines whether the specified object is equal to the current object.")]
        bool Equals([JetBrains.Annotations.CanBeNull] object obj);

        [System.ComponentModel.Description("Returns a hash code for the current object.")]
        int GetHashCode();

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [JetBrains.Annotations.CanBeNull]
        [System.ComponentModel.Description("Gets the Type of the current instance.")]
        System.Type GetType();

        #endregion

        [System.Runtime.InteropServices.DispId(0)]
        [JetBrains.Annotations.CanBeNull]
        string DisplayString
        {
            [System.ComponentModel.Description("The display string for the current object.")]
            get;
        }

        /// <summary>
        /// Both collection properties are settable, so a caller can replace a whole collection at
        /// once. The test annotation pairs a null assignment with ArgumentNullException, and the
        /// getter is annotated never null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(System.ArgumentNullException))]
        [JetBrains.Annotations.NotNull]
        AEAttributeElementCollection AttributeElements
        {
            [System.ComponentModel.Description("Event attributes that the server can provide as part of an event notification within this event category.")]
            get;
            set;
        }

        int CategoryId
        {
            [System.ComponentModel.Description("Category ID.")]
            get;
            set;
        }

        /// <summary>
        /// This property follows the same contract as AttributeElements: the whole collection can
        /// be replaced, and a null assignment is paired with ArgumentNullException.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(System.ArgumentNullException))]
        [JetBrains.Annotations.NotNull]
        AEConditionElementCollection ConditionElements
        {
            [System.ComponentModel.Description("Event conditions supported by this event category.")]
            get;
            set;
        }

        /// <summary>
        /// This has the same null contract as the attribute Description. Null may be assigned, yet
        /// the getter is annotated to return a non-null string.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        string Description
        {
            [System.ComponentModel.Description("Text name or description for the event category.")]
            get;
            [JetBrains.Annotations.CanBeNull]
            set;
        }
    }

    #endregion
}

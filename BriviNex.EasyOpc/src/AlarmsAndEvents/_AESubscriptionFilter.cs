/*
 * Declares the COM-visible automation interface that holds the criteria limiting which events an
 * Alarms&Events subscription reports. The criteria are an event-type mask, category IDs, an
 * inclusive severity range, process areas and event sources. The three lists are object arrays so
 * that automation clients can pass variant arrays, and each list has both a property setter and a
 * Set method that takes the array by reference. Unlike the other interfaces here, it does not
 * redeclare ToString, so ToString is not part of this COM interface.
 */
namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    #region Interfaces

    /// <summary>
    /// Contains the filtering criteria to be used for the event subscription.
    /// </summary>
    [System.Runtime.InteropServices.Guid("B92E22F2-6DA2-4755-9842-3BE9F7139BF1")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [System.ComponentModel.Description("Contains the filtering criteria to be used for the event subscription.")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [System.CLSCompliant(false)]
    [BriviNex.BaseLib.Annotations.InterfaceKindAttribute(BriviNex.BaseLib.Annotations.ComInterfaceKind.AutomationVisibleInterface)]
    [System.Runtime.InteropServices.ComVisible(true)]
    public interface _AESubscriptionFilter
    {
        #region Object Members

        /// <summary>
        /// Equals, GetHashCode and GetType are repeated for COM clients and are met by an
        /// implementing class's inherited object methods.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
        [System.ComponentModel.Description("Determines whether the specified object is equal to the current object.")]
        bool Equals([JetBrains.Annotations.CanBeNull] object obj);

        [System.ComponentModel.Description("Returns a hash code for the current object.")]
        int GetHashCode();

        [System.ComponentModel.Description("Gets the Type of the current instance.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [JetBrains.Annotations.CanBeNull]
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
        /// The test annotation pairs a null assignment with ArgumentNullException. To change the
        /// mask, assign an AEEventType object, never null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_AEEventType")]
        [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(System.ArgumentNullException))]
        [JetBrains.Annotations.NotNull]
        AEEventType EventTypes
        {
            [System.ComponentModel.Description("An AEEventType value specifying which event types are of interest (essentially, a bit mask).")]
            get;
            set;
        }

        /// <summary>
        /// The elements are untyped objects holding category IDs. The getter is annotated never
        /// null, and a null assignment is paired with ArgumentNullException, so an empty list has
        /// to be an empty array, not null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
        [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(System.ArgumentNullException))]
        [JetBrains.Annotations.NotNull]
        object[] Categories
        {
            [System.ComponentModel.Description("Array of event category IDs of interest.")]
            get;
            // VB6 passes arrays only by reference, which does not fit a property setter that takes
            // its array by value. This suppression pairs with SetCategories, which takes the array
            // by ref.
            [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Interoperability", "CX1424:VB6Compatibility", MessageId = "#0")]
            set;
        }

        /// <summary>
        /// LowSeverity and HighSeverity bound an inclusive range. With values 100 and 500, events
        /// of severity 100 and 500 both fall inside it, while 99 and 501 fall outside.
        /// </summary>
        int LowSeverity
        {
            [System.ComponentModel.Description("Lowest severity of interest (inclusive).")]
            get;
            set;
        }

        int HighSeverity
        {
            [System.ComponentModel.Description("Highest severity of interest (inclusive).")]
            get;
            set;
        }

        /// <summary>
        /// This has the same null contract as Categories. Its by-ref counterpart, SetAreas, takes
        /// the same object array type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
        [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(System.ArgumentNullException))]
        [JetBrains.Annotations.NotNull]
        object[] Areas
        {
            [System.ComponentModel.Description("Array of process area strings of interest - only events or conditions in these areas will be reported.")]
            get;
            [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Interoperability", "CX1424:VB6Compatibility", MessageId = "#0")]
            set;
        }

        /// <summary>
        /// Sources narrows reporting to the listed sources, as Areas does for areas. Like the other
        /// two lists, it is annotated never null and pairs a null assignment with
        /// ArgumentNullException.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
        [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(System.ArgumentNullException))]
        [JetBrains.Annotations.NotNull]
        object[] Sources
        {
            [System.ComponentModel.Description("Array of event sources of interest - only events from these sources will be reported.")]
            get;
            [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Interoperability", "CX1424:VB6Compatibility", MessageId = "#0")]
            set;
        }

        #region Setters

        /// <summary>
        /// These Set methods take the array by ref so that callers that pass arrays only by
        /// reference, as VB6 does, can still assign each list. Each description matches that of the
        /// corresponding property.
        /// </summary>
        [System.ComponentModel.Description("Array of event category IDs of interest.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", MessageId = "0#")]
        void SetCategories([JetBrains.Annotations.NotNull] ref object[] categoryArray);

        [System.ComponentModel.Description("Array of process area strings of interest - only events or conditions in these areas will be reported.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", MessageId = "0#")]
        void SetAreas([JetBrains.Annotations.NotNull] ref object[] nodeDescriptorArray);

        [System.ComponentModel.Description("Array of event sources of interest - only events from these sources will be reported.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", MessageId = "0#")]
        void SetSources([JetBrains.Annotations.NotNull] ref object[] nodeDescriptorArray);

        #endregion
    }

    #endregion
}

/*
 * Declares the COM-visible automation interface that bundles the settings of an event
 * subscription: an active flag, a notification rate, a filter object, and per-category selections
 * of attributes to return. The filter is an AESubscriptionFilter and the selections are an
 * AEAttributeSetDictionary. Both can be replaced as whole objects, and a null assignment to either
 * is paired with ArgumentNullException. CopyTo lets a client transfer these settings onto another
 * object.
 */
namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    #region Interfaces

    /// <summary>
    /// Contains event subscription parameters, such as the active flag, notification rate, filter, and selection of returned attributes.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [System.Runtime.InteropServices.Guid("F6E3AE64-C2B4-479B-ACB3-EBAB4B348874")]
    [BriviNex.BaseLib.Annotations.MembersFrom(typeof(BriviNex.BaseLib._Parameters))]
    [System.CLSCompliant(false)]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [System.Runtime.InteropServices.ComVisible(true)]
    [BriviNex.BaseLib.Annotations.InterfaceKindAttribute(BriviNex.BaseLib.Annotations.ComInterfaceKind.AutomationVisibleInterface)]
    [System.ComponentModel.Description("Contains event subscription parameters, such as the active flag, notification rate, filter, and selection of returned attributes.")]
    public interface _AESubscriptionParameters
    {
        /// <summary>
        /// The System.Object members are repeated so that automation clients can call them, and an
        /// implementing class fulfils them with its inherited methods.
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

        /// <summary>
        /// Dispatch ID 0 makes DisplayString the default member for automation clients.
        /// </summary>
        [System.Runtime.InteropServices.DispId(0)]
        [JetBrains.Annotations.CanBeNull]
        string DisplayString
        {
            [System.ComponentModel.Description("The display string for the current object.")]
            get;
        }

        /// <summary>
        /// StandardName accepts null on set but is annotated never to return null. It reads as
        /// empty when the current combination of parameters has no standard name.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        string StandardName
        {
            [System.ComponentModel.Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
            get;
            [JetBrains.Annotations.CanBeNull]
            set;
        }

        bool Active
        {
            [System.ComponentModel.Description("Denotes active or inactive subscription.")]
            get;
            set;
        }

        /// <summary>
        /// NotificationRate is a plain int, and this interface fixes no unit or range for it.
        /// </summary>
        int NotificationRate
        {
            [System.ComponentModel.Description("Notification rate of the event subscription.")]
            get;
            set;
        }

        /// <summary>
        /// The test annotation pairs null with ArgumentNullException. To loosen filtering, assign a
        /// different AESubscriptionFilter object rather than null.
        /// </summary>
        [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(System.ArgumentNullException))]
        [JetBrains.Annotations.NotNull]
        AESubscriptionFilter Filter
        {
            [System.ComponentModel.Description("Filtering criteria for the event subscription.")]
            get;
            set;
        }

        /// <summary>
        /// By its description the dictionary is organised per event category, so each category can
        /// have its own set of returned attributes. The whole dictionary can be replaced, but not
        /// with null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(System.ArgumentNullException))]
        [JetBrains.Annotations.NotNull]
        AEAttributeSetDictionary ReturnedAttributesByCategory
        {
            [System.ComponentModel.Description("Attributes to be returned with event notifications for each event category.")]
            get;
            set;
        }

        /// <summary>
        /// Writes this object's properties onto the target, which is annotated never null. The
        /// target is typed as object so that automation clients can pass it without a cast.
        /// </summary>
        [System.ComponentModel.Description("Copies properties of this object to the given target object.")]
        void CopyTo([JetBrains.Annotations.NotNull] object target);
    }

    #endregion
}

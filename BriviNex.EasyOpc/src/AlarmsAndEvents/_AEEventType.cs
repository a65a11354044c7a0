/*
 * Declares the dual COM interface for an OPC event-type value that may combine several event
 * types. The properties describe that combination in several forms: one Boolean each for simple,
 * tracking and condition-related events, an AEEventTypes enumeration combination, a plain int, and
 * a symbolic standard name. Unlike the address-space interfaces, it is marked InterfaceIsDual, so
 * clients can bind through the vtable as well as through IDispatch.
 */
namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    #region Interfaces

    /// <summary>
    /// Type of event, or multiple event types combined.
    /// </summary>
    [System.CLSCompliant(false)]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("CB39EE78-3CFD-4B9A-9064-C07D85D874B5")]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)]
    [BriviNex.BaseLib.Annotations.InterfaceKindAttribute(BriviNex.BaseLib.Annotations.ComInterfaceKind.AutomationVisibleInterface)]
    [System.ComponentModel.Description("Type of event, or multiple event types combined.")]
    public interface _AEEventType
    {
        #region Object Members

        /// <summary>
        /// The System.Object members are repeated here so that COM clients can call them. The
        /// inherited object methods of an implementing class fulfil them.
        /// </summary>
        [System.ComponentModel.Description("Returns a string that represents the current object.")]
        [JetBrains.Annotations.CanBeNull]
        string ToString();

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
        /// StandardName may be assigned null but is annotated never to return null. By its contract
        /// it reads as empty when the current combination has no standard name.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        string StandardName
        {
            [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_AEEventType")]
            [System.ComponentModel.Description("A symbolic name of the current AEEventType if it has a standard name. Empty otherwise.")]
            get;
            [JetBrains.Annotations.CanBeNull]
            set;
        }

        #region Related Properties

        /// <summary>
        /// Each of the three flags reads or sets one event type within the combination. For
        /// example, setting IsSimple and IsCondition to true while IsTracking stays false describes
        /// a value that holds exactly those two types.
        /// </summary>
        bool IsSimple
        {
            [System.ComponentModel.Description("Denotes whether simple event is included in the event types.")]
            get;
            set;
        }

        bool IsTracking
        {
            [System.ComponentModel.Description("Denotes whether tracking event is included in the event types.")]
            get;
            set;
        }

        bool IsCondition
        {
            [System.ComponentModel.Description("Denotes whether condition-related event is included in the event types.")]
            get;
            set;
        }

        #endregion

        #region Interoperability Extensions

        /// <summary>
        /// InternalValue gives the combination as combined AEEventTypes enumeration values.
        /// NumericalValue gives it as an int, which a client can store and pass without referring
        /// to the enumeration type.
        /// </summary>
        AEEventTypes InternalValue
        {
            [System.ComponentModel.Description("An internal value of the event types - a combination of enumerated values.")]
            get;
            set;
        }

        int NumericalValue
        {
            [System.ComponentModel.Description("The numerical (integer) value of the event types.")]
            get;
            set;
        }

        #endregion
    }

    #endregion
}

/*
 * Declares a COM-visible dual interface for engine-level Alarms&Events parameters, which its
 * description says every instance of the client object shares. It declares the System.Object
 * members again so COM callers can reach them, and exposes a read-only display string as the
 * default member. The rest are read-write ints for timing periods in milliseconds and for queue
 * and cache sizes. Each description sits on the get accessor, not on the property.
 */
namespace BriviNex.EasyOpc.AlarmsAndEvents.Engine
{
    /// <summary>
    /// Contains parameters that are perpetually shared among all instances of the OPC Alarms&amp;Events client object.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.CLSCompliant(false)]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    // ReSharper disable once InconsistentNaming
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [BriviNex.BaseLib.Annotations.InterfaceKind(BriviNex.BaseLib.Annotations.ComInterfaceKind.AutoDual)]
    [BriviNex.BaseLib.Annotations.MembersFrom(typeof(BriviNex.EasyOpc.Engine._EasyEngineParameters))]
    [System.Runtime.InteropServices.Guid("CA789341-2F42-4D8B-9BBD-26BCB78722D7")]
    [System.ComponentModel.Description("Contains parameters that are perpetually shared among all instances of the OPC Alarms&Events client object.")]
    // ReSharper disable once InconsistentNaming
    public interface _EasyAEEngineParameters
    {
        #region Methods inherited from System.Object
        /// <summary>
        /// Object's members are listed again because an interface does not inherit them, and COM
        /// callers reach the object only through this interface.
        /// </summary>
        [System.ComponentModel.Description("Returns a string that represents the current object.")]
        [JetBrains.Annotations.CanBeNull]
        string ToString();

        /// <summary>
        /// The name obj mirrors Object.Equals, hence the CA1720 suppression.
        /// </summary>
        [System.ComponentModel.Description("Determines whether the specified object is equal to the current object.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
        bool Equals([JetBrains.Annotations.CanBeNull] object obj);

        /// <summary>
        /// Kept beside Equals so COM callers get both halves of the equality pair.
        /// </summary>
        [System.ComponentModel.Description("Returns a hash code for the current object.")]
        int GetHashCode();

        /// <summary>
        /// The CA1024 and CA1716 suppressions keep GetType identical to Object.GetType.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        [System.ComponentModel.Description("Gets the Type of the current instance.")]
        [JetBrains.Annotations.CanBeNull]
        System.Type GetType();
        #endregion

        /// <summary>
        /// DispId 0 makes this string the default member for late-bound COM clients.
        /// </summary>
        [JetBrains.Annotations.CanBeNull]
        [System.Runtime.InteropServices.DispId(0)]
        string DisplayString { [System.ComponentModel.Description("The display string for the current object.")] get; }

        /// <summary>
        /// The getter is annotated non-null, while the setter accepts null. An empty value is
        /// described as meaning no standard name.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        string StandardName { [System.ComponentModel.Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")] get; [param: JetBrains.Annotations.CanBeNull] set; }

        /// <summary>
        /// The three periods here are milliseconds in an int, so none can exceed 2,147,483,647 ms,
        /// about 24.8 days.
        /// </summary>
        int AutoAdjustmentPeriod { [System.ComponentModel.Description("Auto adjustment period. Number of milliseconds.")] get; set; }

        int GarbageCollectionPeriod { [System.ComponentModel.Description("Garbage collection period. Number of milliseconds.")] get; set; }

        int WorkerSleepDelay { [System.ComponentModel.Description("Worker sleep delay. Number of milliseconds.")] get; set; }

        /// <summary>
        /// A count of queued events, not a time.
        /// </summary>
        int DefaultEventQueueSize { [System.ComponentModel.Description("Default event queue size.")] get; set; }

        /// <summary>
        /// An age in milliseconds. CA1702 is suppressed over the casing of the compound name.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
        int MaxClientAge { [System.ComponentModel.Description("Maximum client age. Number of milliseconds.")] get; set; }

        /// <summary>
        /// The Description makes this a cap on simultaneous server connections, so a value of 5
        /// allows at most five OPC servers to be connected at the same time.
        /// </summary>
        int ClientLruSize { [System.ComponentModel.Description("Client LRU size. Maximum number of OPC servers the engine can be connected to at a same time.")] get; set; }

    }
}

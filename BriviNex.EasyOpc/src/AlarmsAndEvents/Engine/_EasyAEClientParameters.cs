// ReSharper disable UnusedMember.Global
namespace BriviNex.EasyOpc.AlarmsAndEvents.Engine
{
    /// <summary>
    /// Contains parameters that influence operations that target a specific OPC server a whole.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.CLSCompliant(false)]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    // ReSharper disable once InconsistentNaming
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [BriviNex.BaseLib.Annotations.InterfaceKind(BriviNex.BaseLib.Annotations.ComInterfaceKind.AutoDual)]
    [BriviNex.BaseLib.Annotations.MembersFrom(typeof(BriviNex.EasyOpc.Engine._EasyClientParameters))]
    [System.Runtime.InteropServices.Guid("82B958B9-55EA-4843-BBC2-3F3362AF377C")]
    [System.ComponentModel.Description("Contains parameters that influence operations that target a specific OPC server a whole.")]
    // ReSharper disable once InconsistentNaming
    public interface _EasyAEClientParameters
    {
        #region Methods inherited from System.Object
        /// <summary>
        /// ToString, Equals, GetHashCode and GetType are declared again here because a .NET
        /// interface does not carry System.Object's members. Without them, COM clients that reach
        /// the object only through this interface could not call them. The CanBeNull mark tells
        /// callers to be ready for a null string.
        /// </summary>
        [JetBrains.Annotations.CanBeNull]
        [System.ComponentModel.Description("Returns a string that represents the current object.")]
        string ToString();

        /// <summary>
        /// The parameter keeps the name obj to match Object.Equals, so rule CA1720 is suppressed
        /// instead of renaming it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
        [System.ComponentModel.Description("Determines whether the specified object is equal to the current object.")]
        bool Equals([JetBrains.Annotations.CanBeNull] object obj);

        /// <summary>
        /// Exposed next to Equals so COM callers get both halves of the equality pair.
        /// </summary>
        [System.ComponentModel.Description("Returns a hash code for the current object.")]
        int GetHashCode();

        /// <summary>
        /// GetType keeps Object's exact signature, so the rules that ask for a property (CA1024) or
        /// warn about a keyword clash (CA1716) are suppressed rather than changing the member.
        /// </summary>
        [JetBrains.Annotations.CanBeNull]
        [System.ComponentModel.Description("Gets the Type of the current instance.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        System.Type GetType();
        #endregion

        /// <summary>
        /// DispId 0 is the COM default-member id, so a late-bound client that reads the object as a
        /// plain value gets this read-only string.
        /// </summary>
        [JetBrains.Annotations.CanBeNull]
        [System.Runtime.InteropServices.DispId(0)]
        string DisplayString { [System.ComponentModel.Description("The display string for the current object.")] get; }

        /// <summary>
        /// The getter is annotated never to return null, while the setter's parameter may be null.
        /// For a combination with no standard name, the Description gives the value as empty rather
        /// than null.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        string StandardName { [System.ComponentModel.Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")] get; [param: JetBrains.Annotations.CanBeNull] set; }

        /// <summary>
        /// Each delay and period in this interface is a count of milliseconds held in an int, so
        /// the largest value is 2,147,483,647 ms, about 24.8 days.
        /// </summary>
        int ClientReconnectDelay { [System.ComponentModel.Description("Client reconnect delay. Number of milliseconds.")] get; set; }

        /// <summary>
        /// Unlike the delays around it, this int carries no millisecond unit in its description.
        /// </summary>
        int ExecutionContext { [System.ComponentModel.Description("Indicates execution contexts in which the OPC server object is to be run.")] get; set; }

        int ServerFailedReconnectDelay { [System.ComponentModel.Description("Server failed reconnect delay. Number of milliseconds.")] get; set; }

        int ServerShutdownReconnectDelay { [System.ComponentModel.Description("Server shutdown reconnect delay. Number of milliseconds.")] get; set; }

        int ServerStatusCheckPeriod { [System.ComponentModel.Description("Server status check period. Number of milliseconds.")] get; set; }

        /// <summary>
        /// CA1702 is suppressed so the compound "TurnOff" keeps its casing in both security flags.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
        bool TurnOffActivationSecurity { [System.ComponentModel.Description("Indicates that activation security should be turned off when the OPC server object is created.")] get; set; }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
        bool TurnOffCallSecurity { [System.ComponentModel.Description("Sets the authentication level for COM object access to None.")] get; set; }

        /// <summary>
        /// This flag and the two TurnOff flags above are separate booleans on the same interface,
        /// each with its own setter.
        /// </summary>
        bool UseCustomSecurity { [System.ComponentModel.Description("Indicates that custom security settings should be used for COM object access.")] get; set; }

        /// <summary>
        /// The three queue sizes are counts of entries, not milliseconds. The request and response
        /// limits are described as global, while the link callback queue holds data coming back
        /// from the OPC server.
        /// </summary>
        int RequestQueueSize { [System.ComponentModel.Description("The maximum number of requests in a global queue.")] get; set; }

        int LinkCallbackQueueSize { [System.ComponentModel.Description("Size of the internal queue that holds callback data from the OPC server.")] get; set; }

        int ResponseQueueSize { [System.ComponentModel.Description("The maximum number of responses in a global queue.")] get; set; }

        /// <summary>
        /// Counted in nodes per call, so browsing 1,000 areas or sources with a chunk of 100 takes
        /// 10 calls, and with a chunk of 250 takes 4.
        /// </summary>
        int BrowseNodesChunk { [System.ComponentModel.Description("Number of nodes requested in one call when browsing for OPC areas or sources.")] get; set; }

        /// <summary>
        /// This period is in milliseconds, like the reconnect delays above.
        /// </summary>
        int LinkRetrialPeriod { [System.ComponentModel.Description("Link retrial period. Number of milliseconds.")] get; set; }

    }


}

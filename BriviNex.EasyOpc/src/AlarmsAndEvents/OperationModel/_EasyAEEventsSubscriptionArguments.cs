// ReSharper disable UnusedMember.Global

using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.AlarmsAndEvents.OperationModel
{
    /// <summary>
    /// Holds an OPC server descriptor, event subscription parameters, and possibly a callback method, as arguments to subscription operation.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.CLSCompliant(false)]
    // ReSharper disable once InconsistentNaming
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [BriviNex.BaseLib.Annotations.InterfaceKind(BriviNex.BaseLib.Annotations.ComInterfaceKind.AutoDual)]
    [BriviNex.BaseLib.Annotations.MembersFrom(typeof(_AEEventsSubscriptionArguments))]
    [System.Runtime.InteropServices.Guid("D3B65F45-3ED9-4482-84F2-E13D0F4F0B3E")]
    [System.ComponentModel.Description("Holds an OPC server descriptor, event subscription parameters, and possibly a callback method, as arguments to subscription operation.")]
    public interface _EasyAEEventsSubscriptionArguments
    {
        #region Methods inherited from System.Object
        /// <summary>
        /// The MembersFrom attribute names _AEEventsSubscriptionArguments, and every member below
        /// matches that interface one for one. The Object members are declared again so COM clients
        /// can call them through this interface.
        /// </summary>
        [JetBrains.Annotations.CanBeNull]
        [System.ComponentModel.Description("Returns a string that represents the current object.")]
        string ToString();

        /// <summary>
        /// The parameter name obj follows Object.Equals, which is why CA1720 is suppressed.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
        [System.ComponentModel.Description("Determines whether the specified object is equal to the current object.")]
        bool Equals([JetBrains.Annotations.CanBeNull] object obj);

        /// <summary>
        /// Provided alongside Equals for COM callers.
        /// </summary>
        [System.ComponentModel.Description("Returns a hash code for the current object.")]
        int GetHashCode();

        /// <summary>
        /// CA1024 and CA1716 are suppressed so GetType keeps Object's method form and name.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        [System.ComponentModel.Description("Gets the Type of the current instance.")]
        [JetBrains.Annotations.CanBeNull]
        System.Type GetType();
        #endregion

        /// <summary>
        /// As the COM default member (DispId 0), this read-only string is what a late-bound client
        /// gets when it treats the object as a value.
        /// </summary>
        [JetBrains.Annotations.CanBeNull]
        [System.Runtime.InteropServices.DispId(0)]
        string DisplayString { [System.ComponentModel.Description("The display string for the current object.")] get; }

        /// <summary>
        /// An arbitrary, nullable object attached to the operation by the caller.
        /// </summary>
        [JetBrains.Annotations.CanBeNull]
        object State { [System.ComponentModel.Description("An arbitrary object associated with the operation.")] get; set; }


        /// <summary>
        /// Annotated non-null, and the testing attribute lists null with ArgumentNullException, so
        /// a server descriptor must always be assigned.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(System.ArgumentNullException))]
        ServerDescriptor ServerDescriptor { [System.ComponentModel.Description("Gets or sets the OPC server descriptor that is an argument to the operation.")] get; set; }

        /// <summary>
        /// Governed by the same null rule as the server descriptor. The parameters are used when
        /// the subscription is created, so they need to be set before then.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(System.ArgumentNullException))]
        AESubscriptionParameters SubscriptionParameters { [System.ComponentModel.Description("Subscription parameters to be used when the subscription is created.")] get; set; }

        /// <summary>
        /// When true, a Refresh follows each successful connection to the server, including
        /// reconnections.
        /// </summary>
        [BriviNex.BaseLib.Testing.PropertyBehavior(true)]
        bool RefreshWhenActive { [System.ComponentModel.Description("When set, the subscription will automatically perform a Refresh after each successful connection to the server.")] get; set; }
    }
}

// ReSharper disable UnusedMember.Global
using JetBrains.Annotations;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.AlarmsAndEvents.OperationModel
{
    /// <summary>
    /// Holds an OPC server descriptor and event subscription parameters as arguments to subscription operation.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.CLSCompliant(false)]
    // ReSharper disable once InconsistentNaming
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [BriviNex.BaseLib.Annotations.InterfaceKind(BriviNex.BaseLib.Annotations.ComInterfaceKind.AutoDual)]
    [BriviNex.BaseLib.Annotations.MembersFrom(typeof(BriviNex.BaseLib.OperationModel._OperationArguments))]
    [System.Runtime.InteropServices.Guid("13AF6838-C205-49EE-84F5-D7C997C9D752")]
    [System.ComponentModel.Description("Holds an OPC server descriptor and event subscription parameters as arguments to subscription operation.")]
    public interface _AEEventsSubscriptionArguments
    {
        #region Methods inherited from System.Object
        /// <summary>
        /// An interface does not inherit System.Object's members, so they are declared here to make
        /// them callable through the COM dual interface. The string result may be null.
        /// </summary>
        [JetBrains.Annotations.CanBeNull]
        [System.ComponentModel.Description("Returns a string that represents the current object.")]
        string ToString();

        /// <summary>
        /// The CA1720 suppression lets the parameter keep Object.Equals' name obj.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
        [System.ComponentModel.Description("Determines whether the specified object is equal to the current object.")]
        bool Equals([JetBrains.Annotations.CanBeNull] object obj);

        /// <summary>
        /// Exposed so COM callers have the hash code that goes with Equals.
        /// </summary>
        [System.ComponentModel.Description("Returns a hash code for the current object.")]
        int GetHashCode();

        /// <summary>
        /// Suppressing CA1024 and CA1716 keeps GetType identical to Object.GetType instead of
        /// turning it into a property.
        /// </summary>
        [JetBrains.Annotations.CanBeNull]
        [System.ComponentModel.Description("Gets the Type of the current instance.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        System.Type GetType();
        #endregion

        /// <summary>
        /// DispId 0 is the COM default member, so late-bound callers that use the object as a value
        /// read this string.
        /// </summary>
        [JetBrains.Annotations.CanBeNull]
        [System.Runtime.InteropServices.DispId(0)]
        string DisplayString { [System.ComponentModel.Description("The display string for the current object.")] get; }

        /// <summary>
        /// State can hold any caller-chosen object, including null. It travels with the arguments
        /// and is not part of the subscription setup itself.
        /// </summary>
        [JetBrains.Annotations.CanBeNull]
        object State { [System.ComponentModel.Description("An arbitrary object associated with the operation.")] get; set; }


        /// <summary>
        /// The attribute pairs null with ArgumentNullException, marking null as a value the setter
        /// must not accept. It matches the NotNull annotation on the getter.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(System.ArgumentNullException))]
        ServerDescriptor ServerDescriptor { [System.ComponentModel.Description("Gets or sets the OPC server descriptor that is an argument to the operation.")] get; set; }

        /// <summary>
        /// Same null rule as ServerDescriptor: a subscription always needs parameters, so clearing
        /// this property is not an allowed value.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(System.ArgumentNullException))]
        AESubscriptionParameters SubscriptionParameters { [System.ComponentModel.Description("Subscription parameters to be used when the subscription is created.")] get; set; }

        /// <summary>
        /// Per its description, the refresh runs after every successful connection, not just the
        /// first one. A reconnect therefore triggers another refresh when this is set.
        /// </summary>
        [BriviNex.BaseLib.Testing.PropertyBehavior(true)]
        bool RefreshWhenActive { [System.ComponentModel.Description("When set, the subscription will automatically perform a Refresh after each successful connection to the server.")] get; set; }
    }
}

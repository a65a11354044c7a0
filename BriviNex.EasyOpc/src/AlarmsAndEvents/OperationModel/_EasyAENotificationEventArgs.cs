namespace BriviNex.EasyOpc.AlarmsAndEvents.OperationModel
{
    #region Namespaces
    using System;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.InteropServices;

    using JetBrains.Annotations;

    using BriviNex.BaseLib;
    using BriviNex.BaseLib.Annotations;
    using BriviNex.BaseLib.OperationModel;
    using BriviNex.BaseLib.Testing;
    #endregion

    ///<summary>
    ///Provides data for the <see cref="EasyAEClient.Notification"/> event.
    ///</summary>
    [CLSCompliant(false)]
    [Description("Provides data for the EasyAEClient.Notification event.")]
    [Guid("615EB036-EF3E-4B3F-8521-120483BF68AC")]
    [ComVisible(true)]
    [MembersFrom(typeof(_OperationEventArgs))]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard",
        MessageId = "CheckSpelling_EasyAEClient")]
    [InterfaceKind(ComInterfaceKind.DualInterface)]
    public interface _EasyAENotificationEventArgs
    {
        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        [Description("Returns a string that represents the current object.")]
        [CanBeNull]
        string ToString();

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        [Description("Determines whether the specified object is equal to the current object.")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
        bool Equals([CanBeNull] object obj);

        /// <summary>
        /// Returns a hash code for the current object.
        /// </summary>
        [Description("Returns a hash code for the current object.")]
        int GetHashCode();

        /// <summary>
        /// Gets the Type of the current instance.
        /// </summary>
        [Description("Gets the Type of the current instance.")]
        [CanBeNull]
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        Type GetType();

        /// <summary>
        /// The display string for the current object.
        /// </summary>
        [DispId(0)]
        [CanBeNull]
        string DisplayString
        {
            // DispId 0 makes this the default member of the dual interface. COM and script clients
            // that use the object without naming a member get this string, so no other member may
            // take DispId 0.
            [Description("The display string for the current object.")]
            get;
        }

        /// <summary>
        /// Diagnostics information (such as warnings) assembled during the operation.
        /// </summary>
        [NotNull]
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        ExceptionCollection Diagnostics
        {
            [Description("Diagnostics information (such as warnings) assembled during the operation.")]
            get;
            // Null is declared an invalid value here and is expected to raise
            // ArgumentNullException, which lets the getter keep its NotNull promise.
            set;
        }

        /// <summary>
        /// Count of diagnostic information elements assembled during the operation.
        /// </summary>
        int DiagnosticsCount
        {
            [Description("Count of diagnostic information elements assembled during the operation.")]
            get;
        }

        /// <summary>
        /// Textual summary of diagnostics information, one message per line.
        /// </summary>
        [NotNull]
        string DiagnosticsSummary
        {
            [Description("Textual summary of diagnostics information, one message per line.")]
            get;
        }

        /// <summary>
        /// Gets the numerical error code of the error.
        /// </summary>
        int ErrorCode
        {
            [Description("Gets the numerical error code of the error.")]
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a message that describes the current exception.
        /// </summary>
        [CanBeNull]
        string ErrorMessage
        {
            [Description("Gets or sets a message that describes the current exception.")]
            get;
            set;
        }

        /// <summary>
        /// The first line of the error message.
        /// </summary>
        [NotNull]
        string ErrorMessageBrief
        {
            // Unlike ErrorMessage, this is marked NotNull, so it must yield a string even when
            // ErrorMessage is null.
            [Description("The first line of the error message.")]
            get;
        }

        /// <summary>
        /// Gets the current exception. Contains null reference when no exception.
        /// </summary>
        [CanBeNull]
        Exception Exception
        {
            [Description("Gets the current exception. Contains null reference when no exception.")]
            get;
            set;
        }

        /// <summary>
        /// Gets indication whether the operation has succeeded.
        /// </summary>
        bool Succeeded
        {
            // This has only a getter, so COM clients can observe success but cannot assign it.
            [Description("Gets indication whether the operation has succeeded.")]
            get;
        }

        /// <summary>
        /// Holds arguments that were used to subscribe to events in an OPC-A&amp;E server.
        /// </summary>
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [NotNull]
        EasyAEEventsSubscriptionArguments Arguments
        {
            [Description("Holds arguments that were used to subscribe to events in an OPC-A&E server.")]
            get;
            // The same null rule as Diagnostics applies: a null assignment is declared invalid
            // with ArgumentNullException, and the getter is marked NotNull.
            set;
        }

        /// <summary>
        /// Denotes whether this notification was triggered by subscription refresh.
        /// </summary>
        bool Refresh
        {
            [Description("Denotes whether this notification was triggered by subscription refresh.")]
            get;
            set;
        }

        /// <summary>
        /// When True, this notification denotes that the subscription refresh is complete.
        /// </summary>
        bool RefreshComplete
        {
            [Description("When True, this notification denotes that the subscription refresh is complete.")]
            get;
            set;
        }

        /// <summary>
        /// Indicates to the application that the Enabled state of the condition has changed.
        /// </summary>
        bool EnabledChanged
        {
            [Description("Indicates to the application that the Enabled state of the condition has changed.")]
            get;
            set;
        }

        /// <summary>
        /// Indicates to the application that the Active state of the condition has changed.
        /// </summary>
        bool ActiveChanged
        {
            [Description("Indicates to the application that the Active state of the condition has changed.")]
            get;
            set;
        }

        /// <summary>
        /// Indicates to the application that the Acknowledged state of the condition has changed.
        /// </summary>
        bool AcknowledgedChanged
        {
            [Description("Indicates to the application that the Acknowledged state of the condition has changed.")]
            get;
            set;
        }

        /// <summary>
        /// Indicates to the application that the Quality of the condition has changed.
        /// </summary>
        bool QualityChanged
        {
            [Description("Indicates to the application that the Quality of the condition has changed.")]
            get;
            set;
        }

        /// <summary>
        /// Indicates to the application that the Severity of the condition has changed.
        /// </summary>
        bool SeverityChanged
        {
            [Description("Indicates to the application that the Severity of the condition has changed.")]
            get;
            set;
        }

        /// <summary>
        /// Indicates to the application that the subcondition (SubconditionName) of the condition has changed.
        /// </summary>
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard",
            MessageId = "CheckSpelling_SubconditionName")]
        bool SubconditionChanged
        {
            [Description("Indicates to the application that the subcondition (SubconditionName) of the condition has changed.")]
            get;
            set;
        }

        /// <summary>
        /// Indicates to the application that the Message of the condition has changed.
        /// </summary>
        bool MessageChanged
        {
            [Description("Indicates to the application that the Message of the condition has changed.")]
            get;
            set;
        }

        /// <summary>
        /// Indicates to the application that one or more attributes of the condition have changed.
        /// </summary>
        bool AttributeChanged
        {
            [Description("Indicates to the application that one or more attributes of the condition have changed.")]
            get;
            set;
        }

        /// <summary>
        /// Event notification information.
        /// </summary>
        [CanBeNull]
        AEEventData EventData
        {
            [Description("Event notification information.")]
            get;
            // This is marked CanBeNull, so readers check for null before using any event field.
            // The change flags and ChangeMask are members of their own and stay readable either
            // way.
            set;
        }

        /// <summary>
        /// Indicates to the client which properties of the condition have changed, to have caused the server to send the event notification.
        /// </summary>
        short ChangeMask
        {
            [Description("Indicates to the client which properties of the condition have changed, to have caused the server to send the event notification.")]
            get;
            // COM sees this as a 16-bit short. The Changed flags above are separate settable
            // members of this contract, so setting the mask does not set them by itself, nor the
            // reverse.
            set;
        }
    }
}

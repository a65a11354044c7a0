using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;

namespace BriviNex.EasyOpc.AlarmsAndEvents.OperationModel
{
// ReSharper disable InconsistentNaming

#pragma warning disable 1591 // XML documentation missing warning
// ReSharper disable UnusedMember.Global

/// <summary>
///  Provides data for the EasyAEClient.Notification event.
/// </summary>
[Serializable]
[CLSCompliant(true)]
[ComDefaultInterface(typeof(_EasyAENotificationEventArgs))]
[ComVisible(true)]
[Guid("BC877226-8A44-4389-B95E-3DD44950FEF5")]
[ClassInterface(ClassInterfaceType.None)]
[TypeConverter(typeof(ExpandableObjectConverter))]
[Designable()]
[Description("Provides data for the EasyAEClient.Notification event.")]
[MembersFrom(typeof(_OperationEventArgs))]

#if !BRIVINEX_NO_CODEANALYSIS_SYMBOL
[SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
[SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
[SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_EasyAEClient")]
[SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
#endif
[Instances(typeof(DataAccess.Engine.EasyDASharedParameters))]
[Instances("BriviNex.EasyOpcClassicFactory.AlarmsAndEvents.OperationModel.EasyAENotificationEventArgsInstances, BriviNex.EasyOpcClassicFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]


public class EasyAENotificationEventArgs : OperationEventArgs, _EasyAENotificationEventArgs
{
    #region Constructors and factory methods

    /// <summary>
    /// Initializes a new instance of the <see cref="EasyAENotificationEventArgs" /> class.
    /// </summary>
    public EasyAENotificationEventArgs()
        : this(DefaultArguments, 0)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="EasyAENotificationEventArgs" /> class with specified parameters.
    /// </summary>
    /// <param name="eventArgs">
    /// An instance of the <see cref="EasyAENotificationEventArgs" /> to take initialization values from.
    /// </param>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public EasyAENotificationEventArgs([NotNull] EasyAENotificationEventArgs eventArgs)
    {
        if (eventArgs == null) throw new ArgumentNullException(nameof(eventArgs));
        if (!((eventArgs == null) || (eventArgs.Arguments != null)))  // Checking an invariant of the class
            throw new ArgumentException("Failed invariant.", "eventArgs");

        AcknowledgedChanged = eventArgs.AcknowledgedChanged;
        ActiveChanged = eventArgs.ActiveChanged;
        Arguments = new EasyAEEventsSubscriptionArguments(eventArgs.Arguments);
        AttributeChanged = eventArgs.AttributeChanged;
        ChangeMask = eventArgs.ChangeMask;
        EnabledChanged = eventArgs.EnabledChanged;
        ErrorCode = eventArgs.ErrorCode;
        ErrorMessage = eventArgs.ErrorMessage;
        EventData = (eventArgs.EventData == null) ? null : new AEEventData(eventArgs.EventData.QualifiedSourceName, eventArgs.EventData.Time,
            eventArgs.EventData.Message, eventArgs.EventData.EventType, eventArgs.EventData.CategoryId, eventArgs.EventData.Severity, eventArgs.EventData.AttributeValues,
            eventArgs.EventData.ConditionName, eventArgs.EventData.SubconditionName, eventArgs.EventData.Enabled, eventArgs.EventData.Active, eventArgs.EventData.Acknowledged,
            eventArgs.EventData.Quality, eventArgs.EventData.AcknowledgeRequired, eventArgs.EventData.ActiveTime, eventArgs.EventData.Cookie, eventArgs.EventData.ActorId);
        Exception = eventArgs.Exception;
        Handle = eventArgs.Handle;
        MessageChanged = eventArgs.MessageChanged;
        QualityChanged = eventArgs.QualityChanged;
        Refresh = eventArgs.Refresh;
        RefreshComplete = eventArgs.RefreshComplete;
        SeverityChanged = eventArgs.SeverityChanged;
        SubconditionChanged = eventArgs.SubconditionChanged;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="EasyAENotificationEventArgs" /> class with
    /// specified parameters.
    /// </summary>
    /// <param name="arguments"> Subscription arguments that were used to create the the subscription. </param>
    /// <param name="handle"> The subscription handle returned by the EasyAEClient.SubscribeEvents method. </param>
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public EasyAENotificationEventArgs([NotNull] EasyAEEventsSubscriptionArguments arguments, int handle)
    {
        if (arguments == null) throw new ArgumentNullException(nameof(arguments));

        Arguments = arguments;
        Handle = handle;
    }

    /// <summary>
    /// Equality operator.
    /// </summary>
    public static bool operator ==([CanBeNull] EasyAENotificationEventArgs eventArgs1, [CanBeNull] EasyAENotificationEventArgs eventArgs2)
    {
        if (ReferenceEquals(eventArgs1, eventArgs2))
        {
            // Same instance or both nulls
            return true;
        }
        if (ReferenceEquals(eventArgs1, null) || ReferenceEquals(eventArgs2, null))
        {
            // One of them is null
            return false;
        }
        return eventArgs1.Equals(eventArgs2);
    }

    /// <summary>
    /// Inequality operator.
    /// </summary>
    public static bool operator !=([CanBeNull] EasyAENotificationEventArgs eventArgs1, [CanBeNull] EasyAENotificationEventArgs eventArgs2)
    {
        return !(eventArgs1 == eventArgs2);
    }

    [NotNull]
    protected static EasyAEEventsSubscriptionArguments DefaultArguments
    {
        get { return new EasyAEEventsSubscriptionArguments(); }
    }

    #endregion

    [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull]
    private EasyAEEventsSubscriptionArguments _arguments;

    [ValidValues(typeof(EasyAEEventsSubscriptionArguments))]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [ValidValues("BriviNex.EasyOpcClassicFactory.AlarmsAndEvents.OperationModel.EasyAEEventsSubscriptionArgumentsInstances, BriviNex.EasyOpcClassicFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]

    [Description("Holds arguments that were used to subscribe to events in an OPC-A&E server.")]
    [PropertyBehavior(hasDefaultValue: true)]
    public EasyAEEventsSubscriptionArguments Arguments
    {
        get { return _arguments; }
        set
        {
            if (value == null) throw new ArgumentNullException(nameof(value));

            _arguments = value;
        }
    }

    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_SubscribeEvents")]
    [ValidValue(-2), ValidValue(0), ValidValue(2), ValidValues(typeof(int))]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Obsolete("There should be no need to use the handle from within the event handler.")]
    [DefaultValue(0)]
    [Description("Gets the subscription handle returned by the EasyAEClient.SubscribeEvents method.")]
    [Browsable(false)]
    [PropertyBehavior(hasDefaultValue: true)]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_EasyAEClient")]
    public int Handle { get; set; }

    [DefaultValue(false)]
    [ValidValue(false), ValidValue(true)]
    [PropertyBehavior(hasDefaultValue: true)]
    [Description("Denotes whether this notification was triggered by subscription refresh.")]
    public bool Refresh { get; set; }

    [DefaultValue(false)]
    [ValidValue(false), ValidValue(true)]
    [PropertyBehavior(hasDefaultValue: true)]
    [Description("When True, this notification denotes that the subscription refresh is complete.")]
    public bool RefreshComplete { get; set; }

    [DefaultValue(false)]
    [ValidValue(false), ValidValue(true)]
    [PropertyBehavior(hasDefaultValue: true)]
    [Description("Indicates to the application that the Enabled state of the condition has changed.")]
    public bool EnabledChanged { get; set; }

    [DefaultValue(false)]
    [ValidValue(false), ValidValue(true)]
    [PropertyBehavior(hasDefaultValue: true)]
    [Description("Indicates to the application that the Active state of the condition has changed.")]
    public bool ActiveChanged { get; set; }

    [DefaultValue(false)]
    [ValidValue(false), ValidValue(true)]
    [PropertyBehavior(hasDefaultValue: true)]
    [Description("Indicates to the application that the Acknowledged state of the condition has changed.")]
    public bool AcknowledgedChanged { get; set; }

    [DefaultValue(false)]
    [ValidValue(false), ValidValue(true)]
    [PropertyBehavior(hasDefaultValue: true)]
    [Description("Indicates to the application that the Quality of the condition has changed.")]
    public bool QualityChanged { get; set; }

    [DefaultValue(false)]
    [ValidValue(false), ValidValue(true)]
    [PropertyBehavior(hasDefaultValue: true)]
    [Description("Indicates to the application that the Severity of the condition has changed.")]
    public bool SeverityChanged { get; set; }

    [DefaultValue(false)]
    [ValidValue(false), ValidValue(true)]
    [PropertyBehavior(hasDefaultValue: true)]
    [Description("Indicates to the application that the subcondition (SubconditionName) of the condition has changed.")]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_SubconditionName")]
    public bool SubconditionChanged { get; set; }

    [DefaultValue(false)]
    [ValidValue(false), ValidValue(true)]
    [PropertyBehavior(hasDefaultValue: true)]
    [Description("Indicates to the application that the Message of the condition has changed.")]
    public bool MessageChanged { get; set; }

    [DefaultValue(false)]
    [ValidValue(false), ValidValue(true)]
    [PropertyBehavior(hasDefaultValue: true)]
    [Description("Indicates to the application that one or more attributes of the condition have changed.")]
    public bool AttributeChanged { get; set; }

    [Description("Event notification information.")]
    [DefaultValue(null)]
    [ValidValues(typeof(AEEventData))]
    [ValidValues("BriviNex.EasyOpcClassicFactory.AlarmsAndEvents.AEEventDataInstances, BriviNex.EasyOpcClassicFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [PropertyBehavior(hasDefaultValue: true)]
    public AEEventData EventData { get; set; }

    [DefaultValue(0), ValidValue((short)0), ValidValue((short)255), ValidValue((short)1)]
    [Description("Indicates to the client which properties of the condition have changed, to have caused the server to send the event notification.")]
    [PropertyBehavior(hasDefaultValue: true)]
    [XmlIgnore]
    public short ChangeMask { get; set; }

    #region Optional CLS-compliance methods and properties
    /// <summary>
    /// Determines whether the specified object is equal to this instance.
    /// </summary>
    /// <returns>
    /// True if the specified object is equal to this instance; otherwise, false.
    /// </returns>
    public override bool Equals(object obj)
    {
        if (obj == null) return false;
        if (GetType() != obj.GetType()) return false;

        var other = (EasyAENotificationEventArgs) obj;

        return
            base.Equals(other) &&
            other.Arguments == Arguments &&
            other.Refresh == Refresh &&
            other.RefreshComplete == RefreshComplete &&
            other.EnabledChanged == EnabledChanged &&
            other.ActiveChanged == ActiveChanged &&
            other.AcknowledgedChanged == AcknowledgedChanged &&
            other.QualityChanged == QualityChanged &&
            other.SeverityChanged == SeverityChanged &&
            other.SubconditionChanged == SubconditionChanged &&
            other.MessageChanged == MessageChanged &&
            other.AttributeChanged == AttributeChanged &&
            other.EventData == EventData;
    }

    /// <summary>
    /// Returns a hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.
    /// </summary>
    /// <value>
    /// A 32-bit signed integer hash code.
    /// </value>
    public override int GetHashCode()
    {
        return
            base.GetHashCode() ^
            Arguments.GetHashCode() ^
            Refresh.GetHashCode() ^
            RefreshComplete.GetHashCode() ^
            EnabledChanged.GetHashCode() ^
            ActiveChanged.GetHashCode() ^
            AcknowledgedChanged.GetHashCode() ^
            QualityChanged.GetHashCode() ^
            SeverityChanged.GetHashCode() ^
            SubconditionChanged.GetHashCode() ^
            MessageChanged.GetHashCode() ^
            AttributeChanged.GetHashCode() ^
            ObjectUtilities.GetHashCode(EventData);
    }

    /// <summary>
    /// A string representation of this object containing values of all properties.
    /// </summary>
    /// <returns>
    /// A string that represents this object.
    /// </returns>
    public override string ToString()
    {
        var result = string.Format(CultureInfo.CurrentCulture,
            "[{0}] ", Handle);

#if !BRIVINEX_NO_BASELIB_OPERATIONMODEL_CANBEEVENTARGS
        if (Exception != null)
            return result + string.Format(CultureInfo.CurrentCulture,
                "*** {0}", Exception);

        if (EventData != null)
            return result + string.Format(CultureInfo.CurrentCulture,
                "{0}", EventData);
#endif

        return result + base.ToString();
    }
    #endregion

    #region _EasyAENotificationEventArgs Members (automatically generated)

    string _EasyAENotificationEventArgs.DisplayString
    {
        get { return ToString(); }
    }

    Type _EasyAENotificationEventArgs.GetType()
    {
        return base.GetType();
    }

    #endregion

    #region Helper methods - ResetXxx, ShouldSerializeXxx

    protected void ResetArguments()
    {
        Arguments = DefaultArguments;
    }

    protected bool ShouldSerializeArguments()
    {
        return Arguments != DefaultArguments;
    }
    #endregion
}

#pragma warning restore 1591
// ReSharper restore UnusedMember.Global

// ReSharper restore InconsistentNaming
}

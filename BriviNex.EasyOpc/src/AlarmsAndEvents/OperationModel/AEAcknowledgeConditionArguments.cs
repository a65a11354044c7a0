namespace BriviNex.EasyOpc.AlarmsAndEvents.OperationModel
{
    #region Using Directives

    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Runtime.InteropServices;
    using System.Runtime.Serialization;
    using System.Security;

    using JetBrains.Annotations;

    using BriviNex.BaseLib.OperationModel;
    using BriviNex.BaseLib.Runtime.Serialization;
    using BriviNex.BaseLib.Runtime.Serialization.Extensions;
    using BriviNex.BaseLib.Testing;

    #endregion

    /// <summary>Represents arguments to the operation that acknowledges a condition.</summary>
    /// <remarks>
    /// <alert type="note">This class is relevant for classic OPC (DA, HDA, A&amp;E) only.</alert>
    /// </remarks>
    [Serializable]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [ComVisible(false)]
    public class AEAcknowledgeConditionArguments : OperationArguments
    {
        #region Public Constants

        /// <summary>Default acknowledgerId value.</summary>
        /// <remarks>
        /// This value is used for initializing a new instance of the class.
        /// </remarks>
        public const string DefaultAcknowledgerId = "{BriviNex.EasyOpc.AlarmsAndEvents.AEAcknowledgeConditionArguments}";

        /// <summary>Default comment value.</summary>
        /// <remarks>
        /// This value is used for initializing a new instance of the class.
        /// </remarks>
        public const string DefaultComment = "";

        /// <summary>Default conditionName value.</summary>
        /// <remarks>
        /// This value is used for initializing a new instance of the class.
        /// </remarks>
        public const string DefaultConditionName = "";

        #endregion

        // Fields
        /// <summary>Field corresponding to the <see cref="P:BriviNex.EasyOpc.AlarmsAndEvents.OperationModel.AEAcknowledgeConditionArguments.AcknowledgerId"/> property.</summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _acknowledgerId;

        /// <summary>Field corresponding to the <see cref="P:BriviNex.EasyOpc.AlarmsAndEvents.OperationModel.AEAcknowledgeConditionArguments.ActiveTime"/> property.</summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime _activeTime;

        /// <summary>Field corresponding to the <see cref="P:BriviNex.EasyOpc.AlarmsAndEvents.OperationModel.AEAcknowledgeConditionArguments.Comment"/> property.</summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _comment;

        /// <summary>Field corresponding to the <see cref="P:BriviNex.EasyOpc.AlarmsAndEvents.OperationModel.AEAcknowledgeConditionArguments.ConditionName"/> property.</summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _conditionName;

        /// <summary>Field corresponding to the <see cref="P:BriviNex.EasyOpc.AlarmsAndEvents.OperationModel.AEAcknowledgeConditionArguments.ServerDescriptor"/> property.</summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ServerDescriptor _serverDescriptor;

        /// <summary>Field corresponding to the <see cref="P:BriviNex.EasyOpc.AlarmsAndEvents.OperationModel.AEAcknowledgeConditionArguments.SourceDescriptor"/> property.</summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private AENodeDescriptor _sourceDescriptor;

        // Constructors

        #region Constructors

        /// <summary>A constructor.</summary>
        public AEAcknowledgeConditionArguments()
            : this(
                DefaultServerDescriptor, DefaultSourceDescriptor, DefaultConditionName, default(DateTime), 0,
                DefaultAcknowledgerId)
        {
        }

        /// <summary>
        /// A constructor.
        /// </summary>
        /// <param name="acknowledgeConditionArguments">An AEAcknowledgeConditionArguments to be copied.
        /// </param>
        /// <remarks>
        /// <para>
        /// This constructor supports the <i>Prototype</i>
        /// <a href="http://en.wikipedia.org/wiki/Creational_pattern">creational design pattern</a>.
        /// </para>
        /// </remarks>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public AEAcknowledgeConditionArguments([NotNull] AEAcknowledgeConditionArguments acknowledgeConditionArguments) : base(acknowledgeConditionArguments?.State)
        {
            // The base copy constructor runs before these checks, so a null source reaches the
            // base constructor first.
            Contract.Requires<ArgumentNullException>(acknowledgeConditionArguments != null, "acknowledgeConditionArguments");
            Contract.Requires<ArgumentException>(acknowledgeConditionArguments.ServerDescriptor != null, "acknowledgeConditionArguments.ServerDescriptor != null");
            Contract.Requires<ArgumentException>(acknowledgeConditionArguments.SourceDescriptor != null, "acknowledgeConditionArguments.SourceDescriptor != null");
            Contract.Requires<ArgumentException>(acknowledgeConditionArguments.ConditionName != null, "acknowledgeConditionArguments.ConditionName != null");
            Contract.Requires<ArgumentException>(acknowledgeConditionArguments.AcknowledgerId != null, "acknowledgeConditionArguments.AcknowledgerId != null");
            Contract.Requires<ArgumentException>(acknowledgeConditionArguments.Comment != null, "acknowledgeConditionArguments.Comment != null");
            // Properties are assigned through their setters, so each value copied from the source
            // passes the same checks as a new value. The descriptor objects themselves are shared
            // with the source, not duplicated here.
            ServerDescriptor = acknowledgeConditionArguments.ServerDescriptor;
            SourceDescriptor = acknowledgeConditionArguments.SourceDescriptor;
            ConditionName = acknowledgeConditionArguments.ConditionName;
            // Copying ActiveTime runs the time check again, so a source that holds an invalid time
            // makes the copy throw.
            ActiveTime = acknowledgeConditionArguments.ActiveTime;
            Cookie = acknowledgeConditionArguments.Cookie;
            AcknowledgerId = acknowledgeConditionArguments.AcknowledgerId;
            Comment = acknowledgeConditionArguments.Comment;
        }

        /// <summary>
        /// A constructor.
        /// </summary>
        /// <param name="serverDescriptor">OPC server descriptor to be used for the operation.</param>
        /// <param name="sourceDescriptor">Fully qualified source name.</param>
        /// <param name="conditionName">Condition name, identifying the condition that is being acknowledged.</param>
        /// <param name="activeTime">Active time corresponding to the Source and Condition Name pair, in UTC.</param>
        /// <param name="cookie">Server supplied "cookie".</param>
        /// <param name="acknowledgerId">String passed in by the client, identifying who is acknowledging the
        /// condition.</param>
        /// <param name="comment">Comment string passed in by the client associated with acknowledging the
        /// condition.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public AEAcknowledgeConditionArguments(
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] AENodeDescriptor sourceDescriptor,
            [NotNull] string conditionName, DateTime activeTime, long cookie, [NotNull] string acknowledgerId,
            [NotNull] string comment)
            : this(serverDescriptor, sourceDescriptor, conditionName, activeTime, cookie, acknowledgerId, comment, null)
        {
            // These checks repeat the ones in the constructor this overload chains to; that
            // constructor has already run when they execute.
            Contract.Requires<ArgumentNullException>(serverDescriptor != null, "serverDescriptor");
            Contract.Requires<ArgumentNullException>(sourceDescriptor != null, "sourceDescriptor");
            Contract.Requires<ArgumentNullException>(conditionName != null, "conditionName");
            Contract.Requires<ArgumentException>(AEUtilities.IsValidTime(activeTime), "activeTime");
            Contract.Requires<ArgumentNullException>(acknowledgerId != null, "acknowledgerId");
            Contract.Requires<ArgumentNullException>(comment != null, "comment");
        }

        /// <summary>
        /// A constructor.
        /// </summary>
        /// <param name="serverDescriptor">OPC server descriptor to be used for the operation.</param>
        /// <param name="sourceDescriptor">Fully qualified source name.</param>
        /// <param name="conditionName">Condition name, identifying the condition that is being acknowledged.</param>
        /// <param name="activeTime">Active time corresponding to the Source and Condition Name pair, in UTC.</param>
        /// <param name="cookie">Server supplied "cookie".</param>
        /// <param name="acknowledgerId">String passed in by the client, identifying who is acknowledging the
        /// condition.</param>
        /// <param name="comment">Comment string passed in by the client associated with acknowledging the
        /// condition.</param>
        /// <param name="state"><see cref="P:BriviNex.BaseLib.OperationModel.OperationArguments.State" />
        /// member.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public AEAcknowledgeConditionArguments([NotNull] ServerDescriptor serverDescriptor,
            [NotNull] AENodeDescriptor sourceDescriptor, [NotNull] string conditionName, DateTime activeTime, long cookie,
            [NotNull] string acknowledgerId, [NotNull] string comment, [CanBeNull] object state)
            : base(state)
        {
            Contract.Requires<ArgumentNullException>(serverDescriptor != null, "serverDescriptor");
            Contract.Requires<ArgumentNullException>(sourceDescriptor != null, "sourceDescriptor");
            Contract.Requires<ArgumentNullException>(conditionName != null, "conditionName");
            Contract.Requires<ArgumentException>(AEUtilities.IsValidTime(activeTime), "activeTime");
            Contract.Requires<ArgumentNullException>(acknowledgerId != null, "acknowledgerId");
            Contract.Requires<ArgumentNullException>(comment != null, "comment");
            // This is the only constructor, apart from the copy constructor and the
            // deserialization constructor, that assigns the fields; all the shorter overloads
            // chain to it.
            ServerDescriptor = serverDescriptor;
            SourceDescriptor = sourceDescriptor;
            ConditionName = conditionName;
            // ActiveTime is set through its setter and is checked a second time there. The default
            // constructor passes default(DateTime), so that value must pass
            // AEUtilities.IsValidTime or creating an instance with no arguments fails.
            ActiveTime = activeTime;
            // Cookie has no validation, so any long value, including zero and negative values, is
            // accepted as given.
            Cookie = cookie;
            AcknowledgerId = acknowledgerId;
            Comment = comment;
        }

        /// <summary>
        /// A constructor.
        /// </summary>
        /// <param name="serverDescriptor">OPC server descriptor to be used for the operation.</param>
        /// <param name="sourceDescriptor">Fully qualified source name.</param>
        /// <param name="conditionName">Condition name, identifying the condition that is being acknowledged.</param>
        /// <param name="activeTime">Active time corresponding to the Source and Condition Name pair, in UTC.</param>
        /// <param name="cookie">Server supplied "cookie".</param>
        /// <param name="acknowledgerId">String passed in by the client, identifying who is acknowledging the
        /// condition.</param>
        public AEAcknowledgeConditionArguments([NotNull] ServerDescriptor serverDescriptor,
            [NotNull] AENodeDescriptor sourceDescriptor, [NotNull] string conditionName, DateTime activeTime, long cookie,
            [NotNull] string acknowledgerId)
            : this(serverDescriptor, sourceDescriptor, conditionName, activeTime, cookie, acknowledgerId, DefaultComment)
        {
            // Comment is not checked here, because this overload always supplies DefaultComment.
            Contract.Requires<ArgumentNullException>(serverDescriptor != null, "serverDescriptor");
            Contract.Requires<ArgumentNullException>(sourceDescriptor != null, "sourceDescriptor");
            Contract.Requires<ArgumentNullException>(conditionName != null, "conditionName");
            Contract.Requires<ArgumentException>(AEUtilities.IsValidTime(activeTime), "activeTime");
            Contract.Requires<ArgumentNullException>(acknowledgerId != null, "acknowledgerId");
        }

        /// <summary>
        /// A constructor.
        /// </summary>
        /// <param name="serverDescriptor">OPC server descriptor to be used for the operation.</param>
        /// <param name="sourceDescriptor">Fully qualified source name.</param>
        /// <param name="conditionName">Condition name, identifying the condition that is being acknowledged.</param>
        /// <param name="activeTime">Active time corresponding to the Source and Condition Name pair, in UTC.</param>
        /// <param name="cookie">Server supplied "cookie".</param>
        public AEAcknowledgeConditionArguments([NotNull] ServerDescriptor serverDescriptor,
            [NotNull] AENodeDescriptor sourceDescriptor, [NotNull] string conditionName, DateTime activeTime, long cookie)
            : this(serverDescriptor, sourceDescriptor, conditionName, activeTime, cookie, DefaultAcknowledgerId)
        {
            // This overload supplies DefaultAcknowledgerId and, through the next constructor,
            // DefaultComment.
            Contract.Requires<ArgumentNullException>(serverDescriptor != null, "serverDescriptor");
            Contract.Requires<ArgumentNullException>(sourceDescriptor != null, "sourceDescriptor");
            Contract.Requires<ArgumentNullException>(conditionName != null, "conditionName");
            Contract.Requires<ArgumentException>(AEUtilities.IsValidTime(activeTime), "activeTime");
        }

        /// <summary>
        /// A constructor.
        /// </summary>
        /// <param name="machineName">The name of the computer on which the server is running. Pass empty string for
        /// the local machine.</param>
        /// <param name="serverClass">Prog ID of the OPC server.</param>
        /// <param name="qualifiedSourceName">Source name, qualified by the names of its containing elements, all the
        /// way from the root.</param>
        /// <param name="conditionName">Condition name, identifying the condition that is being acknowledged.</param>
        /// <param name="activeTime">Active time corresponding to the Source and Condition Name pair, in UTC.</param>
        /// <param name="cookie">Server supplied "cookie".</param>
        /// <param name="acknowledgerId">String passed in by the client, identifying who is acknowledging the
        /// condition.</param>
        /// <param name="comment">Comment string passed in by the client associated with acknowledging the
        /// condition.</param>
        public AEAcknowledgeConditionArguments([NotNull] string machineName, [NotNull] string serverClass,
            [NotNull] string qualifiedSourceName, [NotNull] string conditionName, DateTime activeTime, long cookie,
            [NotNull] string acknowledgerId, [NotNull] string comment)
            : this(new ServerDescriptor(machineName, serverClass), new AENodeDescriptor(qualifiedSourceName),
                conditionName, activeTime, cookie, acknowledgerId, comment)
        {
        }

        /// <summary>
        /// A constructor.
        /// </summary>
        /// <param name="machineName">The name of the computer on which the server is running. Pass empty string for
        /// the local machine.</param>
        /// <param name="serverClass">Prog ID of the OPC server.</param>
        /// <param name="qualifiedSourceName">Source name, qualified by the names of its containing elements, all the
        /// way from the root.</param>
        /// <param name="conditionName">Condition name, identifying the condition that is being acknowledged.</param>
        /// <param name="activeTime">Active time corresponding to the Source and Condition Name pair, in UTC.</param>
        /// <param name="cookie">Server supplied "cookie".</param>
        /// <param name="acknowledgerId">String passed in by the client, identifying who is acknowledging the
        /// condition.</param>
        public AEAcknowledgeConditionArguments([NotNull] string machineName, [NotNull] string serverClass,
            [NotNull] string qualifiedSourceName, [NotNull] string conditionName, DateTime activeTime, long cookie,
            [NotNull] string acknowledgerId)
            : this(machineName, serverClass, qualifiedSourceName, conditionName, activeTime, cookie, acknowledgerId, DefaultComment)
        {
            // The machine name and server class are passed to another overload that builds the
            // descriptors; an empty machine name stands for the local machine.
            Contract.Requires<ArgumentNullException>(machineName != null, "machineName");
            Contract.Requires<ArgumentNullException>(serverClass != null, "serverClass");
            Contract.Requires<ArgumentNullException>(qualifiedSourceName != null, "qualifiedSourceName");
            Contract.Requires<ArgumentNullException>(conditionName != null, "conditionName");
            Contract.Requires<ArgumentException>(AEUtilities.IsValidTime(activeTime), "activeTime");
            Contract.Requires<ArgumentNullException>(acknowledgerId != null, "acknowledgerId");
        }

        /// <summary>
        /// A constructor.
        /// </summary>
        /// <param name="machineName">The name of the computer on which the server is running. Pass empty string for
        /// the local machine.</param>
        /// <param name="serverClass">Prog ID of the OPC server.</param>
        /// <param name="qualifiedSourceName">Source name, qualified by the names of its containing elements, all the
        /// way from the root.</param>
        /// <param name="conditionName">Condition name, identifying the condition that is being acknowledged.</param>
        /// <param name="activeTime">Active time corresponding to the Source and Condition Name pair, in UTC.</param>
        /// <param name="cookie">Server supplied "cookie".</param>
        public AEAcknowledgeConditionArguments([NotNull] string machineName, [NotNull] string serverClass,
            [NotNull] string qualifiedSourceName, [NotNull] string conditionName, DateTime activeTime, long cookie)
            : this(machineName, serverClass, qualifiedSourceName, conditionName, activeTime, cookie, DefaultAcknowledgerId)
        {
            // This overload supplies DefaultAcknowledgerId, and DefaultComment through the
            // overload it chains to.
            Contract.Requires<ArgumentNullException>(machineName != null, "machineName");
            Contract.Requires<ArgumentNullException>(serverClass != null, "serverClass");
            Contract.Requires<ArgumentNullException>(qualifiedSourceName != null, "qualifiedSourceName");
            Contract.Requires<ArgumentNullException>(conditionName != null, "conditionName");
            Contract.Requires<ArgumentException>(AEUtilities.IsValidTime(activeTime), "activeTime");
        }

        /// <summary>
        /// A constructor used when deserializing the object.
        /// </summary>
        /// <param name="info">
        /// The <see cref="T:System.Runtime.Serialization.SerializationInfo"/>
        /// that holds the serialized object data about the method being replaced.
        /// </param>
        /// <param name="context">
        /// The <see cref="T:System.Runtime.Serialization.StreamingContext"/>
        /// that contains contextual information about the source or destination.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected AEAcknowledgeConditionArguments([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The base constructor has already run with info when this check executes, so this
            // line documents the contract for callers more than it guards the base call.
            Contract.Requires<ArgumentNullException>(info != null, "info");
            // Each key read here must match a key written in GetObjectData. If one is renamed on
            // only one side, deserialization of data stored under the old name fails.
            ServerDescriptor = info.GetObjectNotNull<ServerDescriptor>("ServerDescriptor");
            SourceDescriptor = info.GetObjectNotNull<AENodeDescriptor>("SourceDescriptor");
            ConditionName = info.GetStringNotNull("ConditionName");
            // ActiveTime is read back through the validating setter, so a stored value that fails
            // AEUtilities.IsValidTime makes deserialization throw instead of producing an invalid
            // instance.
            ActiveTime = info.GetDateTime("ActiveTime");
            Cookie = info.GetInt64("Cookie");
            AcknowledgerId = info.GetStringNotNull("AcknowledgerId");
            Comment = info.GetStringNotNull("Comment");
        }

        #endregion

        // Public static properties

        #region Public Static Properties

        /// <summary>Default server descriptor value.</summary>
        [NotNull]
        public static ServerDescriptor DefaultServerDescriptor
        {
            // The designer's reset and should-serialize methods compare against this value, so
            // whatever it returns marks a server descriptor as the default.
            get { return ServerDescriptor.Null; }
        }

        /// <summary>Default source descriptor value.</summary>
        [NotNull]
        public static AENodeDescriptor DefaultSourceDescriptor
        {
            // A new AENodeDescriptor is created on every read, so callers never share or change
            // one common default instance.
            get { return new AENodeDescriptor(); }
        }

        #endregion

        // Public properties

        #region Public Properties

        /// <summary>OPC server descriptor to be used for the operation.</summary>
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [Description("Gets or sets the OPC server descriptor that is an argument to the operation.")]
        [NotNull]
        public ServerDescriptor ServerDescriptor
        {
            get { return _serverDescriptor; }
            // Null is rejected here, which is why the getter can be marked NotNull; the
            // InvalidValue attribute above states the same rule for tests.
            set { Contract.Requires<ArgumentNullException>(value != null, "value"); _serverDescriptor = value; }
        }

        /// <summary>Contains fully qualified source name.</summary>
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [Description("Contains fully qualified source name.")]
        [NotNull]
        public AENodeDescriptor SourceDescriptor
        {
            get { return _sourceDescriptor; }
            // The same non-null rule applies as for ServerDescriptor.
            set { Contract.Requires<ArgumentNullException>(value != null, "value"); _sourceDescriptor = value; }
        }

        /// <summary>A condition name, identifying the condition that is being acknowledged.</summary>
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [DefaultValue(DefaultConditionName)]
        [Description("A condition name, identifying the condition that is being acknowledged.")]
        [NotNull]
        public string ConditionName
        {
            get { return _conditionName; }
            // An empty condition name is allowed; only null is rejected.
            set { Contract.Requires<ArgumentNullException>(value != null, "value"); _conditionName = value; }
        }

        /// <summary>An active time corresponding to the Source and Condition Name pair. In UTC.</summary>
        [PropertyBehavior(true)]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [InvalidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(ArgumentException))]
        [InvalidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(ArgumentException))]
        [DefaultValue(typeof(DateTime), "")] // The default must agree with the constructor default.
        [Description("An active time corresponding to the Source and Condition Name pair. In UTC.")]
        [RefreshProperties(RefreshProperties.All)]
        public DateTime ActiveTime
        {
            get { return _activeTime; }
            set
            {
                // Every path that sets the active time (the constructors, the deserializer and
                // ActiveTimeLocal) goes through this setter, so this check covers all of them.
                Contract.Requires<ArgumentException>(AEUtilities.IsValidTime(value), "value");
                _activeTime = value;
            }
        }

        /// <summary>An active time corresponding to the Source and Condition Name pair. In local time.</summary>
        [PropertyBehavior(false)]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [InvalidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(ArgumentException))]
        [InvalidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(ArgumentException))]
        [DefaultValue(typeof(DateTime), "")] // The default must agree with the constructor default.
        [Description("An active time corresponding to the Source and Condition Name pair. In local time.")]
        [RefreshProperties(RefreshProperties.All)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DateTime ActiveTimeLocal
        {
            // Nothing is stored for local time; every read converts the stored UTC value, so the
            // result depends on the time zone of the machine doing the reading.
            get { return ActiveTime.ToLocalTime(); }
            set
            {
                // The check uses the local-time rule rather than the UTC rule, because the
                // conversion to UTC happens only after the check passes.
                Contract.Requires<ArgumentException>(AEUtilities.IsValidTimeLocal(value), "value");
                // The local value is turned into UTC before it is stored, so ActiveTime stays the
                // single stored value and this property only converts on the way in and out.
                // Setting a local time and reading ActiveTime gives the same instant in UTC form.
                ActiveTime = value.ToUniversalTime();
            }
        }

        /// <summary>A server supplied "cookie".</summary>
        [PropertyBehavior(true)]
        [DefaultValue(0)] // The default must agree with the constructor default.
        [Description("A server supplied \"cookie\".")]
        public long Cookie { get; set; }

        /// <summary>A string passed in by the client, identifying who is acknowledging the condition.</summary>
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [DefaultValue("")]
        [Description("A string passed in by the client, identifying who is acknowledging the condition.")]
        [NotNull]
        public string AcknowledgerId
        {
            get { return _acknowledgerId; }
            // An empty string is allowed here; only null is rejected.
            set { Contract.Requires<ArgumentNullException>(value != null, "value"); _acknowledgerId = value; }
        }

        /// <summary>Comment string passed in by the client associated with acknowledging the condition.</summary>
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [DefaultValue(DefaultComment)]
        [Description("Comment string passed in by the client associated with acknowledging the condition.")]
        [NotNull]
        public string Comment
        {
            get { return _comment; }
            // An empty comment is accepted and is the default value.
            set { Contract.Requires<ArgumentNullException>(value != null, "value"); _comment = value; }
        }
        #endregion

        #region Public Methods

        // For details about Equals() implementation, see
        // http://msdn.microsoft.com/library/en-us/cpgenref/html/cpconequalsoperatorsmeaningfuloverrides.asp.
        /// <summary>Determines whether the specified <see cref="T:System.Object"/> is equal to the current
        /// <see cref="T:System.Object"/>.</summary>
        /// <returns>true if the specified <see cref="T:System.Object"/> is equal to the current
        /// <see cref="T:System.Object"/>; otherwise, false.</returns>
        public override bool Equals([CanBeNull] object obj)
        {
            // Comparing exact runtime types means an instance of a derived class is never equal to
            // an instance of this class, even when every shared property matches. This keeps
            // Equals symmetric.
            if (obj == null || GetType() != obj.GetType())
                return false;
            // The cast cannot fail, because the type check above has already confirmed the exact
            // type.
            var other = (AEAcknowledgeConditionArguments)obj;
            // The base comparison runs first, so inherited members such as State must also match.
            // The descriptor comparisons use the == operators of ServerDescriptor and
            // AENodeDescriptor, so their meaning of equality decides the result here.
            return
                base.Equals(other) &&
                other.ServerDescriptor == ServerDescriptor &&
                other.SourceDescriptor == SourceDescriptor &&
                other.ConditionName == ConditionName &&
                other.ActiveTime == ActiveTime &&
                other.Cookie == Cookie &&
                other.AcknowledgerId == AcknowledgerId &&
                other.Comment == Comment;
        }
        #endregion

        // Overridden methods

        #region Overridden Methods

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object"/>.
        /// </returns>
        public override int GetHashCode()
        {
            // Every property that Equals compares also goes into the hash, so equal instances
            // produce equal hash codes. The non-null rules on the string and descriptor properties
            // mean none of these calls meets null.
            return
                base.GetHashCode() ^ ServerDescriptor.GetHashCode() ^ SourceDescriptor.GetHashCode() ^
                ConditionName.GetHashCode() ^ ActiveTime.GetHashCode() ^ Cookie.GetHashCode() ^ AcknowledgerId.GetHashCode() ^
                Comment.GetHashCode();
        }

        /// <inheritdoc/>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            Contract.Requires<ArgumentNullException>(info != null, "info");
            // The base class writes its members first; the keys added below must not clash with
            // the keys it uses.
            base.GetObjectData(info, context);

            // Each key written here must match a key read in the deserialization constructor.
            info.AddValue("ServerDescriptor", ServerDescriptor);
            info.AddValue("SourceDescriptor", SourceDescriptor);
            info.AddValue("ConditionName", ConditionName);
            info.AddValue("ActiveTime", ActiveTime);
            // Cookie is written as a long, which matches the GetInt64 read in the deserialization
            // constructor.
            info.AddValue("Cookie", Cookie);
            info.AddValue("AcknowledgerId", AcknowledgerId);
            info.AddValue("Comment", Comment);
        }
        #endregion

        // Private methods

        #region Private Methods

        private void ResetServerDescriptor()
        {
            // This is what the designer's Reset command calls. It goes through the setter, which
            // accepts the value because the default is never null.
            ServerDescriptor = DefaultServerDescriptor;
        }

        private bool ShouldSerializeServerDescriptor()
        {
            // When this returns false, the designer leaves ServerDescriptor out of generated code
            // and shows it as unchanged.
            return ServerDescriptor != DefaultServerDescriptor;
        }

        private void ResetSourceDescriptor()
        {
            // Each reset assigns a new default instance, not a shared one.
            SourceDescriptor = DefaultSourceDescriptor;
        }

        private bool ShouldSerializeSourceDescriptor()
        {
            // A new default is built for each comparison, so the result depends on how the
            // AENodeDescriptor != operator defines equality.
            return SourceDescriptor != DefaultSourceDescriptor;
        }
        #endregion

        // Operators

        #region Operators

        /// <summary>
        /// Compares two references to objects for equality.
        /// </summary>
        /// <param name="left">The first reference to an object to compare.</param>
        /// <param name="right">The second reference to an object to compare.
        /// </param>
        /// <returns>
        /// <b>true</b> if the arguments are equal; otherwise, <b>false</b>.
        /// </returns>
        public static bool operator ==([CanBeNull] AEAcknowledgeConditionArguments left, [CanBeNull] AEAcknowledgeConditionArguments right)
        {
            // This also covers the case where both operands are null, which counts as equal.
            if (ReferenceEquals(left, right))
                return true;
            // Exactly one operand is null at this point, so the operands cannot be equal.
            if (ReferenceEquals(left, null) || ReferenceEquals(right, null))
                return false;
            // The non-null operands are handed to the virtual Equals, so the runtime type of the
            // left operand decides which override runs.
            return left.Equals(right);
        }

        /// <summary>
        /// Compares two references to objects for inequality.
        /// </summary>
        /// <param name="left">The first reference to an object to compare.</param>
        /// <param name="right">The second reference to an object to compare.
        /// </param>
        /// <returns>
        /// <b>true</b> if the arguments are not equal; otherwise, <b>false</b>.
        /// </returns>
        public static bool operator !=([CanBeNull] AEAcknowledgeConditionArguments left, [CanBeNull] AEAcknowledgeConditionArguments right)
        {
            // Defining inequality as the negation of == keeps the two operators consistent in
            // every case, including null operands.
            return !(left == right);
        }
        #endregion
    }
}

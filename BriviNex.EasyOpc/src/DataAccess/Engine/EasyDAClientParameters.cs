/*
 * Holds the tunable per-server settings of the Data Access client engine on top of the settings
 * that EasyClientParameters manages: topic timeouts and retrial period, three internal queue
 * capacities, the browse chunk size, two bucket-density values, and element-name case sensitivity.
 * Each property setter checks its range, stores the value, and raises a property change only when
 * the value differs. Equality, hashing, copying and XML serialization each handle the base members
 * first and then the same ten members of this class, so a new member has to be added to every one
 * of them. The explicit _EasyDAClientParameters members forward to base-class settings through
 * that COM-visible interface.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using System.Xml;

using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Threading.Utilities;
using BriviNex.BaseLib.Xml;
using BriviNex.EasyOpc.Engine;
// ReSharper disable CheckNamespace
// ReSharper disable InconsistentNaming
// ReSharper disable ArrangeThisQualifier
// ReSharper disable RedundantNameQualifier
// ReSharper disable RedundantCast
// ReSharper disable UnusedMember.Local
// ReSharper disable RedundantUsingDirective

namespace BriviNex.EasyOpc.DataAccess.Engine
{
    /// <summary>
    /// Contains parameters that influence operations that target a specific OPC server a whole.
    /// </summary>
    [Description("Contains parameters that influence operations that target a specific OPC server a whole.")]
    [DesignableAttribute]
    [Instances(typeof(EasyDAClientParameters))]
    [InstancesAttribute("BriviNex.EasyOpcClassicFactory.DataAccess.Engine.EasyDAClientParametersInstances, BriviNex.EasyOpcClassicFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [MembersFromAttribute(typeof(_EasyClientParameters))]
    [ComDefaultInterface(typeof(_EasyDAClientParameters))]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("ECC576D8-A7EC-4485-B4E5-32F927442583")]
    [Serializable]
    [CLSCompliant(true)]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    public class EasyDAClientParameters : EasyClientParameters, _EasyDAClientParameters
    {
        /// <summary>
        /// Defaults for the ten fields below. The properties' DefaultValue attributes use these
        /// same constants, so changing one here changes both the initial value and the designer
        /// default. The three time values are in milliseconds: 200 for the interval timeout, 5000
        /// for the total timeout and 10000 for the retrial period.
        /// </summary>
        public const int DefaultBrowseNodesChunk = 100;
        public const bool DefaultElementNameCaseSensitive = false;
        public const int DefaultLinkCallbackQueueSize = 2000;
        public const float DefaultPercentDeadbandBucketsPerDecade = 6f;
        public const int DefaultRequestQueueSize = 10000;
        public const int DefaultResponseQueueSize = 50000;
        public const int DefaultTopicProcessingIntervalTimeout = 200;
        public const int DefaultTopicProcessingTotalTimeout = 5000;
        public const int DefaultTopicRetrialPeriod = 10000;
        public const float DefaultUpdateRateBucketsPerDecade = 6f;

        /// <summary>
        /// Has no initializer, so it starts at false, which matches
        /// DefaultElementNameCaseSensitive; the attribute hides it from debugger variable views.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _elementNameCaseSensitive;
        /// <summary>
        /// Each remaining field starts at its constant, which is why the parameterless constructor
        /// needs no body.
        /// </summary>
        private int _browseNodesChunk = DefaultBrowseNodesChunk;
        private int _linkCallbackQueueSize = DefaultLinkCallbackQueueSize;
        private float _percentDeadbandBucketsPerDecade = DefaultPercentDeadbandBucketsPerDecade;
        private int _requestQueueSize = DefaultRequestQueueSize;
        private int _responseQueueSize = DefaultResponseQueueSize;
        private int _topicProcessingIntervalTimeout = DefaultTopicProcessingIntervalTimeout;
        private int _topicProcessingTotalTimeout = DefaultTopicProcessingTotalTimeout;
        private int _topicRetrialPeriod = DefaultTopicRetrialPeriod;
        private float _updateRateBucketsPerDecade = DefaultUpdateRateBucketsPerDecade;

        /// <summary>
        /// Constructor.
        /// </summary>
        public EasyDAClientParameters()
        {
        }

        /// <summary>
        /// Copy constructor (with base class).
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public EasyDAClientParameters([NotNull] EasyClientParameters clientParameters)
            : base(clientParameters)
        {
            // This check runs only after base(clientParameters) has already received the argument.
            // The lines that follow reset every member of this class to its default, so this
            // overload keeps only the base-class settings of the source. It is chosen at compile
            // time, so a source typed as EasyClientParameters gets defaults here even when it is
            // an EasyDAClientParameters at run time. ElementNameCaseSensitive is not listed
            // because a new object already holds false.
            Contract.Requires<ArgumentNullException>(clientParameters != null, nameof(clientParameters));
            this._browseNodesChunk = DefaultBrowseNodesChunk;
            this._linkCallbackQueueSize = DefaultLinkCallbackQueueSize;
            this._percentDeadbandBucketsPerDecade = DefaultPercentDeadbandBucketsPerDecade;
            this._requestQueueSize = DefaultRequestQueueSize;
            this._responseQueueSize = DefaultResponseQueueSize;
            this._topicProcessingIntervalTimeout = DefaultTopicProcessingIntervalTimeout;
            this._topicProcessingTotalTimeout = DefaultTopicProcessingTotalTimeout;
            this._topicRetrialPeriod = DefaultTopicRetrialPeriod;
            this._updateRateBucketsPerDecade = DefaultUpdateRateBucketsPerDecade;
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public EasyDAClientParameters([NotNull] EasyDAClientParameters clientParameters)
            : this((EasyClientParameters)clientParameters)
        {
            // The chained constructor has already copied the base settings and set defaults, and
            // this body then overwrites them with the source's values. Fields are assigned
            // directly, not through the setters, so no change notifications are raised and no
            // range checks run. Values read from an existing instance have already passed those
            // checks.
            Contract.Requires<ArgumentNullException>(clientParameters != null, nameof(clientParameters));
            this._browseNodesChunk = clientParameters.BrowseNodesChunk;
            this._elementNameCaseSensitive = clientParameters.ElementNameCaseSensitive;
            this._linkCallbackQueueSize = clientParameters.LinkCallbackQueueSize;
            this._percentDeadbandBucketsPerDecade = clientParameters.PercentDeadbandBucketsPerDecade;
            this._requestQueueSize = clientParameters.RequestQueueSize;
            this._responseQueueSize = clientParameters.ResponseQueueSize;
            this._topicProcessingIntervalTimeout = clientParameters.TopicProcessingIntervalTimeout;
            this._topicProcessingTotalTimeout = clientParameters.TopicProcessingTotalTimeout;
            this._topicRetrialPeriod = clientParameters.TopicRetrialPeriod;
            this._updateRateBucketsPerDecade = clientParameters.UpdateRateBucketsPerDecade;
        }

        #region Defaults

        /// <summary>
        /// Default object.
        /// </summary>
        [NotNull]
        public static EasyDAClientParameters Default => new EasyDAClientParameters();

        #endregion

        #region Equals

        /// <summary>
        /// Equality operator.
        /// </summary>
        public static bool operator ==([CanBeNull] EasyDAClientParameters clientParameters1, [CanBeNull] EasyDAClientParameters clientParameters2)
        {
            // Covers the same instance and also two nulls, which count as equal.
            if (ReferenceEquals(clientParameters1, clientParameters2))
            {
                return true;
            }

            // Exactly one side is null at this point, because two nulls returned above.
            if (ReferenceEquals(clientParameters1, null) || ReferenceEquals(clientParameters2, null))
            {
                return false;
            }

            // Defers to the virtual Equals, so the exact-type test and the member-by-member
            // comparison both apply. For example, two separate Default instances compare equal
            // here even though they are different objects.
            return clientParameters1.Equals(clientParameters2);
        }

        /// <summary>
        /// Inequality operator.
        /// </summary>
        public static bool operator !=([CanBeNull] EasyDAClientParameters clientParameters1, [CanBeNull] EasyDAClientParameters clientParameters2)
        {
            // Defined as the negation of == so the two operators cannot disagree.
            return !(clientParameters1 == clientParameters2);
        }
        #endregion

        #region Basic Properties

        /// <summary>
        /// Topic processing interval timeout, in milliseconds.
        /// </summary>
        [Description("Topic processing interval timeout. Number of milliseconds.")]
        [Editor("BriviNex.EasyOpc.Design.OpcNonZeroMillisecondsInt32Editor, BriviNex.EasyOpcClassicDesign, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
        [DefaultValue(DefaultTopicProcessingIntervalTimeout)]
        [PropertyBehavior(setValueChanges: true)]
        [ValidValue(-1)]
        [ValidValue(0x1)]
        [ValidValue(0x7FFFFFFF)]
        [ValidValue(2222)]
        [ValidValue(33333333)]
        [InvalidValue(0, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
        public int TopicProcessingIntervalTimeout
        {
            get
            {
                return this._topicProcessingIntervalTimeout;
            }
            set
            {
                // The attributes above list -1 and int.MaxValue as valid and 0 and int.MinValue as
                // invalid. This differs from TopicProcessingTotalTimeout, which also rejects -1.
                Contract.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsNonzeroTimeout(value));
                // Assigning the current value again is a no-op and raises no PropertyChanged;
                // every setter in this class follows this pattern.
                if (value != this._topicProcessingIntervalTimeout)
                {
                    this._topicProcessingIntervalTimeout = value;
                    this.OnPropertyChanged(nameof(TopicProcessingIntervalTimeout));
                }
            }
        }

        /// <summary>
        /// Topic processing total timeout, in milliseconds.
        /// </summary>
        [Description("Topic processing total timeout. Number of milliseconds.")]
        [Editor("BriviNex.EasyOpc.Design.OpcNonZeroMillisecondsInt32Editor, BriviNex.EasyOpcClassicDesign, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
        [DefaultValue(DefaultTopicProcessingTotalTimeout)]
        [PropertyBehavior(setValueChanges: true)]
        [ValidValue(0x1)]
        [ValidValue(2222)]
        [ValidValue(0x7FFFFFFF)]
        [ValidValue(33333333)]
        [InvalidValue(0, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
        public int TopicProcessingTotalTimeout
        {
            get
            {
                return this._topicProcessingTotalTimeout;
            }
            set
            {
                // Only strictly positive values pass. For example, 1 and int.MaxValue are
                // accepted, while 0, -1 and int.MinValue throw ArgumentOutOfRangeException.
                Contract.Requires<ArgumentOutOfRangeException>(value > 0);
                if (value != this._topicProcessingTotalTimeout)
                {
                    this._topicProcessingTotalTimeout = value;
                    this.OnPropertyChanged(nameof(TopicProcessingTotalTimeout));
                }
            }
        }

        /// <summary>
        /// Percent deadband buckets per decade.
        /// </summary>
        [Description("Number of buckets per decade of percent deadband.")]
        [PropertyBehavior(setValueChanges: true)]
        [RefreshProperties(RefreshProperties.All)]
        [DefaultValue(DefaultPercentDeadbandBucketsPerDecade)]
        [ValidValue(1E-45f)]
        [ValidValue(100f)]
        [ValidValue(222222f)]
        [ValidValue(3.40282347E+38f)]
        [InvalidValue(-3.40282347E+38f, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1f, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1E-45f, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(float.NaN, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(float.NegativeInfinity, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(0f, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(float.PositiveInfinity, typeof(ArgumentOutOfRangeException))]
        public float PercentDeadbandBucketsPerDecade
        {
            get
            {
                return this._percentDeadbandBucketsPerDecade;
            }
            set
            {
                // NaN fails the value > 0f test because every comparison with NaN is false, so
                // this single test rejects NaN, zero and all negatives, and IsInfinity rejects
                // positive infinity. The smallest positive subnormal, 1E-45f, is accepted.
                Contract.Requires<ArgumentOutOfRangeException>(!float.IsInfinity(value) && value > 0f);
                // NaN can never be stored, so this != test behaves as plain value equality and a
                // repeated value raises no notification.
                if (value != this._percentDeadbandBucketsPerDecade)
                {
                    // The RefreshProperties.All attribute on this property tells a property grid
                    // to re-read all displayed values after this change.
                    this._percentDeadbandBucketsPerDecade = value;
                    this.OnPropertyChanged(nameof(PercentDeadbandBucketsPerDecade));
                }
            }
        }

        /// <summary>
        /// Update rate buckets per decade.
        /// </summary>
        [Description("Number of buckets per decade of update rate.")]
        [PropertyBehavior(setValueChanges: true)]
        [RefreshProperties(RefreshProperties.All)]
        [DefaultValue(DefaultUpdateRateBucketsPerDecade)]
        [ValidValue(1E-45f)]
        [ValidValue(100f)]
        [ValidValue(222222f)]
        [ValidValue(3.40282347E+38f)]
        [InvalidValue(-1E-45f, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1f, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-3.40282347E+38f, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(float.NaN, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(float.NegativeInfinity, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(0f, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(float.PositiveInfinity, typeof(ArgumentOutOfRangeException))]
        public float UpdateRateBucketsPerDecade
        {
            get
            {
                return this._updateRateBucketsPerDecade;
            }
            set
            {
                // Same rule as PercentDeadbandBucketsPerDecade: the value must be finite and
                // greater than zero, so NaN, zero, negatives and either infinity are all rejected.
                Contract.Requires<ArgumentOutOfRangeException>(!float.IsInfinity(value) && value > 0f);
                if (value != this._updateRateBucketsPerDecade)
                {
                    this._updateRateBucketsPerDecade = value;
                    this.OnPropertyChanged(nameof(UpdateRateBucketsPerDecade));
                }
            }
        }
        #endregion

        #region Advanced Properties

        /// <summary>
        /// Indicates whether the element names in the OPC server are case sensitive.
        /// </summary>
        [Description("Indicates whether the element names in the OPC server are case sensitive.")]
        [PropertyBehavior(setValueChanges: true)]
        [DefaultValue(DefaultElementNameCaseSensitive)]
        [ValidValue(false)]
        [ValidValue(true)]
        public bool ElementNameCaseSensitive
        {
            get
            {
                return this._elementNameCaseSensitive;
            }
            set
            {
                // Both values are valid, so this setter has no range check and only skips the
                // notification when nothing changes.
                if (value == this._elementNameCaseSensitive)
                {
                    return;
                }

                this._elementNameCaseSensitive = value;
                this.OnPropertyChanged(nameof(ElementNameCaseSensitive));
            }
        }

        /// <summary>
        /// Request queue size.
        /// </summary>
        [Description("Size of the internal queue that holds requests related to operations on OPC items.")]
        [PropertyBehavior(setValueChanges: true)]
        [DefaultValue(DefaultRequestQueueSize)]
        [ValidValue(1)]
        [ValidValue(2222)]
        [ValidValue(33333333)]
        [ValidValue(0x7FFFFFFF)]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(0, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
        public int RequestQueueSize
        {
            get
            {
                return this._requestQueueSize;
            }
            set
            {
                // The capacity must be at least 1. Zero and any negative value throw, and
                // int.MaxValue is accepted.
                Contract.Requires<ArgumentOutOfRangeException>(value >= 1);
                if (value != this._requestQueueSize)
                {
                    this._requestQueueSize = value;
                    this.OnPropertyChanged(nameof(RequestQueueSize));
                }
            }
        }

        /// <summary>
        /// Link callback queue size.
        /// </summary>
        [Description("Size of the internal queue that holds callback data from the OPC server.")]
        [PropertyBehavior(setValueChanges: true)]
        [DefaultValue(DefaultLinkCallbackQueueSize)]
        [ValidValue(1)]
        [ValidValue(2222)]
        [ValidValue(33333333)]
        [ValidValue(0x7FFFFFFF)]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(0, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
        public int LinkCallbackQueueSize
        {
            get
            {
                return this._linkCallbackQueueSize;
            }
            set
            {
                // Same lower bound of 1 as RequestQueueSize.
                Contract.Requires<ArgumentOutOfRangeException>(value >= 1);
                if (value != this._linkCallbackQueueSize)
                {
                    this._linkCallbackQueueSize = value;
                    this.OnPropertyChanged(nameof(LinkCallbackQueueSize));
                }
            }
        }

        /// <summary>
        /// Response queue size.
        /// </summary>
        [Description("Size of the internal queue that holds responses related to operations on OPC items.")]
        [PropertyBehavior(setValueChanges: true)]
        [DefaultValue(DefaultResponseQueueSize)]
        [ValidValue(1)]
        [ValidValue(2222)]
        [ValidValue(33333333)]
        [ValidValue(0x7FFFFFFF)]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(0, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
        public int ResponseQueueSize
        {
            get
            {
                return this._responseQueueSize;
            }
            set
            {
                // Same lower bound of 1 as the other two queue sizes; the default of 50000 is the
                // largest of the three.
                Contract.Requires<ArgumentOutOfRangeException>(value >= 1);
                if (value != this._responseQueueSize)
                {
                    this._responseQueueSize = value;
                    this.OnPropertyChanged(nameof(ResponseQueueSize));
                }
            }
        }

        /// <summary>
        /// Browse nodes chunk.
        /// </summary>
        [Description("Number of nodes requested in one call when browsing for OPC branches or leaves.")]
        [PropertyBehavior(setValueChanges: true)]
        [DefaultValue(DefaultBrowseNodesChunk)]
        [ValidValue(1)]
        [ValidValue(2222)]
        [ValidValue(33333333)]
        [ValidValue(0x7FFFFFFF)]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(0, typeof(ArgumentOutOfRangeException))]
        public int BrowseNodesChunk
        {
            get
            {
                return this._browseNodesChunk;
            }
            set
            {
                // At least one node per call; int.MaxValue is accepted.
                Contract.Requires<ArgumentOutOfRangeException>(value >= 1);
                if (value != this._browseNodesChunk)
                {
                    this._browseNodesChunk = value;
                    this.OnPropertyChanged(nameof(BrowseNodesChunk));
                }
            }
        }

        /// <summary>
        /// Topic retrial period, in milliseconds.
        /// </summary>
        [Description("Topic retrial period. Number of milliseconds.")]
        [Editor("BriviNex.EasyOpc.Design.OpcMillisecondsInt32Editor, BriviNex.EasyOpcClassicDesign, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
        [DefaultValue(DefaultTopicRetrialPeriod)]
        [PropertyBehavior(setValueChanges: true)]
        [ValidValue(-1)]
        [ValidValue(0x1)]
        [ValidValue(0x7FFFFFFF)]
        [ValidValue(2222)]
        [ValidValue(33333333)]
        [InvalidValue(0, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
        public int TopicRetrialPeriod
        {
            get
            {
                return this._topicRetrialPeriod;
            }
            set
            {
                // Same rule as TopicProcessingIntervalTimeout: the attributes list -1 as valid and
                // 0 and int.MinValue as invalid.
                Contract.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsNonzeroTimeout(value));
                if (value != this._topicRetrialPeriod)
                {
                    this._topicRetrialPeriod = value;
                    this.OnPropertyChanged(nameof(TopicRetrialPeriod));
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Copies the parameters to another object.
        /// </summary>
        /// <param name="target">The object to copy the parameters to.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public void CopyTo([NotNull] EasyDAClientParameters target)
        {
            // The base settings are copied first. Each member is then assigned through the
            // target's setters, so the target re-checks every range and raises PropertyChanged
            // only for members whose value actually differs. Copying onto an equal object raises
            // no notifications from this class. This differs from the copy constructor, which
            // writes fields directly.
            Contract.Requires<ArgumentNullException>(target != null, nameof(target));
            base.CopyTo(target);
            target.BrowseNodesChunk = this.BrowseNodesChunk;
            target.ElementNameCaseSensitive = this.ElementNameCaseSensitive;
            target.LinkCallbackQueueSize = this.LinkCallbackQueueSize;
            target.PercentDeadbandBucketsPerDecade = this.PercentDeadbandBucketsPerDecade;
            target.RequestQueueSize = this.RequestQueueSize;
            target.ResponseQueueSize = this.ResponseQueueSize;
            target.TopicProcessingIntervalTimeout = this.TopicProcessingIntervalTimeout;
            target.TopicProcessingTotalTimeout = this.TopicProcessingTotalTimeout;
            target.TopicRetrialPeriod = this.TopicRetrialPeriod;
            target.UpdateRateBucketsPerDecade = this.UpdateRateBucketsPerDecade;
        }
        #endregion

        #region Overridden Object Methods
        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        public override bool Equals([CanBeNull] Object obj)
        {
            // Requires the exact same run-time type, so a derived instance is never equal to a
            // plain EasyDAClientParameters. That keeps a.Equals(b) and b.Equals(a) in agreement. A
            // null argument returns false.
            if (((object)obj == null) || (this.GetType() != obj.GetType()))
            {
                return false;
            }

            // The cast cannot fail, because the type check above has already passed.
            return this.MembersEqual((EasyDAClientParameters)obj);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        public override int GetHashCode()
        {
            // ReSharper disable once NonReadonlyMemberInGetHashCode
            return base.GetHashCode() ^
                this.BrowseNodesChunk.GetHashCode() ^
                this.ElementNameCaseSensitive.GetHashCode() ^
                this.LinkCallbackQueueSize.GetHashCode() ^
                this.PercentDeadbandBucketsPerDecade.GetHashCode() ^
                this.RequestQueueSize.GetHashCode() ^
                this.ResponseQueueSize.GetHashCode() ^
                this.TopicProcessingIntervalTimeout.GetHashCode() ^
                this.TopicProcessingTotalTimeout.GetHashCode() ^
                this.TopicRetrialPeriod.GetHashCode() ^
                this.UpdateRateBucketsPerDecade.GetHashCode();
        }
        #endregion

        #region Specific Implementation of _EasyDAClientParameters

        #region _EasyDAClientParameters Members

        /// <summary>
        /// Forwards through the base interface so that both interfaces read and write the same
        /// stored value.
        /// </summary>
        [Description("Indicates execution contexts in which the OPC server object is to be run.")]
        int _EasyDAClientParameters.ExecutionContext
        {
            get { return ((_EasyClientParameters)this).ExecutionContext; }
            set { ((_EasyClientParameters)this).ExecutionContext = value; }
        }

        /// <summary>
        /// Forwards to the _Parameters implementation, so both names refer to one stored value.
        /// </summary>
        string _EasyDAClientParameters.StandardName
        {
            get { return ((_Parameters)this).StandardName; }
            set { ((_Parameters)this).StandardName = value; }
        }

        /// <summary>
        /// Read-only, and produced by ToString.
        /// </summary>
        string _EasyDAClientParameters.DisplayString
        {
            get { return this.ToString(); }
        }

        /// <summary>
        /// Exposes the run-time type through the interface by calling object.GetType.
        /// </summary>
        Type _EasyDAClientParameters.GetType()
        {
            return this.GetType();
        }
        #endregion

        #endregion

        #region Virtualized Implementation of EasyClientParameters

        /// <summary>
        /// Indicates whether the contents of this object equals to the contents of another object.
        /// </summary>
        /// <param name="clientParameters">The object with which to compare this one.</param>
        /// <returns>
        /// True if the methods contents are equal.
        /// </returns>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool MembersEqual([NotNull] EasyDAClientParameters clientParameters)
        {
            // The && chain stops at the first mismatch, and base-class members are compared first.
            // These ten members are the same ones that GetHashCode combines, so equal objects
            // produce equal hash codes.
            Contract.Requires<ArgumentNullException>(clientParameters != null, nameof(clientParameters));
            return
                // Base class
                base.MembersEqual(clientParameters) &&
                // Other members of this class
                (clientParameters.BrowseNodesChunk == this.BrowseNodesChunk) &&
                (clientParameters.ElementNameCaseSensitive == this.ElementNameCaseSensitive) &&
                (clientParameters.LinkCallbackQueueSize == this.LinkCallbackQueueSize) &&
                (clientParameters.PercentDeadbandBucketsPerDecade == this.PercentDeadbandBucketsPerDecade) &&
                (clientParameters.RequestQueueSize == this.RequestQueueSize) &&
                (clientParameters.ResponseQueueSize == this.ResponseQueueSize) &&
                (clientParameters.TopicProcessingIntervalTimeout == this.TopicProcessingIntervalTimeout) &&
                (clientParameters.TopicProcessingTotalTimeout == this.TopicProcessingTotalTimeout) &&
                (clientParameters.TopicRetrialPeriod == this.TopicRetrialPeriod) &&
                (clientParameters.UpdateRateBucketsPerDecade == this.UpdateRateBucketsPerDecade);
        }
        #endregion

        #region Implementation of IXmlSerializable
        /// <summary>
        /// Namespace URI shared by every element this class reads and writes. ReadXmlElement and
        /// WriteXmlElement must use the same value or reading fails to match the element names.
        /// </summary>
        private const string XmlNs = "http://schemas.datacontract.org/2004/07/BriviNex.EasyOpc.DataAccess.Engine";

        /// <summary>
        /// Reads data from XML.
        /// </summary>
        protected override void ReadXmlElement(XmlReader reader)
        {
            Contract.Requires<ArgumentNullException>(reader != null, nameof(reader));
            // The base elements come first in the stream. The reader then consumes elements in
            // sequence, so the order below must match WriteXmlElement exactly. Note that
            // PercentDeadbandBucketsPerDecade precedes LinkCallbackQueueSize in both methods.
            base.ReadXmlElement(reader);
            // Values are assigned through the property setters, so an out-of-range value in the
            // XML throws ArgumentOutOfRangeException. For example, a BrowseNodesChunk element
            // containing 0 fails here, and any elements after it are not applied.
            this.BrowseNodesChunk = reader.ReadElementContentAsInt("BrowseNodesChunk", XmlNs);
            this.ElementNameCaseSensitive = reader.ReadElementContentAsBoolean("ElementNameCaseSensitive", XmlNs);
            this.PercentDeadbandBucketsPerDecade = reader.ReadElementContentAsFloat("PercentDeadbandBucketsPerDecade", XmlNs);
            this.LinkCallbackQueueSize = reader.ReadElementContentAsInt("LinkCallbackQueueSize", XmlNs);
            this.RequestQueueSize = reader.ReadElementContentAsInt("RequestQueueSize", XmlNs);
            this.ResponseQueueSize = reader.ReadElementContentAsInt("ResponseQueueSize", XmlNs);
            this.TopicProcessingIntervalTimeout = reader.ReadElementContentAsInt("TopicProcessingIntervalTimeout", XmlNs);
            this.TopicProcessingTotalTimeout = reader.ReadElementContentAsInt("TopicProcessingTotalTimeout", XmlNs);
            this.TopicRetrialPeriod = reader.ReadElementContentAsInt("TopicRetrialPeriod", XmlNs);
            this.UpdateRateBucketsPerDecade = reader.ReadElementContentAsFloat("UpdateRateBucketsPerDecade", XmlNs);
        }

        /// <summary>
        /// Writes data to XML.
        /// </summary>
        protected override void WriteXmlElement(XmlWriter writer)
        {
            Contract.Requires<ArgumentNullException>(writer != null, nameof(writer));
            // The base settings are written first, mirroring the read order in ReadXmlElement.
            base.WriteXmlElement(writer);
            // Each member is written as a separate element in the same sequence that
            // ReadXmlElement expects, with one element per property.
            writer.WriteElementStringAsInt("BrowseNodesChunk", XmlNs, this.BrowseNodesChunk);
            writer.WriteElementStringAsBoolean("ElementNameCaseSensitive", XmlNs, this.ElementNameCaseSensitive);
            writer.WriteElementStringAsFloat("PercentDeadbandBucketsPerDecade", XmlNs, this.PercentDeadbandBucketsPerDecade);
            writer.WriteElementStringAsInt("LinkCallbackQueueSize", XmlNs, this.LinkCallbackQueueSize);
            writer.WriteElementStringAsInt("RequestQueueSize", XmlNs, this.RequestQueueSize);
            writer.WriteElementStringAsInt("ResponseQueueSize", XmlNs, this.ResponseQueueSize);
            writer.WriteElementStringAsInt("TopicProcessingIntervalTimeout", XmlNs, this.TopicProcessingIntervalTimeout);
            writer.WriteElementStringAsInt("TopicProcessingTotalTimeout", XmlNs, this.TopicProcessingTotalTimeout);
            writer.WriteElementStringAsInt("TopicRetrialPeriod", XmlNs, this.TopicRetrialPeriod);
            // UpdateRateBucketsPerDecade is the last element written and the last one read back,
            // so new members should be appended here and in ReadXmlElement at the same position.
            writer.WriteElementStringAsFloat("UpdateRateBucketsPerDecade", XmlNs, this.UpdateRateBucketsPerDecade);
        }
        #endregion
    }
}

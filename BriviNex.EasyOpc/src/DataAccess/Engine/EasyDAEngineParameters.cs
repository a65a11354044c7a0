using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing.Design;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Threading.Utilities;
using BriviNex.EasyOpc.Engine;

namespace BriviNex.EasyOpc.DataAccess.Engine
{
    /// <summary>
    /// Contains parameters that are perpetually shared among all instances of the OPC Data Access client object.
    /// </summary>
    [Serializable]
    [Designable]
    [Instances(typeof(EasyDAEngineParameters))]
    [Instances("BriviNex.EasyOpcClassicFactory.DataAccess.Engine.EasyDAEngineParametersInstances, BriviNex.EasyOpcClassicFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_EasyDAEngineParameters))]
    [Guid("AF0219F3-663C-4163-BAB9-07ECEC3BC17D")]
    [CLSCompliant(true)]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [MembersFrom(typeof(_EasyEngineParameters))]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Description("Contains parameters that are perpetually shared among all instances of the OPC Data Access client object.")]
    public class EasyDAEngineParameters :
        EasyEngineParameters, _EasyDAEngineParameters
    {
        /// <exclude />
        private int _clientLruSize = DefaultClientLruSize;
        /// <exclude />
        private int _maxClientAge = DefaultMaxClientAge;
        /// <exclude />
        private int _maxTopicAge = DefaultMaxTopicAge;
        /// <exclude />
        private int _topicLruSize = DefaultTopicLruSize;

        /// <exclude />
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "ClientAge")]
        public const int DefaultMaxClientAge = 5000;
        /// <exclude />
        public const int DefaultMaxTopicAge = 1000;
        /// <exclude />
        public const int DefaultClientLruSize = 200;
        /// <exclude />
        public const int DefaultTopicLruSize = 100000;

        #region Constructors

        /// <summary>
        /// Creates an instance and initializes it with default values.
        /// </summary>
        public EasyDAEngineParameters()
        {
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="engineParameters">
        /// Instance to create a copy of.
        /// </param>
        /// <remarks>
        /// This constructor creates a copy of an existing instance.
        /// </remarks>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public EasyDAEngineParameters([NotNull] EasyEngineParameters engineParameters)
            : base(engineParameters)
        {
            // The base constructor has already been given the argument by the time this check
            // runs.
            Requires.NotNull(engineParameters, nameof(engineParameters));

            // A plain EasyEngineParameters carries no DA-specific values, so these four start at
            // their defaults instead of copied values.
            _maxClientAge = DefaultMaxClientAge;
            _maxTopicAge = DefaultMaxTopicAge;
            _clientLruSize = DefaultClientLruSize;
            _topicLruSize = DefaultTopicLruSize;
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="engineParameters">
        /// Instance to create a copy of.
        /// </param>
        /// <remarks>
        /// This constructor creates a copy of an existing instance.
        /// </remarks>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public EasyDAEngineParameters([NotNull] EasyDAEngineParameters engineParameters)
            : this((EasyEngineParameters)engineParameters)
        {
            Requires.NotNull(engineParameters, nameof(engineParameters));

            // The chained constructor has set the four defaults, and they are now overwritten from
            // the source. The fields are assigned directly, so no setter check runs and no
            // PropertyChanged is raised.
            _maxClientAge = engineParameters.MaxClientAge;
            _maxTopicAge = engineParameters.MaxTopicAge;
            _clientLruSize = engineParameters.ClientLruSize;
            _topicLruSize = engineParameters.TopicLruSize;
        }
        #endregion

        /// <summary>
        /// A predefined instance of the <see cref="EasyDAEngineParameters"/> class initialized to default values.
        /// </summary>
        /// <remarks>
        /// This static property returns a new instance of the <see cref="EasyDAEngineParameters"/> class on each access.
        /// </remarks>
        [NotNull]
        public static EasyDAEngineParameters Default { get { return new EasyDAEngineParameters(); } }

        /// <summary>
        /// Determines whether two specified instances of the <see cref="EasyDAEngineParameters"/> class are equal.
        /// </summary>
        /// <param name="engineParameters1">The first value to compare.</param>
        /// <param name="engineParameters2">The second value to compare.</param>
        /// <returns>
        /// true if <paramref name="engineParameters1"/> and <paramref name="engineParameters2"/> are equal; otherwise, false.
        /// </returns>
        public static bool operator ==([CanBeNull] EasyDAEngineParameters engineParameters1, [CanBeNull] EasyDAEngineParameters engineParameters2)
        {
            // The same reference, including both being null, counts as equal, and Equals is never
            // called on a null left operand.
            if (ReferenceEquals(engineParameters1, engineParameters2))
                return true;
            // If exactly one side is null, they are unequal. Both operands are non-null after
            // this.
            if (ReferenceEquals(engineParameters1, null) || ReferenceEquals(engineParameters2, null))
                return false;
            return engineParameters1.Equals(engineParameters2);
        }

        /// <summary>
        /// Determines whether two specified instances of the <see cref="EasyDAEngineParameters"/> class are not equal.
        /// </summary>
        /// <param name="engineParameters1">The first value to compare.</param>
        /// <param name="engineParameters2">The second value to compare.</param>
        /// <returns>
        /// true if <paramref name="engineParameters1"/> and <paramref name="engineParameters2"/> are not equal; otherwise, false.
        /// </returns>
        public static bool operator !=([CanBeNull] EasyDAEngineParameters engineParameters1, [CanBeNull] EasyDAEngineParameters engineParameters2)
        {
            // Defined through == so the two operators always give opposite results.
            return !(engineParameters1 == engineParameters2);
        }

        /// <summary>
        /// Maximum client age. Number of milliseconds.
        /// </summary>
        [Description("Maximum client age. Number of milliseconds.")]
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
        [DefaultValue(DefaultMaxClientAge)]
        [PropertyBehavior(true)]
        [InvalidValue(int.MinValue, typeof(System.ArgumentOutOfRangeException))]
        [InvalidValue(-4444, typeof(System.ArgumentOutOfRangeException))]
        [ValidValue(0)]
        [ValidValue(-1)]
        [ValidValue(1)]
        [ValidValue(33333333)]
        [ValidValue(2147483647)]
        [ValidValue(2222)]
        [Editor("BriviNex.EasyOpc.Design.OpcMillisecondsInt32Editor, BriviNex.EasyOpcClassicDesign, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
        public int MaxClientAge
        {
            get { return _maxClientAge; }
            set
            {
                // IsValidTimeout decides the range. The test attributes above list 0, -1 and
                // int.MaxValue as accepted and -4444 and int.MinValue as rejected.
                Contract.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsValidTimeout(value));
                // Assigning the current value raises no PropertyChanged.
                if (value == _maxClientAge)
                    return;
                _maxClientAge = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Maximum topic age. Number of milliseconds.
        /// </summary>
        [Description("Maximum topic age. Number of milliseconds.")]
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
        [DefaultValue(DefaultMaxTopicAge)]
        [PropertyBehavior(true)]
        [InvalidValue(int.MinValue, typeof(System.ArgumentOutOfRangeException))]
        [InvalidValue(-4444, typeof(System.ArgumentOutOfRangeException))]
        [ValidValue(2147483647)]
        [ValidValue(0)]
        [ValidValue(-1)]
        [ValidValue(1)]
        [ValidValue(33333333)]
        [ValidValue(2222)]
        [Editor("BriviNex.EasyOpc.Design.OpcMillisecondsInt32Editor, BriviNex.EasyOpcClassicDesign, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
        public int MaxTopicAge
        {
            get { return _maxTopicAge; }
            set
            {
                // Same range rule as MaxClientAge. An invalid value throws before the field
                // changes.
                Contract.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsValidTimeout(value));
                if (value == _maxTopicAge)
                    return;
                _maxTopicAge = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Client LRU size. Maximum number of OPC servers the engine can be connected to at a same time.
        /// </summary>
        [Description("Client LRU size. Maximum number of OPC servers the engine can be connected to at a same time.")]
        [DefaultValue(DefaultClientLruSize)]
        [PropertyBehavior(true)]
        [InvalidValue(int.MinValue, typeof(System.ArgumentOutOfRangeException))]
        [InvalidValue(-1, typeof(System.ArgumentOutOfRangeException))]
        [InvalidValue(0, typeof(System.ArgumentOutOfRangeException))]
        [ValidValue(1)]
        [ValidValue(2222)]
        [ValidValue(33333333)]
        [ValidValue(2147483647)]
        public int ClientLruSize
        {
            get { return _clientLruSize; }
            set
            {
                // At least one entry must fit, so 0 and any negative size throw
                // ArgumentOutOfRangeException.
                Contract.Requires<ArgumentOutOfRangeException>(value >= 1);
                // An unchanged value raises no notification.
                if (value == _clientLruSize)
                    return;
                _clientLruSize = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Topic LRU size. Maximum number of OPC items the engine can be connected to at a same time.
        /// </summary>
        [Description("Topic LRU size. Maximum number of OPC items the engine can be connected to at a same time.")]
        [DefaultValue(DefaultTopicLruSize)]
        [PropertyBehavior(true)]
        [InvalidValue(int.MinValue, typeof(System.ArgumentOutOfRangeException))]
        [InvalidValue(-1, typeof(System.ArgumentOutOfRangeException))]
        [InvalidValue(0, typeof(System.ArgumentOutOfRangeException))]
        [ValidValue(1)]
        [ValidValue(2222)]
        [ValidValue(33333333)]
        [ValidValue(2147483647)]
        public int TopicLruSize
        {
            get { return _topicLruSize; }
            set
            {
                // Same rule as ClientLruSize: sizes of 0 or below throw.
                Contract.Requires<ArgumentOutOfRangeException>(value >= 1);
                if (value == _topicLruSize)
                    return;
                _topicLruSize = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Copies all members of this instance to another instance.
        /// </summary>
        /// <param name="target">
        /// Instance to copy members to.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public void CopyTo([NotNull] EasyDAEngineParameters target)
        {
            Requires.NotNull(target, nameof(target));

            // Shared members are copied first. The four DA-specific ones then go through the
            // target's setters, which validate and notify only on change.
            base.CopyTo(target);

            target.ClientLruSize = ClientLruSize;
            target.MaxClientAge = MaxClientAge;
            target.MaxTopicAge = MaxTopicAge;
            target.TopicLruSize = TopicLruSize;
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <returns>
        /// true if the specified object is equal to the current object; otherwise, false.
        /// </returns>
        /// <param name="obj">The object to compare with the current object. </param><filterpriority>2</filterpriority>
        public override bool Equals([CanBeNull] object obj)
        {
            // Check for null and compare run-time types.
            if (obj == null || GetType() != obj.GetType())
                return false;

            // The cast cannot fail because the runtime types are identical. A derived instance
            // therefore never equals a base one.
            var item = (EasyDAEngineParameters)obj;
            // All member comparison lives in MembersEqual, so a derived type can extend it without
            // changing Equals.
            return MembersEqual(item);
        }

        /// <inheritdoc />
        /// <exclude/>
        public override int GetHashCode()
        {
            // Hashes the same four values MembersEqual compares, combined with the base hash, so
            // instances that compare equal on them hash alike.
            return base.GetHashCode() ^ ClientLruSize.GetHashCode()
                ^ MaxClientAge.GetHashCode() ^ MaxTopicAge.GetHashCode() ^ TopicLruSize.GetHashCode();
        }

        string _EasyDAEngineParameters.DisplayString
        {
            // COM clients get the same text as ToString.
            get { return ToString(); }
        }

        string _EasyDAEngineParameters.StandardName
        {
            // Forwards to the _Parameters implementation so every interface shares one name.
            get { return ((_Parameters)this).StandardName; }
            set { ((_Parameters)this).StandardName = value; }
        }

        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool MembersEqual([NotNull] EasyDAEngineParameters engineParameters)
        {
            // Equals never passes null here because it returns false for null first.
            Requires.NotNull(engineParameters, nameof(engineParameters));

            // Base members are compared first, and && stops at the first difference.
            return base.MembersEqual(engineParameters)
                   && engineParameters.ClientLruSize == ClientLruSize
                   && engineParameters.MaxClientAge == MaxClientAge
                   && engineParameters.MaxTopicAge == MaxTopicAge
                   && engineParameters.TopicLruSize == TopicLruSize;
        }

        Type _EasyDAEngineParameters.GetType()
        {
            // Object.GetType is not reachable through the COM interface, so the runtime type is
            // exposed here.
            return GetType();
        }
    }
}

using System;
using System.ComponentModel;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.DataAccess
{
    /// <summary>
    /// Contains subscription parameters, such as the requested update rate.
    /// </summary>
    [Serializable]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_DAGroupParameters))]
    [CLSCompliant(true)]
    [MembersFrom(typeof(_Parameters))]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Description("Contains subscription parameters, such as the requested update rate.")]
    public class DAGroupParameters : Parameters, _DAGroupParameters
    {
        /// <exclude />
        public const int DefaultLocale = 0;
        /// <exclude />
        public const float DefaultPercentDeadband = 0f;
        /// <exclude />
        public const int DefaultRequestedUpdateRate = 1000;

        private int _locale = DefaultLocale;
        private float _percentDeadband = DefaultPercentDeadband;
        private int _requestedUpdateRate = DefaultRequestedUpdateRate;

        /// <summary>
        /// Creates an instance and initializes it with default values.
        /// </summary>
        public DAGroupParameters()
        {
        }

        /// <summary>
        /// Creates an instance with the given update rate and percent deadband, and the default locale.
        /// </summary>
        public DAGroupParameters(int requestedUpdateRate, float percentDeadband)
            : this(requestedUpdateRate, percentDeadband, DefaultLocale)
        {
        }

        /// <summary>
        /// Creates an instance with the given update rate, percent deadband and locale.
        /// </summary>
        public DAGroupParameters(int requestedUpdateRate, float percentDeadband, int locale)
        {
            RequestedUpdateRate = requestedUpdateRate;
            PercentDeadband = percentDeadband;
            Locale = locale;
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="groupParameters">Instance to create a copy of.</param>
        public DAGroupParameters([NotNull] DAGroupParameters groupParameters)
        {
            Contract.Requires<ArgumentNullException>(groupParameters != null, nameof(groupParameters));

            _locale = groupParameters.Locale;
            _percentDeadband = groupParameters.PercentDeadband;
            _requestedUpdateRate = groupParameters.RequestedUpdateRate;
        }

        /// <summary>
        /// A new instance initialized to default values, on each access.
        /// </summary>
        [NotNull]
        public static DAGroupParameters Default => new DAGroupParameters();

        /// <summary>
        /// Equality of all members.
        /// </summary>
        public static bool operator ==([CanBeNull] DAGroupParameters left, [CanBeNull] DAGroupParameters right)
        {
            if (ReferenceEquals(left, right))
                return true;
            if (ReferenceEquals(left, null) || ReferenceEquals(right, null))
                return false;
            return left.Equals(right);
        }

        /// <summary>
        /// Inequality of any member.
        /// </summary>
        public static bool operator !=([CanBeNull] DAGroupParameters left, [CanBeNull] DAGroupParameters right)
        {
            return !(left == right);
        }

        /// <summary>
        /// The language (LCID) to be used by the server when returning values; 0 for the server's default.
        /// </summary>
        [Description("The language to be used by the server when returning values.")]
        [DefaultValue(DefaultLocale)]
        public int Locale
        {
            get { return _locale; }
            set { _locale = value; }
        }

        /// <summary>
        /// The percent change in an item value that will cause an update.
        /// </summary>
        [Description("The percent change in an item value that will cause an update.")]
        [DefaultValue(DefaultPercentDeadband)]
        public float PercentDeadband
        {
            get { return _percentDeadband; }
            set
            {
                Contract.Requires<ArgumentOutOfRangeException>(DAUtilities.IsValidPercentDeadband(value));
                _percentDeadband = value;
            }
        }

        /// <summary>
        /// The requested update rate (how often should the updates be received). In milliseconds.
        /// </summary>
        [Description("The requested update rate (how often should the updates be received). In milliseconds.")]
        [DefaultValue(DefaultRequestedUpdateRate)]
        public int RequestedUpdateRate
        {
            get { return _requestedUpdateRate; }
            set
            {
                Contract.Requires<ArgumentOutOfRangeException>(DAUtilities.IsValidUpdateRate(value));
                _requestedUpdateRate = value;
            }
        }

        /// <summary>
        /// Returns a copy of this object.
        /// </summary>
        [NotNull]
        public DAGroupParameters Clone()
        {
            return new DAGroupParameters(this);
        }

        /// <summary>
        /// Copies properties of this object to the given target object.
        /// </summary>
        public void CopyTo([NotNull] DAGroupParameters target)
        {
            Contract.Requires<ArgumentNullException>(target != null, nameof(target));

            target.Locale = Locale;
            target.PercentDeadband = PercentDeadband;
            target.RequestedUpdateRate = RequestedUpdateRate;
        }

        /// <inheritdoc />
        public override bool Equals([CanBeNull] object obj)
        {
            if (obj == null || GetType() != obj.GetType())
                return false;
            var other = (DAGroupParameters)obj;
            return other.Locale == Locale && other.PercentDeadband == PercentDeadband &&
                   other.RequestedUpdateRate == RequestedUpdateRate;
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            return Locale ^ PercentDeadband.GetHashCode() ^ RequestedUpdateRate;
        }

        #region _DAGroupParameters

        string _DAGroupParameters.DisplayString => ToString();

        string _DAGroupParameters.StandardName
        {
            get { return ((_Parameters)this).StandardName; }
            set { ((_Parameters)this).StandardName = value; }
        }

        Type _DAGroupParameters.GetType() => GetType();

        void _DAGroupParameters.CopyTo(object target)
        {
            CopyTo((DAGroupParameters)target);
        }

        #endregion
    }
}

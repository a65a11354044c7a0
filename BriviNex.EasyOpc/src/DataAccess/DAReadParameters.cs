using System;
using System.ComponentModel;
using System.Diagnostics.Contracts;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.DataAccess
{
    /// <summary>
    /// Contains parameters for OPC read operations, such as the data source or value age.
    /// </summary>
    [Serializable]
    [CLSCompliant(true)]
    [MembersFrom(typeof(_Parameters))]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Description("Contains parameters for OPC read operations, such as the data source or value age.")]
    public class DAReadParameters : Parameters
    {
        /// <exclude />
        public const DADataSource DefaultDataSource = DADataSource.ByValueAge;
        /// <exclude />
        public const int DefaultValueAge = 1000;

        private DADataSource _dataSource = DefaultDataSource;
        private int _valueAge = DefaultValueAge;

        /// <summary>
        /// Creates an instance and initializes it with default values.
        /// </summary>
        public DAReadParameters()
        {
        }

        /// <summary>
        /// Creates an instance that reads by the given value age.
        /// </summary>
        /// <param name="valueAge">The maximum age, in milliseconds, of an acceptable value.</param>
        public DAReadParameters(int valueAge)
            : this(DADataSource.ByValueAge, valueAge)
        {
        }

        /// <summary>
        /// Creates an instance with the given data source and value age.
        /// </summary>
        public DAReadParameters(DADataSource dataSource, int valueAge)
        {
            DataSource = dataSource;
            ValueAge = valueAge;
        }

        /// <summary>
        /// A new instance initialized to default values, on each access, so that a caller may
        /// change the one it gets.
        /// </summary>
        [NotNull]
        public static DAReadParameters Default => new DAReadParameters();

        /// <summary>
        /// Equality of all members.
        /// </summary>
        public static bool operator ==([CanBeNull] DAReadParameters left, [CanBeNull] DAReadParameters right)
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
        public static bool operator !=([CanBeNull] DAReadParameters left, [CanBeNull] DAReadParameters right)
        {
            return !(left == right);
        }

        /// <summary>
        /// Selects the data source for OPC reads (from device, from OPC cache, or by value age).
        /// </summary>
        [Description("Selects the data source for OPC reads (from device, from OPC cache, or dynamically determined).")]
        [DefaultValue(DefaultDataSource)]
        public DADataSource DataSource
        {
            get { return _dataSource; }
            set { _dataSource = value; }
        }

        /// <summary>
        /// The maximum age, in milliseconds, of an acceptable value; used when the data source is
        /// <see cref="DADataSource.ByValueAge"/>.
        /// </summary>
        [Description("The maximum age, in milliseconds, of an acceptable value.")]
        [DefaultValue(DefaultValueAge)]
        public int ValueAge
        {
            get { return _valueAge; }
            set
            {
                Contract.Requires<ArgumentOutOfRangeException>(DAUtilities.IsValidValueAge(value));
                _valueAge = value;
            }
        }

        /// <inheritdoc />
        public override bool Equals([CanBeNull] object obj)
        {
            if (obj == null || GetType() != obj.GetType())
                return false;
            var other = (DAReadParameters)obj;
            return other.DataSource == DataSource && other.ValueAge == ValueAge;
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            return DataSource.GetHashCode() ^ ValueAge;
        }
    }
}

using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Connectivity
{
    /// <summary>
    /// Specifies the directions of arguments that are passed to the method in external connectivity technology.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field)]
    // COMVisibleFromInterface:
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [SuppressMessage("Microsoft.Design", "CA1019:DefineAccessorsForAttributeArguments")]
    [ComVisible(false)]
    public sealed class ArgumentDirectionsAttribute : Attribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ArgumentDirectionsAttribute"/> class.
        /// </summary>
        /// <param name="argumentDirections">The argument directions.</param>
        public ArgumentDirectionsAttribute(ArgumentDirections argumentDirections)
        {
            // The value is fixed here. The private setter means it cannot change after
            // construction.
            ArgumentDirections = argumentDirections;
        }

        /// <summary>
        /// The default value of the <see cref="ArgumentDirections"/> property.
        /// </summary>
        public const ArgumentDirections DefaultArgumentDirections = ArgumentDirections.InputOutput;

        /// <summary>
        /// Gets the argument directions.
        /// </summary>
        public ArgumentDirections ArgumentDirections { get; private set; }

        /// <summary>Performs the actual check of determining whether this instance is equal to the specified object.</summary>
        /// <param name="obj">The <see cref="T:System.Object"/> to compare with this instance.</param>
        /// <returns>true if the instances are equal; otherwise, false.</returns>
        public override bool Equals([CanBeNull] object obj)
        {
            // A null obj is handled first, so the typed Equals below always receives a non-null
            // argument.
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            var other = obj as ArgumentDirectionsAttribute;
            return (other != null) && Equals(other);
        }

        /// <summary>Returns the hash code for this instance.</summary>
        /// <returns>
        /// A 32-bit signed integer that is the hash code for this instance.
        /// </returns>
        public override int GetHashCode()
        {
            // 397 is an odd multiplier that spreads the base hash before the XOR. Because
            // base.GetHashCode is included, this hash must stay consistent with the base.Equals
            // check in the typed Equals.
            return base.GetHashCode() * 397 ^ ArgumentDirections.GetHashCode();
        }

        /// <summary>Determines whether the values of this instance are the same as the values of the default instance of the current attribute class.</summary>
        /// <returns>true if this instance is the default attribute for the class; otherwise, false.</returns>
        [SuppressMessage("Microsoft.Performance", "CA1820:TestForEmptyStringsUsingStringLength")]
        public override bool IsDefaultAttribute()
        {
            // This must match DefaultArgumentDirections. If the constant changes, this line has to
            // change with it.
            return ArgumentDirections == ArgumentDirections.InputOutput;
        }

        /// <summary>
        /// Determines whether the specified <see cref="ArgumentDirectionsAttribute"/> instances are considered equal.
        /// </summary>
        /// <param name="left">The first <see cref="ArgumentDirectionsAttribute"/> to compare.</param>
        /// <param name="right">The second <see cref="ArgumentDirectionsAttribute"/> to compare. </param>
        /// <returns>true if both instances are equal; otherwise, false.</returns>
        public static bool operator ==(
            [CanBeNull] ArgumentDirectionsAttribute left,
            [CanBeNull] ArgumentDirectionsAttribute right)
        {
            // The static object.Equals handles two nulls (true) or one null (false) before calling
            // the override.
            return Equals(left, right);
        }

        /// <summary>
        /// Determines whether the specified <see cref="ArgumentDirectionsAttribute"/> instances are not considered equal.
        /// </summary>
        /// <param name="left">The first <see cref="ArgumentDirectionsAttribute"/> to compare.</param>
        /// <param name="right">The second <see cref="ArgumentDirectionsAttribute"/> to compare. </param>
        /// <returns>true if both instances are not equal; otherwise, false.</returns>
        public static bool operator !=(
            [CanBeNull] ArgumentDirectionsAttribute left,
            [CanBeNull] ArgumentDirectionsAttribute right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        /// Attribute.Equals compares the type and field values by reflection. The extra direction
        /// comparison makes the rule explicit.
        /// </summary>
        private bool Equals([NotNull] ArgumentDirectionsAttribute other)
        {
            return base.Equals(other) && (ArgumentDirections == other.ArgumentDirections);
        }

    }
}

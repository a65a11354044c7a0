/*
 * Equality and inequality operators for property element collections; both null or the same
 * instance count as equal, exactly one null counts as unequal, and otherwise the result comes from
 * Equals.
 */
using System;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.DataAccess.AddressSpace
{
    partial class DAPropertyElementCollection
    {
        /// <summary>
        /// Equals operator.
        /// </summary>
        public static bool operator ==([CanBeNull] DAPropertyElementCollection propertyElementCollection1,
            [CanBeNull] DAPropertyElementCollection propertyElementCollection2)
        {
            if (ReferenceEquals(propertyElementCollection1, propertyElementCollection2))
                return true;

            // Trap the case where only one is null to avoid stack overflow
            if (ReferenceEquals(propertyElementCollection1, null) || ReferenceEquals(propertyElementCollection2, null))
                return false;

            // Equals requires the same runtime type and compares elements in order with
            // SequenceEqual, so the same elements in a different order are unequal.
            return propertyElementCollection1.Equals(propertyElementCollection2);
        }

        /// <summary>
        /// Not-equals operator.
        /// </summary>
        public static bool operator !=([CanBeNull] DAPropertyElementCollection propertyElementCollection1,
            [CanBeNull] DAPropertyElementCollection propertyElementCollection2)
        {
            // Built on == so the two operators can never disagree.
            return !(propertyElementCollection1 == propertyElementCollection2);
        }
    }
}

using JetBrains.Annotations;

namespace BriviNex.BaseLib.Algorithms
{
    partial class FlyweightSelector<TInstanceParameters, TAdaptableParameters>
    {
        /// <summary>
        /// Determines whether the members of this selector are equal to those of another one: the same four
        /// members that <see cref="GetHashCode"/> uses.
        /// </summary>
        /// <param name="other">The selector to compare with.</param>
        /// <returns>True if all the members are equal.</returns>
        protected bool MembersEqual([NotNull] FlyweightSelector<TInstanceParameters, TAdaptableParameters> other)
        {
            return Equals(other.Differentiator, Differentiator)
                && Equals(other.InstanceParameters, InstanceParameters)
                && (other.Isolated == Isolated)
                && Equals(other.IsolatedParameters, IsolatedParameters);
        }
    }
}

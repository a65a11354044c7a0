using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Algorithms
{
    /// <summary>
    /// A method that returns an integer-based preference of a candidate, so that it
    /// is possible to prefer candidate with higher numbers.
    /// </summary>
    ///<typeparam name="T">Candidate type.</typeparam>
    ///<param name="candidate">Candidate to check.</param>
    ///<param name="index">Candidate index.</param>
    ///<param name="detail">Detail as to why the candidate was/was not chosen.</param>
    ///<returns>
    /// Candidate preference. Preferring higher numbers.
    /// </returns>
    [ComVisible(false)]
    public delegate int CandidatePreference<in T>([CanBeNull] T candidate, int index,
        [CanBeNull] out string detail);
}

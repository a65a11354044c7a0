using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Algorithms
{
    /// <summary>
    /// A method that checks whether a candidate is acceptable.
    /// </summary>
    ///<typeparam name="T">Candidate type.</typeparam>
    ///<param name="candidate">Candidate to check.</param>
    ///<param name="index">Candidate index.</param>
    ///<param name="reason">Reason why the candidate was/was not accepted.</param>
    ///<returns>
    /// True if the candidate passes the check.
    /// </returns>
    [ComVisible(false)]
    public delegate bool CandidateCheck<in T>([CanBeNull] T candidate, int index,
        [CanBeNull] out string reason);
}

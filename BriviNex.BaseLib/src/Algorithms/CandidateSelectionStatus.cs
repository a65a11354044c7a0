using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Algorithms
{
    /// <summary>
    /// Status of a candidate in the selection process.
    /// </summary>
    [ComVisible(false)]
    public enum CandidateSelectionStatus
    {
        /// <summary>
        /// Values rise as a candidate passes each stage, so a higher number means it got further in
        /// selection.
        /// </summary>
        Invalid = 0,
        /// <summary>
        /// Valid but excluded before any acceptance check ran.
        /// </summary>
        ValidNotEligible = 1,
        EligibleNotAccepted = 2,
        /// <summary>
        /// Accepted, but another candidate ranked higher.
        /// </summary>
        AcceptedNotWinner = 3,
        Winner = 4,
    }
}

/*
 * Picks the index of the best candidate in an array by passing each one through three
 * caller-supplied delegates in turn: a validity check, an eligibility check, then an integer
 * preference score. Only candidates that pass both checks are scored, and a candidate replaces the
 * current leader only when its score is strictly greater, so ties keep the earliest index. The
 * full FindWinner overload also fills two arrays parallel to the candidates: a status for each,
 * and the text from the delegate that stopped or scored it. MakeSelectionCandidateReport turns
 * those two arrays into a one-line summary, and the short overload calls the full one and drops
 * them.
 */
namespace BriviNex.BaseLib.Algorithms
{
    #region Using Directives

    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Text;
    using JetBrains.Annotations;
    using System.Runtime.InteropServices;

    #endregion

    /// <summary>
    /// A utility class for selecting an optimum candidate in a finite set of candidates.
    /// </summary>
    [ComVisible(false)]
    public static class OptimumSelector
    {
        #region FindWinner

        /// <summary>
        /// Finds an optimum candidate from the given collection of candidates.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods",
            Justification = AnnotationConstants.UnchangedPropagatedJustification)]
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "4#",
            Justification = AnnotationConstants.InterfaceJustification)]
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "5#",
            Justification = AnnotationConstants.InterfaceJustification)]
        public static int FindWinner<T>([NotNull] T[] candidates, [NotNull] CandidateCheck<T> validity, [NotNull] CandidateCheck<T> eligibility, [NotNull] CandidatePreference<T> preference)
        {
            // Contract
            Contract.Requires<ArgumentNullException>(candidates != null, nameof(candidates));
            Contract.Requires<ArgumentNullException>(validity != null, nameof(validity));
            Contract.Requires<ArgumentNullException>(eligibility != null, nameof(eligibility));
            Contract.Requires<ArgumentNullException>(preference != null, nameof(preference));

            // Implementation
            CandidateSelectionStatus[] selectionStatusArray;
            object[] selectionArgumentsArray;
            // The status and argument arrays are built by the full overload and then discarded;
            // only the winning index is returned.
            int result = FindWinner(candidates, validity, eligibility, preference, out selectionStatusArray, out selectionArgumentsArray);
            return result;
        }

        /// <summary>
        /// Finds an optimum candidate from the given collection of candidates.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods",
            Justification = AnnotationConstants.UnchangedPropagatedJustification)]
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "4#",
            Justification = AnnotationConstants.InterfaceJustification)]
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "5#",
            Justification = AnnotationConstants.InterfaceJustification)]
        public static int FindWinner<T>([NotNull] T[] candidates, [NotNull] CandidateCheck<T> validity, [NotNull] CandidateCheck<T> eligibility, [NotNull] CandidatePreference<T> preference,
            [NotNull] out CandidateSelectionStatus[] selectionStatusArray, [NotNull] out object[] selectionArgumentsArray)
        {
            // Contract
            Contract.Requires<ArgumentNullException>(candidates != null, nameof(candidates));
            Contract.Requires<ArgumentNullException>(validity != null, nameof(validity));
            Contract.Requires<ArgumentNullException>(eligibility != null, nameof(eligibility));
            Contract.Requires<ArgumentNullException>(preference != null, nameof(preference));

            // Implementation
            int winnerIndex = -1;
            // Starting at -1 means a score of 0 or more beats the empty start, but a score of -1
            // or lower is never accepted. Example: eligible candidates scored [-3, -1] both stay
            // EligibleNotAccepted and the method returns -1.
            int winnerPreference = -1;

            int candidatesLength = candidates.Length;
            // Both arrays are indexed like candidates; an empty candidates array gives two empty
            // arrays and a result of -1.
            selectionStatusArray = new CandidateSelectionStatus[candidatesLength];
            selectionArgumentsArray = new object[candidatesLength];
            for (int index = 0; index < candidatesLength; index++)
            {
                // Iterate through all candidates
                T candidate = candidates[index];

                // A default state for each candidate is "Invalid"
                selectionStatusArray[index] = CandidateSelectionStatus.Invalid;

                // Validity check
                string validityArgument;
                // The delegate gets the candidate's index as well as the candidate; its text is
                // stored only when it rejects, and a passing candidate's validity text is dropped.
                bool isValid = validity(candidate, index, out validityArgument);
                if (!isValid)
                {
                    // State "Invalid" stays
                    selectionArgumentsArray[index] = validityArgument;
                    continue;
                }
                // Valid, not necessarily eligible
                selectionStatusArray[index] = CandidateSelectionStatus.ValidNotEligible;

                // Eligibility check
                string eligibilityArgument;
                // Runs only for valid candidates; as with validity, its text is kept only on
                // rejection.
                bool isEligible = eligibility(candidate, index, out eligibilityArgument);
                if (!isEligible)
                {
                    // State "ValidNotEligible" stays
                    selectionArgumentsArray[index] = eligibilityArgument;
                    continue;
                }
                // Eligible, not necessarily accepted
                selectionStatusArray[index] = CandidateSelectionStatus.EligibleNotAccepted;

                // Preference calculation
                string preferenceArgument;
                int currentPreference = preference(candidate, index, out preferenceArgument);
                // The preference text is stored whether or not the candidate is accepted; no
                // earlier step wrote to this slot, because they store text only when they reject.
                selectionArgumentsArray[index] = preferenceArgument;
                // The strict comparison keeps the first of equal scores. Example: scores [5, 7, 7]
                // leave index 0 AcceptedNotWinner, index 1 Winner and index 2 EligibleNotAccepted,
                // and the method returns 1.
                bool isAccepted = (currentPreference > winnerPreference);
                if (!isAccepted)
                {
                    // State "EligibleNotAccepted" stays
                    continue;
                }
                // Accepted, not necessarily the winner
                selectionStatusArray[index] = CandidateSelectionStatus.AcceptedNotWinner;

                // Current candidate becomes the new winner
                winnerPreference = currentPreference;
                // A candidate that leads for a while and is then overtaken keeps
                // AcceptedNotWinner; only the final leader is upgraded after the loop.
                winnerIndex = index;
            }
            // Process the overall winner
            if (winnerIndex != -1)
            {
                // There is a winner
                selectionStatusArray[winnerIndex] = CandidateSelectionStatus.Winner;
            }
            // -1 when no candidate was accepted, and then no entry has the Winner status.
            return winnerIndex;
        }

        #endregion

        /// <summary>
        /// Provides a simple text report about candidates' status, created from the out parameters generated by the selection method.
        /// </summary>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods",
            Justification = AnnotationConstants.UnchangedPropagatedJustification)]
        public static string MakeSelectionCandidateReport([NotNull] CandidateSelectionStatus[] selectionStatusArray, [NotNull] object[] selectionArgumentsArray)
        {
            // Contract
            Contract.Requires<ArgumentNullException>(selectionStatusArray != null, nameof(selectionStatusArray));
            Contract.Requires<ArgumentNullException>(selectionArgumentsArray != null, nameof(selectionArgumentsArray));
            // The arrays must be parallel, as FindWinner builds them, because entries are paired
            // by index.
            Contract.Requires(selectionStatusArray.Length == selectionArgumentsArray.Length);
            Contract.Ensures(Contract.Result<string>() != null);

            // Implementation
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append("[");
            for (int index = 0; index < selectionStatusArray.Length; index++)
            {
                if (index != 0)
                    stringBuilder.Append(", ");

                // Each entry is the index and the status name, followed by the stored text in
                // parentheses when it is not null. Example: statuses [Invalid, Winner] with texts
                // ["offline", null] give "[0:Invalid(offline), 1:Winner]."
                stringBuilder.AppendFormat("{0}:{1}", index, selectionStatusArray[index]);
                object argument = selectionArgumentsArray[index];
                if (argument != null)
                    stringBuilder.AppendFormat("({0})", argument);
            }

            // With empty arrays the loop adds nothing and the report is "[].".
            stringBuilder.Append("]");
            stringBuilder.Append(".");

            string result = stringBuilder.ToString();
            return result;
        }
    }
}

namespace BriviNex.BaseLib
{
    /// <summary>
    /// Justifications and constraints used in code analysis and annotation attributes.
    /// </summary>
    public static class AnnotationConstants
    {
        /// <summary>
        /// Justification for code that is shaped by Code Contracts.
        /// </summary>
        public const string CodeContractsJustification = "Required by Code Contracts.";

        /// <summary>
        /// Justification for code that is shaped by the code annotator.
        /// </summary>
        public const string AnnotatorJustification = "Required by the code annotator.";

        /// <summary>
        /// Justification for code that is shaped by the interface it implements.
        /// </summary>
        public const string InterfaceJustification = "Required by the interface.";

        /// <summary>
        /// Justification for a value that is propagated unchanged.
        /// </summary>
        public const string UnchangedPropagatedJustification = "The value is propagated unchanged.";

        /// <summary>
        /// Constraint that holds in the typical use scenario.
        /// </summary>
        public const string TypicalUseScenarioConstraint = "Holds in the typical use scenario.";
    }
}

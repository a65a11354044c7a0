// ReSharper disable UnusedMember.Global
namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    /// <summary>
    /// Contains parameters that influence the behavior of just this instance of the component.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.CLSCompliant(false)]
    // ReSharper disable once InconsistentNaming
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [BriviNex.BaseLib.Annotations.InterfaceKind(BriviNex.BaseLib.Annotations.ComInterfaceKind.AutoDual)]
    [BriviNex.BaseLib.Annotations.MembersFrom(typeof(BriviNex.BaseLib._Parameters))]
    [System.Runtime.InteropServices.Guid("6EC497D4-DAFD-44FE-808B-E75B7B44D2FF")]
    [System.ComponentModel.Description("Contains parameters that influence the behavior of just this instance of the component.")]
    public interface _EasyAEInstanceParameters
    {
        #region Methods inherited from System.Object
        /// <summary>
        /// System.Object's members are declared again because interfaces do not inherit them, and
        /// COM callers see only what this interface declares.
        /// </summary>
        [JetBrains.Annotations.CanBeNull]
        [System.ComponentModel.Description("Returns a string that represents the current object.")]
        string ToString();

        /// <summary>
        /// CA1720 is suppressed so the parameter keeps Object.Equals' name obj.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
        [System.ComponentModel.Description("Determines whether the specified object is equal to the current object.")]
        bool Equals([JetBrains.Annotations.CanBeNull] object obj);

        /// <summary>
        /// Paired with Equals for COM callers.
        /// </summary>
        [System.ComponentModel.Description("Returns a hash code for the current object.")]
        int GetHashCode();

        /// <summary>
        /// Keeping GetType as a method with Object's name requires the CA1716 and CA1024
        /// suppressions.
        /// </summary>
        [JetBrains.Annotations.CanBeNull]
        [System.ComponentModel.Description("Gets the Type of the current instance.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        System.Type GetType();
        #endregion

        /// <summary>
        /// DispId 0 marks the COM default member.
        /// </summary>
        [JetBrains.Annotations.CanBeNull]
        [System.Runtime.InteropServices.DispId(0)]
        string DisplayString { [System.ComponentModel.Description("The display string for the current object.")] get; }

        /// <summary>
        /// The setter accepts null, while the getter is annotated never to return null. A
        /// combination without a standard name is described as having an empty name.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        string StandardName { [System.ComponentModel.Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")] get; [param: JetBrains.Annotations.CanBeNull] set; }

        /// <summary>
        /// Both object-valued properties are annotated non-null and pair null with
        /// ArgumentNullException, so each must always hold a parameter object. This one carries the
        /// hold periods described as reducing load on the server.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(System.ArgumentNullException))]
        EasyAEClientHoldPeriods HoldPeriods { [System.ComponentModel.Description("Specifies optimization parameters that reduce the load on the OPC server.")] get; set; }

        /// <summary>
        /// Follows the same null rule as HoldPeriods. It holds the common mode parameters.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(System.ArgumentNullException))]
        EasyAEClientMode Mode { [System.ComponentModel.Description("Specifies common parameters.")] get; set; }
    }
}

/*
 * Groups the parameter sets that all instances of the component share into one COM-visible dual
 * interface. Four object-valued properties each hold their own parameter object: server-level
 * client settings, engine-level settings, link settings for event subscriptions, and machine-level
 * settings such as those for browsing for servers. Machine is named through
 * BriviNex.EasyOpc.Engine, while the other three types are named without qualification. All four
 * are annotated non-null and pair null with ArgumentNullException. A group can therefore be
 * replaced by assigning another object, but not cleared.
 */
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    /// <summary>
    /// Parameters that are always shared by all instances of the component.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.CLSCompliant(false)]
    // ReSharper disable once InconsistentNaming
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [BriviNex.BaseLib.Annotations.InterfaceKind(BriviNex.BaseLib.Annotations.ComInterfaceKind.AutoDual)]
    [BriviNex.BaseLib.Annotations.MembersFrom(typeof(BriviNex.BaseLib._Parameters))]
    [System.Runtime.InteropServices.Guid("4BF84E81-52FC-4736-817C-C1A8100E7E43")]
    [System.ComponentModel.Description("Parameters that are always shared by all instances of the component.")]
    // ReSharper disable once InconsistentNaming
    public interface _EasyAESharedParameters
    {
        #region Methods inherited from System.Object
        /// <summary>
        /// System.Object's members are declared again because an interface does not inherit them,
        /// and COM callers see only this interface's members.
        /// </summary>
        [JetBrains.Annotations.CanBeNull]
        [System.ComponentModel.Description("Returns a string that represents the current object.")]
        string ToString();

        /// <summary>
        /// CA1720 is suppressed so the parameter matches Object.Equals' name obj.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
        [System.ComponentModel.Description("Determines whether the specified object is equal to the current object.")]
        bool Equals([JetBrains.Annotations.CanBeNull] object obj);

        /// <summary>
        /// Exposed together with Equals.
        /// </summary>
        [System.ComponentModel.Description("Returns a hash code for the current object.")]
        int GetHashCode();

        /// <summary>
        /// The CA1024 and CA1716 suppressions let GetType keep Object's method form and name.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [System.ComponentModel.Description("Gets the Type of the current Link.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        [JetBrains.Annotations.CanBeNull]
        System.Type GetType();
        #endregion

        /// <summary>
        /// DispId 0 makes this read-only string the COM default member.
        /// </summary>
        [JetBrains.Annotations.CanBeNull]
        [System.Runtime.InteropServices.DispId(0)]
        string DisplayString { [System.ComponentModel.Description("The display string for the current object.")] get; }

        /// <summary>
        /// Annotated non-null on get and nullable on set. The Description treats empty as having no
        /// standard name.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        string StandardName { [System.ComponentModel.Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")] get; [param: JetBrains.Annotations.CanBeNull] set; }

        /// <summary>
        /// Holds the parameters for operations that target one OPC server as a whole.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(System.ArgumentNullException))]
        EasyAEClientParameters Client { [System.ComponentModel.Description("Contains parameters that influence operations that target a specific OPC server as a whole.")] get; set; }

        /// <summary>
        /// Holds the engine-level, global parameters, as opposed to per-server or per-link ones.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(System.ArgumentNullException))]
        EasyAEEngineParameters Engine { [System.ComponentModel.Description("Contains parameters that influence the behavior of the component on the engine (global) level.")] get; set; }

        /// <summary>
        /// The CX5202 suppression covers this description text, whose quoted word is escaped as \"
        /// inside the attribute string.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(System.ArgumentNullException))]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_EasyOPC")]
        EasyAELinkParameters Link { [System.ComponentModel.Description("A \"link\" represents a live subscription connection to OPC events. Contains parameters that influence how EasyOPC works with OPC event subscriptions.")] get; set; }

        /// <summary>
        /// Holds the parameters for operations aimed at a computer rather than at one OPC server,
        /// such as browsing for servers.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(System.ArgumentNullException))]
        BriviNex.EasyOpc.Engine.EasyMachineParameters Machine { [System.ComponentModel.Description("Contains parameters related to operations that target a specific computer but not a specific OPC server, such as browsing for OPC servers using various methods.")] get; set; }
    }
}

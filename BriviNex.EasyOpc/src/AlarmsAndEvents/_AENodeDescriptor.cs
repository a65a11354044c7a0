/*
 * Declares the COM-visible automation interface that identifies an OPC Alarms&Events node, either
 * an area or a source. A node can be named by qualified name, node path, node ID or browse path.
 * In the string forms, the empty string marks the root and null means the value is unknown. The
 * interface also offers matching against another descriptor, cloning, and rendering as an argument
 * string.
 */
namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    #region Interfaces

    /// <summary>
    /// Contains information necessary to identify an OPC Alarms&amp;Events node (area or source), such as its QualifiedName.
    /// </summary>
    [System.ComponentModel.Description("Contains information necessary to identify an OPC Alarms&Events node (area or source), such as its QualifiedName.")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_QualifiedName")]
    [BriviNex.BaseLib.Annotations.MembersFrom(typeof(_NodeDescriptor))]
    [System.CLSCompliant(false)]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("51B70D4E-D4E6-4ADE-8AF4-1348873B213B")]
    [BriviNex.BaseLib.Annotations.InterfaceKindAttribute(BriviNex.BaseLib.Annotations.ComInterfaceKind.AutomationVisibleInterface)]
    public interface _AENodeDescriptor
    {
        #region Object Members

        /// <summary>
        /// The System.Object members are repeated for automation clients, and implementing classes
        /// meet them with their inherited methods.
        /// </summary>
        [System.ComponentModel.Description("Returns a string that represents the current object.")]
        [JetBrains.Annotations.CanBeNull]
        string ToString();

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
        [System.ComponentModel.Description("Determines whether the specified object is equal to the current object.")]
        bool Equals([JetBrains.Annotations.CanBeNull] object obj);

        [System.ComponentModel.Description("Returns a hash code for the current object.")]
        int GetHashCode();

        [System.ComponentModel.Description("Gets the Type of the current instance.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [JetBrains.Annotations.CanBeNull]
        System.Type GetType();

        #endregion

        [System.Runtime.InteropServices.DispId(0)]
        [JetBrains.Annotations.CanBeNull]
        string DisplayString
        {
            [System.ComponentModel.Description("The display string for the current object.")]
            get;
        }

        /// <summary>
        /// Renders the whole descriptor as key=value pairs joined by semicolons, so a descriptor
        /// with two values set yields two pairs in one string. The result is annotated never null.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        string ArgumentString
        {
            [System.ComponentModel.Description("The node descriptor in form of an argument string, i.e. a key=value pairs separated by semicolons.")]
            get;
        }

        [JetBrains.Annotations.CanBeNull]
        BriviNex.BaseLib.Browsing.BrowsePath BrowsePath
        {
            [System.ComponentModel.Description("Specifies the browse path for the OPC node.")]
            get;
            set;
        }

        /// <summary>
        /// IsNull and IsRoot are different states. IsNull means neither a node ID nor a browse path
        /// is given, while the root is a known node whose string forms are empty rather than null.
        /// </summary>
        bool IsNull
        {
            [System.ComponentModel.Description("Determines whether the node descriptor is null, i.e. specifies neither node ID nor a browse path.")]
            get;
        }

        bool IsRoot
        {
            [System.ComponentModel.Description("Determines whether this object describes a root of the address space.")]
            get;
        }

        /// <summary>
        /// This is a three-state string: null means unknown, empty means the root, and any other
        /// value names a node. NodeId is read-only here, unlike NodePath and QualifiedName.
        /// </summary>
        [JetBrains.Annotations.CanBeNull]
        string NodeId
        {
            [System.ComponentModel.Description("Contains node identifier (empty string for the root, null reference if unknown).")]
            get;
        }

        /// <summary>
        /// By its contract this is used only with OPC XML, so otherwise it can stay null, which
        /// means unknown.
        /// </summary>
        [JetBrains.Annotations.CanBeNull]
        string NodePath
        {
            [System.ComponentModel.Description("Contains node path (empty string for the root, null reference if unknown). Only used with OPC XML.")]
            get;
            set;
        }

        /// <summary>
        /// The parameter is object rather than AENodeDescriptor, so automation clients can pass an
        /// untyped value. It is annotated never null.
        /// </summary>
        [System.ComponentModel.Description("Determines whether the node descriptor matches another node descriptor.")]
        bool Match([JetBrains.Annotations.NotNull] object other);

        [JetBrains.Annotations.CanBeNull]
        string QualifiedName
        {
            [System.ComponentModel.Description("Contains OPC qualified name (empty string for the root, null reference if unknown).")]
            get;
            set;
        }

        /// <summary>
        /// The return type is the class AENodeDescriptor, annotated never null, so callers get a
        /// typed object back.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        [System.ComponentModel.Description("Creates a new object that is a copy of the current instance.")]
        AENodeDescriptor Clone();
    }

    #endregion
}

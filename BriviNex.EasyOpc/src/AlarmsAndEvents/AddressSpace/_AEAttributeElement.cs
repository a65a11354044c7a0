/*
 * Declares the COM-visible automation interface for an OPC event attribute element, which holds a
 * numeric attribute ID, a description text and a VARTYPE data type. COM clients reach it under a
 * fixed GUID. DisplayString has dispatch ID 0, so it acts as the default member. The System.Object
 * members are repeated so that they can also be called through the interface.
 */
namespace BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace
{
    #region Interfaces

    /// <summary>
    /// Contains information gathered about an OPC event attribute.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_ProgID")]
    [System.CLSCompliant(false)]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [System.ComponentModel.Description("Contains information gathered about an OPC event attribute.")]
    [System.Runtime.InteropServices.Guid("E7A357CA-667F-4D1F-8A25-D0D148567E29")]
    [BriviNex.BaseLib.Annotations.InterfaceKindAttribute(BriviNex.BaseLib.Annotations.ComInterfaceKind.AutomationVisibleInterface)]
    public interface _AEAttributeElement
    {
        #region Object Members

        /// <summary>
        /// Repeating the System.Object members on this interface makes them reachable by COM
        /// automation clients. An implementing class satisfies them with its inherited object
        /// methods, so it needs no extra code for them.
        /// </summary>
        [System.ComponentModel.Description("Returns a string that represents the current object.")]
        [JetBrains.Annotations.CanBeNull]
        string ToString();

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
        [System.ComponentModel.Description("Determines whether the specified object is equal to the current object.")]
        bool Equals([JetBrains.Annotations.CanBeNull] object obj);

        [System.ComponentModel.Description("Returns a hash code for the current object.")]
        int GetHashCode();

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [JetBrains.Annotations.CanBeNull]
        [System.ComponentModel.Description("Gets the Type of the current instance.")]
        System.Type GetType();

        #endregion

        /// <summary>
        /// Dispatch ID 0 makes this the default member, so an automation client that uses the
        /// object where a value is expected gets this string.
        /// </summary>
        [System.Runtime.InteropServices.DispId(0)]
        [JetBrains.Annotations.CanBeNull]
        string DisplayString
        {
            [System.ComponentModel.Description("The display string for the current object.")]
            get;
        }

        int AttributeId
        {
            [System.ComponentModel.Description("Attribute ID.")]
            get;
            set;
        }

        /// <summary>
        /// The getter is annotated never to return null, while the setter accepts null. An
        /// implementation therefore has to turn a null assignment into a non-null string.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        string Description
        {
            [System.ComponentModel.Description("Text name or description for the event attribute.")]
            get;
            [JetBrains.Annotations.CanBeNull]
            set;
        }

        /// <summary>
        /// Unlike Description, this setter is marked as rejecting null, because the test annotation
        /// pairs a null value with ArgumentNullException.
        /// </summary>
        [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(System.ArgumentNullException))]
        [JetBrains.Annotations.NotNull]
        BriviNex.BaseLib.ComInterop.VarType DataType
        {
            [System.ComponentModel.Description("Data type of the event attribute (a VARTYPE).")]
            get;
            set;
        }
    }

    #endregion
}

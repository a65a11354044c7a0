/*
 * Declares a COM-visible dual interface for link parameters of the Alarms&Events client: a retrial
 * delay, a buffer size, and fastest and slowest notification rates, each held as an int. Alongside
 * these it declares the System.Object members again for COM callers, a read-only display string as
 * the default member, and a settable standard name. Descriptions sit on the get accessors.
 */
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    /// <summary>
    /// Contains parameters that influence operations that target a specific OPC item.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.CLSCompliant(false)]
    // ReSharper disable once InconsistentNaming
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [BriviNex.BaseLib.Annotations.InterfaceKind(BriviNex.BaseLib.Annotations.ComInterfaceKind.AutoDual)]
    [BriviNex.BaseLib.Annotations.MembersFrom(typeof(BriviNex.BaseLib._Parameters))]
    [System.Runtime.InteropServices.Guid("776CD206-1C58-4E31-A753-CFE977A3FC57")]
    [System.ComponentModel.Description("Contains parameters that influence operations that target a specific OPC item.")]
    public interface _EasyAELinkParameters
    {
        #region Methods inherited from System.Object
        /// <summary>
        /// Declared again because a .NET interface does not inherit Object's members, and COM
        /// clients reach the object only through this interface.
        /// </summary>
        [System.ComponentModel.Description("Returns a string that represents the current object.")]
        [JetBrains.Annotations.CanBeNull]
        string ToString();

        /// <summary>
        /// The parameter keeps the name obj from Object.Equals, so CA1720 is suppressed.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
        [System.ComponentModel.Description("Determines whether the specified object is equal to the current object.")]
        bool Equals([JetBrains.Annotations.CanBeNull] object obj);

        /// <summary>
        /// The hash code that goes with Equals.
        /// </summary>
        [System.ComponentModel.Description("Returns a hash code for the current object.")]
        int GetHashCode();

        /// <summary>
        /// The suppressions keep GetType as a method with Object's exact name.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [System.ComponentModel.Description("Gets the Type of the current Link.")]
        [JetBrains.Annotations.CanBeNull]
        System.Type GetType();
        #endregion

        /// <summary>
        /// DispId 0 makes this the default member for late-bound callers.
        /// </summary>
        [JetBrains.Annotations.CanBeNull]
        [System.Runtime.InteropServices.DispId(0)]
        string DisplayString { [System.ComponentModel.Description("The display string for the current object.")] get; }

        /// <summary>
        /// The setter may receive null, but the getter is annotated non-null. An empty value is
        /// described as meaning no standard name.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        string StandardName { [System.ComponentModel.Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")] get; [param: JetBrains.Annotations.CanBeNull] set; }


        /// <summary>
        /// In milliseconds and held in an int, so the upper bound is about 24.8 days.
        /// </summary>
        int LinkRetrialDelay { [System.ComponentModel.Description("Link retrial delay. Number of milliseconds.")] get; set; }

        /// <summary>
        /// Its description gives no unit, unlike the millisecond values around it.
        /// </summary>
        int BufferSize { [System.ComponentModel.Description("Subscription buffer size.")] get; set; }

        /// <summary>
        /// Both rates are in milliseconds, so a faster rate is a smaller number. For example, a
        /// fastest rate of 100 and a slowest rate of 1000 span a tenth of a second to one second.
        /// </summary>
        int FastestNotificationRate { [System.ComponentModel.Description("Fastest notification rate. Number of milliseconds.")] get; set; }

        int SlowestNotificationRate { [System.ComponentModel.Description("Slowest notification rate. Number of milliseconds.")] get; set; }
    }
}

using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.DataAccess
{
    #region Interface description

    /// <summary>
    /// Indicates if the item is read only, write only or read/write.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [Guid("59598176-113E-4008-B99D-E98F9641E769")]
    [Description("Indicates if the item is read only, write only or read/write.")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [InterfaceKind(ComInterfaceKind.DispatchOrVTable)] [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface _DAAccessRight
    {
        #region Infrastructure

        /// <exclude/>
        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        [Description("Returns a string that represents the current object.")]
        [CanBeNull]
        string ToString();

        /// <exclude/>
        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        [Description("Determines whether the specified object is equal to the current object.")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
        bool Equals([CanBeNull] object obj);

        /// <exclude/>
        /// <summary>
        /// Returns a hash code for the current object.
        /// </summary>
        [Description("Returns a hash code for the current object.")]
        int GetHashCode();

        /// <exclude/>
        /// <summary>
        /// Gets the <see cref="T:System.Type"/> of the current instance.
        /// </summary>
        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        Type GetType();

        #endregion // Infrastructure

        /// <summary>
        /// The display string for the current object.
        /// </summary>
        [DispId(0)] [CanBeNull]
        string DisplayString
        {
            // DispId 0 makes this the default member for COM dispatch clients, so late-bound
            // scripts that print the object show this string. It may be null.
            [Description("The display string for the current object.")]
            get;
        }

        /// <summary>
        /// A symbolic name of the current <see cref="DAAccessRight"/> if it has a standard name. Empty otherwise.
        /// </summary>
        [NotNull]
        [InvalidValue("unk", typeof(ArgumentException))]
        string StandardName
        {
            // The getter never returns null and gives an empty string when no standard name
            // matches. The InvalidValue attribute declares that an unrecognised name such as "unk"
            // raises ArgumentException. The setter accepts null.
            [Description("A symbolic name of the current DAAccessRight if it has a standard name. Empty otherwise.")]
            [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_DAAccessRight")]
            get;
            [CanBeNull] set;
        }

        /// <summary>
        /// Gets or sets the Readable indicator.
        /// </summary>
        bool AllowRead
        {
            // Together with AllowWrite this is a view of InternalValue. Setting it should leave
            // the write flag unchanged, so both flags can be combined to express read/write.
            [Description("Gets or sets the Readable indicator.")]
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the Writable indicator.
        /// </summary>
        bool AllowWrite
        {
            [Description("Gets or sets the Writable indicator.")]
            get;
            // Setting this flag may change StandardName, because the read and write flags together
            // select which standard name applies.
            set;
        }

        /// <summary>
        /// An internal value of the access rights - a combination of enumerated values.
        /// </summary>
        DAAccessRights InternalValue
        {
            [Description("An internal value of the access rights - a combination of enumerated values.")]
            get;
            // This is the flags form of the same state that AllowRead, AllowWrite and
            // NumericalValue expose. Setting any one of them changes what the others report.
            set;
        }

        /// <summary>
        /// The numerical (integer) value of the access rights.
        /// </summary>
        int NumericalValue
        {
            [Description("The numerical (integer) value of the access rights.")]
            get;
            // This is the integer form of InternalValue, for COM clients that cannot use the
            // enumeration type. Values are interpreted as a combination of DAAccessRights flags.
            set;
        }
    }

    #endregion
}

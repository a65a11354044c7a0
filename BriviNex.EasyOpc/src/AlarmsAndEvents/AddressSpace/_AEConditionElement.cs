using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;

// ReSharper disable CheckNamespace
// ReSharper disable InconsistentNaming
// ReSharper disable UnusedParameter.Global
// ReSharper disable UnusedMember.Global

namespace BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace
{
    // === INTERFACES ===

    /// <summary>
    /// Contains information gathered about an OPC event condition.
    /// </summary>
    [ComVisible(true)]
    [CLSCompliant(false)]
    [Guid("9C6200EA-AA60-4135-B5AE-28ECD4A9C630")]
    [InterfaceKind(ComInterfaceKind.Dispatch)]
    [Description(@"Contains information gathered about an OPC event condition.")]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_ProgID")]
    public interface _AEConditionElement
    {
        #region Object methods

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        [CanBeNull]
        [Description(@"Returns a string that represents the current object.")]
        string ToString();

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        [Description(@"Determines whether the specified object is equal to the current object.")]
        bool Equals([CanBeNull, SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")] object obj);

        /// <summary>
        /// Returns a hash code for the current object.
        /// </summary>
        [Description(@"Returns a hash code for the current object.")]
        int GetHashCode();

        /// <summary>
        /// Gets the Type of the current instance.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [CanBeNull]
        [Description(@"Gets the Type of the current instance.")]
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        Type GetType();

        #endregion

        #region Properties

        /// <summary>
        /// Condition name. This is the string to be used for display purposes.
        /// </summary>
        [NotNull]
        string Name { [Description(@"Condition name. This is the string to be used for display purposes.")] get; [param: CanBeNull] set; }

        /// <summary>
        /// An array of subcondition names.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [SuppressMessage("BriviNex.Interoperability", "CX1424:VB6Compatibility", MessageId = "#0")]
        [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
        object[] SubconditionNames { [Description(@"An array of subcondition names.")] get; set; }

        /// <summary>
        /// The display string for the current object.
        /// </summary>
        [CanBeNull]
        [DispId(0)]
        string DisplayString { [Description(@"The display string for the current object.")] get; }

        #endregion

        /// <summary>
        /// Sets the subcondition names from a typed string array, the counterpart of the
        /// SubconditionNames property, which exposes them as object[] and uses the same description
        /// text. The array is passed by reference, as the CA1045 suppression notes, and the CX1421
        /// suppression records this first parameter as a VBScript compatibility concern. The
        /// parameter is marked NotNull, and the property itself declares null as an invalid value
        /// that raises ArgumentNullException, so callers should always pass an array, which may be
        /// empty.
        /// </summary>
        [Description(@"An array of subcondition names.")]
        [SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", MessageId = "0#")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
        void SetSubconditionNames([NotNull] ref string[] value);
    }

    /// <summary>
    /// A collection of condition elements (AEConditionElement), keyed by their names.
    /// </summary>
    [Collection(typeof(AEConditionElement))]
    [KeyedCollection(typeof(string), typeof(AEConditionElement))]
    [ComVisible(true)]
    [CLSCompliant(false)]
    [Guid("83680EF6-F273-4243-8508-1C9C819ED180")]
    [InterfaceKind(ComInterfaceKind.Mapped, AllowWiderInputs = true)]
    [Description(@"A collection of condition elements (AEConditionElement), keyed by their names.")]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_AEConditionElement")]
    public interface _AEConditionElementCollection
    {
        #region Methods

        /// <summary>
        /// Adds an object to the end of the collection.
        /// </summary>
        [Description(@"Adds an object to the end of the collection.")]
        void Add([NotNull] object item);

        /// <summary>
        /// Removes all elements from the collection.
        /// </summary>
        [Description(@"Removes all elements from the collection.")]
        void Clear();

        /// <summary>
        /// Determines whether the collection contains an element with the specified key.
        /// </summary>
        [Description(@"Determines whether the collection contains an element with the specified key.")]
        bool Contains([CanBeNull] string key);

        /// <summary>
        /// Returns an enumerator that iterates through a collection.
        /// </summary>
        [Description(@"Returns an enumerator that iterates through a collection.")]
        [NotNull]
        IEnumerator GetEnumerator();

        /// <summary>
        /// Removes the element with the specified key from the collection.
        /// </summary>
        [Description(@"Removes the element with the specified key from the collection.")]
        bool Remove([CanBeNull] string key);

        #endregion

        #region Properties

        /// <summary>
        /// Gets the element with the specified key.
        /// </summary>
        [NotNull]
        AEConditionElement this[[CanBeNull] string key] { [Description(@"Gets the element with the specified key.")] get; }

        /// <summary>
        /// Gets the number of elements actually contained in the collection.
        /// </summary>
        int Count { [Description(@"Gets the number of elements actually contained in the collection.")] get; }

        #endregion
    }
}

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


// ReSharper disable CheckNamespace
// ReSharper disable InconsistentNaming
// ReSharper disable UnusedParameter.Global
// ReSharper disable UnusedMember.Global

namespace BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace
{
    // === INTERFACES ===

    /// <summary>
    /// Contains information about an OPC event subcondition.
    /// </summary>
    [ComVisible(true)]
    [CLSCompliant(false)]
    [Guid("67123945-2427-48D6-89B7-87FE32E235EC")]
    [InterfaceKind(ComInterfaceKind.Dispatch)]
    [Description(@"Contains information about an OPC event subcondition.")]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_ProgID")]
    public interface _AESubconditionElement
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
        /// The name assigned to the sub-condition, e.g. "HighAlarm" for a sub-condition of "LevelAlarm".
        /// </summary>
        [NotNull]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_HighAlarm")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_LevelAlarm")]
        string Name { [Description(@"The name assigned to the sub-condition, e.g. ""HighAlarm"" for a sub-condition of ""LevelAlarm"".")] get; [param: CanBeNull] set; }

        /// <summary>
        /// An expression which defines the sub-state represented by the sub-condition.
        /// </summary>
        [NotNull]
        string Definition { [Description(@"An expression which defines the sub-state represented by the sub-condition.")] get; [param: CanBeNull] set; }

        /// <summary>
        /// The severity of any event notifications generated on behalf of this sub-condition.
        /// </summary>
        int Severity { [Description(@"The severity of any event notifications generated on behalf of this sub-condition.")] get; set; }

        /// <summary>
        /// The text string to be included in any event notification generated on behalf of this sub-condition.
        /// </summary>
        [NotNull]
        string Description { [Description(@"The text string to be included in any event notification generated on behalf of this sub-condition.")] get; [param: CanBeNull] set; }

        /// <summary>
        /// The display string for the current object.
        /// </summary>
        [CanBeNull]
        [DispId(0)]
        string DisplayString { [Description(@"The display string for the current object.")] get; }

        #endregion
    }

    /// <summary>
    /// A collection of subcondition elements (AESubconditionElement), keyed by their names.
    /// </summary>
    [Collection(typeof(AESubconditionElement))]
    [KeyedCollection(typeof(string), typeof(AESubconditionElement))]
    [ComVisible(true)]
    [CLSCompliant(false)]
    [Guid("DDAA5968-9E24-410E-8CE8-31680F1BB0FB")]
    [InterfaceKind(ComInterfaceKind.Mapped, AllowWiderInputs = true)]
    [Description(@"A collection of subcondition elements (AESubconditionElement), keyed by their names.")]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_AESubconditionElement")]
    public interface _AESubconditionElementCollection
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
        AESubconditionElement this[[CanBeNull] string key] { [Description(@"Gets the element with the specified key.")] get; }

        /// <summary>
        /// Gets the number of elements actually contained in the collection.
        /// </summary>
        int Count { [Description(@"Gets the number of elements actually contained in the collection.")] get; }

        #endregion
    }
}

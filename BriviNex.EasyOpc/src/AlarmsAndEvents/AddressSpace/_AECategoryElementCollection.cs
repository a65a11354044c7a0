/*
 * Declares the automation-only COM interface for a collection of AECategoryElement objects keyed
 * by integer category ID, with the same members as the attribute-element collection. The indexer,
 * Contains and Remove take the int key. Add takes the element as an object with no key argument,
 * so the key has to come from the element.
 */
namespace BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace
{
    #region Interfaces

    /// <summary>
    /// A collection of category elements (AECategoryElement), keyed by their Category Ids.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [System.Runtime.InteropServices.Guid("9C7E1ABA-3EB2-4054-AF70-B9DE0DEFC449")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_AECategoryElement")]
    [BriviNex.BaseLib.Annotations.Collection(typeof(AECategoryElement))]
    [System.Runtime.InteropServices.ComVisible(true)]
    [BriviNex.BaseLib.Annotations.InterfaceKindAttribute(BriviNex.BaseLib.Annotations.ComInterfaceKind.AutomationOnlyInterface, AllowWiderInputs = true)]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [System.CLSCompliant(false)]
    [System.ComponentModel.Description("A collection of category elements (AECategoryElement), keyed by their Category Ids.")]
    [BriviNex.BaseLib.Annotations.KeyedCollection(typeof(int), typeof(AECategoryElement))]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    public interface _AECategoryElementCollection
    {
        /// <summary>
        /// Lookup is by key, not by index. For a collection holding keys 3 and 7, this[7] returns
        /// the element stored under 7, and Count is 2.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        AECategoryElement this[int key]
        {
            [System.ComponentModel.Description("Gets the element with the specified key.")]
            get;
        }

        int Count
        {
            [System.ComponentModel.Description("Gets the number of elements actually contained in the collection.")]
            get;
        }

        /// <summary>
        /// The interop layer exposes a GetEnumerator that returns IEnumerator as an enumerable
        /// member on COM, which lets automation clients loop over the elements.
        /// </summary>
        [System.ComponentModel.Description("Returns an enumerator that iterates through a collection.")]
        [JetBrains.Annotations.NotNull]
        System.Collections.IEnumerator GetEnumerator();

        [System.ComponentModel.Description("Adds an object to the end of the collection.")]
        void Add([JetBrains.Annotations.NotNull] object item);

        [System.ComponentModel.Description("Removes all elements from the collection.")]
        void Clear();

        /// <summary>
        /// Contains lets a client test for a key before calling the indexer or Remove, both of
        /// which are keyed the same way.
        /// </summary>
        [System.ComponentModel.Description("Determines whether the collection contains an element with the specified key.")]
        bool Contains(int key);

        [System.ComponentModel.Description("Removes the element with the specified key from the collection.")]
        bool Remove(int key);
    }

    #endregion
}

/*
 * Declares the automation-only COM interface of a collection of AEAttributeElement objects keyed
 * by integer attribute ID. Lookup, the membership test and removal all go through that int key.
 * Add takes the whole element as an untyped object, and enumeration uses the non-generic
 * IEnumerator, which COM clients can consume.
 */
namespace BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace
{
    #region Interfaces

    /// <summary>
    /// A collection of attribute elements (AEAttributeElement), keyed by their Attribute Ids.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_AEAttributeElement")]
    [System.CLSCompliant(false)]
    [BriviNex.BaseLib.Annotations.Collection(typeof(AEAttributeElement))]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.ComponentModel.Description("A collection of attribute elements (AEAttributeElement), keyed by their Attribute Ids.")]
    [System.Runtime.InteropServices.Guid("096C7DC7-9D16-4D13-A5F3-AC4461926812")]
    [BriviNex.BaseLib.Annotations.InterfaceKindAttribute(BriviNex.BaseLib.Annotations.ComInterfaceKind.AutomationOnlyInterface, AllowWiderInputs = true)]
    [BriviNex.BaseLib.Annotations.KeyedCollection(typeof(int), typeof(AEAttributeElement))]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    public interface _AEAttributeElementCollection
    {
        /// <summary>
        /// The key is an attribute ID, not a position. With IDs 5 and 9 stored, this[9] finds an
        /// element and this[1] does not. The result is annotated never null.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        AEAttributeElement this[int key]
        {
            [System.ComponentModel.Description("Gets the element with the specified key.")]
            get;
        }

        int Count
        {
            [System.ComponentModel.Description("Gets the number of elements actually contained in the collection.")]
            get;
        }

        [System.ComponentModel.Description("Returns an enumerator that iterates through a collection.")]
        [JetBrains.Annotations.NotNull]
        System.Collections.IEnumerator GetEnumerator();

        /// <summary>
        /// The parameter is object rather than AEAttributeElement, so automation clients can pass a
        /// variant. No key argument is passed, so the key has to come from the element itself.
        /// </summary>
        [System.ComponentModel.Description("Adds an object to the end of the collection.")]
        void Add([JetBrains.Annotations.NotNull] object item);

        [System.ComponentModel.Description("Removes all elements from the collection.")]
        void Clear();

        [System.ComponentModel.Description("Determines whether the collection contains an element with the specified key.")]
        bool Contains(int key);

        /// <summary>
        /// Returns a flag telling whether an element with the key was found and removed, so asking
        /// to remove an absent ID is reported through the result.
        /// </summary>
        [System.ComponentModel.Description("Removes the element with the specified key from the collection.")]
        bool Remove(int key);
    }

    #endregion
}

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace
{
	// ==========================

	/// <summary>
	/// A collection of node elements (AENodeElement), keyed by their names.
	/// </summary>
	[Serializable]
	[Description("A collection of node elements (AENodeElement), keyed by their names.")]
	[Guid("4FF6472F-CA4F-4D87-985B-A563DB230836")]
	[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof(_AENodeElementCollection))]
	[ComVisible(true)]
	[BriviNex.BaseLib.Annotations.Designable]
	[Instances("BriviNex.EasyOpcClassicFactory.AlarmsAndEvents.AddressSpace.AENodeElementCollectionInstances, BriviNex.EasyOpcClassicFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
	[SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_AENodeElement")]
	[SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
	public sealed class AENodeElementCollection : System.Collections.ObjectModel.KeyedCollection<string, AENodeElement>, _AENodeElementCollection
	{
		// Constructors

		/// <summary>
		/// Default (parameterless) constructor.
		/// </summary>
		public AENodeElementCollection()
			: base()
		{
		}

		/// <summary>
		/// Constructor with content.
		/// </summary>
		public AENodeElementCollection([NotNull] IEnumerable<AENodeElement> elements)
		{
			// Elements are copied, so later changes to the source elements never show up in this
			// collection.
			Contract.Requires<ArgumentNullException>(elements != null, "elements");

			// Add throws on a duplicate name, leaving the collection holding only the elements
			// added before the duplicate.
			elements.ForEach(delegate(AENodeElement element) { Add(new AENodeElement(element)); });
		}


		// ==========================

		/// <summary>
		/// Checks for equality of the two collections.
		/// </summary>
		/// <param name="nodeElementCollection1">The first collection.</param>
		/// <param name="nodeElementCollection2">The second collection.</param>
		/// <returns>True if both objects are equal, false otherwise.</returns>
		public static bool operator ==([CanBeNull] AENodeElementCollection nodeElementCollection1,
			[CanBeNull] AENodeElementCollection nodeElementCollection2)
		{
			// If both are null, or both are same instance, return true.
			if (ReferenceEquals(nodeElementCollection1, nodeElementCollection2))
				return true;

			// If one is null, but not both, return false.
			if (ReferenceEquals(nodeElementCollection1, null) || ReferenceEquals(nodeElementCollection2, null))
				return false;

			// Otherwise, do the default comparison implemented for this class.
			return nodeElementCollection1.Equals(nodeElementCollection2);
		}

		/// <summary>
		/// Checks for inequality of the two collections.
		/// </summary>
		/// <param name="nodeElementCollection1">The first collection.</param>
		/// <param name="nodeElementCollection2">The second collection.</param>
		/// <returns>True if both objects are not equal, false otherwise.</returns>
		public static bool operator !=([CanBeNull] AENodeElementCollection nodeElementCollection1,
			[CanBeNull] AENodeElementCollection nodeElementCollection2)
		{
			// Defined through the equality operator so the null and reference rules stay in one
			// place.
			return !(nodeElementCollection1 == nodeElementCollection2);
		}

		/// <summary>
		/// A collection of condition names that are keys to the condition elements in the dictionary.
		/// </summary>
		[XmlIgnore]
		[DefaultValue(null)]
		[Description("A collection of condition names that are keys to the condition elements in the dictionary.")]
		[CanBeNull]
		[SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
		public System.Collections.Generic.ICollection<string> Keys
		{
			// KeyedCollection only builds its internal dictionary after enough items are added, so
			// Dictionary can be null for a small or empty collection and this returns null instead
			// of an empty set.
			get
			{
				if (Dictionary != null)
					return Dictionary.Keys;
				return null;
			}
		}

		/// <summary>
		/// Sees if two collections are "equal".
		/// </summary>
		/// <param name="obj">Another collection.</param>
		/// <returns>True if the objects are "equal", false otherwise.</returns>
		public override bool Equals([CanBeNull] object obj)
		{
			// Exact type match, so only two collections of this same type can be equal.
			if (obj == null || this.GetType() != obj.GetType())
				return false;
			AENodeElementCollection objAsCollection = (AENodeElementCollection) obj;
			// Compares element by element in order, so two collections with the same elements in
			// different order are not equal.
			return this.SequenceEqual(objAsCollection);
		}

		/// <summary>
		/// Serves as a hash function for a particular type.
		/// </summary>
		/// <returns>A hash code for the current collection.</returns>
		public override int GetHashCode()
		{
			// Uses the reference-based hash although Equals compares by value, so equal
			// collections can hash differently.
			return base.GetHashCode();
		}

		// A null key from COM becomes the empty string, which the indexer still looks up as a
		// normal key and throws on if it is absent.
		AENodeElement _AENodeElementCollection.this[string key]
		{
			get
			{
				AENodeElement result = this[key ?? ""];
				return result;
			}
		}


		// Non-generic enumerator, as COM clients need it.
		IEnumerator _AENodeElementCollection.GetEnumerator()
		{
			return GetEnumerator();
		}

		// COM passes items as object; a non-element item throws an invalid cast here.
		void _AENodeElementCollection.Add(object item)
		{
			Contract.Requires<ArgumentNullException>(item != null, "item");
			Add((AENodeElement)item);
		}

		// A null key from COM is looked up as an empty name.
		bool _AENodeElementCollection.Contains(string key)
		{
			return Contains(key ?? "");
		}

		// A null key from COM is treated as an empty name; returns false when no such element
		// exists.
		bool _AENodeElementCollection.Remove(string key)
		{
			return Remove(key ?? "");
		}

		// Keys are case-sensitive by the default string comparer, so names differing only in case
		// are different entries.
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		[NotNull]
		protected override string GetKeyForItem([NotNull] AENodeElement item)
		{
			// Changing an element's Name after adding it leaves the collection's key stale, so
			// lookups by the new name fail.
			string result = item.Name;
			return result;
		}
    }
}

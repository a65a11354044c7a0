using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.ComponentModel
{
	/// <summary>
	/// <para>Allows displaying dictionary keys and values in <c>PropertyGrid</c>.</para>
	/// </summary>
	[ComVisible(false)]
	public class DictionaryPropertyGridAdapter : ICustomTypeDescriptor
	{
		/// <summary>
		/// The wrapped dictionary.
		/// </summary>
		[NotNull]
		private readonly IDictionary _dictionary;

		/// <summary>
		/// Returns or sets whether property displayed by this instance are read only.
		/// </summary>
		public bool ReadOnly { get; set; }

		/// <summary>
		/// <para>Initializes an instance of the <see cref="DictionaryPropertyGridAdapter" /> class.</para>
		/// </summary>
		/// <param name="dictionary"><para>Dictionary to wrap.</para></param>
		public DictionaryPropertyGridAdapter([NotNull] IDictionary dictionary)
		{
			if (dictionary == null)
				throw new ArgumentNullException("dictionary");

			// The dictionary is held by reference, not copied. Entries added or removed later show
			// up the next time GetProperties is called.
			_dictionary = dictionary;
		}

		#region ICustomTypeDescriptor members

		/// <summary>
		/// Returns the name of the component instance. This is the default implementation.
		/// </summary>
		/// <returns>
		/// The name of this instance of the component, or <see langword="null" /> if the component does not have a name.
		/// </returns>
		public string GetComponentName()
		{
			return TypeDescriptor.GetComponentName(this, true);
		}

		/// <summary>
		/// Returns the default event for the component instance. This is the default implementation.
		/// </summary>
		/// <returns>The default <see cref="EventDescriptor" /> for this component instance.</returns>
		public EventDescriptor GetDefaultEvent()
		{
			return TypeDescriptor.GetDefaultEvent(this, true);
		}

		/// <summary>
		/// Returns the class name of the component instance. This is the default implementation.
		/// </summary>
		/// <returns>The class name of the object, or <see langword="null" /> if the class does not have a name.</returns>
		public string GetClassName()
		{
			return TypeDescriptor.GetClassName(this, true);
		}

		/// <summary>
		/// Returns a collection of type <see cref="EventDescriptor" /> that represents
		/// the filtered events for this component instance.
		/// </summary>
		/// <param name="attributes">An array of <see cref="Attribute" /> objects that describe the filter events.</param>
		/// <returns>
		/// An <see cref="EventDescriptorCollection" /> of type <see cref="EventDescriptor" />
		/// that represents filtered events for this component instance.
		/// </returns>
		[CanBeNull]
		public EventDescriptorCollection GetEvents([CanBeNull] Attribute[] attributes)
		{
			return TypeDescriptor.GetEvents(this, attributes, true);
		}

		/// <summary>
		/// Returns the events for this component instance.
		/// </summary>
		/// <returns>An <see cref="EventDescriptorCollection" /> that represents the events for this component instance.</returns>
		[CanBeNull]
		EventDescriptorCollection ICustomTypeDescriptor.GetEvents()
		{
			return TypeDescriptor.GetEvents(this, true);
		}

		/// <summary>
		/// Returns a type converter for this component instance.
		/// </summary>
		/// <returns>
		/// A <see cref="TypeConverter" /> that is the converter for this object,
		/// or <see langword="null" /> if there is no <see cref="TypeConverter" /> for this object.
		/// </returns>
		public TypeConverter GetConverter()
		{
			return TypeDescriptor.GetConverter(this, true);
		}

		/// <summary>
		/// Returns an editor of the specified type for this instance of a component.
		/// </summary>
		/// <param name="editorBaseType">A <see cref="Type" /> that represents the editor for this object.</param>
		/// <returns>An <see cref="Object" /> of the specified type that is the editor for this object, or a null reference (<c>Nothing</c> in Visual Basic).</returns>
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
		[CanBeNull]
		public object GetEditor(Type editorBaseType)
		{
			return TypeDescriptor.GetEditor(this, editorBaseType, true);
		}

		/// <summary>
		/// Returns the default property for this instance of a component.
		/// </summary>
		/// <returns>A <see cref="PropertyDescriptor" /> that represents the default property for this object, or a null reference (<c>Nothing</c> in Visual Basic).</returns>
		public PropertyDescriptor GetDefaultProperty()
		{
			// There is no default property, so the grid selects no entry initially.
			return null;
		}

		/// <summary>
		/// Returns a collection of type <see cref="PropertyDescriptor" /> for the component instance.
		/// </summary>
		/// <returns>A <see cref="PropertyDescriptorCollection" /> of type <see cref="PropertyDescriptor" /> with the properties for this component instance.</returns>
		[CanBeNull]
		PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties()
		{
			// An empty filter array is passed, and GetProperties ignores the filter anyway.
			return ((ICustomTypeDescriptor)this).GetProperties(new Attribute[] { });
		}

		/// <summary>
		/// Returns a collection of type <see cref="PropertyDescriptor" /> for the component instance, using the specified filter attributes.
		/// </summary>
		/// <param name="attributes">An array of <see cref="Attribute" /> objects that describe the filter properties.</param>
		/// <returns>A <see cref="PropertyDescriptorCollection" /> of type <see cref="PropertyDescriptor" /> that contains the properties for this component instance.</returns>
		[CanBeNull]
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
		public PropertyDescriptorCollection GetProperties([NotNull] Attribute[] attributes)
		{
			// A new descriptor is built for each entry on every call. Changing the dictionary
			// while this loop enumerates it would make the enumerator throw.
			var propertyDescriptors = new ArrayList();
			foreach (DictionaryEntry dictionaryEntry in _dictionary)
			{
				var key = dictionaryEntry.Key;
				// We pass the key object (not the string representation) to the property descriptor.
				// The key must be almost always a string, but this gives it freedom to be another type
				var propertyDescriptor = new DictionaryPropertyDescriptor(_dictionary, key, ReadOnly);
				propertyDescriptors.Add(propertyDescriptor);
			}
			// An empty dictionary yields an empty collection, not null.
			var result = (PropertyDescriptor[])propertyDescriptors.ToArray(typeof(PropertyDescriptor));
			return new PropertyDescriptorCollection(result);
		}

		/// <summary>
		/// Returns an object that contains the property described by the specified property descriptor.
		/// </summary>
		/// <param name="pd">A <see cref="PropertyDescriptor" /> that represents the property whose owner is to be found.</param>
		/// <returns>
		/// An <see cref="Object" /> that represents the owner of the specified property,
		/// or a null reference (<c>Nothing</c> in Visual Basic).
		/// </returns>
		[CanBeNull]
		public object GetPropertyOwner([CanBeNull] PropertyDescriptor pd)
		{
			// The dictionary itself is returned as the owner for every descriptor, and pd is
			// ignored.
			return _dictionary;
		}

		/// <summary>
		/// Returns a collection of custom attributes for this instance of a component. This is the default implementation.
		/// </summary>
		/// <returns>An <see cref="AttributeCollection" /> containing the attributes for this object.</returns>
		[CanBeNull]
		public AttributeCollection GetAttributes()
		{
			return TypeDescriptor.GetAttributes(this, true);
		}

		#endregion
	}
}

/*
 * Exposes one dictionary entry as a property for component-model consumers: its name is the key's
 * ToString(), and each read and write goes straight to the shared dictionary by key. Its type is
 * worked out from the current value on each request, and equality needs the same dictionary, an
 * equal key and the same read-only flag.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.ComponentModel
{
	/// <summary>
	/// Property descriptor for a dictionary key when using <see cref="DictionaryPropertyGridAdapter"/>.
	/// </summary>
	internal class DictionaryPropertyDescriptor : PropertyDescriptor
	{
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		public DictionaryPropertyDescriptor([NotNull] IDictionary dictionary, [NotNull] object key)
			: this(dictionary, key, false)
		{
		}

		/// <summary>
		/// The key must be non-null because key.ToString() runs in the base call before the body is
		/// reached.
		/// </summary>
		public DictionaryPropertyDescriptor([NotNull] IDictionary dictionary, [NotNull] object key, bool readOnly)
			: base(key.ToString(), null)
		{
			Dictionary = dictionary;
			Key = key;
			ReadOnly = readOnly;
		}

		[NotNull]
		public IDictionary Dictionary { get; private set; }

		[NotNull]
		public object Key { get; private set; }

		[NotNull]
		public override Type PropertyType
		{
			get
			{
				// The type is looked up on every call, so it follows the stored value: a key
				// mapped to 5 reports Int32, and one mapped to null reports object.
				var value = Dictionary[Key];
				if (value == null)
					return typeof(object);
				return value.GetType();
			}
		}

		public bool ReadOnly { get; private set; }

		// Default implementations will work for our properties
		// See: https://www.simple-talk.com/dotnet/.net-framework/dynamic-runtime-object-models-the-taotsov-solution/

		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
		public override bool CanResetValue(object component)
		{
			// Returning false here, with ResetValue doing nothing, means values can never be
			// reset.
			return false;
		}

		[CanBeNull]
		public override Type ComponentType
		{
			get { return null; }
		}

		public override bool Equals(object obj)
		{
			if (ReferenceEquals(null, obj))
				return false;
			if (ReferenceEquals(this, obj))
				return true;
			if (obj.GetType() != GetType())
				return false;
			return Equals((DictionaryPropertyDescriptor)obj);
		}

		public override int GetHashCode()
		{
			unchecked
			{
				// Combines the same four parts that Equals compares, so equal descriptors get
				// equal hash codes.
				return base.GetHashCode() ^ Dictionary.GetHashCode() ^ Key.GetHashCode() ^ ReadOnly.GetHashCode();
			}
		}

		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
		public override object GetValue(object component)
		{
			// The component argument is ignored; the value always comes from the stored dictionary
			// and key.
			return Dictionary[Key];
		}

		public override bool IsReadOnly
		{
			get { return ReadOnly; }
		}

		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
		public override void ResetValue(object component)
		{
		}

		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
		public override void SetValue([NotNull] object component, [CanBeNull] object value)
		{
			// Writes through the IDictionary indexer, which adds the key again if it was removed
			// in the meantime.
			Dictionary[Key] = value;
		}

		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
		public override bool ShouldSerializeValue(object component)
		{
			return false;
		}

		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		protected bool Equals([NotNull] DictionaryPropertyDescriptor other)
		{
			return base.Equals(other) && Dictionary.Equals(other.Dictionary) && Key.Equals(other.Key) && ReadOnly == other.ReadOnly;
		}
	}
}

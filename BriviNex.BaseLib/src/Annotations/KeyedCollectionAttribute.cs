using System;

namespace BriviNex.BaseLib.Annotations
{
    /// <summary>
    /// Marks a COM interface of a keyed collection, with the types of its keys and elements.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class KeyedCollectionAttribute : Attribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="KeyedCollectionAttribute"/> class.
        /// </summary>
        /// <param name="keyType">The type of the collection keys.</param>
        /// <param name="elementType">The type of the collection elements.</param>
        public KeyedCollectionAttribute(Type keyType, Type elementType)
        {
            KeyType = keyType;
            ElementType = elementType;
        }

        /// <summary>
        /// Gets the type of the collection keys.
        /// </summary>
        public Type KeyType { get; private set; }

        /// <summary>
        /// Gets the type of the collection elements.
        /// </summary>
        public Type ElementType { get; private set; }
    }
}

using System;

namespace BriviNex.BaseLib.Annotations
{
    /// <summary>
    /// Marks a COM interface of a collection, with the type of its elements.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class CollectionAttribute : Attribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CollectionAttribute"/> class.
        /// </summary>
        /// <param name="elementType">The type of the collection elements.</param>
        public CollectionAttribute(Type elementType)
        {
            ElementType = elementType;
        }

        /// <summary>
        /// Gets the type of the collection elements.
        /// </summary>
        public Type ElementType { get; private set; }
    }
}

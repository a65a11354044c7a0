using System;

namespace BriviNex.BaseLib.Annotations
{
    /// <summary>
    /// Marks a COM interface of a dictionary, with the types of its keys and values.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class DictionaryAttribute : Attribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DictionaryAttribute"/> class.
        /// </summary>
        /// <param name="keyType">The type of the dictionary keys.</param>
        /// <param name="valueType">The type of the dictionary values.</param>
        public DictionaryAttribute(Type keyType, Type valueType)
        {
            KeyType = keyType;
            ValueType = valueType;
        }

        /// <summary>
        /// Gets the type of the dictionary keys.
        /// </summary>
        public Type KeyType { get; private set; }

        /// <summary>
        /// Gets the type of the dictionary values.
        /// </summary>
        public Type ValueType { get; private set; }
    }
}

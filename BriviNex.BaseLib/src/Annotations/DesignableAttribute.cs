using System;

namespace BriviNex.BaseLib.Annotations
{
    /// <summary>
    /// Specifies whether the marked type can be used in a designer.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class DesignableAttribute : Attribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DesignableAttribute"/> class, for a designable type.
        /// </summary>
        public DesignableAttribute()
            : this(true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DesignableAttribute"/> class.
        /// </summary>
        /// <param name="designable">Whether the type can be used in a designer.</param>
        public DesignableAttribute(bool designable)
        {
            Designable = designable;
        }

        /// <summary>
        /// Gets whether the type can be used in a designer.
        /// </summary>
        public bool Designable { get; private set; }
    }
}

using System;

namespace BriviNex.BaseLib.Annotations
{
    /// <summary>
    /// Specifies the type whose members the marked type or interface repeats.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class MembersFromAttribute : Attribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MembersFromAttribute"/> class.
        /// </summary>
        /// <param name="type">The type whose members are repeated.</param>
        public MembersFromAttribute(Type type)
        {
            Type = type;
        }

        /// <summary>
        /// Gets the type whose members are repeated.
        /// </summary>
        public Type Type { get; private set; }
    }
}

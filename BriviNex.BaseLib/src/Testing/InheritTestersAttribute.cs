using System;

namespace BriviNex.BaseLib.Testing
{
    /// <summary>
    /// Specifies whether the testers of the base type also apply to the marked type.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class InheritTestersAttribute : Attribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InheritTestersAttribute"/> class.
        /// </summary>
        /// <param name="inherit">Whether the testers of the base type are inherited.</param>
        public InheritTestersAttribute(bool inherit)
        {
            Inherit = inherit;
        }

        /// <summary>
        /// Gets whether the testers of the base type are inherited.
        /// </summary>
        public bool Inherit { get; private set; }
    }
}

using System;

namespace BriviNex.BaseLib.Testing
{
    /// <summary>
    /// Specifies a value that the marked member or parameter accepts.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class ValidValueAttribute : Attribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ValidValueAttribute"/> class.
        /// </summary>
        /// <param name="value">The valid value.</param>
        public ValidValueAttribute(object value)
        {
            Value = value;
        }

        /// <summary>
        /// Gets the valid value.
        /// </summary>
        public object Value { get; private set; }
    }
}

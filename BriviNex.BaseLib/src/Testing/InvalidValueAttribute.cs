using System;

namespace BriviNex.BaseLib.Testing
{
    /// <summary>
    /// Specifies a value that the marked member or parameter rejects, and the exception it throws for it.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class InvalidValueAttribute : Attribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InvalidValueAttribute"/> class.
        /// </summary>
        /// <param name="value">The invalid value.</param>
        /// <param name="exceptionType">The type of the exception thrown for the value.</param>
        public InvalidValueAttribute(object value, Type exceptionType)
        {
            Value = value;
            ExceptionType = exceptionType;
        }

        /// <summary>
        /// Gets the invalid value.
        /// </summary>
        public object Value { get; private set; }

        /// <summary>
        /// Gets the type of the exception thrown for the value.
        /// </summary>
        public Type ExceptionType { get; private set; }
    }
}

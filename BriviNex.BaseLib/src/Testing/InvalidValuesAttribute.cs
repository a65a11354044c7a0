using System;

namespace BriviNex.BaseLib.Testing
{
    /// <summary>
    /// Names the type that provides values that the marked member or parameter rejects, and the exception it throws for them.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class InvalidValuesAttribute : Attribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InvalidValuesAttribute"/> class.
        /// </summary>
        /// <param name="valuesTypeName">The assembly-qualified name of the type that provides the invalid values.</param>
        /// <param name="exceptionType">The type of the exception thrown for the values.</param>
        public InvalidValuesAttribute(string valuesTypeName, Type exceptionType)
        {
            ValuesTypeName = valuesTypeName;
            ExceptionType = exceptionType;
        }

        /// <summary>
        /// Gets the assembly-qualified name of the type that provides the invalid values.
        /// </summary>
        public string ValuesTypeName { get; private set; }

        /// <summary>
        /// Gets the type of the exception thrown for the values.
        /// </summary>
        public Type ExceptionType { get; private set; }
    }
}

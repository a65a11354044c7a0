using System;

namespace BriviNex.BaseLib.Testing
{
    /// <summary>
    /// Names the type that provides values that the marked member or parameter accepts.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class ValidValuesAttribute : Attribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ValidValuesAttribute"/> class.
        /// </summary>
        /// <param name="valuesTypeName">The assembly-qualified name of the type that provides the valid values.</param>
        public ValidValuesAttribute(string valuesTypeName)
        {
            ValuesTypeName = valuesTypeName;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ValidValuesAttribute"/> class.
        /// </summary>
        /// <param name="valuesType">The type that provides the valid values.</param>
        public ValidValuesAttribute(Type valuesType)
            : this(valuesType.AssemblyQualifiedName)
        {
        }

        /// <summary>
        /// Gets the assembly-qualified name of the type that provides the valid values.
        /// </summary>
        public string ValuesTypeName { get; private set; }
    }
}

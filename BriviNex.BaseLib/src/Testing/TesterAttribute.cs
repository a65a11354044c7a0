using System;

namespace BriviNex.BaseLib.Testing
{
    /// <summary>
    /// Names a tester that the unit test library runs against the marked type.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class TesterAttribute : Attribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TesterAttribute"/> class.
        /// </summary>
        /// <param name="testerTypeName">The assembly-qualified name of the tester type.</param>
        public TesterAttribute(string testerTypeName)
        {
            TesterTypeName = testerTypeName;
        }

        /// <summary>
        /// Gets the assembly-qualified name of the tester type.
        /// </summary>
        public string TesterTypeName { get; private set; }
    }
}

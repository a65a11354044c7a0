using System;

namespace BriviNex.BaseLib.Annotations
{
    /// <summary>
    /// Specifies whether the marked member can be used from VBScript.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class VBScriptCompatibleAttribute : Attribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VBScriptCompatibleAttribute"/> class.
        /// </summary>
        /// <param name="compatible">Whether the member can be used from VBScript.</param>
        public VBScriptCompatibleAttribute(bool compatible)
        {
            Compatible = compatible;
        }

        /// <summary>
        /// Gets whether the member can be used from VBScript.
        /// </summary>
        public bool Compatible { get; private set; }
    }
}

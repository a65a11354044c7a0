using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Formatting
{
    /// <summary>
    /// Format element.
    /// </summary>
    [ComVisible(false)]
    public class FormatElement
    {
        /// <summary>
        /// Only the element type is fixed; Format reads Literal for literals, and CustomSpecifier
        /// plus Parameter for custom elements.
        /// </summary>
        public FormatElement(FormatElementType elementType)
        {
            ElementType = elementType;
        }

        /// <summary>
        /// Gets the element type.
        /// </summary>
        /// <value>The element type.</value>
        public FormatElementType ElementType { get; private set; }

        /// <summary>
        /// Gets and sets the literal to be printed.
        /// </summary>
        /// <value>The literal to be printed.</value>
        [CanBeNull]
        public string Literal { get; set; }

        /// <summary>
        /// Gets and sets the custom specifier.
        /// </summary>
        /// <value>The custom specifier.</value>
        [CanBeNull]
        public string CustomSpecifier { get; set; }

        /// <summary>
        /// Gets and sets the custom specifier parameter.
        /// </summary>
        /// <value>The custom specifier parameter.</value>
        [CanBeNull]
        public string Parameter { get; set; }
    }
}

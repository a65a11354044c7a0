using System;

namespace BriviNex.BaseLib.Annotations
{
    /// <summary>
    /// Specifies the kind of COM interface that the marked type or interface is.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Struct | AttributeTargets.Enum)]
    public sealed class InterfaceKindAttribute : Attribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InterfaceKindAttribute"/> class.
        /// </summary>
        /// <param name="interfaceKind">The kind of COM interface.</param>
        public InterfaceKindAttribute(ComInterfaceKind interfaceKind)
        {
            InterfaceKind = interfaceKind;
        }

        /// <summary>
        /// Gets the kind of COM interface.
        /// </summary>
        public ComInterfaceKind InterfaceKind { get; private set; }

        /// <summary>
        /// Gets or sets whether the interface members accept inputs wider than their declared types.
        /// </summary>
        public bool AllowWiderInputs { get; set; }
    }
}

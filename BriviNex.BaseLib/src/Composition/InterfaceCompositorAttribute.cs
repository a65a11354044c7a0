using System;

namespace BriviNex.BaseLib.Composition
{
    /// <summary>
    /// Names the type that composes several implementations of the marked interface into one.
    /// </summary>
    [AttributeUsage(AttributeTargets.Interface)]
    public sealed class InterfaceCompositorAttribute : Attribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InterfaceCompositorAttribute"/> class.
        /// </summary>
        /// <param name="compositorType">The type of the interface compositor.</param>
        public InterfaceCompositorAttribute(Type compositorType)
        {
            CompositorType = compositorType;
        }

        /// <summary>
        /// Gets the type of the interface compositor.
        /// </summary>
        public Type CompositorType { get; private set; }
    }
}

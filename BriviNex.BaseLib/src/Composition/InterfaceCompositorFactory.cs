using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Composition
{
    /// <summary>
    /// Creates the compositor that an interface names with its <see cref="InterfaceCompositorAttribute"/>.
    /// </summary>
    [ComVisible(false)]
    public class InterfaceCompositorFactory : IInterfaceCompositorFactory
    {
        [NotNull]
        private static readonly InterfaceCompositorFactory SharedInstance = new InterfaceCompositorFactory();

        /// <summary>
        /// Gets the shared instance of the factory.
        /// </summary>
        [NotNull]
        public static IInterfaceCompositorFactory Instance
        {
            get { return SharedInstance; }
        }

        /// <summary>
        /// Creates a new compositor of the type named by the <see cref="InterfaceCompositorAttribute"/> of the
        /// interface type; null if the interface type has no such attribute.
        /// </summary>
        public IInterfaceCompositor Create(Type interfaceType)
        {
            TraceContracts.NotNull(interfaceType, "interfaceType");

            var attributes = (InterfaceCompositorAttribute[])interfaceType.GetCustomAttributes(typeof(InterfaceCompositorAttribute), false);
            if (attributes.Length == 0)
                return null;
            return (IInterfaceCompositor)Activator.CreateInstance(attributes[0].CompositorType);
        }
    }
}

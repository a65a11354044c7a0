using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.LiveBinding
{
    /// <summary>
    /// Base class for a binder: a component that provides bindings of some types and binds them.
    /// </summary>
    [Serializable]
    [ToolboxItem(false)]
    [CLSCompliant(true)]
    [ComVisible(false)]
    public abstract class AbstractBinder : Component, IBindingProvider
    {
        /// <summary>
        /// Initializes a new instance of the binder.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected AbstractBinder()
        {
            Construct();
        }

        /// <summary>
        /// Initializes a new instance of the binder and adds it to the specified container.
        /// </summary>
        /// <param name="container">The container to add the binder to.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected AbstractBinder([NotNull] IContainer container)
        {
            Contract.Requires<ArgumentNullException>(container != null, "container");

            Construct();
            container.Add(this);
        }

        /// <summary>
        /// Determines whether the binder is online, i.e. capable of communicating with the targets.
        /// </summary>
        public abstract bool Online { get; set; }

        /// <summary>
        /// Binds the specified binding with this binder.
        /// </summary>
        public abstract void Bind([NotNull] IAbstractBinding binding);

        /// <summary>
        /// Creates a binding of the specified type.
        /// </summary>
        [NotNull]
        public abstract IAbstractBinding CreateBinding([NotNull] Type bindingType);

        /// <summary>
        /// Gets the types of bindings that this binder provides.
        /// </summary>
        [NotNull]
        public abstract IEnumerable<Type> GetBindingTypes();

        /// <summary>
        /// Determines whether the specified binding is bound with this binder.
        /// </summary>
        public abstract bool IsBound([NotNull] IAbstractBinding binding);

        /// <summary>
        /// Unbinds the specified binding from this binder.
        /// </summary>
        public abstract void Unbind([NotNull] IAbstractBinding binding);

        /// <summary>
        /// Constructs the object; called by the constructors, before the binder is added to a container.
        /// </summary>
        protected virtual void Construct()
        {
        }
    }
}

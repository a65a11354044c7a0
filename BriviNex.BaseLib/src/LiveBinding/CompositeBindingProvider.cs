using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;

namespace BriviNex.BaseLib.LiveBinding
{
    /// <summary>
    /// A binding provider composed of other binding providers: each binding is bound by the provider that provides
    /// its type.
    /// </summary>
    [CLSCompliant(true)]
    [ComVisible(false)]
    public class CompositeBindingProvider : IBindingProvider, IEnumerable<IBindingProvider>
    {
        [NotNull]
        private readonly List<IBindingProvider> _bindingProviders = new List<IBindingProvider>();

        private bool _online;

        /// <summary>
        /// Whether the providers are online; setting it sets it on all of them.
        /// </summary>
        public bool Online
        {
            get { return _online; }
            set
            {
                _online = value;
                foreach (IBindingProvider bindingProvider in _bindingProviders)
                    bindingProvider.Online = value;
            }
        }

        /// <summary>
        /// Adds a binding provider to the composition.
        /// </summary>
        public void Add([NotNull] IBindingProvider bindingProvider)
        {
            Contract.Requires<ArgumentNullException>(bindingProvider != null, "bindingProvider");

            _bindingProviders.AddNew(bindingProvider);
        }

        /// <summary>
        /// Removes a binding provider from the composition.
        /// </summary>
        public void Remove([NotNull] IBindingProvider bindingProvider)
        {
            Contract.Requires<ArgumentNullException>(bindingProvider != null, "bindingProvider");

            _bindingProviders.RemoveExisting(bindingProvider);
        }

        /// <summary>
        /// Binds the binding with the provider that provides its type.
        /// </summary>
        /// <exception cref="ArgumentException">No provider provides the type of the binding.</exception>
        public void Bind([NotNull] IAbstractBinding binding)
        {
            Contract.Requires<ArgumentNullException>(binding != null, "binding");

            ProviderFor(binding.GetType()).Bind(binding);
        }

        /// <summary>
        /// Creates a binding of the given type by the provider that provides it.
        /// </summary>
        /// <exception cref="ArgumentException">No provider provides the type.</exception>
        public IAbstractBinding CreateBinding([NotNull] Type bindingType)
        {
            Contract.Requires<ArgumentNullException>(bindingType != null, "bindingType");

            return ProviderFor(bindingType).CreateBinding(bindingType);
        }

        /// <summary>
        /// Gets the types of bindings that the providers provide.
        /// </summary>
        public IEnumerable<Type> GetBindingTypes()
        {
            return _bindingProviders.SelectMany(bindingProvider => bindingProvider.GetBindingTypes()).Distinct().ToList();
        }

        /// <summary>
        /// Determines whether a provider has the binding bound.
        /// </summary>
        public bool IsBound([NotNull] IAbstractBinding binding)
        {
            Contract.Requires<ArgumentNullException>(binding != null, "binding");

            return _bindingProviders.Any(bindingProvider => ProvidesType(bindingProvider, binding.GetType()) && bindingProvider.IsBound(binding));
        }

        /// <summary>
        /// Unbinds the binding from the provider that has it bound; nothing happens when none has.
        /// </summary>
        public void Unbind([NotNull] IAbstractBinding binding)
        {
            Contract.Requires<ArgumentNullException>(binding != null, "binding");

            IBindingProvider boundProvider = _bindingProviders.FirstOrDefault(bindingProvider =>
                ProvidesType(bindingProvider, binding.GetType()) && bindingProvider.IsBound(binding));
            if (boundProvider != null)
                boundProvider.Unbind(binding);
        }

        /// <summary>
        /// Returns an enumerator of the providers in the composition.
        /// </summary>
        public IEnumerator<IBindingProvider> GetEnumerator()
        {
            return _bindingProviders.ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private static bool ProvidesType([NotNull] IBindingProvider bindingProvider, [NotNull] Type bindingType)
        {
            return bindingProvider.GetBindingTypes().Contains(bindingType);
        }

        [NotNull]
        private IBindingProvider ProviderFor([NotNull] Type bindingType)
        {
            IBindingProvider bindingProvider = _bindingProviders.FirstOrDefault(provider => ProvidesType(provider, bindingType));
            if (bindingProvider == null)
                throw new ArgumentException(string.Format(CultureInfo.CurrentCulture,
                    "No registered binding provider provides bindings of type '{0}'.", bindingType), "bindingType");
            return bindingProvider;
        }
    }
}

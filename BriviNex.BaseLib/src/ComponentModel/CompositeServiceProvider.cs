using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Collections.ObjectModel;
using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Extensions;

namespace BriviNex.BaseLib.ComponentModel
{
    /// <summary>
    ///   Composite service provider.
    /// </summary>
    /// <remarks>
    ///   Combines services from multiple service providers into one pseudo interface. Then all requests for the interface
    ///   are handled by the interface compositor.
    /// </remarks>
    [ComVisible(false)]
    [SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix")]
    public class CompositeServiceProvider : IEnumerable<IServiceProvider>, System.IServiceProvider
    {
        [NotNull]
        private readonly Dictionary<Type, IInterfaceCompositor> _serviceCompositorDictionary;

        [NotNull]
        private readonly AssociativeMatrix<IServiceProvider, Type, object> _servicesByProviderAndType;

        [NotNull]
        private readonly object _synchronize;

        /// <summary>
        ///   Creates a new instance of the <see cref="CompositeServiceProvider" /> class.
        /// </summary>
        /// <param name="interfaceCompositorFactory">
        ///   Value set to the <see cref="InterfaceCompositorFactory" /> property.
        /// </param>
        public CompositeServiceProvider([NotNull] IInterfaceCompositorFactory interfaceCompositorFactory)
        {
            // The factory is required because GetService calls it for every service type it has
            // not seen before.
            Contract.Requires<ArgumentNullException>(interfaceCompositorFactory != null);

            _serviceCompositorDictionary = new Dictionary<Type, IInterfaceCompositor>();
            _servicesByProviderAndType = new AssociativeMatrix<IServiceProvider, Type, object>();
            _synchronize = new object();

            InterfaceCompositorFactory = interfaceCompositorFactory;
        }

        /// <summary>
        ///   Gets the factory that creates interface compositors for the services.
        /// </summary>
        [NotNull]
        public IInterfaceCompositorFactory InterfaceCompositorFactory { get; private set; }

        /// <summary>
        ///   Gets list of service providers that are composed together to form a single logical service provider.
        /// </summary>
        [NotNull]
        public IEnumerable<IServiceProvider> ServiceProviders
        {
            get
            {
                lock (_synchronize)
                {
                    // A copy is returned so callers can enumerate outside the lock while providers
                    // are added or removed.
                    return _servicesByProviderAndType.RowKeys.ToList();
                }
            }
        }

        /// <summary>
        ///   Composes new service provider.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public bool Add([NotNull] System.IServiceProvider serviceProvider)
        {
            Contract.Requires<ArgumentNullException>(serviceProvider != null);

            lock (_synchronize)
            {
                if (_servicesByProviderAndType.ContainsRowKey(serviceProvider))
                {
                    // A provider is composed at most once; adding it again returns false and
                    // changes nothing.
                    return false;
                }

                _servicesByProviderAndType.AddRow(serviceProvider);

                // Add service instance to cross-reference dictionary
                foreach (Type type in _servicesByProviderAndType.ColumnKeys)
                {
                    object service = serviceProvider.GetService(type);
                    if (service != null)
                    {
                        // Already instantiated - less work here
                        _servicesByProviderAndType[serviceProvider, type] = service;
                    }
                }

                // Add the service to the existing composed services
                foreach (var serviceTypePair in _servicesByProviderAndType.GetRow(serviceProvider))
                {
                    Type serviceType = serviceTypePair.Key;
                    object service = serviceTypePair.Value;
                    IInterfaceCompositor serviceCompositor;
                    if (_serviceCompositorDictionary.TryGetValue(serviceType, out serviceCompositor))
                    {
                        // A null entry marks a type that cannot be composed, so there is nothing
                        // to add to.
                        if (serviceCompositor != null)
                        {
                            serviceCompositor.Add(service);
                        }
                    }
                }
                return true;
            }
        }

        /// <summary>
        ///   Removes existing service provider.
        /// </summary>
        public bool Remove([NotNull] System.IServiceProvider serviceProvider)
        {
            Contract.Requires<ArgumentNullException>(serviceProvider != null);

            lock (_synchronize)
            {
                IEnumerable<KeyValuePair<Type, object>> row;
                if (!_servicesByProviderAndType.TryGetRow(serviceProvider, out row))
                {
                    // Removing a provider that was never added returns false and changes nothing.
                    return false;
                }

                // Remove the service from the active services
                foreach (var typeServicePair in row)
                {
                    Type serviceType = typeServicePair.Key;
                    object service = typeServicePair.Value;
                    // Cells with no service do not belong to any compositor.
                    if (service != null)
                    {
                        // A type with no entry has no compositor, so there is nothing to remove
                        // the service from.
                        IInterfaceCompositor composedService;
                        _serviceCompositorDictionary.TryGetValue(serviceType, out composedService);
                        if (composedService != null)
                        {
                            bool removed = composedService.Remove(service);
                            // An empty compositor is dropped and disposed so that the next
                            // GetService builds a new one from the remaining providers.
                            if (composedService.IsEmpty)
                            {
                                _serviceCompositorDictionary.RemoveExisting(serviceType);
                                var disposable = composedService as IDisposable;
                                if (disposable != null)
                                {
                                    disposable.Dispose();
                                }
                            }
                        }
                    }
                }
                // The row is removed only after its services have left every compositor, since the
                // loop above enumerates this row.
                _servicesByProviderAndType.RemoveRow(serviceProvider);
                return true;
            }
        }

        /// <summary>
        ///   Returns enumerator of service providers in the composition.
        /// </summary>
        public IEnumerator<IServiceProvider> GetEnumerator()
        {
            return ServiceProviders.GetEnumerator();
        }

        /// <summary>
        ///   Returns enumerator of service providers in the composition.
        /// </summary>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        ///   <para>Gets a service (an object that provides custom support to other objects).</para>
        /// </summary>
        /// <param name="serviceType">
        ///   <para>An object that specifies the type of service object to get.</para>
        /// </param>
        /// <returns>
        ///   <para>A service object of type <paramref name="serviceType" />.</para>
        /// </returns>
        [CanBeNull]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
        public object GetService([NotNull] Type serviceType)
        {
            lock (_synchronize)
            {
                IInterfaceCompositor compositedService;
                // A cached null is kept on purpose: it records that no compositor can be built for
                // this type, so the factory is asked only once per type and later calls fall
                // through to the single-service lookup.
                if (!_serviceCompositorDictionary.TryGetValue(serviceType, out compositedService))
                {
                    // Not found, try to create a service compositor
                    compositedService = InterfaceCompositorFactory.Create(serviceType);
                    if (compositedService != null)
                    {
                        List<object> typeServiceList = GetTypeServiceList(serviceType);
                        foreach (object item in typeServiceList)
                        {
                            compositedService.Add(item);
                        }
                    }
                    // The null result is stored too, so the factory is never called again for this
                    // type and Add never finds a compositor to feed.
                    _serviceCompositorDictionary.AddNew(serviceType, compositedService);
                }

                if (compositedService == null)
                {
                    // Service interface could not be synthesized.
                    // If only one service is available, return it.
                    var list = GetTypeServiceList(serviceType);
                    // With zero or several services and no compositor there is no single answer,
                    // so null is returned; for example two providers offering the type give null.
                    return (list.Count == 1) ? list[0] : null;
                }
                return compositedService;
            }
        }

        [NotNull]
        private List<object> GetTypeServiceList([NotNull] Type serviceType)
        {
            // Fill in the services of this type if they are not known yet
            if (!_servicesByProviderAndType.ContainsColumnKey(serviceType))
            {
                IEnumerable<KeyValuePair<IServiceProvider, object>> typeServiceEnumerable =
                    ServiceProviders.Select(provider => new KeyValuePair<IServiceProvider, object>(provider, provider.GetService(serviceType)));
                _servicesByProviderAndType.SetColumn(serviceType, typeServiceEnumerable);
            }

            IEnumerable<object> columnEnumerable = _servicesByProviderAndType.GetColumnValues(serviceType);
            return columnEnumerable.Where(service => service != null).ToList();
        }
    }
}

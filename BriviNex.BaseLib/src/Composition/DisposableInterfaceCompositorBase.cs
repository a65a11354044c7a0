using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Composition
{
    /// <summary>
    /// Base of the compositors that compose implementations of <typeparamref name="TInterface"/>. Disposing the
    /// compositor removes all the implementations from it (they are not disposed).
    /// </summary>
    /// <typeparam name="TInterface">The type of the composed interface.</typeparam>
    [ComVisible(false)]
    public abstract class DisposableInterfaceCompositorBase<TInterface> : IInterfaceCompositor, IDisposable
    {
        [NotNull]
        private readonly List<TInterface> _interfaces = new List<TInterface>();

        /// <summary>
        /// Gets the composed implementations, in the order they were added (a snapshot).
        /// </summary>
        [NotNull]
        public ReadOnlyCollection<TInterface> Interfaces
        {
            get
            {
                lock (_interfaces)
                    return new List<TInterface>(_interfaces).AsReadOnly();
            }
        }

        /// <summary>
        /// Gets the only composed implementation, or null (default) if there is none or more than one.
        /// </summary>
        [CanBeNull]
        public TInterface SingleInterface
        {
            get
            {
                lock (_interfaces)
                    return (_interfaces.Count == 1) ? _interfaces[0] : default(TInterface);
            }
        }

        /// <summary>
        /// Gets a value indicating whether there is no composed implementation.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                lock (_interfaces)
                    return _interfaces.Count == 0;
            }
        }

        /// <summary>
        /// Adds an implementation; it must be a <typeparamref name="TInterface"/>.
        /// </summary>
        public void Add(object @interface)
        {
            var service = (TInterface)@interface;
            lock (_interfaces)
            {
                BeforeAdd(service);
                _interfaces.Add(service);
            }
            AfterAdd(service);
        }

        /// <summary>
        /// Removes an implementation.
        /// </summary>
        /// <returns>True if it was there and has been removed.</returns>
        public bool Remove(object @interface)
        {
            if (!(@interface is TInterface))
                return false;
            var service = (TInterface)@interface;
            lock (_interfaces)
            {
                if (!_interfaces.Contains(service))
                    return false;
                BeforeRemove(service);
                _interfaces.Remove(service);
            }
            return true;
        }

        /// <summary>
        /// Removes all the implementations.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Removes all the implementations when <paramref name="disposing"/> is true.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposing)
                return;
            foreach (TInterface service in Interfaces)
                Remove(service);
        }

        /// <summary>
        /// Called before an implementation is added; throws to refuse it.
        /// </summary>
        protected virtual void BeforeAdd([NotNull] TInterface service)
        {
        }

        /// <summary>
        /// Called after an implementation has been added.
        /// </summary>
        protected virtual void AfterAdd([NotNull] TInterface service)
        {
        }

        /// <summary>
        /// Called before an implementation is removed.
        /// </summary>
        protected virtual void BeforeRemove([NotNull] TInterface service)
        {
        }
    }
}

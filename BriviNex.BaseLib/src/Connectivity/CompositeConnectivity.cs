using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Connectivity
{
    /// <summary>Provides connectivity composed of other (constituent) connectivities.</summary>
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_connectivities")]
    [ProvideProperty("IsIncluded", typeof(IConnectivity))]
    [Description("Provides connectivity composed of other (constituent) connectivities.")]
    [DisplayName("Composite")]
    [DesignerCategory("Component")]
    [ToolboxItem("BriviNex.BaseLib.Toolbox.ConnectivityBaseToolboxItem, BriviNex.BaseLibToolbox, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ToolboxBitmap(typeof(CompositeConnectivity))]
    [ComVisible(false)]
    [CLSCompliant(true)]
    [SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix")]
    public class CompositeConnectivity : ConnectivityBase, IEnumerable<IConnectivity>, IExtenderProvider
    {
        /// <summary>The constituent connectivities of this composite connectivity.</summary>
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [Editor("System.ComponentModel.Design.CollectionEditor, System.Design", typeof(System.Drawing.Design.UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("The constituent connectivities of this composite connectivity.")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_connectivities")]
        [NotNull]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Connectivities")]
        public IEnumerable<IConnectivity> Connectivities
        {
            // A new list is returned on every call. Callers get a snapshot, so Add or Remove while
            // they enumerate it will not invalidate their enumeration.
            get
            {
                IEnumerable<IServiceProvider> serviceProviders = _compositeServiceProvider.ServiceProviders;
                // Cast throws if the provider holds anything that is not an IConnectivity. Add is
                // the only insertion path shown, and it only takes connectivities.
                return serviceProviders.Cast<IConnectivity>().ToList();
            }
        }

        /// <summary>Adds a connectivity.</summary>
        /// <param name="connectivity">The connectivity.</param>
        /// <returns>True if the connectivity was added; False otherwise.</returns>
        public bool Add([NotNull] IConnectivity connectivity)
        {
            ContractUtils.RequiresNotNull(connectivity, "connectivity");

            // The result comes from CompositeServiceProvider, so what a duplicate Add returns is
            // decided there.
            bool result = _compositeServiceProvider.Add(connectivity);
            return result;
        }

        /// <summary>Determines whether the connectivity is included.</summary>
        /// <param name="connectivity">The connectivity.</param>
        /// <returns>True if the connectivity is included; false otherwise.</returns>
        [DefaultValue(false)]
        [Category("Composition")]
        [Description("The single binding defined for the component.")]
        public bool GetIsIncluded([NotNull] IConnectivity connectivity)
        {
            ContractUtils.RequiresNotNull(connectivity, "connectivity");

            // This is a linear search over a fresh snapshot copy, so each call costs O(n).
            bool isIncluded = Connectivities.Contains(connectivity);
            return isIncluded;
        }

        /// <summary>Removes a connectivity.</summary>
        /// <param name="connectivity">The connectivity.</param>
        /// <returns>True if the connectivity was removed; False otherwise.</returns>
        public bool Remove([NotNull] IConnectivity connectivity)
        {
            ContractUtils.RequiresNotNull(connectivity, "connectivity");

            bool result = _compositeServiceProvider.Remove(connectivity);
            return result;
        }

        #region Implementation of IExtenderProvider

        /// <summary>Determines whether this instance can extend the specified extendee.</summary>
        /// <param name="extendee">The extendee.</param>
        /// <returns>True if this instance can be extend the specified extendee; False otherwise.</returns>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
        public bool CanExtend([NotNull] object extendee)
        {
            // PublicNoContract is used here rather than Contract, because the designer calls
            // CanExtend through IExtenderProvider.
            PublicNoContract.RequiresNotNull(extendee, "extendee");

            bool result = extendee is IConnectivity;
            // Disallow self-extending (one can use self-inclusion API instead).
            result &= !(extendee == this);
            // For example, a composite in the same form as another composite gets the IsIncluded
            // property, but it never gets it on itself.
            return result;
        }

        /// <summary>Sets the is-included property.</summary>
        /// <param name="connectivity">The connectivity.</param>
        /// <param name="value">If set to <c>true</c>, the connectivity will be included.</param>
        [Category("Composition")]
        public void SetIsIncluded([NotNull] IConnectivity connectivity, bool value)
        {
            ContractUtils.RequiresNotNull(connectivity, "connectivity");

            if (value)
            {
                // If a composite contained itself, GetService would recurse into itself without
                // end.
                if (connectivity == this)
                    throw new InvalidOperationException("Cannot include composite connectivity in itself.");
                // These Contains checks make SetIsIncluded idempotent, so the designer can set the
                // same value again without a duplicate Add or a failed Remove.
                if (!Connectivities.Contains(connectivity))
                    Add(connectivity);
            }
            else
            {
                if (Connectivities.Contains(connectivity))
                    Remove(connectivity);
            }
        }

        #endregion // IExtenderProvider

        /// <summary>
        /// Gets the object that provides a service.
        /// </summary>
        /// <param name="serviceType">Type of the service.</param>
        /// <returns>
        /// A service provider, or null if service not available.
        /// </returns>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
        public override object GetService(Type serviceType)
        {
            object result;
            // First, check the contained interface provider.
            result = ((IServiceProvider) _compositeServiceProvider).GetService(serviceType);
            // The first non-null answer from the constituents wins. The base lookup is reached
            // only when no constituent provides the service.
            if (result != null)
                return result;

            // By chance, check this service container.
            result = base.GetService(serviceType);
            return result;
        }

        #region Implementation of IEnumerable

        /// <summary>Returns an enumerator that iterates through the collection.</summary>
        /// <returns>
        ///   <see cref="T:System.Collections.IEnumerator"/> object that can be used to iterate through the collection.
        /// </returns>
        public IEnumerator GetEnumerator()
        {
            return ((IEnumerable) _compositeServiceProvider).GetEnumerator();
        }

        /// <summary>
        /// Both enumerators read the live provider, not a snapshot. Changing the composite while
        /// enumerating depends on how the provider behaves.
        /// </summary>
        IEnumerator<IConnectivity> IEnumerable<IConnectivity>.GetEnumerator()
        {
            return ((IEnumerable) _compositeServiceProvider).Cast<IConnectivity>().GetEnumerator();
        }

        #endregion // IEnumerable

        /// <summary>
        /// It is built with InterfaceCompositorFactory.Instance, so service requests can be
        /// composited across the constituents.
        /// </summary>
        [NotNull]
        private readonly CompositeServiceProvider _compositeServiceProvider
            = new CompositeServiceProvider(InterfaceCompositorFactory.Instance);

        /// <summary>Call to determine whether to generate code dynamically in the VS 2002 compatibility mode.</summary>
        /// <returns>True to generate the code automatically; false otherwise.</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Connectivities")]
        protected bool ShouldSerializeConnectivities()
        {
            // This returns true only when there are no constituents. Adding one therefore turns
            // off serialization of Connectivities.
            return !Connectivities.Any();
        }
    }
}

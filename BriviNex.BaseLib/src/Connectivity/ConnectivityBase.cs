using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Connectivity
{
    /// <summary>
    /// Provides basic implementation of <see cref="IConnectivity"/>.
    /// </summary>
    [TesterAttribute("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ToolboxItem(false)]
    [SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces")]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.ValidDataMemberTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Designable]
    [SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix")]
    [CLSCompliant(true)]
    [ComVisible(false)]
    public class ConnectivityBase : Component, IConnectivity
    {
        /// <summary>
        /// Constructs the instance.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public ConnectivityBase()
        {
            // Construct is virtual, so an override in a derived class runs before that class's own
            // constructor body and field initializers have run. Overrides must not depend on
            // derived state.
            Construct();
        }

        /// <summary>
        /// Constructs the instance.
        /// </summary>
        /// <param name="container">The container.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public ConnectivityBase([NotNull] IContainer container)
        {
            // Checked before Construct so that a null container fails fast, with no component half
            // built.
            ContractUtils.RequiresNotNull(container, "container");
            Construct();
            // The container is added only after construction. Disposing the container then
            // disposes this component, and through Dispose also its inner components.
            container.Add(this);
        }

        /// <summary>
        /// Gets the object that provides a service.
        /// </summary>
        /// <param name="serviceType">Type of the service.</param>
        /// <returns>
        /// A service provider, or null if service not available.
        /// This implementation returns null.
        /// </returns>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
        [CanBeNull]
        public virtual object GetService([NotNull] Type serviceType)
        {
            // No implementation here.
            return null;
        }

        /// <summary>
        /// Uses the container to construct components that belong to this component.
        /// </summary>
        protected virtual void Construct()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Releases the unmanaged resources used by the <see cref="ConnectivityBase"/> and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // components is null only if Construct was overridden without calling the base. A
            // disposing call from a finalizer (false) must not touch other managed objects.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets up this instance.
        /// </summary>
        void InitializeComponent()
        {
            components = new Container();
        }

        // Holds the inner components that InitializeComponent creates. Dispose releases it.
        [CanBeNull]
        private IContainer components;
    }
}

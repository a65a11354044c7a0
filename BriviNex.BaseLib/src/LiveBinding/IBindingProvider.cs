using System.ComponentModel;

namespace BriviNex.BaseLib.LiveBinding
{
    /// <summary>
    /// Provides operations with <see cref="IAbstractBinding"/>s.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    [System.CLSCompliant(true)]
    public interface IBindingProvider
    {
        /// <summary>
        /// Gets or sets a value indicating whether the provider in online.
        /// </summary>
        /// <value>
        /// <b>true</b> if the value is online; otherwise, <b>false</b>.
        /// </value>
        [Description("Determines whether the binding provider is online, i.e. capable of communicating with the targets.")]
        bool Online {get; set;}

        /// <summary>
        /// Establishes the binding from the specified target object to the specified data.
        /// </summary>
        /// <param name="binding">The binding describing the source and target object.</param>
        void Bind([JetBrains.Annotations.NotNull] IAbstractBinding binding);

        /// <summary>
        /// Creates a binding from the specified target object to the specified data.
        /// </summary>
        /// <param name="bindingType">Type of the binding to be created.</param>
        /// <returns>Newly created binding.</returns>
        [JetBrains.Annotations.NotNull]
        IAbstractBinding CreateBinding([JetBrains.Annotations.NotNull] System.Type bindingType);

        /// <summary>
        /// Gets the binding types this provider supports.
        /// </summary>
        /// <returns>Collection of supportedbinding types.</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [JetBrains.Annotations.NotNull]
        System.Collections.Generic.IEnumerable<System.Type> GetBindingTypes();

        /// <summary>
        /// Determines whether the specified target object is bound by this binding provider with the specified binding.
        /// </summary>
        /// <param name="binding">The binding describing the source and target object.</param>
        /// <returns>
        ///   <c>true</c> if the target object is bound; otherwise, <c>false</c>.
        /// </returns>
        bool IsBound([JetBrains.Annotations.NotNull] IAbstractBinding binding);

        /// <summary>
        /// Unbinds the specified target object so that it is no longer receiving the data.
        /// </summary>
        /// <param name="binding">The binding describing the source and target object.</param>
        void Unbind([JetBrains.Annotations.NotNull] IAbstractBinding binding);
    }
}

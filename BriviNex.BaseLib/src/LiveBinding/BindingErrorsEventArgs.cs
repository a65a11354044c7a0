using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;


namespace BriviNex.BaseLib.LiveBinding {
    /// <summary>
    /// Represents arguments passed in events that report errors with one or multiple bindings.
    /// </summary>
    /// <seealso cref="IBindingManager.BindingErrors"/>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [CLSCompliant(true)]
    [Designable]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    [ComVisible(false)]
    public class BindingErrorsEventArgs : EventArgs {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="bindingExceptions">
        /// Binding exceptions.
        /// </param>
        public BindingErrorsEventArgs([NotNull] IEnumerable<BindingException> bindingExceptions) {
            Contract.Requires<ArgumentNullException>(bindingExceptions != null);

            // The sequence is copied with ToList, so later changes to the source, or a lazy query
            // over it, do not affect the reported errors. It is enumerated exactly once.
            this.BindingExceptions = new Collection<BindingException>(bindingExceptions.ToList());
        }

        /// <summary>
        /// Gets a collection of binding exceptions that are being reported.
        /// </summary>
        /// <value>
        /// Binding exceptions.
        /// </value>
        [Description("The binding exceptions being reported.")]
        [NotNull]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        public Collection<BindingException> BindingExceptions { get; private set; }

        /// <summary>
        /// Indicates whether the <see cref="BindingExceptions"/> property should be persisted.
        /// </summary>
        /// <returns>
        /// <c>true</c> if the property should be persisted; otherwise <c>false</c>.
        /// </returns>
        protected bool ShouldSerializeBindingExceptions() {
            // An empty collection is not persisted.
            return !(this.BindingExceptions.Count == 0);
        }
    }
}

using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing.Design;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;


namespace BriviNex.BaseLib.LiveBinding {
    /// <summary>
    /// Represents a bag (an array) of bindings, together with an optional binding provider.
    /// </summary>
    /// <seealso cref="AbstractBinding"/>
    [Serializable]
    [TypeConverter(typeof(BindingBagConverter))]
    [ComVisible(false)]
    [CLSCompliant(true)]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Designable]
    [global::System.ComponentModel.Editor("BriviNex.BaseLib.Design.BindingBagEditor, BriviNex.BaseLibDesign, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", "System.Drawing.Design.UITypeEditor, System.Drawing")]
    public class BindingBag {
        /// <exclude />
        private IAbstractBinding[] _bindings;

        /// <summary>
        /// Initializes an instance of the <see cref="BindingBag"/> class with no binding provider
        /// and no bindings.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public BindingBag()
            : this(null, new IAbstractBinding[] { }) {
        }

        /// <summary>
        /// Initializes an instance of the <see cref="BindingBag"/> class with the specified
        /// bindings.
        /// </summary>
        /// <param name="bindings">
        /// An array of <see cref="IAbstractBinding"/> objects containing the bindings
        /// for this instance.
        /// </param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public BindingBag([NotNull] IAbstractBinding[] bindings)
            : this(null, bindings) {
            // These checks run after the chained constructor has already assigned the array.
            Contract.Requires<ArgumentNullException>(bindings != null);

            Contract.Requires<ArgumentException>((bindings == null) || Contract.ForAll(bindings, binding => binding != null));
        }


        /// <summary>
        /// Initializes an instance of the <see cref="BindingBag"/> class with the specified
        /// <see cref="IBindingProvider"/>.
        /// </summary>
        /// <param name="bindingProvider">
        /// An <see cref="IBindingProvider"/> with which to initialize the data bindings.
        /// </param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public BindingBag([CanBeNull] IBindingProvider bindingProvider)
            : this(bindingProvider, new IAbstractBinding[] { }) {
        }

        /// <summary>
        /// Initializes an instance of the <see cref="BindingBag"/> class with the specified
        /// <see cref="IBindingProvider"/> and bindings.
        /// </summary>
        /// <param name="bindingProvider">
        /// An <see cref="IBindingProvider"/> with which to initialize the data bindings.
        /// </param>
        /// <param name="bindings">
        /// An array of <see cref="IAbstractBinding"/> objects containing the bindings
        /// for this instance.
        /// </param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public BindingBag([CanBeNull] IBindingProvider bindingProvider, [NotNull] IAbstractBinding[] bindings) {
            Contract.Requires<ArgumentNullException>(bindings != null);
            // No element may be null, because ToString and other callers dereference every
            // element.
            Contract.Requires<ArgumentException>((bindings == null) || Contract.ForAll(0, bindings.Length, i => bindings[i] != null));

            this.BindingProvider = bindingProvider;
            this.Bindings = bindings;
        }

        /// <summary>
        /// Gets or sets an <see cref="IBindingProvider"/> through which bindings are initiated.
        /// </summary>
        [DefaultValue(null)]
        [Browsable(false)]
        [CanBeNull]
        public IBindingProvider BindingProvider { get; set; }

        /// <summary>
        /// Internal. An array of bindings held in this binding bag.
        /// </summary>
        /// <remarks>
        /// This property is reserved for internal use by other BriviNex modules.
        /// </remarks>
        [Description("Internal. An array of bindings held in this binding bag.")]
        [NotNull]
        [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public IAbstractBinding[] Bindings {
            get {
                return this._bindings;
            }
            set {
                // A null array is rejected because IsEmpty and ToString read Length without any
                // check.
                Contract.Requires(value != null);

                // The caller's array is stored as it is, so changes the caller makes to it later
                // show up in this bag.
                this._bindings = value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether there are no bindings in this binding bag.
        /// </summary>
        [Description("Indicates whether there are no bindings in this binding bag.")]
        [Category("Classification")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DefaultValue(true)]
        public bool IsEmpty {
            get {
                return this.Bindings.Length == 0;
            }
        }

        /// <returns>
        /// A <see cref="string"/> that represent the current <see cref="Object"/>.
        /// </returns>
        /// <summary>
        /// Overridden. Returns a human-readable description of the object.
        /// </summary>
        /// <remarks>
        /// This method is intended to return a human-readable description in the graphical user interface, and not typically in a source code,
        /// unless a simple instantiation is used.
        /// </remarks>
        [NotNull]
        public override string ToString() {
            // The summary has four forms. With 2 or more bindings whose strings are all equal it
            // gives "N bindings: s". If the strings differ but all bindings share one type it
            // gives "N bindings of type: T". Otherwise it gives "N bindings of mixed types".
            int count = this.Bindings.Length;
            if (count == 0) {
                return "No bindings";
            }
            var s1 = this.Bindings[0].ToString();
            if (count == 1) {
                return string.Format(CultureInfo.CurrentCulture, "1 binding: {0}", s1);
            }
            // This loop always returns at the first string that differs, so the type check runs at
            // most once.
            for (int i = 1; i < count; i++) {
                var s2 = this.Bindings[i].ToString();
                if (s2 == s1) {
                    continue;
                }
                var firstType = this.Bindings[0].GetType();
                for (int j = 1; j < count; j++) {
                    if (this.Bindings[j].GetType() != firstType) {
                        return string.Format(CultureInfo.CurrentCulture, "{0} bindings of mixed types", count);
                    }
                }
                return string.Format(CultureInfo.CurrentCulture, "{0} bindings of type: {1}", count, firstType.Name);
            }
            return string.Format(CultureInfo.CurrentCulture, "{0} bindings: {1}", count, s1);
        }

        /// <summary>
        ///  Used by the designer and serialization logic's reset property support.
        /// </summary>
        /// <remarks>
        ///  It resets the binding bag back to the equivalent of the bag's default state.
        /// </remarks>
        protected void ResetBindings() {
            // An empty array rather than null, to match the parameterless constructor and the rule
            // in the setter.
            this.Bindings = new IAbstractBinding[] { };
        }

        /// <summary>
        /// Indicates whether the <see cref="Bindings"/> property should be persisted.
        /// </summary>
        /// <returns>
        /// <c>true</c> if the property should be persisted; otherwise <c>false</c>.
        /// </returns>
        protected bool ShouldSerializeBindings() {
            // An empty bag is its default state, so nothing is persisted for it.
            return !this.IsEmpty;
        }
    }
}

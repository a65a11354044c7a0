using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.ComponentModel.Linking;
using BriviNex.BaseLib.Data;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.LiveBinding
{
    /// <summary>
    /// Universal base class for components binding .NET components.
    /// </summary>
    /// <seealso cref="AbstractBinder"/>
    /// <seealso cref="BindingBase"/>
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    [ComVisible(false)]
    [CLSCompliant(true)]
    [Designable]
    [ToolboxItem(false)]
    [DesignTimeVisible(false)]
    [Serializable]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class AbstractBinding : Component, IAbstractBinding, INotifyPropertyChanged
    {
        /// <summary>
        /// Default value for <see cref="StringFormat"/>.
        /// </summary>
        public const string DefaultStringFormat = "";
        /// <summary>Static constructor.</summary>
        // ReSharper disable once UnusedTypeParameter
        static AbstractBinding()
        {
            // The shared default that every new binding clones in ResetValueTarget and that
            // ShouldSerializeValueTarget compares against; it is created once per type and never
            // reassigned after this point.
            DefaultValueTarget = new ValueTarget();
        }

        #region Private fields

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [CanBeNull]
        private IDataConverter _converter;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [CanBeNull]
        private object _converterParameter;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [CanBeNull]
        private CultureInfo _culture;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _stringFormat = DefaultStringFormat;

        [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
        [NotNull]
        private ValueTarget _valueTarget;

        [NonSerialized]
        private PropertyChangedEventHandler _propertyChanged;

        [CanBeNull]
        private IContainer components;
        #endregion

        #region Constructor

        /// <summary>Protected constructor; avoids direct instantiation.</summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected AbstractBinding()
        {
            // Construct is virtual and runs before any derived constructor body, so an override
            // sees derived fields still at their defaults.
            Construct();
        }

        /// <summary>Protected constructor; avoids direct instantiation. Copy constructor.</summary>
        /// <param name="binding">The other binding; to copy from.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected AbstractBinding([NotNull] IAbstractBinding binding)
            : this()
        {
            Contract.Requires<ArgumentNullException>(! ReferenceEquals(binding, null), "binding");
            // Cloning keeps the copy from sharing a ValueTarget, so a later change to one
            // binding's target raises events only on that binding.
            ValueTarget = binding.ValueTarget.Clone();
        }

        /// <summary>Protected constructor; avoids direct instantiation. Copy constructor.</summary>
        /// <param name="binding">The other binding; to copy from.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected AbstractBinding([NotNull] AbstractBinding binding)
            : this((IAbstractBinding) binding)
        {
            // The chained constructor has already cloned the value target; this one adds only the
            // conversion settings, which the IAbstractBinding overload cannot reach.
            Contract.Requires<ArgumentNullException>(! ReferenceEquals(binding, null), "binding");
            Converter = binding.Converter;
            ConverterParameter = binding.ConverterParameter;
            Culture = binding.Culture;
            StringFormat = binding.StringFormat;
        }

        /// <summary>Protected constructor; avoids direct instantiation.</summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected AbstractBinding([NotNull] IContainer container)
        {
            Contract.Requires<ArgumentNullException>(! ReferenceEquals(container, null), "container");
            // Assigned again here so the field holds the default before Construct runs, whatever
            // order the initializers took.
            _stringFormat = DefaultStringFormat; // Needed because components seem to get constructed in reverse order - this is to fix "field initializers" being executed
            Construct();
            // The container is added last, after the fields and the value target are ready, so the
            // container only ever sees a fully built binding.
            container.Add(this);
        }
        #endregion

        #region Public static properties
        /// <summary>
        /// Gets the default <see cref="ValueTarget"/>.
        /// </summary>
        /// <value>
        /// Default value target.
        /// </value>
        [NotNull]
        [InvalidValue((string) null, typeof(ArgumentNullException))]
        public static ValueTarget DefaultValueTarget { [DebuggerStepThrough] get; private set; }

        #endregion

        #region Public properties

        /// <summary>
        /// Converter.  Use a converter to convert the value when getting/setting in the target.
        /// </summary>
        /// <value>
        /// Converter.  Use a converter to convert the value when getting/setting in the target.
        /// </value>
        [Category("Value Conversion")]
        // ReSharper disable once RedundantPropertyDefaultValue
        [DefaultValue(null)]
        [CanBeNull]
        [Description("Specifies the converter to be used when getting and setting the target values.")]
        [PropertyBehavior(true)]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        public IDataConverter Converter
        {
            get { return _converter; }
            set
            {
                // A reference comparison, so setting the same converter instance again raises no
                // PropertyChanged event.
                if (ReferenceEquals(value, _converter))
                    return;
                _converter = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Optional parameter supplied to the converter.
        /// </summary>
        /// <value>
        /// Optional parameter supplied to the converter.
        /// </value>
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [Category("Value Conversion")]
        [TypeConverter(typeof(StringConverter))]
        // ReSharper disable once RedundantPropertyDefaultValue
        [DefaultValue(null)]
        [CanBeNull]
        [Description("The parameter to pass to the converter. The default is null.")]
        [Localizable(false)]
        [PropertyBehavior(true)]
        public object ConverterParameter
        {
            get { return _converterParameter; }
            set
            {
                // The == here on two object values compares references, so an equal boxed value or
                // string in a new instance still counts as a change.
                if (value == _converterParameter)
                    return;
                _converterParameter = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the culture information to use when converting.
        /// </summary>
        /// <value>
        /// Culture information to use when converting.
        /// </value>
        /// <remarks>
        /// <para>
        /// <see cref="P:System.Globalization.CultureInfo.CurrentCulture"/> is used if value of this property is <c>null</c>.
        /// </para>
        /// </remarks>
        [Description("The culture in which to evaluate the converter.")]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [Category("Value Conversion")]
        // ReSharper disable once RedundantPropertyDefaultValue
        [DefaultValue(null)]
        [CanBeNull]
        [PropertyBehavior(true)]
        [TypeConverter(typeof(CultureInfoConverter))]
        public CultureInfo Culture
        {
            get { return _culture; }
            set
            {
                if (ReferenceEquals(value, _culture))
                    return;
                _culture = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// String formatting mode.
        /// </summary>
        /// <value>
        /// String formatting mode.
        /// </value>
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [Category("Value Conversion")]
        [DefaultValue(DefaultStringFormat)]
        [Description("A string that specifies how to format the bound value. An empty string means no formatting.")]
        [PropertyBehavior(true)]
        [InvalidValue((string) null, typeof(ArgumentNullException))]
        [NotNull]
        public string StringFormat
        {
            get { return _stringFormat; }
            set
            {
                // Parameter validation
                Contract.Requires<ArgumentNullException>(value != null, "value");

                // A string comparison by value, so assigning equal text raises no event.
                if (value == _stringFormat)
                    return;
                _stringFormat = value;
                OnPropertyChanged();
            }
        }
        #endregion

        #region Public methods


        /// <summary>
        /// Gets the mapping description, usually from the first source to the first target.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [NotNull]
        public virtual string GetMappingDescription()
        {
            return "";
        }

        /// <summary>
        /// Gets the source description, usually showing the source object and the member or members.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [NotNull]
        public virtual string GetSourceDescription()
        {
            return "";
        }

        /// <summary>
        /// Gets the target description, usually showing the target object and the member or members.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [NotNull]
        public virtual string GetTargetDescription()
        {
            // The converter is chosen for the runtime type of the value target, so a derived
            // target type can supply its own text form.
            Type type = ValueTarget.GetType();
            TypeConverter converter = TypeDescriptor.GetConverter(type);
            string targetName;
            if (converter.CanConvertTo(typeof(string)))
            {
                targetName = (string) converter.ConvertTo(ValueTarget, typeof(string));
            }
            else
            {
                targetName = ValueTarget.ToString();
            }

            // The "* " prefix marks a target whose value is transformed by a converter or a
            // non-empty format; for example, format "F2" on target "Text" gives "* Text".
            string result = ((Converter != null) || (! string.IsNullOrEmpty(StringFormat))) ? "* " : "";
            return result + targetName;
        }

        /// <summary>
        /// The target to be bound to in the program.
        /// </summary>
        /// <value>
        /// The target to be bound to in the program.
        /// </value>
        /// <remarks>
        /// <para>
        /// Determines what to bind (object and member) in the program.
        /// </para>
        /// </remarks>
        [Category("Target")]
        [Description("Determines what to bind (object and member) in the program.")]
        [NotNull]
        [InvalidValue((string) null, typeof(ArgumentNullException))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ValueTarget ValueTarget
        {
            get { return _valueTarget; }
            set
            {
                // Parameter validation
                Contract.Requires<ArgumentNullException>(!ReferenceEquals(value, null), "value");

                // The old value is captured before the assignment so its handler can be unhooked;
                // it is null only on the first call from Construct.
                ValueTarget oldValue = _valueTarget;
                _valueTarget = value;

                // Do not raise the event if there is no change.
                if (_valueTarget != oldValue)
                {
                    if (!ReferenceEquals(oldValue, null))
                        oldValue.PropertyChanged -= ValueTargetOnPropertyChanged;
                    // The event is raised before the handler is attached to the new target, so a
                    // listener that reacts by changing the target does not get a nested
                    // ValueTarget.* event from it.
                    OnPropertyChanged();
                    // This runs only when the target changed, so the handler is never attached
                    // twice to the same instance.
                    _valueTarget.PropertyChanged += ValueTargetOnPropertyChanged;
                }
            }
        }
        #endregion

        #region Actions upon INotifyPropertyChanged interface

        /// <summary>
        ///  An event raised when a property of the binding changes.
        /// </summary>
        /// <value>
        /// See the description of the <see cref="PropertyChangedEventHandler"/> event handler.
        /// </value>
        [Browsable(false)]
        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                // Exception-safe and thread-safe event manipulation

                PropertyChangedEventHandler originalHandler = _propertyChanged;
                PropertyChangedEventHandler lastHandler;
                // Lock-free update: when another thread swaps the delegate between the read and
                // the CompareExchange, the loop retries on the fresh value, so no subscription is
                // lost.
                do
                {
                    lastHandler = originalHandler;
                    PropertyChangedEventHandler sumHandler = (PropertyChangedEventHandler) Delegate.Combine(lastHandler, value);
                    originalHandler = Interlocked.CompareExchange(ref _propertyChanged, sumHandler, lastHandler);
                } while (!ReferenceEquals(originalHandler, lastHandler));
            }

            remove
            {
                // Exception-safe and thread-safe event manipulation

                PropertyChangedEventHandler originalHandler = _propertyChanged;
                PropertyChangedEventHandler lastHandler;
                // Same retry loop as in add; Delegate.Remove returns null once the last handler is
                // gone, which leaves the event empty.
                do
                {
                    lastHandler = originalHandler;
                    PropertyChangedEventHandler sumHandler = (PropertyChangedEventHandler) Delegate.Remove(lastHandler, value);
                    originalHandler = Interlocked.CompareExchange(ref _propertyChanged, sumHandler, lastHandler);
                } while (!ReferenceEquals(originalHandler, lastHandler));
            }
        }

        #endregion


        /// <summary>
        /// Gets a string representation of the binding; especially useful at design time.
        /// </summary>
        [NotNull]
        public override string ToString()
        {
            return GetSourceDescription();
        }

        /// <summary>
        /// Constructs the object; called from the constructor only.
        /// </summary>
        protected virtual void Construct()
        {
            // Call InitializeComponent early, so its fields are initialized even before called from
            // the derived class implementation.

            InitializeComponent();
            // The value target is reset after InitializeComponent so each binding begins with its
            // own clone of the default, hooked for change events.
            ResetValueTarget();
        }

        /// <summary>
        /// Creates a new <see cref="LinkingTarget" /> object.
        /// </summary>
        /// <returns>A new <see cref="LinkingTarget" /> object.</returns>
        /// <remarks>
        /// <para>
        /// This method is called when a binder is attached to the binding in order for the binding
        /// to connect to the target object and property in the programs's environment.
        /// </para>
        /// </remarks>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [NotNull]
        protected virtual LinkingTarget CreateLinkingTarget()
        {
            // Parameter validation
            Contract.Requires<InvalidOperationException>(ValueTarget.TargetComponent != null, Resource1.BindingBase_CreateLinkingTarget_NullTargetComponent);

            LinkingTarget linkingTarget;
            try
            {
                // Create the linking target
                linkingTarget = NewLinkingTarget(ValueTarget);
            }
            catch (MemberLinkingException exception)
            {
                // MemberLinkingException is wrapped so callers need handle only BindingException,
                // with the inner exception kept as the cause.
                throw new BindingException(
                    string.Format(CultureInfo.CurrentCulture,
                        Resource1.BindingBase_CreateLinkingTarget_MemberLinkingException, ValueTarget
                        ), exception);
            }

            // Update linking target properties from this binding's properties.
            linkingTarget.Converter = Converter;
            linkingTarget.ConverterParameter = ConverterParameter;
            // The culture is resolved when the linking target is created, so a later change to
            // CurrentCulture does not reach a link that already exists.
            linkingTarget.Culture = DetermineTargetCulture();
            // An empty format is passed on as null, which the linking target receives as no
            // formatting.
            linkingTarget.StringFormat = string.IsNullOrEmpty(StringFormat) ? null : StringFormat;

            return linkingTarget;
        }

        /// <summary>
        /// Determines the culture to use when communicating with the target object.
        /// </summary>
        /// <returns>The culture.</returns>
        [NotNull]
        protected virtual CultureInfo DetermineTargetCulture()
        {
            // First try culture for this binding; if null, then ambient culture (see .NET Framework, UI Globalization)
            return Culture ?? CultureInfo.CurrentCulture;
        }

        /// <summary>
        /// Creates a new object deriving from <see cref="LinkingTarget"/>.
        /// The object will store bound values.
        /// </summary>
        /// <param name="valueTarget">Value target.</param>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected virtual LinkingTarget NewLinkingTarget([NotNull] ValueTarget valueTarget)
        {
            // Parameter validation
            Contract.Requires<ArgumentNullException>(!ReferenceEquals(valueTarget, null), "valueTarget");
            // This condition checks the ValueTarget property, not the valueTarget parameter; the
            // two are the same object only when called from CreateLinkingTarget.
            Contract.Requires<ArgumentException>(ValueTarget.TargetComponent != null, Resource1.MappingBinding_NewLinkingTarget_ValueTarget_TargetComponent_Null);

            LinkingTarget result = LinkingTarget.Create(valueTarget);
            return result;
        }

        /// <summary>Raises the PropertyChanged event.</summary>
        /// <param name="propertyName">Name of the property.</param>
        [SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed")]
        protected void OnPropertyChanged([CanBeNull] [CallerMemberName] string propertyName = null)
        {
            // Copying to a local first means a handler removed on another thread cannot leave a
            // null delegate between the check and the call.
            PropertyChangedEventHandler handler = _propertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Resets <see cref="ValueTarget"/> to its default value.
        /// </summary>
        /// <seealso cref="ShouldSerializeValueTarget"/>
        protected void ResetValueTarget()
        {
            ValueTarget = DefaultValueTarget.Clone();
        }

        /// <summary>
        /// Determines whether a value should be serialized.
        /// </summary>
        /// <returns>
        /// true if the value should be serialized, otherwise false.
        /// </returns>
        /// <seealso cref="ResetValueTarget"/>
        protected bool ShouldSerializeValueTarget()
        {
            // Reference inequality when == is not overloaded, so after ResetValueTarget the clone
            // differs from the default and is still serialized.
            return ValueTarget != DefaultValueTarget;
        }

        // ReSharper disable once UnusedParameter.Local
        private void ValueTargetOnPropertyChanged([NotNull] object sender, [NotNull] PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Propagate the event outside
            OnPropertyChanged("ValueTarget." + propertyChangedEventArgs.PropertyName);
        }

        /// <summary>
        /// Releases the unmanaged resources used by the object and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources;
        /// <c>false</c> to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // components is released only on an explicit Dispose; a finalizer call must not touch
            // other managed objects.
            if (disposing && components != null) components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
        }
    }
}

#define CODE_ANALYSIS

#region Using directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Testing;

#endregion

namespace BriviNex.BaseLib.ComponentModel
{
    /// <summary>
    /// Source of an event, e.g. for the purpose of event binding.
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    [CLSCompliant(true)]
    [Designable]
    [TypeConverter(typeof(EventSourceConverter))]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public partial class EventSource : INotifyPropertyChanged
    {
        #region Constants

        /// <summary>
        /// Default source member. (Empty string.)
        /// </summary>
        public const string DefaultSourceMember = "";

        /// <summary>
        /// Default source path. (Empty string.)
        /// </summary>
        public const string DefaultSourcePath = "";

        #endregion

        #region Instance Constructors

        /// <summary>
        /// Initializes an empty instance of the <see cref="EventSource"/> class.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EventSource()
            : this(null, DefaultSourcePath, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EventSource"/> class.
        /// </summary>
        /// <param name="sourceComponent">The source component.</param>
        /// <param name="sourcePath">The path to the event source (as the last element). An empty string if the source path has more than one element.
        /// </param>
        /// <param name="extenderEventProvider">The extender event provider.</param>
        /// <exception cref="ArgumentNullException"><i>sourcePath</i> is a null reference.</exception>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EventSource([CanBeNullAttribute] IComponent sourceComponent, [NotNull] string sourcePath,
            [CanBeNullAttribute] IExtenderEventProvider extenderEventProvider)
        {
            Contract.Requires<ArgumentNullException>(sourcePath != null, "sourcePath");

            // The order of these assignments matters. The dictionary must exist before anything
            // else runs. The provider is set before the component so that the SourceComponent
            // setter sees it and skips guessing a default event. SourcePath is set last, so the
            // sourcePath argument always replaces any path guessed while the component was being
            // assigned.
            _typedDelegateDictionary = new Dictionary<Delegate, Delegate>();
            ExtenderEventProvider = extenderEventProvider;
            SourceComponent = sourceComponent;
            SourcePath = sourcePath;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EventSource"/> class as a copy of another event source.
        /// </summary>
        /// <param name="eventSource">The event source to copy.</param>
        /// <exception cref="ArgumentNullException"><i>eventSource</i> is a null reference.</exception>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EventSource([NotNull] EventSource eventSource)
            : this()
        {
            Contract.Requires<ArgumentNullException>(eventSource != null, "eventSource");

            ExtenderEventProvider = eventSource.ExtenderEventProvider;
            SourceComponent = eventSource.SourceComponent;
            SourcePath = eventSource.SourcePath;
        }

        #endregion

        #region Operators

        /// <summary>
        /// Performs an equality check on two event source blocks.
        /// </summary>
        /// <param name="left">Left operand.</param>
        /// <param name="right">Right operand.</param>
        /// <returns>True if both event source blocks are same; false otherwise.</returns>
        public static bool operator ==([CanBeNullAttribute] EventSource left, [CanBeNullAttribute] EventSource right)
        {
            // The static object.Equals handles null on either side before it calls the virtual
            // Equals.
            return Equals(left, right);
        }

        /// <summary>
        /// Performs an inequality check on two event source blocks.
        /// </summary>
        /// <param name="left">Left operand.</param>
        /// <param name="right">Right operand.</param>
        /// <returns>True if the event source blocks are not the same; false otherwise.</returns>
        public static bool operator !=([CanBeNullAttribute] EventSource left, [CanBeNullAttribute] EventSource right)
        {
            return !Equals(left, right);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Gets the member path, i.e. the short path to the source member, that is the default event for
        /// the specified type and component.
        /// </summary>
        /// <param name="type">Type on which the default event is being searched. Must not be a null reference.</param>
        /// <param name="component">The component. Currently not used.</param>
        /// <returns>
        /// If the default event is found, its member name is returned. Otherwise, null is returned.
        /// </returns>
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "component")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [CanBeNullAttribute]
        public static string GetDefaultMemberPath([NotNull] Type type, [CanBeNullAttribute] IComponent component)
        {
            Contract.Requires<ArgumentNullException>(type != null, "type");

            // TypeDescriptor.GetDefaultEvent(Control) doesn't give Control.Click. Therefore we provide our own implementation.

            DefaultEventAttribute defaultEventAttribute = type.GetCustomAttribute<DefaultEventAttribute>(true);
            if (defaultEventAttribute != null)
            {
                return defaultEventAttribute.Name;
            }

            // The fallbacks below run only when neither the type nor its bases carry
            // DefaultEventAttribute; the first hit wins.
            MemberInfo defaultMemberInfo = type.GetSingleDefaultMember(MemberTypes.Event);
            if (defaultMemberInfo != null)
            {
                return defaultMemberInfo.Name;
            }

            // Only public instance events named Click are considered here.
            MemberInfo memberInfo = type.GetLowestSingleMember("Click", MemberTypes.Event, BindingFlags.Instance | BindingFlags.Public);
            if (memberInfo != null)
            {
                return memberInfo.Name;
            }

            // A null result leaves the caller's path unchanged.
            return null;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Extender event provider that enhances the source component with the event.
        /// </summary>
        [Browsable(false)]
        [DefaultValue((string)null)]
        [RefreshProperties(RefreshProperties.All)]
        [TypeConverter(typeof(ReferenceConverter))]
        [Description("The extender event provider that enhances the source component with the event.")]
        [CanBeNull]
        public IExtenderEventProvider ExtenderEventProvider
        {
            get { return _extenderEventProvider; }
            set
            {
                // Notification happens only on a reference change; ReferenceEquals ignores any
                // Equals override. Changing the provider never triggers a default-event guess.
                var currentExtenderEventProvider = _extenderEventProvider;
                _extenderEventProvider = value;

                if (!ReferenceEquals(_extenderEventProvider, currentExtenderEventProvider))
                {
                    OnPropertyChanged("ExtenderEventProvider");
                }
            }
        }

        /// <summary>
        /// Value which tells if the source object is explicitly assigned.
        /// </summary>
        [Browsable(false)]
        [DefaultValue(false)]
        [Category("Classification")]
        public bool IsConfigured
        {
            // Both a component and a non-empty path are required; the extender provider is not
            // considered.
            [DebuggerStepThrough]
            get { return (SourceComponent != null && !SourcePath.IsEmpty()); }
        }

        /// <summary>
        /// Value which tells if the source path and component is a null reference.
        /// </summary>
        [DefaultValue(true)]
        [Browsable(false)]
        [Category("Classification")]
        public bool IsNull
        {
            // This is not the negation of IsConfigured: a component with an empty path is neither
            // configured nor null.
            [DebuggerStepThrough]
            get { return SourceComponent == null && ExtenderEventProvider == null && SourcePath.IsEmpty(); }
        }

        /// <summary>
        /// Type of the source component.
        /// </summary>
        [CanBeNull]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DefaultValue((string)null)]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [Description("The type of the source component.")]
        public Type ObjectType
        {
            [DebuggerStepThrough]
            get
            {
                if (SourceComponent == null)
                {
                    return null;
                }
                // This is the runtime type, so it can be a subclass of the declared component
                // type.
                return SourceComponent.GetType();
            }
        }

        /// <summary>
        /// The component that is the source of the event.
        /// </summary>
        [CanBeNull]
        [TypeConverter(typeof(ReferenceConverter))]
        [DefaultValue((string)null)]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [Description("The component that is the source of the event.")]
        [RefreshProperties(RefreshProperties.All)]
        public IComponent SourceComponent
        {
            get { return _sourceComponent; }
            set
            {
                var currentSourceObject = _sourceComponent;
                _sourceComponent = value;

                if (!ReferenceEquals(_sourceComponent, currentSourceObject))
                {
                    OnPropertyChanged("SourceComponent");

                    // If SourcePath is not assigned yet, tries to guess the default member.
                    if (_sourceComponent != null && String.IsNullOrEmpty(_sourcePath))
                    {
                        // PropertyChanged for SourceComponent has already been raised at this
                        // point; this return only skips the guess.
                        if (ExtenderEventProvider != null)
                        {
                            // In case of extender event provider, we always have to supply a path
                            return;
                        }

                        string memberPath = GetDefaultMemberPath(_sourceComponent.GetType(), _sourceComponent);
                        // If no default event is found, the path stays empty and IsConfigured
                        // remains false.
                        if (memberPath != null)
                        {
                            SourcePath = memberPath;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The source element (optionally with a type specifier), i.e. the last element of the source path.
        /// </summary>
        /// <exception cref="ArgumentNullException">On set value: <i>value</i> is a null reference.</exception>
        [XmlIgnore]
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [DefaultValue("")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Description("The source element (optionally with a type specifier), i.e. the last element of the source path.")]
        [Browsable(false)]
        [Category("Advanced")]
        [RefreshProperties(RefreshProperties.All)]
        public string SourceElement
        {
            [DebuggerStepThrough]
            get { return ElementPath.GetElement(SourcePathElements); }
            [DebuggerStepThrough]
            set
            {
                Contract.Requires<ArgumentNullException>(value != null, "value");

                SourcePath = ElementPath.PathSetElement(SourcePathElements, value);
            }
        }

        /// <summary>
        /// Name of the event on the source component. An empty string if the source path has more than one element.
        /// </summary>
        /// <exception cref="ArgumentNullException">On set value: <i>value</i> is a null reference.</exception>
        /// <exception cref="ArgumentException">On set value: <i>value</i> is neither empty nor a valid member name.</exception>
        [XmlIgnore]
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [DefaultValue("")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("Name of the event on the source component. An empty string if the source path has more than one element.")]
        [EditorAttribute("BriviNex.BaseLib.Design.MemberNameEditor, BriviNex.BaseLibDesign, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(System.Drawing.Design.UITypeEditor))]
        [RefreshProperties(RefreshProperties.All)]
        public string SourceMember
        {
            [DebuggerStepThrough]
            get { return ElementPath.GetMember(SourcePathElements); }
            set
            {
                Contract.Requires<ArgumentNullException>(value != null, "value");
                // An empty string is allowed, to clear the member; anything else must be a valid
                // member name.
                Contract.Requires<ArgumentException>(value.IsEmpty() || ElementPath.IsValidMemberName(value), "Source member name is not valid.");

                // Do not allow to clear a member on an empty path
                if (value.IsEmpty() && SourceMember.IsEmpty())
                {
                    return;
                }

                // A member name replaces the whole path with that single name, dropping any type
                // specifier or further elements.
                SourcePath = value;
            }
        }

        /// <summary>
        /// Path to a member (event) on the source component.
        /// </summary>
        /// <exception cref="ArgumentNullException">On set value: <i>value</i> is a null reference.</exception>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [DefaultValue("")]
        [NotNull]
        [Description("Path to a member (event) on the source component.")]
        [EditorAttribute("BriviNex.BaseLib.Design.MemberPathEditor, BriviNex.BaseLibDesign, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(System.Drawing.Design.UITypeEditor))]
        [RefreshProperties(RefreshProperties.All)]
        public string SourcePath
        {
            get { return _sourcePath; }
            set
            {
                Contract.Requires<ArgumentNullException>(value != null, "value");

                string currentSourcePath = _sourcePath;
                _sourcePath = value;

                // String != compares by value, so assigning an equal string raises no
                // notifications.
                if (_sourcePath != currentSourcePath)
                {
                    // Reset the parsed path elements
                    _sourcePathElements = null;

                    // SourceMember, SourcePathElements and SourceTypeName are all derived from the
                    // path, so editors are told that they changed too.
                    OnPropertyChanged("SourceMember");
                    OnPropertyChanged("SourcePath");
                    OnPropertyChanged("SourcePathElements");
                    OnPropertyChanged("SourceTypeName");
                }
            }
        }

        /// <summary>
        /// Elements of the source path.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
        [NotNull]
        [XmlIgnore]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        [Category("Advanced")]
        [Description("Elements of the source path.")]
        [RefreshProperties(RefreshProperties.All)]
        public string[] SourcePathElements
        {
            [DebuggerStepThrough]
            get
            {
                // The cached array is returned itself, not a copy, and it stays until the path
                // changes. Callers must not modify it.
                return _sourcePathElements ??
                    (_sourcePathElements = ElementPath.ElementsFromPath(SourcePath).ToArray());
            }
        }

        /// <summary>
        /// The name of the source type (optional).
        /// </summary>
        [CanBeNull]
        [XmlIgnore]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DefaultValue((string)null)]
        [Description("The name of the source type (optional).")]
        [Browsable(false)]
        [Category("Advanced")]
        [RefreshProperties(RefreshProperties.All)]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        public string SourceTypeName
        {
            [DebuggerStepThrough]
            get { return ElementPath.GetTypeName(SourceElement); }
            [DebuggerStepThrough]
            set { SourcePath = ElementPath.PathSetTypeName(SourcePathElements, value); }
        }

        #endregion

        #region Event Declarations

        /// <summary>
        /// Occurs when a property was changed.
        /// </summary>
        [Browsable(false)]
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Public Methods

        /// <summary>
        /// Clones the event source block.
        /// </summary>
        /// <returns>A clone of the event source block.</returns>
        [NotNull]
        public EventSource Clone()
        {
            return new EventSource(this);
        }

        /// <summary>
        /// Determines whether the specified object is equal to this event source block.
        /// </summary>
        /// <param name="obj">Object to compare with current event source block.</param>
        /// <returns>
        /// True if the specified object is equal to the current event source block; otherwise, false.
        /// </returns>
        public override bool Equals([CanBeNullAttribute] object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // An exact type match is required, so a derived instance never equals a base instance;
            // this keeps Equals symmetric.
            if (obj.GetType() != GetType())
            {
                return false;
            }
            return Equals((EventSource)obj);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>A hash code for the current event source block.</returns>
        public override int GetHashCode()
        {
            // This combines the same three fields that Equals compares, so equal instances hash
            // alike. The arithmetic wraps on overflow in the default unchecked context. For
            // example, component hash 1 and no provider gives 397, then 397 * 397 = 157609, which
            // is XORed with the path's hash. All three fields are mutable, so an instance must not
            // change while it is a key in a hashed collection.
            var hashCode = (_sourceComponent != null ? _sourceComponent.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (_extenderEventProvider != null ? _extenderEventProvider.GetHashCode() : 0);
            // _sourcePath is never null, because the constructor and the setter both require a
            // value.
            hashCode = (hashCode * 397) ^ _sourcePath.GetHashCode();
            return hashCode;
        }

        /// <summary>
        /// Sets (or clears) a link between the source component and an event handler.
        /// </summary>
        /// <param name="doLink">If true, the event handler is linked, otherwise it is unlinked.</param>
        /// <param name="eventHandler">An event handler.</param>
        /// <exception cref="ArgumentNullException"><i>eventHandler</i> is a null reference.</exception>
        /// <exception cref="ArgumentException"><i>eventHandler.Method</i> is a null reference.</exception>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public void Link(bool doLink, [NotNull] EventHandler eventHandler)
        {
            Contract.Requires<ArgumentNullException>(eventHandler != null, "eventHandler");
            Contract.Requires<ArgumentException>(eventHandler.Method != null,
                "Event handler method must not be null when linking an event source.");

            // Linking or unlinking without a component does nothing.
            if (SourceComponent == null)
            {
                return;
            }

            // The segments are built from the component's runtime type, not from a declared type.
            var segments = MakeElementPathSegments().ToArray();

            // Typical path: Control.Click
            // Typical path: Control.KeyDown+KeyEventHandler

            object sourceObject;
            ElementPathSegment sourceSegment;
            // This walks the path from the component and yields the object that owns the event and
            // the segment that carries its EventInfo.
            ElementPath.Evaluate(SourceComponent, segments, out sourceObject, out sourceSegment);

            // Do the binding
            if (doLink)
            {
                AddHandler(sourceObject, sourceSegment, eventHandler);
            }
            else
            {
                RemoveHandler(sourceObject, sourceSegment, eventHandler);
            }
        }

        /// <summary>
        /// Returns a representation of the current object as a string.
        /// </summary>
        /// <returns>The string representation of the current object.</returns>
        [NotNull]
        public override string ToString()
        {
            // Return also SourceComponent's name
            string sourceComponentToString = null;
            if (SourceComponent != null)
            {
                sourceComponentToString = SourceComponent.ToString();
            }

            string result = "";
            // With component "button1" and path "Click", this gives "{button1}.Click"; the doubled
            // braces are literal braces. With no component, it gives "{}.Click".
            if (!String.IsNullOrEmpty(sourceComponentToString) || !String.IsNullOrEmpty(SourcePath))
            {
                result = String.Format(CultureInfo.CurrentCulture, "{{{0}}}.{1}",
                    sourceComponentToString, SourcePath);
            }

            if (ExtenderEventProvider != null)
            {
                var extenderEventProviderAsComponent = ExtenderEventProvider as IComponent;
                // When there is no component and no path, result is empty, so this yields " on
                // {x}" with a leading space. A provider that is not an IComponent is shown as "?".
                result = String.Format(CultureInfo.CurrentCulture, "{0} on {{{1}}}",
                    result, (extenderEventProviderAsComponent == null) ? "?" : extenderEventProviderAsComponent.ToString());
            }

            return result;
        }

        #endregion

        #region Private and Internal Methods

        /// <summary>
        /// Forms an element path segment sequence.
        /// </summary>
        /// <returns>An enumeration of element path segments that represent the whole path.</returns>
        [NotNull]
        internal IEnumerable<ElementPathSegment> MakeElementPathSegments()
        {
            // ObjectType is null when there is no component, but Link returns before reaching this
            // in that case.
            return ElementPath.MakeSegments(ObjectType, SourcePathElements,
                MemberTypes.Event, null, ExtenderEventProvider);
        }

        /// <summary>
        /// Determines whether the specified <see cref="EventSource"/> is equal to the current <see cref="Object"/>.
        /// </summary>
        /// <param name="other">The <see cref="EventSource"/> to compare with the current <see cref="Object"/>.</param>
        /// <returns>Returns true if the specified <see cref="EventSource"/> is equal to the current <see cref="Object"/>. Otherwise, false.</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] EventSource other)
        {
            Contract.Requires<ArgumentNullException>(other != null, "other");

            if (ReferenceEquals(this, other))
            {
                return true;
            }
            return Equals(other._sourceComponent, _sourceComponent)
                && Equals(other._extenderEventProvider, _extenderEventProvider)
                && Equals(other._sourcePath, _sourcePath);
        }

        /// <summary>
        /// Notifies attempt to change a property.
        /// </summary>
        /// <param name="propertyName">A name of the property.</param>
        protected void OnPropertyChanged([NotNull] string propertyName)
        {
            Contract.Requires<ArgumentNullException>(propertyName != null, "propertyName");

            // The handler is copied to a local, so an unsubscribe between the null check and the
            // call cannot make it null.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Called by designer infrastructure to decide whether the associated value should be serialized.
        /// </summary>
        /// <returns>Indication whether the property value should be serialized.</returns>
        [SuppressMessage("Microsoft.Performance", "CA1820:TestForEmptyStringsUsingStringLength")]
        protected bool ShouldSerializeSourcePathElements()
        {
            // The designer calls this by the ShouldSerialize naming convention; it returns true
            // only for a non-empty path.
            return (SourcePath != EventSource.DefaultSourcePath);
        }

        /// <summary>
        /// Adds an event handler to the corresponding event on the specified source object.
        /// </summary>
        /// <param name="sourceObject">Source object of the event.</param>
        /// <param name="sourceSegment">Element path segment associated with the source object
        /// and containing the corresponding event info. (Event info must be non-null.)</param>
        /// <param name="del">A delegate of the (possibly untyped) event handler.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        private void AddHandler([NotNull] object sourceObject, [NotNull] ElementPathSegment sourceSegment, [NotNull] Delegate del)
        {
            IExtenderEventProvider extenderEventProvider = sourceSegment.ExtenderEventProvider;
            if (extenderEventProvider == null)
            {
                var eventInfo = (EventInfo)sourceSegment.MemberInfo;
                // This rebinds the untyped handler's target and method to the event's own delegate
                // type (for example KeyEventHandler), because AddEventHandler needs exactly that
                // type. The binding works when the method's parameters accept the event's
                // arguments, such as (object, EventArgs) for a KeyEventArgs event. Otherwise
                // CreateDelegate throws ArgumentException.
                Delegate typedDelegate = Delegate.CreateDelegate(eventInfo.EventHandlerType, del.Target, del.Method);
                eventInfo.AddEventHandler(sourceObject, typedDelegate);
                // The typed delegate is stored under the caller's EventHandler so that unlinking
                // can remove the very delegate that was added. There is one entry per handler, so
                // linking the same handler again overwrites it.
                _typedDelegateDictionary[del] = typedDelegate;
            }
            else
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Removes an event handler from the corresponding event on the specified source object.
        /// </summary>
        /// <param name="sourceObject">Source object of the event.</param>
        /// <param name="sourceSegment">Element path segment associated with the source object
        /// and containing the corresponding event info. (Event info must be non-null.)</param>
        /// <param name="del">A delegate of the (possibly untyped) event handler.</param>
        private void RemoveHandler([NotNull] object sourceObject, [NotNull] ElementPathSegment sourceSegment, [NotNull] Delegate del)
        {
            IExtenderEventProvider extenderEventProvider = sourceSegment.ExtenderEventProvider;
            if (extenderEventProvider == null)
            {
                // The handler must have been linked first, because the dictionary indexer throws
                // KeyNotFoundException for an unknown key. Delegate equality compares target and
                // method, so an equal but separate EventHandler instance still finds the entry.
                var typedDelegate = _typedDelegateDictionary[del];
                var eventInfo = (EventInfo)sourceSegment.MemberInfo;
                eventInfo.RemoveEventHandler(sourceObject, typedDelegate);
                _typedDelegateDictionary.RemoveExisting(del);
            }
            else
            {
                throw new NotImplementedException();
            }
        }

        #endregion

        #region Private Fields

        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private IExtenderEventProvider _extenderEventProvider;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [CanBeNull]
        private IComponent _sourceComponent;

        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _sourcePath;

        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string[] _sourcePathElements;

        /// <summary>
        /// This maps each caller-supplied handler to the typed delegate actually attached to the
        /// event.
        /// </summary>
        [NotNull]
        private readonly Dictionary<Delegate, Delegate> _typedDelegateDictionary;

        #endregion
    }
}

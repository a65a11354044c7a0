using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing.Design;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.Linking;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Reflection.Extensions;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.ComponentModel
{
    /// <summary>
    /// A value target: a specific member on a specific object.
    /// </summary>
    [Serializable()]
    [ComVisible(false)]
    [TypeConverter(typeof(ValueTargetConverter))]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Designable]
    [CLSCompliant(true)]
    public partial class ValueTarget: INotifyPropertyChanged
    {
        /// <summary>
        /// Default member path.
        /// </summary>
        public const string DefaultTargetMember = "";

        /// <summary>
        /// Default value of the <see cref="TargetPath"/> property.
        /// </summary>
        public const string DefaultTargetPath = "";


        /// <summary>
        /// Initializes a new instance of the <see cref="ValueTarget"/> class.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public ValueTarget()
            : this(null, DefaultTargetPath, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ValueTarget"/> class.
        /// </summary>
        /// <param name="targetComponent">The target component.</param>
        /// <param name="targetPath">The target path.</param>
        /// <param name="extenderProvider">The extender provider.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public ValueTarget([CanBeNull] IComponent targetComponent, [NotNull] string targetPath, [CanBeNull] IExtenderProvider extenderProvider)
        {
            // A null path is rejected here; an empty one is allowed and yields an instance with no
            // target member.
            Contract.Requires<ArgumentNullException>(targetPath != null, "targetPath");

            // ExtenderProvider is assigned before TargetComponent so the component setter sees it
            // and skips default member completion. TargetPath is assigned last, so the passed path
            // replaces any default path filled in by the component setter, even when the passed
            // path is empty.
            this.ExtenderProvider = extenderProvider;
            this.TargetComponent = targetComponent;
            this.TargetPath = targetPath;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ValueTarget"/> class as a copy of another value target.
        /// </summary>
        /// <param name="valueTarget">The value target to copy.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public ValueTarget([NotNull] ValueTarget valueTarget)
            : this()
        {
            Contract.Requires<ArgumentNullException>(valueTarget != null, "valueTarget");

            this.ExtenderProvider = valueTarget.ExtenderProvider;
            this.TargetComponent = valueTarget.TargetComponent;
            this.TargetPath = valueTarget.TargetPath;
        }

        //// =========== Operators (and constants)

        /// <summary>
        /// Tests whether two instances of the <see cref="ValueTarget"/> class are equal.
        /// </summary>
        public static bool operator ==([CanBeNull] ValueTarget left, [CanBeNull] ValueTarget right)
        {
            // Uses the static object.Equals, which handles null on either side and then calls the
            // virtual Equals. Using == here would call this operator again and recurse.
            return Equals(left, right);
        }

        /// <summary>
        /// Tests whether two instances of the <see cref="ValueTarget"/> class are not equal.
        /// </summary>
        public static bool operator !=([CanBeNull] ValueTarget left, [CanBeNull] ValueTarget right)
        {
            return !Equals(left, right);
        }

        //// =========== Static methods

        /// <summary>
        /// Gets the member path of a particular type that is designated as default for such type,
        /// or is an apparent default (such as an element named "Value").
        /// </summary>
        /// <param name="type">The type.</param>
        /// <param name="target">The target.</param>
        /// <returns>The member path.</returns>
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static string GetDefaultMemberPath([NotNull] Type type, [CanBeNull] object target)
        {
            Contract.Requires<ArgumentNullException>(type != null, "type");

            // Sources are tried in priority order, and the first one that yields a path wins. An
            // earlier source therefore overrides every later attribute or naming convention.
            string defaultMemberPath = KnownTypeCasing.GetDefaultMemberPath(type, target);
            if (defaultMemberPath != null)
                return defaultMemberPath;

            // Passing true makes attributes declared on base classes count as well.
            DefaultBindingPropertyAttribute defaultBindingPropertyAttribute = type.GetCustomAttribute<DefaultBindingPropertyAttribute>(true);
            if (defaultBindingPropertyAttribute != null)
                return defaultBindingPropertyAttribute.Name;

            DefaultPropertyAttribute defaultPropertyAttribute = type.GetCustomAttribute<DefaultPropertyAttribute>(true);
            if (defaultPropertyAttribute != null)
                return defaultPropertyAttribute.Name;

            MemberInfo singleDefaultMember = type.GetSingleDefaultMember(MemberTypes.Field | MemberTypes.Property | MemberTypes.Method);
            if (singleDefaultMember != null)
                return singleDefaultMember.Name;

            // No default member, now try an element apparently named "Value".
            const MemberTypes memberTypesInclusive = MemberTypes.Field | MemberTypes.Property;
            const BindingFlags bindingAttrInclusive = BindingFlags.Instance | BindingFlags.Public;
            // Only public instance fields and properties are considered. When a type has both,
            // "Value" wins over "Text".
            MemberInfo valueMember = type.GetLowestSingleMember("Value", memberTypesInclusive, bindingAttrInclusive);
            if (valueMember != null)
                return valueMember.Name;

            // No element named "Value" either, try an element apparently named "Text".
            MemberInfo textMember = type.GetLowestSingleMember("Text", memberTypesInclusive, bindingAttrInclusive);
            if (textMember != null)
                return textMember.Name;

            // Nothing found, return null.
            return null;
        }

        //// =========== Properties

        /// <summary>
        /// Gets or sets the extender provider that enhances the target component with the property.
        /// </summary>
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [TypeConverter(typeof(ReferenceConverter))]
        [DefaultValue(null)]
        [CanBeNull]
        [RefreshProperties(RefreshProperties.All)]
        [Description("The extender provider that enhances the target component with the property.")]
        public IExtenderProvider ExtenderProvider
        {
            get { return _extenderProvider; }
            set
            {
                // Change is detected by reference, so a different but equal provider still raises
                // the event. Changing the provider never completes or clears the path.
                IExtenderProvider oldValue = _extenderProvider;
                this._extenderProvider = value;
                if (!ReferenceEquals(_extenderProvider, oldValue))
                    OnPropertyChanged("ExtenderProvider");
            }
        }

        /// <summary>
        /// Gets a value indicating whether a target component and a non-empty path is defined.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is configured; otherwise, <c>false</c>.
        /// </value>
        [Browsable(false)]
        [Category("Classification")]
        [DefaultValue(false)]
        public bool IsConfigured
        {
            // The extender provider is ignored here. An instance can be neither configured nor
            // null, for example a component with an empty path.
            get { return (TargetComponent != null) && !TargetPath.IsEmpty(); }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is a null value target.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is null; otherwise, <c>false</c>.
        /// </value>
        [Browsable(false)]
        [Category("Classification")]
        [DefaultValue(true)]
        public bool IsNull
        {
            // The empty state is null only when all three parts are unset. This matches what the
            // default constructor creates.
            get { return (TargetComponent == null) && (ExtenderProvider == null) && TargetPath.IsEmpty(); }
        }

        /// <summary>
        /// Gets the type of the target component.
        /// </summary>
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [DefaultValue(null)]
        [CanBeNull]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("The type of the target component.")]
        public Type ObjectType
        {
            // This is the runtime type of the component, not the declared type. It is null exactly
            // when TargetComponent is null.
            get { return TargetComponent != null ? TargetComponent.GetType() : null; }
        }

        /// <summary>
        /// Gets or sets the component that is the target of the value.
        /// </summary>
        [TypeConverter(typeof(ReferenceConverter))]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [DefaultValue(null)]
        [CanBeNull]
        [RefreshProperties(RefreshProperties.All)]
        [Description("The component that is the target of the value.")]
        public IComponent TargetComponent
        {
            get { return _targetComponent; }
            set
            {
                // Change is detected by reference. Setting the same component again raises no
                // event and does no completion.
                object oldValue = _targetComponent;
                _targetComponent = value;
                if (!ReferenceEquals(_targetComponent, oldValue))
                {
                    OnPropertyChanged("TargetComponent");

                    // If the target component is set, and the target path is empty,
                    // we may complete the target path with component's default member.
                    if ((_targetComponent != null) && (string.IsNullOrEmpty(_targetPath)))
                    {
                        // With an extender provider set, the path stays empty. PropertyChanged for
                        // TargetComponent has already been raised at this point.
                        if (ExtenderProvider != null)
                            return;
                        string defaultMemberPath = GetDefaultMemberPath(_targetComponent.GetType(), _targetComponent);
                        if (defaultMemberPath != null)
                            TargetPath = defaultMemberPath;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the target element (optionally with a type specifier), i.e. the last element of the target path.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DefaultValue("")]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Category("Advanced")]
        [XmlIgnore]
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [RefreshProperties(RefreshProperties.All)]
        [Description("The target element (optionally with a type specifier), i.e. the last element of the target path.")]
        public string TargetElement
        {
            // The setter rewrites the whole path through TargetPath, so the cache reset and all
            // change events come from there.
            get { return ElementPath.GetElement(TargetPathElements); }
            set
            {
                Contract.Requires<ArgumentNullException>(value != null, "value");
                TargetPath = ElementPath.PathSetElement(TargetPathElements, value);
            }
        }

        /// <summary>
        /// Gets or sets the name of the member (typically, a property) on the target component.
        /// An empty string if the target path has more than one element.
        /// </summary>
        [Editor("BriviNex.BaseLib.Design.MemberNameEditor, BriviNex.BaseLibDesign, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DefaultValue("")]
        [XmlIgnore]
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [RefreshProperties(RefreshProperties.All)]
        [Description("Name of the member (typically, a property) on the target component. An empty string if the target path has more than one element.")]
        public string TargetMember
        {
            get { return ElementPath.GetMember(TargetPathElements); }
            set
            {
                Contract.Requires<ArgumentNullException>(value != null, "value");
                Contract.Requires<ArgumentException>(value.IsEmpty() || ElementPath.IsValidMemberName(value), "Target member name is not valid.");

                // Assigning an empty name while TargetMember is already empty leaves the path
                // alone. For example, a multi-element path such as "A.B", whose TargetMember is
                // empty, is not erased.
                if (value.IsEmpty() && TargetMember.IsEmpty())
                    return;
                // A single member name replaces the whole path. For example, path "A.B" with
                // TargetMember set to "C" becomes "C".
                TargetPath = value;
            }
        }

        /// <summary>
        /// Gets or sets the path to a member (typically, a property) on the target component.
        /// </summary>
        [Editor("BriviNex.BaseLib.Design.MemberPathEditor, BriviNex.BaseLibDesign, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
        [DefaultValue(DefaultTargetPath)]
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [RefreshProperties(RefreshProperties.All)]
        [Description("Path to a member (typically, a property) on the target component.")]
        public string TargetPath
        {
            get { return _targetPath; }
            set
            {
                Contract.Requires<ArgumentNullException>(value != null, "value");

                string oldValue = _targetPath;
                _targetPath = value;
                // This is an ordinal value comparison, so assigning the same text raises no
                // events.
                if (_targetPath != oldValue)
                {
                    // The cache is cleared before the events are raised, so handlers reading
                    // TargetPathElements see the new path.
                    _targetPathElements = null;
                    OnPropertyChanged("TargetMember");
                    OnPropertyChanged("TargetPath");
                    OnPropertyChanged("TargetPathElements");
                    OnPropertyChanged("TargetTypeName");
                }
            }
        }

        /// <summary>
        /// Gets elements of the target path.
        /// Only to be used for advanced design.
        /// </summary>
        [XmlIgnore]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
        [Category("Advanced")]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Description("Elements of the target path.")]
        [NotNull]
        [RefreshProperties(RefreshProperties.All)]
        public string[] TargetPathElements
        {
            get
            {
                // The array is built lazily and the same instance is returned until TargetPath
                // changes. Changes made to its contents are seen by later reads.
                if (_targetPathElements == null)
                    _targetPathElements = ElementPath.ElementsFromPath(TargetPath).ToArray();
                return _targetPathElements;
            }
        }

        /// <summary>
        /// Gets or sets the name of the target type (optional). Only to be used for advanced design.
        /// </summary>
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DefaultValue(null)]
        [XmlIgnore]
        [Category("Advanced")]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Description("The name of the target type (optional).")]
        [CanBeNull]
        [RefreshProperties(RefreshProperties.All)]
        public string TargetTypeName
        {
            get { return ElementPath.GetTypeName(TargetElement); }
            set { TargetPath = ElementPath.PathSetTypeName(TargetPathElements, value); }
        }

        //// =========== Methods

        /// <summary>
        /// Makes a copy of this value item.
        /// </summary>
        [NotNull]
        public ValueTarget Clone()
        {
            Contract.Ensures(Contract.Result<ValueTarget>() != null);

            return new ValueTarget(this);
        }

        /// <summary>
        /// Determines the data type of the target object member.
        /// </summary>
        /// <returns>Data type that represents the type of data that is taken from a member with
        /// the MemberPath property value as it is available from the Target object.</returns>
        [NotNull]
        public Type DetermineMemberDataType()
        {
            // ObjectType is non-null exactly when TargetComponent is non-null, so both conditions
            // hold together.
            Contract.Requires<InvalidOperationException>(ObjectType != null, Resource1.ValueTarget_DetermineMemberDataType_ObjectType_Null);
            Contract.Requires<InvalidOperationException>(TargetComponent != null, Resource1.ValueTarget_DetermineMemberDataType_TargetComponent_Null);

            // Last throws InvalidOperationException when no segments are produced.
            ElementPathSegment lastElementPathSegment = MakeElementPathSegments().Last();
            MemberInfo memberInfo = lastElementPathSegment.MemberInfo;
            Type dataType = memberInfo.GetDataType();
            // A member with no determinable data type is reported as a linking failure, with the
            // member named in the message.
            if (dataType == null)
            {
                throw new MemberLinkingException(String.Format(CultureInfo.CurrentCulture,
                    Resource1.ValueTarget_CannotDetermineMemberDataType, memberInfo));
            }
            return dataType;
        }

        public override bool Equals([CanBeNull] object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // An exact type match is required, so an instance of a derived type never equals a
            // base instance.
            if (obj.GetType() != GetType()) return false;
            return Equals((ValueTarget) obj);
        }

        public override int GetHashCode()
        {
            // Overflow wraps around instead of throwing. The hash depends on mutable fields, so an
            // instance must not be changed while it sits in a hashed collection.
            unchecked
            {
                int result = (_targetComponent != null ? _targetComponent.GetHashCode() : 0);
                result = (result*397) ^ (_extenderProvider != null ? _extenderProvider.GetHashCode() : 0);
                // _targetPath is never null after construction, so no null check is needed.
                result = (result*397) ^ (_targetPath.GetHashCode());
                return result;
            }
        }

        [NotNull]
        public override string ToString()
        {
            Contract.Ensures(Contract.Result<string>() != null);

            // Produces "{component}.Path" plus " on {extender}". For example, component "button1"
            // with path "Text" and an extender that is not an IComponent gives "{button1}.Text on
            // {?}". With no component and an empty path, only " on {...}" remains.
            string targetString = null;
            if (TargetComponent != null)
                targetString = TargetComponent.ToString();

            string result = "";
            if ((!string.IsNullOrEmpty(targetString)) || (!string.IsNullOrEmpty(TargetPath)))
                result = String.Format(CultureInfo.CurrentCulture, "{{{0}}}.{1}", targetString, TargetPath);

            if (ExtenderProvider != null)
            {
                var extenderComponent = ExtenderProvider as IComponent;
                result = String.Format(CultureInfo.CurrentCulture, "{0} on {{{1}}}", result,
                    extenderComponent == null ? "?" : extenderComponent.ToString());
            }

            return result;
        }

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        [Browsable(false)]
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        [NotNull]
        internal IEnumerable<ElementPathSegment> MakeElementPathSegments()
        {
            Contract.Ensures(Contract.Result<IEnumerable<ElementPathSegment>>() != null);

            return ElementPath.MakeSegments(ObjectType, TargetPathElements, MemberTypes.Field | MemberTypes.Method | MemberTypes.Property, ExtenderProvider, null);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] ValueTarget other)
        {
            Contract.Requires<ArgumentNullException>(other != null, "other");

            if (ReferenceEquals(this, other))
                return true;
            // Compares the same three fields that GetHashCode uses, so equal instances hash alike.
            // The component and provider use their own Equals, and the path uses ordinal string
            // equality.
            return
                Equals(other._targetComponent, _targetComponent)
                && Equals(other._extenderProvider, _extenderProvider)
                && Equals(other._targetPath, _targetPath);
        }

        protected void OnPropertyChanged([NotNull] string propertyName)
        {
            Contract.Requires<ArgumentNullException>(propertyName != null, "propertyName");

            // The handler is copied to a local so that an unsubscribe between the check and the
            // call cannot cause a null dereference.
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Determines whether the <see cref="TargetPathElements"/> property should be serialized.
        /// Called by serializers.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1820:TestForEmptyStringsUsingStringLength")]
        protected bool ShouldSerializeTargetPathElements()
        {
            // The path is never null, so comparing with "" is enough to skip serialization for an
            // unconfigured path.
            return TargetPath != "";
        }


        //// =========== Private declarations

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [CanBeNull]
        private IExtenderProvider _extenderProvider;

        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private IComponent _targetComponent;

        /// <summary>
        /// Held non-null by the constructor and the TargetPath setter. It is null only inside the
        /// constructor, before TargetPath is assigned.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _targetPath;

        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string[] _targetPathElements;
    }
}

namespace BriviNex.BaseLib.LiveBinding
{
#region Using directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing.Design;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.ComponentModel.Linking;
using BriviNex.BaseLib.Connectivity;
using BriviNex.BaseLib.Connectivity.Point;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;

#endregion

[Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.ValidDataMemberTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[ComVisible(false)]
[CLSCompliant(true)]
[ToolboxItem(false)]
[Description("A binding for a connectivity point.")]
[BriviNex.BaseLib.Annotations.Designable(true)]
[SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
public class PointBinding: BindingBase, ICloneable
{
    #region Public constant fields

    /// <summary>
    /// <summary>Default value of the <see cref="ArgumentsMember"/> property.</summary>
    /// </summary>
    public const string DefaultArgumentsMember = "";

    /// <summary>
    /// <summary>Default value of the <see cref="ArgumentsPath"/> property.</summary>
    /// </summary>
    public const string DefaultArgumentsPath = "";

    /// <summary>
    /// <summary>Default value of the <see cref="BindingOperations"/> property.</summary>
    /// </summary>
    public const PointBindingOperations DefaultBindingOperations = PointBindingOperations.ReadAndSubscribe;

    /// <summary>
    /// <summary>Default value of the <see cref="UpdateOutputOnFailure"/> property.</summary>
    /// </summary>
    public const bool DefaultUpdateOutputOnFailure = false;

    #endregion

    #region Private fields

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string _argumentsPath = DefaultArgumentsPath;

    /// <summary>
    /// Elements of the path to the arguments (as property).
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CanBeNull]
    private string[] _argumentsPathElements;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private PointBindingOperations _bindingOperations = DefaultBindingOperations;

    /// <summary>
    /// Current connectivity.
    /// </summary>
    [CanBeNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private IConnectivity _currentConnectivity;

    /// <summary>
    /// Connectivity point identifier.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CanBeNull]
    private object _point;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private EventSource _readEventSource;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private object _readParameters;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private Type _readParametersType;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private object _subscribeParameters;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private Type _subscribeParametersType;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private EventSource _writeEventSource;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private object _writeParameters;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private Type _writeParametersType;

    #endregion

    #region Construction and destruction

    /// <summary>
    /// <summary>Initializes a new instance of the <see cref="PointBinding"/> class.</summary>
    /// </summary>
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public PointBinding()
    {
    }

    /// <summary>
    /// <summary>Initializes a new instance of the <see cref="PointBinding"/> class as a copy.</summary>
    /// <param name="pointBinding">Other instance to load the initial values from.</param>
    /// </summary>
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public PointBinding([NotNull] PointBinding pointBinding)
        : base(pointBinding)
    {
        // Contracts

        Contract.Requires<ArgumentNullException>(pointBinding != null, "pointBinding");

        // Body
        CurrentConnectivity = pointBinding.CurrentConnectivity;
        // ArgumentsPath is copied before Point. Setting Point runs OnPointChange, which fills
        // ArgumentsPath only when it is empty, so the copied path is kept rather than replaced by
        // a default.
        ArgumentsPath = pointBinding.ArgumentsPath;
        BindingOperations = pointBinding.BindingOperations;
        // Point may be null, and only a non-null point is cloned. Setting it runs Refresh, which
        // recomputes the parameter types for the point on the copied connectivity.
        Point = (pointBinding.Point == null) ? null : ObjectUtilities.Clone(pointBinding.Point);
        ReadEventSource = new EventSource(pointBinding.ReadEventSource);
        // The parameters are assigned after CurrentConnectivity and Point. Any type change raised
        // by Refresh would reset the parameters, so assigning them earlier could lose the cloned
        // values.
        ReadParameters = ObjectUtilities.Clone(pointBinding.ReadParameters);
        SubscribeParameters = ObjectUtilities.Clone(pointBinding.SubscribeParameters);
        UpdateOutputOnFailure = pointBinding.UpdateOutputOnFailure;
        WriteEventSource = new EventSource(pointBinding.WriteEventSource);
        WriteParameters = ObjectUtilities.Clone(pointBinding.WriteParameters);
    }

    /// <summary>
    /// <summary>Initializes a new instance of the <see cref="PointBinding"/> class.</summary>
    /// <param name="container">An <see cref="IContainer"/> that represents the container for the component.</param>
    /// </summary>
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public PointBinding([NotNull] IContainer container)
        : base(container)
    {
        // Contracts
        Contract.Requires<ArgumentNullException>(container != null, "container");
    }

    /// <summary>
    /// <summary>Initializes a new instance of the <see cref="PointBinding"/> class.</summary>
    /// <param name="point">The point.</param>
    /// <param name="readParameters">The read parameters.</param>
    /// <param name="writeParameters">The write parameters.</param>
    /// <param name="subscribeParameters">The subscribe parameters.</param>
    /// </summary>
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public PointBinding(
        [NotNull] object point,
        [NotNull] object readParameters,
        [NotNull] object writeParameters,
        [NotNull] object subscribeParameters
    )
    {
        // Contracts

        Contract.Requires<ArgumentNullException>(point != null, "point");
        Contract.Requires<ArgumentNullException>(readParameters != null, "readParameters");
        Contract.Requires<ArgumentNullException>(writeParameters != null, "writeParameters");
        Contract.Requires<ArgumentNullException>(subscribeParameters != null, "subscribeParameters");

        // Body
        Point = point;
        // The connectivity is null here, so the types are object. The given parameters are stored
        // after Point, so the Refresh run by Point does not replace them.
        ReadParameters = readParameters;
        SubscribeParameters = subscribeParameters;
        WriteParameters = writeParameters;
    }

    #endregion

    #region Private methods

    // The segments are searched from the last one backwards, so the attribute nearest the end of
    // the path wins. For a path A.B, an attribute on B takes precedence over one on A. If no
    // segment has the attribute, the result is InputOutput.
    [NotNull]
    internal static ArgumentDirections GetArgumentDirections([NotNull] IEnumerable<ElementPathSegment> elementPathSegments)
    {
        // Loop from the end and return at the first non-null custom attribute value
        foreach (ElementPathSegment elementPathSegment in elementPathSegments.Reverse())
        {
            MemberInfo memberInfo = elementPathSegment.MemberInfo;
            ArgumentDirectionsAttribute customAttribute = (ArgumentDirectionsAttribute)
                memberInfo.GetCustomAttribute(typeof(ArgumentDirectionsAttribute), true);
            if (customAttribute != null)
                return customAttribute.ArgumentDirections;
        }

        // No attributes found - defaults to InputOutput
        return ArgumentDirections.InputOutput;
    }

    // This returns the default member path shared by all argument types. For example, if two types
    // both default to "Value", the result is "Value"; if one type defaults to "Value" and another
    // to "Data", the result is null. An empty set also gives null.
    [CanBeNull]
    private static string FindCommonDefaultMemberPath([NotNull] ISet<Type> argumentsTypes)
    {
        string commonDefaultMemberPath = null;
        foreach (Type argumentsType in argumentsTypes)
        {
            string defaultMemberPath = ValueTarget.GetDefaultMemberPath(argumentsType, null);
            // The first path seen becomes the reference value that the later paths are compared
            // with.
            if (commonDefaultMemberPath == null)
            {
                commonDefaultMemberPath = defaultMemberPath;
                continue;
            }

            if (defaultMemberPath != commonDefaultMemberPath)
                return null;
        }
        return commonDefaultMemberPath;
    }

    private static bool ParametersEqual([NotNull] object parameters1, [NotNull] object parameters2)
    {
        // A bare object instance is equal only to itself under Equals, so a freshly created
        // default would never match. Two plain objects are therefore treated as equal. For
        // example, if ReadParametersType is object, both ReadParameters and DefaultReadParameters
        // are plain objects, and the parameters are not serialized.
        if (parameters1.GetType() == typeof(object))
            return parameters2.GetType() == typeof(object);
        return parameters1.Equals(parameters2);
    }

    #endregion

    #region Public properties

    /// <summary>
    /// <summary>The arguments element (optionally with a type specifier), i.e. the last element of the arguments path.</summary>
    /// </summary>
    [Category("Advanced")]
    [Description("The arguments element (optionally with a type specifier), i.e. the last element of the arguments path.")]
    [Browsable(false)]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [DefaultValue(DefaultArgumentsMember)]
    [PropertyBehavior(true)]
    [NotNull]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [XmlIgnore]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [RefreshProperties(RefreshProperties.All)]
    public string ArgumentsElement
    {
        // Setting the element rewrites only the last element of the path, and the earlier elements
        // are kept.
        get { return ElementPath.GetElement(ArgumentsPathElements); }
        set
        {
            // Contracts
            Contract.Requires<ArgumentNullException>(value != null, "value");

            // Body
            ArgumentsPath = ElementPath.PathSetElement(ArgumentsPathElements, value);
        }
    }

    /// <summary>
    /// <summary>Name of the member (typically, a property) on the arguments component. An empty string if the arguments path has more than one element.</summary>
    /// </summary>
    [Category("Source")]
    [Description("Name of the member (typically, a property) on the arguments component. An empty string if the arguments path has more than one element.")]
    [Browsable(false)]
    [Editor("BriviNex.BaseLib.Design.ArgumentsMemberNameEditor, BriviNex.BaseLibDesign, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [DefaultValue(DefaultArgumentsMember)]
    [PropertyBehavior(false)]
    [NotNull]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [RefreshProperties(RefreshProperties.All)]
    [XmlIgnore]
    public string ArgumentsMember
    {
        get { return ElementPath.GetMember(ArgumentsPathElements); }
        set
        {
            // Contracts
            Contract.Requires<ArgumentNullException>(value != null, "value");
            // An empty string is accepted so that the member can be cleared; any other value must
            // be a valid member name.
            Contract.Requires<ArgumentException>(value.IsEmpty() || ElementPath.IsValidMemberName(value), "Arguments member name is not valid.");

            // Body
            if (value.IsEmpty() && ArgumentsMember.IsEmpty())
                return;

            // A single member name replaces the whole path. The path then has one element.
            ArgumentsPath = value;
        }
    }

    /// <summary>
    /// <summary>Path to a member (typically, a property) on the arguments component.</summary>
    /// </summary>
    [Category("Source")]
    [Description("Path to a member (typically, a property) on the arguments component.")]
    [Editor("BriviNex.BaseLib.Design.ArgumentsMemberPathEditor, BriviNex.BaseLibDesign, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [DefaultValue(DefaultArgumentsPath)]
    [PropertyBehavior(true)]
    [NotNull]
    [RefreshProperties(RefreshProperties.All)]
    public string ArgumentsPath
    {
        get { return _argumentsPath; }
        set
        {
            // Contracts
            Contract.Requires<ArgumentNullException>(value != null, "value");

            // Body
            string oldValue = _argumentsPath;
            _argumentsPath = value;
            if (_argumentsPath != oldValue)
            {
                // This discards the cached split of the path; ArgumentsPathElements rebuilds it on
                // the next read. All derived properties are notified because each of them depends
                // on the path.
                _argumentsPathElements = null;
                OnPropertyChanged("ArgumentsMember");
                OnPropertyChanged("ArgumentsPath");
                OnPropertyChanged("ArgumentsPathElements");
                OnPropertyChanged("ArgumentTypeName");
            }
        }
    }

    /// <summary>
    /// <summary>Elements of the arguments path.</summary>
    /// </summary>
    [Category("Advanced")]
    [Description("Elements of the arguments path.")]
    [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [PropertyBehavior(true)]
    [XmlIgnore]
    [NotNull]
    [RefreshProperties(RefreshProperties.All)]
    public string[] ArgumentsPathElements
    {
        get
        {
            // Body
            // ReSharper disable once ConvertIfStatementToNullCoalescingExpression
            if (_argumentsPathElements == null)
                _argumentsPathElements = ElementPath.ElementsFromPath(ArgumentsPath).ToArray();
            return _argumentsPathElements;
        }
    }

    /// <summary>
    /// <summary>Argument types (with no duplicates) needed by this binding.</summary>
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [NotNull]
    [XmlIgnore]
    public ISet<Type> ArgumentsTypes
    {
        get
        {
            // A HashSet is used, so operations that share one arguments type contribute it only
            // once. With only the default ReadAndSubscribe flags, the result has at most two
            // entries.
            var argumentTypes = new HashSet<Type>();

            // HasFlag tests each single operation bit. A Write type is added only if the Write bit
            // is set.
            if (BindingOperations.HasFlag(PointBindingOperations.Read))
                argumentTypes.Add(ReadArgumentsType);
            if (BindingOperations.HasFlag(PointBindingOperations.Subscribe))
                argumentTypes.Add(SubscribeArgumentsType);
            if (BindingOperations.HasFlag(PointBindingOperations.Write))
                argumentTypes.Add(WriteArgumentsType);

            return argumentTypes;
        }
    }

    /// <summary>
    /// <summary>The directions of arguments that this binding uses.</summary>
    /// </summary>
    [Category("Binding")]
    [Description("The directions of arguments that this binding uses.")]
    [DefaultValue(ArgumentDirections.None)]
    public ArgumentDirections BindingDirections
    {
        get
        {
            // The directions from every arguments type are ORed together. For example, if one type
            // resolves to Input and another to Output, the result holds both flags.
            ArgumentDirections result = ArgumentDirections.None;
            foreach (Type argumentsType in ArgumentsTypes)
            {
                IEnumerable<ElementPathSegment> targetPathSegments;
                // A type whose path cannot be resolved against the ArgumentsPath adds no
                // directions, so an unresolvable path leaves the result at None rather than
                // throwing.
                try
                {
                    targetPathSegments = MakeTargetPathSegments(argumentsType);
                }
                catch (MemberLinkingException)
                {
                    continue;
                }

                ArgumentDirections argumentDirections = GetArgumentDirections(targetPathSegments);
                result |= argumentDirections;
            }
            return result;
        }
    }

    /// <summary>
    /// <summary>The operations this binding will be involved in, such as Read, Write, or Subscribe.</summary>
    /// </summary>
    [Category("Binding")]
    [Description("The operations this binding will be involved in, such as Read, Write, or Subscribe.")]
    [RefreshProperties(RefreshProperties.All)]
    [DefaultValue(DefaultBindingOperations)]
    [PropertyBehavior(true)]
    public PointBindingOperations BindingOperations
    {
        get { return _bindingOperations; }
        set
        {
            PointBindingOperations oldValue = _bindingOperations;
            _bindingOperations = value;
            if (_bindingOperations != oldValue)
                OnPropertyChanged("BindingOperations");
        }
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [CanBeNull]
    public PointBinder CurrentBinder
    {
        // This is the base binder cast to PointBinder. It is null while the binding is detached.
        get { return (PointBinder) base.CurrentBinder; }
    }

    /// <summary>
    /// <summary>Current connectivity.</summary>
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [CanBeNull]
    [PropertyBehavior(true)]
    public IConnectivity CurrentConnectivity
    {
        get { return _currentConnectivity; }
        set
        {
            // Body
            if (value == _currentConnectivity)
                return;

            IConnectivity oldConnectivity = _currentConnectivity;
            _currentConnectivity = value;
            OnConnectivityChange(oldConnectivity);
            OnPropertyChanged("CurrentConnectivity");
        }
    }

    /// <summary>
    /// <summary>Linking target matching the current configuration.</summary>
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [CanBeNull]
    [PropertyBehavior(true)]
    public LinkingTarget CurrentLinkingTarget { get; private set; }

    /// <summary>
    /// <summary>Contains information necessary to identify a point.</summary>
    /// </summary>
    [Category("Source")]
    [Description("Contains information necessary to identify a point.")]
    [Editor("BriviNex.BaseLib.Design.PointEditor, BriviNex.BaseLibDesign, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
    [DefaultValue((string)null)]
    [CanBeNull]
    [PropertyBehavior(true)]
    [RefreshProperties(RefreshProperties.All)]
    public object Point
    {
        get { return _point; }
        set
        {
            object oldValue = _point;
            if (_point is INotifyPropertyChanged)
                ((INotifyPropertyChanged)_point).PropertyChanged -= PointOnPropertyChanged;
            _point = value;
            if (_point is INotifyPropertyChanged)
                ((INotifyPropertyChanged)_point).PropertyChanged += PointOnPropertyChanged;

            // Point is compared by reference, so assigning an equal but distinct object still
            // raises OnPointChange and the Point notification. The handler is detached before the
            // swap and attached after it, so assigning the same instance again leaves exactly one
            // subscription.
            if (Point != oldValue)
            {
                OnPointChange(oldValue);
                OnPropertyChanged("Point");
            }
        }
    }

    /// <summary>
    /// <summary>Type of read arguments.</summary>
    /// </summary>
    [Category("Source")]
    [Description("Type of read arguments.")]
    [DefaultValue(typeof(object))]
    [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
    [Browsable(false)]
    [NotNull]
    [PropertyBehavior(true)]
    public Type ReadArgumentsType { get; private set; }

    /// <summary>
    /// <summary>Event triggered by this source executes the Read operation.</summary>
    /// </summary>
    [Category("Event Links")]
    [Description("Event triggered by this source executes the Read operation.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [NotNull]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [PropertyBehavior(true)]
    public EventSource ReadEventSource
    {
        get { return _readEventSource; }
        set
        {
            // Code Contracts
            Contract.Requires<ArgumentNullException>(value != null, "value");

            _readEventSource = value;
        }
    }

    /// <summary>
    /// <summary>Read parameters to be used for this binding.</summary>
    /// </summary>
    [Category("Parameters")]
    [Description("Read parameters to be used for this binding.")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [NotNull]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [PropertyBehavior(true)]
    public object ReadParameters
    {
        get { return _readParameters; }
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        set
        {
            // Code Contracts
            Contract.Requires<ArgumentNullException>(value != null, "value");

            object oldValue = _readParameters;
            if (_readParameters is INotifyPropertyChanged)
                ((INotifyPropertyChanged)_readParameters).PropertyChanged -= ReadParametersOnPropertyChanged;
            _readParameters = value;
            if (_readParameters is INotifyPropertyChanged)
                ((INotifyPropertyChanged)_readParameters).PropertyChanged += ReadParametersOnPropertyChanged;

            if (ReadParameters != oldValue)
                OnPropertyChanged("ReadParameters");
        }
    }

    /// <summary>
    /// <summary>Type of read parameters.</summary>
    /// </summary>
    [Category("Parameters")]
    [Description("Type of read parameters.")]
    [DefaultValue(typeof(object))]
    [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
    [Browsable(false)]
    [NotNull]
    [PropertyBehavior(true)]
    [InvalidValue(null, typeof(ArgumentNullException))]
    public Type ReadParametersType
    {
        get { return _readParametersType; }
        private set
        {
            // The same type is ignored, so the parameters are not re-checked or reset needlessly.
            if (value == _readParametersType)
                return;

            Type oldValue = _readParametersType;
            _readParametersType = value;
            OnReadParametersTypeChange(oldValue);
        }
    }

    /// <summary>
    /// <summary>Type of subscribe arguments.</summary>
    /// </summary>
    [Category("Source")]
    [Description("Type of subscribe arguments.")]
    [DefaultValue(typeof(object))]
    [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
    [Browsable(false)]
    [NotNull]
    [PropertyBehavior(true)]
    public Type SubscribeArgumentsType { get; private set; }

    /// <summary>
    /// <summary>Subscribe parameters to be used for this binding.</summary>
    /// </summary>
    [Category("Parameters")]
    [Description("Subscribe parameters to be used for this binding.")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [NotNull]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [PropertyBehavior(true)]
    public object SubscribeParameters
    {
        get { return _subscribeParameters; }
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        set
        {
            // Code Contracts
            Contract.Requires<ArgumentNullException>(value != null, "value");

            // Body
            object oldValue = _subscribeParameters;
            if (_subscribeParameters is INotifyPropertyChanged)
                ((INotifyPropertyChanged)_subscribeParameters).PropertyChanged -= SubscribeParametersOnPropertyChanged;
            _subscribeParameters = value;
            if (_subscribeParameters is INotifyPropertyChanged)
                ((INotifyPropertyChanged)_subscribeParameters).PropertyChanged += SubscribeParametersOnPropertyChanged;

            if (SubscribeParameters != oldValue)
                OnPropertyChanged("SubscribeParameters");
        }
    }

    /// <summary>
    /// <summary>Type of subscribe parameters.</summary>
    /// </summary>
    [Category("Parameters")]
    [Description("Type of subscribe parameters.")]
    [DefaultValue(typeof(object))]
    [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
    [Browsable(false)]
    [NotNull]
    [PropertyBehavior(true)]
    [InvalidValue(null, typeof(ArgumentNullException))]
    public Type SubscribeParametersType
    {
        get { return _subscribeParametersType; }
        private set
        {
            if (value == _subscribeParametersType)
                return;

            Type oldValue = _subscribeParametersType;
            _subscribeParametersType = value;
            OnSubscribeParametersTypeChange(oldValue);
        }
    }

    /// <summary>
    /// <summary>Determines whether the output argument will be updated when the operation fails.</summary>
    /// </summary>
    [Category("Advanced")]
    [Description("Determines whether the output argument will be updated when the operation fails.")]
    [DefaultValue(DefaultUpdateOutputOnFailure)]
    [ValidValue(true)]
    [ValidValue(false)]
    [PropertyBehavior(true)]
    public bool UpdateOutputOnFailure { get; set; }

    /// <summary>
    /// <summary>Type of write arguments.</summary>
    /// </summary>
    [Category("Source")]
    [Description("Type of write arguments.")]
    [DefaultValue(typeof (object))]
    [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
    [Browsable(false)]
    [NotNull]
    [PropertyBehavior(true)]
    public Type WriteArgumentsType { get; private set; }

    /// <summary>
    /// <summary>Event triggered by this source executes the Write operation.</summary>
    /// </summary>
    [Category("Event Links")]
    [Description("Event triggered by this source executes the Write operation.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [NotNull]
    [InvalidValue(null, typeof (ArgumentNullException))]
    [PropertyBehavior(true)]
    public EventSource WriteEventSource
    {
        get { return _writeEventSource; }
        set
        {
            // Code Contracts
            Contract.Requires<ArgumentNullException>(value != null, "value");

            _writeEventSource = value;
        }
    }

    /// <summary>
    /// <summary>Write parameters to be used for this binding.</summary>
    /// </summary>
    [Category("Parameters")]
    [Description("Write parameters to be used for this binding.")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [NotNull]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [PropertyBehavior(true)]
    public object WriteParameters
    {
        get { return _writeParameters; }
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        set
        {
            // Code Contracts
            Contract.Requires<ArgumentNullException>(value != null, "value");

            // Body
            object oldValue = _writeParameters;
            if (_writeParameters is INotifyPropertyChanged)
                ((INotifyPropertyChanged)_writeParameters).PropertyChanged -= WriteParametersOnPropertyChanged;
            _writeParameters = value;
            if (_writeParameters is INotifyPropertyChanged)
                ((INotifyPropertyChanged)_writeParameters).PropertyChanged += WriteParametersOnPropertyChanged;

            if (WriteParameters != oldValue)
                OnPropertyChanged("WriteParameters");
        }
    }

    /// <summary>
    /// <summary>Type of write parameters.</summary>
    /// </summary>
    [Category("Parameters")]
    [Description("Type of write parameters.")]
    [DefaultValue(typeof(object))]
    [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
    [Browsable(false)]
    [NotNull]
    [PropertyBehavior(true)]
    [InvalidValue(null, typeof(ArgumentNullException))]
    public Type WriteParametersType
    {
        get { return _writeParametersType; }
        private set
        {
            if (value == _writeParametersType)
                return;

            Type oldValue = _writeParametersType;
            _writeParametersType = value;
            OnWriteParametersTypeChange(oldValue);
        }
    }

    [CanBeNull]
    protected ICreateParametersService CreateParametersService { get; private set; }

    [CanBeNull]
    protected IReadPointService ReadPointService { get; private set; }

    [CanBeNull]
    protected ISubscribePointService SubscribePointService { get; private set; }

    [CanBeNull]
    protected IWritePointService WritePointService { get; private set; }

    [NotNull]
    private object DefaultReadParameters { get; set; }

    [NotNull]
    private object DefaultSubscribeParameters { get; set; }

    [NotNull]
    private object DefaultWriteParameters { get; set; }

    #endregion

    #region Public methods

    /// <summary>
    /// <summary>Clones this object.</summary>
    /// <returns>Clone object returned.</returns>
    /// </summary>
    [SuppressMessage("Microsoft.Reliability", "CA2000")]
    [NotNull]
    public PointBinding Clone()
    {
        // Body
        return new PointBinding(this);
    }

    /// <summary>
    /// <summary>Executes a read operation.</summary>
    /// </summary>
    public void ExecuteRead()
    {
        // Code Contracts
        Contract.Requires(CurrentBinder != null, "The point binding must be attached in order to execute the Read operation.");
        // These calls throw InvalidOperationException when the binding is attached but no
        // connectivity has been assigned.
        Contract.Requires<InvalidOperationException>(CurrentConnectivity != null, Resource1.PointBinding_ExecuteRead_CurrentConnectivity_Null);

        // Body
        CurrentBinder.Read(new[] { this });
    }

    /// <summary>
    /// <summary>Executes a subscribe operation.</summary>
    /// <param name="active">If set to <see langword="true"/>, the subscription will be set as active; otherwise, passive.</param>
    /// </summary>
    public void ExecuteSubscribe(bool active)
    {
        // Code Contracts
        Contract.Requires(CurrentBinder != null, "The point binding must be attached in order to execute the Subscribe operation.");
        // This call throws when no connectivity is set, even if the binding is attached.
        Contract.Requires<InvalidOperationException>(CurrentConnectivity != null, Resource1.PointBinding_ExecuteSubscribe_CurrentConnectivity_Null);

        // Body
        CurrentBinder.Subscribe(active, new[] { this });
    }

    /// <summary>
    /// <summary>Executes a write operation.</summary>
    /// </summary>
    public void ExecuteWrite()
    {
        // Code Contracts
        Contract.Requires(CurrentBinder != null, "The point binding must be attached in order to execute the Write operation.");
        // This call throws when no connectivity is set, even if the binding is attached.
        Contract.Requires<InvalidOperationException>(CurrentConnectivity != null, Resource1.PointBinding_ExecuteWrite_CurrentConnectivity_Null);

        // Body
        CurrentBinder.Write(new[] { this });
    }

    /// <summary>
    /// <summary>Gets a concise description of the target.</summary>
    /// <returns>Description of the target.</returns>
    /// </summary>
    [NotNull]
    public override string GetMappingDescription()
    {
        // Body
        return string.Format(CultureInfo.CurrentCulture, "{0} ({1})", this.ArgumentsPath, this.BindingOperations);
    }

    /// <summary>
    /// <summary>Gets a concise description of the source.</summary>
    /// <returns>Description of the source.</returns>
    /// </summary>
    [NotNull]
    public override string GetSourceDescription()
    {
        // A placeholder text is used when no point is set.
        return (Point != null) ? Point.ToString() : "(no point)";
    }

    #endregion

    #region ICloneable interface implementation

    object ICloneable.Clone()
    {
        // The explicit interface forwards to the typed Clone, which uses the copy constructor.
        return Clone();
    }

    #endregion

    // Internal methods and properties

    #region Internal properties

    internal bool IsSubscribed { get; set; }

    #endregion

    #region Internal methods

    internal bool DoesExecuteOperation(PointBindingOperations bindingOperation)
    {
        // All bits of the argument must be set. For example, ReadAndSubscribe passes for Read
        // alone, but a binding with only Read fails for ReadAndSubscribe.
        return (BindingOperations & bindingOperation) == bindingOperation;
    }

    [NotNull]
    internal IEnumerable<ElementPathSegment> MakeTargetPathSegments([NotNull] Type argumentsType)
    {
        // Fields, methods and properties can all be path elements; other member kinds are not
        // considered.
        IEnumerable<ElementPathSegment> targetPathSegments = ElementPath.MakeSegments(argumentsType, ArgumentsPathElements,
            MemberTypes.Field | MemberTypes.Method | MemberTypes.Property);
        return targetPathSegments;
    }

    #endregion

    // Protected methods and properties

    #region Protected methods and properties

    /// <summary>
    /// <summary>Forms links during the Attach method call.</summary>
    /// <param name="binder">An instance of the <see cref="BinderBase" /> class or its derivative.</param>
    /// <param name="make">If <see langword="true"/>, the links will be made; otherwise, they will be unmade.</param>
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    protected internal override void MakeLinks([NotNull] BinderBase binder, bool make)
    {
        // Contracts
        Contract.Requires<ArgumentNullException>(binder != null, "binder");

        // Body
        base.MakeLinks(binder, make);
        // Only Read and Write are event-linked. Subscribe runs only through ExecuteSubscribe.
        binder.LinkEventSource(make, ReadEventSource, ReadEventHandler);
        binder.LinkEventSource(make, WriteEventSource, WriteEventHandler);
    }

    #endregion

    #region Protected event handlers

    /// <summary>
    /// <summary>Called after the attach operation finished.</summary>
    /// <remarks>
    /// If <see cref="BindingBase.Attacher"/> is <see langword="null"/>, the attach operation is already considered to be finished;
    /// consequently, the method is never called explicitly, and the derived overriding class need not call it either.
    /// </remarks>
    /// </summary>
    protected override void AfterAttach()
    {
        base.AfterAttach();

        // Assigning the connectivity here runs Refresh, so the services and types match the binder
        // before the linking target is created.
        CurrentConnectivity = CurrentBinder.Connectivity;
        CurrentLinkingTarget = CreateLinkingTarget();
    }

    /// <summary>
    /// <summary>Called after the detach operation finished.</summary>
    /// <remarks>
    /// If <see cref="BindingBase.Attacher"/> is <see langword="null"/>, the detach operation is already considered to be finished;
    /// consequently, the method is never called explicitly, and the derived overriding class need not call it either.
    /// </remarks>
    /// </summary>
    protected override void AfterDetach()
    {
        base.AfterDetach();

        // The linking target is dropped on detach, while the connectivity is left as it is.
        CurrentLinkingTarget = null;
    }

    /// <summary>
    /// <summary>Called during constructing a class instance or deserializing an instance.</summary>
    /// </summary>
    protected override void Construct()
    {
        // Body
        base.Construct();

        // The event sources are reset before Refresh, and Refresh also creates the first parameter
        // instances through the type setters.
        UpdateOutputOnFailure = DefaultUpdateOutputOnFailure;
        ResetReadEventSource();
        ResetWriteEventSource();
        // Refresh sets the types from null to a value, and that step triggers the creation of the
        // parameter instances.
        Refresh();
    }

    /// <summary>
    /// <summary>Asks whether the <see cref="ArgumentsTypes"/> property should be serialized during design-time code generation.</summary>
    /// <remarks>Used indirectly by the Visual Studio Designer and the System.ComponentModel.TypeDescriptor mechanism. It
    /// must be called and its result honored, but it must not be called explicitly from C# code.</remarks>
    /// <returns><see langword="true"/>, if the property should be serialized.</returns>
    /// </summary>
    /// <remarks>
    /// Do not use this method directly from C#!
    /// It is used indirectly by the Visual Studio Designer and the System.ComponentModel.TypeDescriptor mechanism.
    /// </remarks>
    protected bool ShouldSerializeArgumentsTypes()
    {
        // The arguments types are serialized only when at least one operation flag contributes a
        // type.
        return ArgumentsTypes.Count != 0;
    }

    // This replaces the event source with an empty one, which ShouldSerializeReadEventSource then
    // omits.
    protected void ResetReadEventSource()
    {
        ReadEventSource = new EventSource();
    }

    /// <summary>
    /// <summary>Asks whether the <see cref="ReadEventSource"/> property should be serialized during design-time code generation.</summary>
    /// <remarks>Used indirectly by the Visual Studio Designer and the System.ComponentModel.TypeDescriptor mechanism. It
    /// must be called and its result honored, but it must not be called explicitly from C# code.</remarks>
    /// <returns><see langword="true"/>, if the property should be serialized.</returns>
    /// </summary>
    /// <remarks>
    /// Do not use this method directly from C#!
    /// It is used indirectly by the Visual Studio Designer and the System.ComponentModel.TypeDescriptor mechanism.
    /// </remarks>
    protected bool ShouldSerializeReadEventSource()
    {
        // An event source in its null state is left out of designer code.
        return !ReadEventSource.IsNull;
    }

    protected void ResetReadParameters()
    {
        // A new instance is built from the current ReadParametersType, using the connectivity
        // factory when it supports that type.
        ReadParameters = CreateReadParameters();
    }

    /// <summary>
    /// <summary>Asks whether the <see cref="ReadParameters"/> property should be serialized during design-time code generation.</summary>
    /// <remarks>Used indirectly by the Visual Studio Designer and the System.ComponentModel.TypeDescriptor mechanism. It
    /// must be called and its result honored, but it must not be called explicitly from C# code.</remarks>
    /// <returns><see langword="true"/>, if the property should be serialized.</returns>
    /// </summary>
    /// <remarks>
    /// <para>Do not use this method directly from C#!
    /// It is used indirectly by the Visual Studio Designer and the System.ComponentModel.TypeDescriptor mechanism.</para>
    /// </remarks>
    protected bool ShouldSerializeReadParameters()
    {
        // The read parameters are serialized only when they differ from a fresh default of the
        // current ReadParametersType.
        return !ParametersEqual(ReadParameters, DefaultReadParameters);
    }

    protected void ResetSubscribeParameters()
    {
        SubscribeParameters = CreateSubscribeParameters();
    }

    /// <summary>
    /// <summary>Asks whether the <see cref="SubscribeParameters"/> property should be serialized during design-time code generation.</summary>
    /// <remarks>Used indirectly by the Visual Studio Designer and the System.ComponentModel.TypeDescriptor mechanism. It
    /// must be called and its result honored, but it must not be called explicitly from C# code.</remarks>
    /// <returns><see langword="true"/>, if the property should be serialized.</returns>
    /// </summary>
    /// <remarks>
    /// <para>Do not use this method directly from C#!
    /// It is used indirectly by the Visual Studio Designer and the System.ComponentModel.TypeDescriptor mechanism.</para>
    /// </remarks>
    protected bool ShouldSerializeSubscribeParameters()
    {
        return !ParametersEqual(SubscribeParameters, DefaultSubscribeParameters);
    }

    protected void ResetWriteEventSource()
    {
        WriteEventSource = new EventSource();
    }

    /// <summary>
    /// <summary>Asks whether the <see cref="WriteEventSource"/> property should be serialized during design-time code generation.</summary>
    /// <remarks>Used indirectly by the Visual Studio Designer and the System.ComponentModel.TypeDescriptor mechanism. It
    /// must be called and its result honored, but it must not be called explicitly from C# code.</remarks>
    /// <returns><see langword="true"/>, if the property should be serialized.</returns>
    /// </summary>
    /// <remarks>
    /// <para>Do not use this method directly from C#!
    /// It is used indirectly by the Visual Studio Designer and the System.ComponentModel.TypeDescriptor mechanism.</para>
    /// </remarks>
    protected bool ShouldSerializeWriteEventSource()
    {
        return !WriteEventSource.IsNull;
    }

    protected void ResetWriteParameters()
    {
        WriteParameters = CreateWriteParameters();
    }

    /// <summary>
    /// <summary>Asks whether the <see cref="WriteParameters"/> property should be serialized during design-time code generation.</summary>
    /// <remarks>Used indirectly by the Visual Studio Designer and the System.ComponentModel.TypeDescriptor mechanism. It
    /// must be called and its result honored, but it must not be called explicitly from C# code.</remarks>
    /// <returns><see langword="true"/>, if the property should be serialized.</returns>
    /// </summary>
    /// <remarks>
    /// <para>Do not use this method directly from C#!
    /// It is used indirectly by the Visual Studio Designer and the System.ComponentModel.TypeDescriptor mechanism.</para>
    /// </remarks>
    protected bool ShouldSerializeWriteParameters()
    {
        // ReSharper disable once AssignNullToNotNullAttribute
        return !ParametersEqual(WriteParameters, DefaultWriteParameters);
    }

    #endregion

    #region Private methods

    [NotNull]
    private object CreateParameters([NotNull] Type parametersType)
    {
        // The connectivity's factory is used only for the types it lists. Any other type goes
        // through Activator, which requires a public parameterless constructor.
        object result = CreateParametersService != null && CreateParametersService.Types.Contains(parametersType) ?
            CreateParametersService.CreateObject(parametersType) :
            Activator.CreateInstance(parametersType);
        return result;
    }

    [NotNull]
    private object CreateReadParameters()
    {
        return CreateParameters(ReadParametersType);
    }

    [NotNull]
    private object CreateSubscribeParameters()
    {
        return CreateParameters(SubscribeParametersType);
    }

    [NotNull]
    private object CreateWriteParameters()
    {
        return CreateParameters(WriteParametersType);
    }

    [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "oldValue")]
    private void OnConnectivityChange([CanBeNull] IConnectivity oldValue)
    {
        Refresh();
    }

    [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "oldValue")]
    private void OnPointChange([CanBeNull] object oldValue)
    {
        // Refresh runs first, so ArgumentsTypes reflects the new point before the common default
        // is looked up.
        Refresh();

        // A default path is filled in only when the user has not set one. If the argument types
        // disagree or there are none, the path stays empty.
        if (ArgumentsPath.IsEmpty())
            ArgumentsPath = FindCommonDefaultMemberPath(ArgumentsTypes) ?? "";
    }

    [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "oldValue")]
    private void OnReadParametersTypeChange([CanBeNull] Type oldValue)
    {
        // During Construct, Refresh sets the parameter types while the parameter field is still
        // null, so this check creates the first instance. Later, an existing instance is kept if
        // it is of the new type or a subclass of it; otherwise it is replaced with a fresh
        // default.
        if (_readParameters == null || !ReadParameters.GetType().IsSameOrSubclassOf(ReadParametersType))
            ResetReadParameters();
    }

    [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "oldValue")]
    private void OnSubscribeParametersTypeChange([CanBeNull] Type oldValue)
    {
        // This follows the same rule as the read parameters: the first instance is created here,
        // and an instance that no longer matches SubscribeParametersType is reset.
        if (_subscribeParameters == null || !SubscribeParameters.GetType().IsSameOrSubclassOf(SubscribeParametersType))
            ResetSubscribeParameters();
    }

    [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "oldValue")]
    private void OnWriteParametersTypeChange([CanBeNull] Type oldValue)
    {
        // This follows the same rule as the read parameters: the first instance is created here,
        // and an instance that no longer matches WriteParametersType is reset.
        if (_writeParameters == null || !WriteParameters.GetType().IsSameOrSubclassOf(WriteParametersType))
            ResetWriteParameters();
    }

    private void PointOnPropertyChanged(
        [NotNull] object sender,
        [NotNull] PropertyChangedEventArgs propertyChangedEventArgs)
    {
        // The property name is prefixed with "Point.", so listeners can tell nested changes apart
        // from a replacement of the point itself.
        OnPropertyChanged("Point." + propertyChangedEventArgs.PropertyName);
    }

    // This runs on the linked read event, and it throws if no connectivity is set at that time.
    private void ReadEventHandler([NotNull] object sender, [NotNull] EventArgs eventArgs)
    {
        ExecuteRead();
    }

    private void ReadParametersOnPropertyChanged(
        [NotNull] object sender,
        [NotNull] PropertyChangedEventArgs propertyChangedEventArgs)
    {
        // The property name is prefixed with "ReadParameters.", so nested changes are told apart
        // from a replacement of the parameters object.
        OnPropertyChanged("ReadParameters." + propertyChangedEventArgs.PropertyName);
    }

    private void SubscribeParametersOnPropertyChanged(
        [NotNull] object sender,
        [NotNull] PropertyChangedEventArgs propertyChangedEventArgs)
    {
        OnPropertyChanged("SubscribeParameters." + propertyChangedEventArgs.PropertyName);
    }

    private void Refresh()
    {
        // Without a connectivity, every service is cleared. The types below then fall back to
        // object.
        if (CurrentConnectivity != null)
        {
            ReadPointService = CurrentConnectivity.GetService<IReadPointService>();
            SubscribePointService = CurrentConnectivity.GetService<ISubscribePointService>();
            WritePointService = CurrentConnectivity.GetService<IWritePointService>();
            CreateParametersService = CurrentConnectivity.GetService<ICreateParametersService>();
        }
        else
        {
            ReadPointService = null;
            SubscribePointService = null;
            WritePointService = null;
            CreateParametersService = null;
        }

        // Without a point or a read service, both read types fall back to object.
        if ((Point != null) && (ReadPointService != null))
        {
            ReadParametersType = ReadPointService.GetParametersType(Point);
            ReadArgumentsType = ReadPointService.GetArgumentsType(Point);
        }
        else
        {
            ReadParametersType = typeof(object);
            ReadArgumentsType = typeof(object);
        }
        // The default is rebuilt after the type is set, so ShouldSerializeReadParameters compares
        // the parameters with an instance of the current type.
        DefaultReadParameters = CreateReadParameters();

        if ((Point != null) && (SubscribePointService != null))
        {
            SubscribeParametersType = SubscribePointService.GetParametersType(Point);
            SubscribeArgumentsType = SubscribePointService.GetArgumentsType(Point);
        }
        else
        {
            SubscribeParametersType = typeof(object);
            SubscribeArgumentsType = typeof(object);
        }
        // The default is rebuilt after the subscribe type is set, so
        // ShouldSerializeSubscribeParameters compares like with like.
        DefaultSubscribeParameters = CreateSubscribeParameters();

        if ((Point != null) && (WritePointService != null))
        {
            WriteParametersType = WritePointService.GetParametersType(Point);
            WriteArgumentsType = WritePointService.GetArgumentsType(Point);
        }
        else
        {
            WriteParametersType = typeof(object);
            WriteArgumentsType = typeof(object);
        }
        // The default is rebuilt after the write type is set, so ShouldSerializeWriteParameters
        // compares like with like.
        DefaultWriteParameters = CreateWriteParameters();
    }

    // This runs on the linked write event, and it throws if no connectivity is set at that time.
    private void WriteEventHandler([NotNull] object sender, [NotNull] EventArgs eventArgs)
    {
        ExecuteWrite();
    }

    private void WriteParametersOnPropertyChanged(
        [NotNull] object sender,
        [NotNull] PropertyChangedEventArgs propertyChangedEventArgs)
    {
        OnPropertyChanged("WriteParameters." + propertyChangedEventArgs.PropertyName);
    }

    #endregion
}
}

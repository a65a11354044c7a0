using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;


namespace BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace
{
    /// <summary>
    /// Contains information about an OPC event subcondition.
    /// </summary>
    /// <seealso cref="AESubconditionElementCollection"/>
    [Serializable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [ComVisible(true)]
    [Guid("3879AF0A-4D69-497A-9CF5-FA192B166AA1")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_AESubconditionElement))]
    [Description("Contains information about an OPC event subcondition.")]
    [Designable]
    [Tester("BriviNex.UnitTestLib.Testers.ValidDataMemberTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances("BriviNex.EasyOpcClassicFactory.AlarmsAndEvents.AddressSpace.AESubconditionElementInstances, BriviNex.EasyOpcClassicFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [CLSCompliant(true)]
    public sealed class AESubconditionElement
        : _AESubconditionElement, ISerializable
    {
        #region Constant and Readonly Declarations

        /// <summary>
        /// The default <see cref="Definition"/> string.
        /// </summary>
        public const string DefaultDefinition = "";

        /// <summary>
        /// The default <see cref="Description"/> string.
        /// </summary>
        public const string DefaultDescription = "";

        /// <summary>
        /// The default <see cref="Name"/> string.
        /// </summary>
        public const string DefaultName = "";

        /// <summary>
        /// The default <see cref="Severity"/>.
        /// </summary>
        public const int DefaultSeverity = 0;

        #endregion Constant and Readonly Declarations

        #region Private State

        /// <summary>
        /// The definition string of the subcondition.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _definition;

        /// <summary>
        /// The text string to be included in any event notification issued on behalf of this subcondition.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _description;

        /// <summary>
        /// The name of the subcondition.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _name;

        #endregion Private State

        #region Construction and Destruction

        /// <summary>
        /// Constructor.
        /// </summary>
        public AESubconditionElement()
            : this(DefaultName, DefaultDefinition, DefaultSeverity, DefaultDescription)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="name">The name of the subcondition.</param>
        /// <param name="definition">The definition string of the subcondition.</param>
        /// <param name="severity">The severity for Event Notifications issued based upon this subcondition.</param>
        /// <param name="description">The text string to be included in any Event Notification issued on behalf of this subcondition.</param>
        // ReSharper disable once TooManyDependencies
        public AESubconditionElement(
            [NotNull] string name,
            [NotNull] string definition,
            int severity,
            [NotNull] string description)
        {
            // The three string fields are marked NotNull and the rest of the class dereferences
            // them without checks (GetHashCode, ToString), so nulls are rejected at entry rather
            // than later.
            Contract.Requires<ArgumentNullException>(name != null, "name");
            Contract.Requires<ArgumentNullException>(definition != null, "definition");
            Contract.Requires<ArgumentNullException>(description != null, "description");

            _definition = definition;
            _description = description;
            _name = name;
            // Severity goes through its property setter rather than the field so that the range
            // rule applies to constructed instances too.
            Severity = severity;
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="subconditionElement">Instance to create a copy of.</param>
        public AESubconditionElement([NotNull] AESubconditionElement subconditionElement)
            : this(subconditionElement.Name, subconditionElement.Definition, subconditionElement.Severity,
                subconditionElement.Description)
        {
        }

        /// <summary>
        /// Deserialization constructor.
        /// </summary>
        /// <param name="info">The System.Runtime.Serialization.SerializationInfo to populate with data.</param>
        /// <param name="context">The destination for this serialization.</param>
        private AESubconditionElement([NotNull] SerializationInfo info, StreamingContext context)
            : this()
        {
            // The chained default constructor has already filled every field with a non-null
            // default, so each property setter here runs against a fully initialized object.
            // Routing stream data through the setters means a stored severity outside 0 to 1000 or
            // a missing string fails here just as it would for a direct assignment.
            Name = info.GetStringNotNull("Name");
            Definition = info.GetStringNotNull("Definition");
            // The key names read here must match the names written in GetObjectData exactly, or
            // deserialization of previously stored data fails.
            Severity = info.GetInt32("Severity");
            Description = info.GetStringNotNull("Description");
        }

        #endregion Construction and Destruction

        #region Implementation of _AESubconditionElement interface

        /// <summary>
        /// Returns a displayable string built from the values of the other properties.
        /// </summary>
        /// <remarks>
        /// <para>
        /// This property is needed for the COM interface, it makes the functionality
        /// availably even in controls that don't recognize changes of <see cref="PropertyDescriptor"/>
        /// during run-time, e.g. the standard VS "PropertyGrid" component.
        /// </para>
        /// </remarks>
        string _AESubconditionElement.DisplayString
        {
            // Exposed as a property because some COM hosts and designers read properties but do
            // not call ToString.
            get { return ToString(); }
        }

        /// <summary>
        /// The definition of the subcondition, as seen through the COM interface. A null value is stored as an empty string.
        /// </summary>
        string _AESubconditionElement.Definition
        {
            get { return Definition; }
            // COM clients can pass a null string where .NET callers cannot without failing the
            // contract, so null is mapped to the empty string to keep the non-null invariant.
            set { Definition = value ?? ""; }
        }

        /// <summary>
        /// The description of the subcondition, as seen through the COM interface. A null value is stored as an empty string.
        /// </summary>
        string _AESubconditionElement.Description
        {
            get { return Description; }
            set { Description = value ?? ""; }
        }

        /// <summary>
        /// The name of the subcondition, as seen through the COM interface. A null value is stored as an empty string.
        /// </summary>
        string _AESubconditionElement.Name
        {
            get { return Name; }
            set { Name = value ?? ""; }
        }

        /// <summary>
        /// Implementation of <see cref="_AESubconditionElement.GetType"/> method.
        /// </summary>
        Type _AESubconditionElement.GetType()
        {
            // Forwards to the managed GetType so COM callers obtain the runtime type of the
            // object.
            return GetType();
        }

        #endregion Implementation of _AESubconditionElement interface

        #region Public Properties

        /// <summary>
        /// The name assigned to the sub-condition, e.g. "HighAlarm" for a sub-condition of "LevelAlarm".
        /// </summary>
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [Description("The name assigned to the sub-condition, e.g. \"HighAlarm\" for a sub-condition of \"LevelAlarm\".")]
        [DefaultValue(DefaultName)]
        [NotNull]
        [RefreshProperties(RefreshProperties.All)]
        [PropertyBehavior(true)]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_LevelAlarm")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_HighAlarm")]
        public string Name
        {
            get { return _name; }
            set
            {
                Contract.Requires<ArgumentNullException>(value != null, "value");
                _name = value;
            }
        }

        /// <summary>
        /// An expression which defines the sub-state represented by the sub-condition.
        /// </summary>
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [Description("An expression which defines the sub-state represented by the sub-condition.")]
        [DefaultValue(DefaultDefinition)]
        [NotNull]
        [RefreshProperties(RefreshProperties.All)]
        [PropertyBehavior(true)]
        public string Definition
        {
            get { return _definition; }
            set
            {
                Contract.Requires<ArgumentNullException>(value != null, "value");
                _definition = value;
            }
        }

        #region Severity property

        /// <summary>
        /// The severity of any event notifications generated on behalf of this sub-condition.
        /// </summary>
        [ValidValue(0)]
        [ValidValue(1)]
        [ValidValue(2)]
        [ValidValue(500)]
        [ValidValue(999)]
        [ValidValue(1000)]
        [InvalidValue(1001, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-222222, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(333333333, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(Int32.MaxValue, typeof(ArgumentOutOfRangeException))]
        [DefaultValue(DefaultSeverity)]
        [Description("The severity of any event notifications generated on behalf of this sub-condition.")]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        public int Severity
        {
            get { return _severity; }
            set
            {
                // The range check runs on every assignment, including the constructor and
                // deserialization paths; allowZero admits the default severity of 0, so with the
                // declared valid values the accepted range is 0 to 1000 inclusive, and 1001 or -1
                // is rejected.
                Contract.Requires<ArgumentOutOfRangeException>(AEUtilities.IsValidEventSeverity(value, allowZero: true));

                _severity = value;
            }
        }
        int _severity;

        #endregion Severity property

        /// <summary>
        /// The text string to be included in any event notification generated on behalf of this sub-condition.
        /// </summary>
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [Description("The text string to be included in any event notification generated on behalf of this sub-condition.")]
        [DefaultValue(DefaultDescription)]
        [NotNull]
        [RefreshProperties(RefreshProperties.All)]
        [PropertyBehavior(true)]
        public string Description
        {
            get { return _description; }
            set
            {
                Contract.Requires<ArgumentNullException>(value != null, "value");
                _description = value;
            }
        }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Equality check.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            // Comparing exact runtime types keeps Equals symmetric; the class is sealed, so this
            // only rejects objects of other types.
            if (obj == null || GetType() != obj.GetType())
                return false;

            var cc = (AESubconditionElement) obj;

            // All four values take part, so two elements with the same Name but a different
            // Severity are unequal, even though a keyed collection would treat them as the same
            // key.
            return cc.Name == Name &&
                   cc.Definition == Definition &&
                   cc.Severity == Severity &&
                   cc.Description == Description;
        }

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // Combines the same four values that Equals compares, so equal elements always produce
            // equal hash codes.
            return
                (Name.GetHashCode() ^
                Definition.GetHashCode() ^
                Severity.GetHashCode() ^
                Description.GetHashCode());
        }

        /// <summary>
        /// Returns a <see cref="T:System.String" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.String" /> that represents this instance.
        /// </returns>
        [NotNull]
        public override string ToString()
        {
            // An unnamed element displays as an empty string. A named one displays as, for
            // example, HighAlarm, "Level above limit" for Name HighAlarm and that Description. The
            // current culture is passed only to satisfy the format call, since no numbers are
            // formatted.
            if (Name.IsEmpty())
                return "";
            return String.Format(CultureInfo.CurrentCulture, "{0}, \"{1}\"", Name, Description);
        }

        #endregion Public Methods

        #region Implementation of ISerializable interface

        /// <summary>
        /// Populates a <see cref="T:System.Runtime.Serialization.SerializationInfo" /> with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The <see cref="T:System.Runtime.Serialization.SerializationInfo" /> to populate with data.</param>
        /// <param name="context">The destination (see <see cref="T:System.Runtime.Serialization.StreamingContext" />) for this serialization.</param>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SecurityCritical]
        public void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            // Writes the same four keys that the deserialization constructor reads; renaming one
            // breaks reading data written earlier.
            Contract.Requires(info != null);
            info.AddValue("Name", Name);
            info.AddValue("Definition", Definition);
            info.AddValue("Severity", Severity);
            info.AddValue("Description", Description);
        }

        #endregion Implementation of ISerializable interface

        #region Overloaded Operators

        /// <summary>
        /// Equality check.
        /// </summary>
        /// <param name="subconditionElement1">First item to compare.</param>
        /// <param name="subconditionElement2">Second item to compare.</param>
        /// <returns></returns>
        public static bool operator ==([CanBeNull] AESubconditionElement subconditionElement1, [CanBeNull] AESubconditionElement subconditionElement2)
        {
            // Reference checks come first so that two nulls compare equal and a single null
            // compares unequal without calling Equals on a null reference.
            if (ReferenceEquals(subconditionElement1, subconditionElement2))
                return true;
            if (ReferenceEquals(subconditionElement1, null) || ReferenceEquals(subconditionElement2, null))
                return false;
            return subconditionElement1.Equals(subconditionElement2);
        }

        /// <summary>
        /// Non-equality check.
        /// </summary>
        /// <param name="subconditionElement1">First item to compare.</param>
        /// <param name="subconditionElement2">Second item to compare.</param>
        /// <returns></returns>
        public static bool operator !=([CanBeNull] AESubconditionElement subconditionElement1, [CanBeNull] AESubconditionElement subconditionElement2)
        {
            // Defined through operator == so the two operators can never disagree.
            return !(subconditionElement1 == subconditionElement2);
        }

        /// <summary>
        /// Implicitly converts to a <see cref="String"/>.
        /// </summary>
        /// <param name="subconditionElement">To be converted.</param>
        /// <returns></returns>
        [CanBeNull]
        public static implicit operator string([CanBeNull] AESubconditionElement subconditionElement)
        {
            // A null element converts to a null string rather than to the empty string, so callers
            // can still tell no element from an unnamed one.
            if (subconditionElement == null)
                return null;
            return subconditionElement.ToString();
        }

        #endregion Overloaded Operators
    }
}

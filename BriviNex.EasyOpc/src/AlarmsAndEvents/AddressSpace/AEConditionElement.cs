/*
 * Holds a condition's display name and its ordered list of subcondition names, and lets callers
 * copy, compare, hash and serialize that pair. Every constructor ends up in the two-argument
 * constructor, which assigns both values through the property setters, so the same null checks
 * cover creation, copying and binary deserialization. Equality compares the name and then the
 * subcondition names element by element in order. The hash combines the same two values. Explicit
 * interface members give COM callers a looser view: a null name becomes empty, subcondition names
 * travel as object arrays, and the display string is the name.
 */
#define CODE_ANALYSIS

namespace BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace
{
    #region Using directives

    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.Serialization;
    using System.Security;

    using JetBrains.Annotations;

    using BriviNex.BaseLib;
    using BriviNex.BaseLib.Annotations;
    using BriviNex.BaseLib.Collections.Generic.Extensions;
    using BriviNex.BaseLib.Facets;
    using BriviNex.BaseLib.Runtime.Serialization.Extensions;
    using BriviNex.BaseLib.Testing;

    #endregion

    /// <summary>
    /// Contains information gathered about an OPC event condition.
    /// </summary>
    [System.Serializable, ComVisible(true), ClassInterface(ClassInterfaceType.None)]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [Guid("B25B39BE-F13F-42F3-972C-9AF835A4E383")]
    [ComDefaultInterface(typeof(_AEConditionElement))]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [CLSCompliant(true)]
    [Description("Contains information gathered about an OPC event condition.")]
    [Designable]
    [Facet("BriviNex.EasyOpc.AlarmsAndEvents.Forms.AEConditionElementContent, BriviNex.EasyOpcClassicForms, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(IContent), "{A1DB0591-3E22-43A2-A072-2B76C04BE0C0}")]
    [KnownType(typeof(string[]))]
    [Instances("BriviNex.EasyOpcClassicFactory.AlarmsAndEvents.AddressSpace.AEConditionElementInstances, BriviNex.EasyOpcClassicFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidDataMemberTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public sealed class AEConditionElement : _AEConditionElement, ISerializable
    {
        /// <summary>
        /// A string containing the default condition name ("").
        /// </summary>
        public const string DefaultName = "";

        /// <summary>
        /// An array containing the default subcondition names (empty).
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
        [NotNull]
        public static string[] DefaultSubconditionNames
        {
            // A new empty array is built on every read, so two default elements never share one
            // array reference.
            get { return new string[0]; }
        }

        /// <summary>
        /// DATA: Subconditions associated with this condition.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string[] _subconditionNames;

        /// <summary>
        /// DATA: Name associated with this condition instance.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _name;

        /// <summary>
        /// Condition name. This is the string to be used for display purposes.
        /// </summary>
        [NotNull]
        [PropertyBehavior(true)]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [DefaultValue(DefaultName)]
        [Description("Condition name. This is the string to be used for display purposes.")]
        [RefreshProperties(RefreshProperties.All)]
        public string Name
        {
            get { return _name; }
            set
            {
                // Null is rejected here, which is why the COM Name setter turns null into an empty
                // string before calling this setter.
                Contract.Requires<ArgumentNullException>(value != null, "value");

                _name = value;
            }
        }

        /// <summary>
        /// An array of subcondition names.
        /// </summary>
        [PropertyBehavior(true)]
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
        [NotNull]
        [Description("An array of subcondition names.")]
        public string[] SubconditionNames
        {
            get
            {
                // Both promises hold because the setter below is the only writer of
                // _subconditionNames, and it checks for a null array and for null entries.
                Contract.Ensures(Contract.Result<string[]>() != null);
                Contract.Ensures(Contract.ForAll(0, Contract.Result<string[]>().Length, i => Contract.Result<string[]>()[i] != null));

                return _subconditionNames;
            }
            set
            {
                Contract.Requires<ArgumentNullException>(value != null, "value");
                // The leading null test keeps the element check from reading Length on a null
                // array; the previous line is the check that reports a null value.
                Contract.Requires<ArgumentException>((value == null) || Contract.ForAll(0, value.Length, i => value[i] != null), null);

                // The caller's array is stored as is, not copied, so later changes the caller
                // makes to its entries show through this property; the copy constructor clones the
                // array before passing it in.
                _subconditionNames = value;
            }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public AEConditionElement()
            : this(DefaultName, DefaultSubconditionNames)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="name">Name.</param>
        /// <param name="subconditionNames">Subcondition names.</param>
        public AEConditionElement([NotNull] string name, [NotNull] string[] subconditionNames)
        {
            Contract.Requires<ArgumentNullException>(name != null, "name");
            Contract.Requires<ArgumentNullException>(subconditionNames != null, "subconditionNames");
            Contract.Requires<ArgumentException>((subconditionNames == null) ||
                Contract.ForAll(0, subconditionNames.Length, i => subconditionNames[i] != null),
                "At least one String in 'subconditionNames' is a null reference.");

            // Assigning through the properties rather than the fields runs the setter checks on
            // every construction path.
            Name = name;
            SubconditionNames = subconditionNames;
        }

        /// <summary>
        /// Copy constructor; the array of subcondition names is copied too.
        /// </summary>
        /// <param name="conditionElement">Instance to create a copy of.</param>
        public AEConditionElement([NotNull] AEConditionElement conditionElement)
            : this(conditionElement.Name, (string[])conditionElement.SubconditionNames.Clone())
        {
        }

        /// <summary>
        /// Serialization constructor.
        /// </summary>
        private AEConditionElement([NotNull] SerializationInfo info, StreamingContext context)
            : this()
        {
            // The this() call has already filled in defaults, and these reads overwrite them; the
            // key strings must match the ones GetObjectData writes.
            Name = info.GetStringNotNull("Name");
            SubconditionNames = info.GetObjectNotNull<string[]>("SubconditionNames");
        }

        /// <summary>
        /// Converts a condition element to its string representation.
        /// </summary>
        [CanBeNull]
        public static implicit operator string([CanBeNull] AEConditionElement conditionElement)
        {
            // A null element converts to a null string rather than throwing; any other element
            // converts to its Name through ToString.
            if (conditionElement == null)
                return null;

            return conditionElement.ToString();
        }

        /// <summary>
        /// Equality comparison operator.
        /// </summary>
        public static bool operator ==([CanBeNull] AEConditionElement conditionElement1, [CanBeNull] AEConditionElement conditionElement2)
        {
            // Quick referential comparisons.
            if (ReferenceEquals(conditionElement1, conditionElement2))
                return true;
            // After the reference check, at most one side can be null here, and that makes the
            // pair unequal; it also keeps Equals from being called on a null instance.
            if (ReferenceEquals(conditionElement1, null) || ReferenceEquals(conditionElement2, null))
                return false;

            return conditionElement1.Equals(conditionElement2);
        }

        /// <summary>
        /// Inequality comparison operator.
        /// </summary>
        public static bool operator !=([CanBeNull] AEConditionElement conditionElement1, [CanBeNull] AEConditionElement conditionElement2)
        {
            // Negating == keeps both operators in agreement, including when one or both sides are
            // null.
            return !(conditionElement1 == conditionElement2);
        }

        /// <summary>
        /// Determines whether this instance of AEConditionElement class is equal to another instance.
        /// </summary>
        public override bool Equals(object obj)
        {
            // An exact runtime type match is required; because the class is sealed, this amounts
            // to the object being an AEConditionElement.
            if ((obj == null) || (GetType() != obj.GetType()))
                return false;

            var other = (AEConditionElement)obj;
            // Names are compared with ordinal string equality, and SequenceEqual makes order
            // matter: subconditions {"Hi","Lo"} and {"Lo","Hi"} make two elements unequal even
            // with the same name.
            return (other.Name == Name) &&
                other.SubconditionNames.SequenceEqual(SubconditionNames);
        }

        /// <summary>
        /// Returns the hash code.
        /// </summary>
        public override int GetHashCode()
        {
            // XORs the name's hash with the value HashCodeOfElements gives for the subcondition
            // array, drawing on the same two values that Equals compares.
            return Name.GetHashCode() ^
                SubconditionNames.HashCodeOfElements();
        }

        /// <summary>
        /// Returns a string representation of the object.
        /// </summary>
        [NotNull]
        public override string ToString()
        {
            // The name alone serves as the text for display, for the implicit string conversion
            // and for the COM DisplayString.
            return Name;
        }

        /// <summary>
        /// Populates the serialization info with the data needed to serialize this object.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SecurityCritical]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            Contract.Requires(info != null);

            // These two key strings are the ones the serialization constructor reads back;
            // renaming either on one side only breaks the round trip.
            info.AddValue("Name", Name);
            info.AddValue("SubconditionNames", SubconditionNames);
        }

        string _AEConditionElement.DisplayString
        {
            get { return ToString(); }
        }

        string _AEConditionElement.Name
        {
            get { return Name; }
            // COM callers may pass null; it is stored as an empty string so the Name setter's
            // non-null rule still holds.
            set { Name = value ?? ""; }
        }

        object[] _AEConditionElement.SubconditionNames
        {
            // Cast and ToArray build a new object array, so a COM caller changing it does not
            // affect this element.
            get { return SubconditionNames.Cast<object>().ToArray(); }
            set
            {
                Contract.Requires<ArgumentNullException>(value != null, "value");
                Contract.Requires<ArgumentException>((value == null) || Contract.ForAll(0, value.Length, i => value[i] != null));

                // Cast<string> throws InvalidCastException if an entry is not a string, and
                // ToArray produces a new array, so the caller's object array is not kept.
                SubconditionNames = value.Cast<string>().ToArray();
            }
        }

        void _AEConditionElement.SetSubconditionNames(ref string[] value)
        {
            Contract.Requires<ArgumentNullException>(value != null, "value");

            // The by-ref array is stored as is, with no conversion or copy, and shares its entries
            // with the caller.
            SubconditionNames = value;
        }

        /// <summary>
        /// Aids in XML serialization - "reset" method for the (surrogate) SubconditionNames property.
        /// </summary>
        private void ResetSubconditionNames()
        {
            // Restores the same empty default that the default constructor uses.
            SubconditionNames = DefaultSubconditionNames;
        }

        /// <summary>
        /// Aids in XML serialization - "should serialize" method for the (surrogate) SubconditionNames property.
        /// </summary>
        private bool ShouldSerializeSubconditionNames()
        {
            // Only a non-empty list is written out; an empty one already equals the default that
            // ResetSubconditionNames restores.
            return SubconditionNames.Length > 0;
        }

        Type _AEConditionElement.GetType()
        {
            // Forwards to the object's GetType, so COM callers receive the runtime type of the
            // element.
            return GetType();
        }
    }
}

using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Security.Permissions;
using System.Xml.Serialization;

using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Runtime.InteropServices;
using BriviNex.BaseLib.Runtime.Serialization;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace
{
    [CLSCompliant(true), Serializable]
    [ComVisible(true), ComDefaultInterface(typeof(_AECategoryElement))]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("98A139C6-0F0F-428B-A40D-8C3F503B4651")]
    [Description("Contains information gathered about an OPC event category.")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [KnownType(typeof(AEAttributeElementCollection))]
    [KnownType(typeof(AEConditionElementCollection))]
    [Designable]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [Instances("BriviNex.EasyOpcClassicFactory.AlarmsAndEvents.AddressSpace.AECategoryElementInstances, BriviNex.EasyOpcClassicFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidDataMemberTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public sealed class AECategoryElement : _AECategoryElement, ISerializable
    {
        /// <summary>
        /// Default value for the <see cref="CategoryId" /> property.
        /// </summary>
        public const long DefaultCategoryId = 0;

        /// <summary>
        /// Default value for the <see cref="Description" /> property.
        /// </summary>
        public const string DefaultDescription = "";


        /// <summary>
        /// Value of the <see cref="CategoryId" /> property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private long _categoryId;

        /// <summary>
        /// Value of the <see cref="Description" /> property.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _description;

        /// <summary>
        /// Value of the <see cref="AttributeElements" /> property acquired during deserialization.
        /// </summary>
        [CanBeNull]
        private AEAttributeElementCollection _deserializingAttributeElements;

        /// <summary>
        /// Value of the <see cref="ConditionElements" /> property acquired during deserialization.
        /// </summary>
        [CanBeNull]
        private AEConditionElementCollection _deserializingConditionElements;

        /// <summary>
        /// Value of the <see cref="AttributeElements" /> property.
        /// </summary>
        private AEAttributeElementCollection _attributeElements;

        /// <summary>
        /// Value of the <see cref="ConditionElements" /> property.
        /// </summary>
        private AEConditionElementCollection _conditionElements;

        #region Constructors and Destructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public AECategoryElement()
            : this(DefaultCategoryId, DefaultDescription, DefaultConditionElements, DefaultAttributeElements)
        {
        }

        /// <summary>
        /// Class constructor.
        /// </summary>
        /// <param name="categoryId">
        /// Category ID.
        /// </param>
        /// <param name="description">
        /// Text name or description for the event category.
        /// </param>
        /// <param name="conditionElements">
        /// Event conditions supported by this event category.
        /// </param>
        /// <param name="attributeElements">
        /// Event attributes that the server can provide
        /// as part of an event notification within this event category.
        /// </param>
        [SuppressMessage("Microsoft.Interoperability", "CA1406:AvoidInt64ArgumentsForVB6Clients")]
        public AECategoryElement(long categoryId, [NotNull] string description,
            [NotNull] AEConditionElementCollection conditionElements,
            [NotNull] AEAttributeElementCollection attributeElements)
        {
            // A null argument fails here, before any field is assigned, so a failed construction
            // never leaves a partly set object.
            Contract.Requires<ArgumentNullException>(description != null, "description");
            Contract.Requires<ArgumentNullException>(conditionElements != null, "conditionElements");
            Contract.Requires<ArgumentNullException>(attributeElements != null, "attributeElements");

            // These assignments go through the property setters, so the category ID range check
            // and the null-element checks also apply at construction. The description goes
            // straight to its field because it has already been checked above.
            AttributeElements = attributeElements;
            CategoryId = categoryId;
            ConditionElements = conditionElements;
            _description = description;
        }

        /// <summary>
        /// Copy constructor; the condition and attribute elements are copied too.
        /// </summary>
        /// <param name="categoryElement">Instance to create a copy of.</param>
        public AECategoryElement([NotNull] AECategoryElement categoryElement)
            : this(categoryElement.CategoryId, categoryElement.Description,
                new AEConditionElementCollection(categoryElement.ConditionElements),
                new AEAttributeElementCollection(categoryElement.AttributeElements))
        {
        }

        /// <summary>
        /// Deserialization constructor.
        /// </summary>
        /// <param name="info">The serialization info.</param>
        /// <param name="context">The serialization context.</param>
        private AECategoryElement([NotNull] SerializationInfo info, StreamingContext context) : this()
        {
            // The chained default constructor has already filled every field with a valid default.
            // The two collections are only held in staging fields here. The binary formatter may
            // not have finished building nested objects when this constructor runs, so they are
            // assigned in OnDeserializedMethod.
            CategoryId = info.GetInt64("CategoryId");
            Description = info.GetStringNotNull("Description");
            // The names read here must match the names written in GetObjectData. Renaming either
            // side breaks objects serialized earlier.
            _deserializingConditionElements = info.GetObject<AEConditionElementCollection>("ConditionElements");
            _deserializingAttributeElements = info.GetObject<AEAttributeElementCollection>("AttributeElements");
        }

        #endregion



        #region Public Members

        /// <summary>
        /// Default collection of values for the <see cref="AttributeElements" /> property.
        /// </summary>
        /// <remarks>
        /// Note that this also initializes the collection instance each time it is used.
        /// </remarks>
        [NotNull]
        public static AEAttributeElementCollection DefaultAttributeElements
        {
            // A new instance is returned on every read. Elements built with the defaults therefore
            // never share one mutable collection.
            get { return new AEAttributeElementCollection(); }
        }

        /// <summary>
        /// Default collection of values for the <see cref="ConditionElements" /> property.
        /// </summary>
        /// <remarks>
        /// Note that this also initializes the collection instance each time it is used.
        /// </remarks>
        [NotNull]
        public static AEConditionElementCollection DefaultConditionElements
        {
            get { return new AEConditionElementCollection(); }
        }

        /// <summary>
        /// Compares two <see cref="AECategoryElement"/> objects for "equal-to" relation.
        /// </summary>
        public static bool operator ==
            ([CanBeNull] AECategoryElement attributeElement1, [CanBeNull] AECategoryElement attributeElement2)
        {
            // The reference checks come before Equals, so comparing two nulls gives true and
            // comparing null with an instance gives false, with no NullReferenceException.
            if (object.ReferenceEquals(attributeElement1, attributeElement2))
                return true;
            if (object.ReferenceEquals(attributeElement1, null) || object.ReferenceEquals(attributeElement2, null))
                return false;
            return attributeElement1.Equals(attributeElement2);
        }

        /// <summary>
        /// Compares two <see cref="AECategoryElement"/> objects for "not equal-to" relation.
        /// </summary>
        public static bool operator !=
            ([CanBeNull] AECategoryElement attributeElement1, [CanBeNull] AECategoryElement attributeElement2)
        {
            return (!(attributeElement1 == attributeElement2));
        }

        /// <summary>
        /// Implicitly converts the specified category element to <see cref="String"/>.
        /// </summary>
        /// <param name="categoryElement">The category element.</param>
        [CanBeNull]
        public static implicit operator string([CanBeNull] AECategoryElement categoryElement)
        {
            // The == operator treats null correctly, so a null element converts to a null string
            // and not to an empty one.
            if (categoryElement == null)
                return null;
            return categoryElement.ToString();
        }

        /// <summary>
        /// Event attributes that the server can provide
        /// as part of an event notification within this event category.
        /// </summary>
        [PropertyBehavior(true)]
        [ValidValues("BriviNex.EasyOpcClassicFactory.AlarmsAndEvents.AddressSpace.AEAttributeElementInstances, BriviNex.EasyOpcClassicFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [Description("Event attributes that the server can provide"
            + " as part of an event notification within this event category.")]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        public AEAttributeElementCollection AttributeElements
        {
            get
            {
                return _attributeElements;
            }
            set
            {
                Contract.Requires<ArgumentNullException>(value != null, "value");
                // The null test on value only lets this precondition be checked on its own. The
                // real rule is that the collection must hold no null element.
                Contract.Requires<ArgumentException>(
                    (value == null) || Contract.ForAll(value, attributeElement => attributeElement != null));
                _attributeElements = value;
            }
        }

        /// <summary>
        /// Category ID.
        /// </summary>
        [PropertyBehavior(true)]
        [ValidValue(0L)]
        [ValidValue(1L)]
        [ValidValue(1000L)]
        [ValidValue(99999999L)]
        [ValidValue(0xfffffffeL)]
        [ValidValue(0xffffffffL)]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-2000, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(0x100000000, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(long.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(long.MaxValue, typeof(ArgumentOutOfRangeException))]
        [DefaultValue(DefaultCategoryId)]
        [RefreshProperties(RefreshProperties.All)]
        [Description("Category ID.")]
        [SuppressMessage("Microsoft.Interoperability", "CA1406:AvoidInt64ArgumentsForVB6Clients")]
        public long CategoryId
        {
            get { return _categoryId; }
            set
            {
                // The valid and invalid values listed above show the accepted range, which is 0 to
                // 0xFFFFFFFF. That is the unsigned 32-bit range, even though the property is a
                // long.
                Contract.Requires<ArgumentOutOfRangeException>(
                    AEUtilities.IsValidCategoryId(value), "value");
                _categoryId = value;
            }
        }

        /// <summary>
        /// Event conditions supported by this event category.
        /// </summary>
        [PropertyBehavior(true)]
        [ValidValues("BriviNex.EasyOpcClassicFactory.AlarmsAndEvents.AddressSpace.AEConditionElementInstances, BriviNex.EasyOpcClassicFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [Description("Event conditions supported by this event category.")]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        public AEConditionElementCollection ConditionElements
        {
            get
            {
                return _conditionElements;
            }
            set
            {
                Contract.Requires<ArgumentNullException>(value != null, "value");
                Contract.Requires<ArgumentException>(
                    (value == null) || Contract.ForAll(value, conditionElement => conditionElement != null));
                _conditionElements = value;
            }
        }

        /// <summary>
        /// Text name or description for the event category.
        /// </summary>
        [NotNull]
        [PropertyBehavior(true)]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [DefaultValue(DefaultDescription)]
        [RefreshProperties(RefreshProperties.All)]
        [Description("Text name or description for the event category.")]
        public string Description
        {
            get { return _description; }
            set
            {
                Contract.Requires<ArgumentNullException>(value != null, "value");
                _description = value;
            }
        }

        /// <summary>
        /// Compares the object to another object.
        /// </summary>
        /// <param name="obj">
        /// The other object.
        /// </param>
        /// <returns>
        /// <b>true</b> if other object is of the same type and all properties have values equal to the properties of
        /// this object, <b>false</b> otherwise.
        /// </returns>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (GetType() != obj.GetType())
                return false;

            AECategoryElement other = (AECategoryElement) obj;
            // The collections are compared with their own == operators, so they match on content
            // and not on reference. This must stay in step with GetHashCode, which hashes the
            // elements.
            return ((other.CategoryId == CategoryId)
                && (other.Description == Description)
                && (other.ConditionElements == ConditionElements)
                && (other.AttributeElements == AttributeElements));
        }

        /// <summary>
        /// Returns the hashcode for this instance.
        /// </summary>
        /// <returns>
        /// Hashcode.
        /// </returns>
        public override int GetHashCode()
        {
            // The collections are hashed by their elements and not by reference, so elements that
            // compare equal also hash alike. The fields are combined with XOR, which makes the
            // order of the fields irrelevant.
            return
                CategoryId.GetHashCode()
                ^ Description.GetHashCode()
                ^ ConditionElements.HashCodeOfElements()
                ^ AttributeElements.HashCodeOfElements();
        }

        /// <summary>
        /// Returns <see cref="String"/>.
        /// </summary>
        /// <returns><see cref="String"/>.</returns>
        [NotNull]
        public override string ToString()
        {
            // The ID is written twice, in decimal and in hex. For example, ID 1000 gives "1000
            // (0x000003E8), "Alarm"".
            return string.Format(CultureInfo.CurrentCulture, "{0} (0x{0:X8}), \"{1}\"", CategoryId, Description);
        }

        #region ISerializable Members

        /// <summary>
        /// Gets object data for serialization.
        /// </summary>
        /// <param name="info">Serialization information.</param>
        /// <param name="context">Serialization context.</param>
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            // The key names written here are the ones the deserialization constructor reads.
            Contract.Requires(info != null);

            info.AddValue("CategoryId", CategoryId);
            info.AddValue("Description", Description);
            info.AddValue("ConditionElements", ConditionElements);
            info.AddValue("AttributeElements", AttributeElements);
        }

        #endregion

        #endregion
        #region Explicitly Implemented Public Members

        string _AECategoryElement.DisplayString
        {
            get { return ToString(); }
        }

        [Description("Category ID.")]
        int _AECategoryElement.CategoryId
        {
            // COM clients see the ID as a signed 32-bit integer. An unchecked cast reinterprets
            // the bits, so 0xFFFFFFFF reads as -1.
            get { return unchecked((int)CategoryId); }
            // Going through uint reverses the getter, so -1 is stored as 0xFFFFFFFF. The value
            // therefore always lands in the valid range and never throws.
            set { CategoryId = unchecked((uint)value); }
        }

        string _AECategoryElement.Description
        {
            get { return Description; }
            // A null from COM becomes an empty string, so COM clients never hit the not-null
            // precondition.
            set { Description = value ?? ""; }
        }

        #endregion

        #region Private Methods
        // This runs after the whole object graph has been deserialized. Assigning through the
        // setters re-checks the values, and a collection that is missing from the stream is
        // rejected by the setter's null check. The staging fields are then cleared so they hold no
        // extra references.
        [OnDeserialized]
        private void OnDeserializedMethod(StreamingContext context)
        {
            ConditionElements = _deserializingConditionElements;
            _deserializingConditionElements = null;
            AttributeElements = _deserializingAttributeElements;
            _deserializingAttributeElements = null;
        }

        #region Conditional Serialization Methods

        // These Reset and ShouldSerialize methods are found by name through the component model
        // and designer conventions. An empty collection is treated as the default value and is not
        // persisted.
        private void ResetAttributeElements()
        {
            AttributeElements = DefaultAttributeElements;
        }

        private bool ShouldSerializeAttributeElements()
        {
            return (AttributeElements.Count != 0);
        }

        private void ResetConditionElements()
        {
            ConditionElements = DefaultConditionElements;
        }

        private bool ShouldSerializeConditionElements()
        {
            return (ConditionElements.Count != 0);
        }

        #endregion

        Type _AECategoryElement.GetType()
        {
            return GetType();
        }
        #endregion
    }
}

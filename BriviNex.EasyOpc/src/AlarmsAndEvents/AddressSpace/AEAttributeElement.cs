using System;
using System.ComponentModel;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;

using JetBrains.Annotations;

using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;

namespace BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace
{
    /// <summary>
    /// Contains information gathered about an OPC event attribute: its ID, description and data type.
    /// </summary>
    /// <seealso cref="AEAttributeElementCollection"/>
    [Serializable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_AEAttributeElement))]
    [Description("Contains information gathered about an OPC event attribute.")]
    [CLSCompliant(true)]
    public sealed class AEAttributeElement : _AEAttributeElement, ISerializable
    {
        /// <summary>
        /// Default value for the <see cref="AttributeId" /> property.
        /// </summary>
        public const long DefaultAttributeId = 0;

        /// <summary>
        /// Default value for the <see cref="Description" /> property.
        /// </summary>
        public const string DefaultDescription = "";

        private long _attributeId;
        [NotNull] private string _description;
        [NotNull] private VarType _dataType;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public AEAttributeElement()
            : this(DefaultAttributeId, DefaultDescription, new VarType())
        {
        }

        /// <summary>
        /// Class constructor.
        /// </summary>
        /// <param name="attributeId">Attribute ID.</param>
        /// <param name="description">Text name or description for the event attribute.</param>
        /// <param name="dataType">Data type of the event attribute (a VARTYPE).</param>
        public AEAttributeElement(long attributeId, [NotNull] string description, [NotNull] VarType dataType)
        {
            Contract.Requires<ArgumentNullException>(description != null, nameof(description));

            AttributeId = attributeId;
            _description = description;
            DataType = dataType;
        }

        /// <summary>
        /// Copy constructor; the data type is copied too.
        /// </summary>
        /// <param name="attributeElement">Instance to create a copy of.</param>
        public AEAttributeElement([NotNull] AEAttributeElement attributeElement)
            : this(attributeElement.AttributeId, attributeElement.Description, new VarType(attributeElement.DataType))
        {
        }

        private AEAttributeElement([NotNull] SerializationInfo info, StreamingContext context)
            : this(info.GetInt64("AttributeId"), info.GetStringNotNull("Description"), info.GetObjectNotNull<VarType>("DataType"))
        {
        }

        /// <summary>
        /// Attribute ID, from 0 to 0xFFFFFFFF.
        /// </summary>
        [Description("Attribute ID.")]
        [DefaultValue(DefaultAttributeId)]
        public long AttributeId
        {
            get { return _attributeId; }
            set
            {
                Contract.Requires<ArgumentOutOfRangeException>(AEUtilities.IsValidAttributeId(value), nameof(value));
                _attributeId = value;
            }
        }

        /// <summary>
        /// Text name or description for the event attribute.
        /// </summary>
        [Description("Text name or description for the event attribute.")]
        [DefaultValue(DefaultDescription)]
        [NotNull]
        public string Description
        {
            get { return _description; }
            set
            {
                Contract.Requires<ArgumentNullException>(value != null, nameof(value));
                _description = value;
            }
        }

        /// <summary>
        /// Data type of the event attribute (a VARTYPE).
        /// </summary>
        [Description("Data type of the event attribute (a VARTYPE).")]
        [NotNull]
        public VarType DataType
        {
            get { return _dataType; }
            set
            {
                Contract.Requires<ArgumentNullException>(value != null, nameof(value));
                Contract.Requires<ArgumentException>(AEUtilities.IsValidDataType(value), nameof(value));
                _dataType = value;
            }
        }

        /// <summary>
        /// Compares two <see cref="AEAttributeElement"/> objects for "equal-to" relation.
        /// </summary>
        public static bool operator ==([CanBeNull] AEAttributeElement attributeElement1, [CanBeNull] AEAttributeElement attributeElement2)
        {
            if (ReferenceEquals(attributeElement1, attributeElement2))
                return true;
            if (ReferenceEquals(attributeElement1, null) || ReferenceEquals(attributeElement2, null))
                return false;
            return attributeElement1.Equals(attributeElement2);
        }

        /// <summary>
        /// Compares two <see cref="AEAttributeElement"/> objects for "not equal-to" relation.
        /// </summary>
        public static bool operator !=([CanBeNull] AEAttributeElement attributeElement1, [CanBeNull] AEAttributeElement attributeElement2)
        {
            return !(attributeElement1 == attributeElement2);
        }

        /// <inheritdoc />
        public override bool Equals([CanBeNull] object obj)
        {
            if (obj == null || GetType() != obj.GetType())
                return false;
            var other = (AEAttributeElement)obj;
            return (other.AttributeId == AttributeId) && (other.Description == Description) && (other.DataType == DataType);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            return AttributeId.GetHashCode() ^ Description.GetHashCode() ^ DataType.GetHashCode();
        }

        /// <summary>
        /// The ID in decimal and hexadecimal, and the description; for example <c>1 (0x00000001), "Area"</c>.
        /// </summary>
        [NotNull]
        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "{0} (0x{0:X8}), \"{1}\"", AttributeId, Description);
        }

        /// <inheritdoc />
        [SecurityCritical]
        public void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            Contract.Requires<ArgumentNullException>(info != null, nameof(info));

            info.AddValue("AttributeId", AttributeId);
            info.AddValue("Description", Description);
            info.AddValue("DataType", DataType, typeof(VarType));
        }

        #region _AEAttributeElement

        string _AEAttributeElement.DisplayString => ToString();

        int _AEAttributeElement.AttributeId
        {
            // COM sees the ID as a signed 32-bit integer with the same bits.
            get { return unchecked((int)AttributeId); }
            set { AttributeId = unchecked((uint)value); }
        }

        string _AEAttributeElement.Description
        {
            get { return Description; }
            set { Description = value ?? ""; }
        }

        Type _AEAttributeElement.GetType() => GetType();

        #endregion
    }
}

using System;
using System.ComponentModel;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Xml;

using JetBrains.Annotations;

using BriviNex.BaseLib.ComInterop;

namespace BriviNex.EasyOpc.DataAccess.AddressSpace
{
    /// <summary>
    /// Contains information gathered about an OPC property.
    /// </summary>
    [Serializable]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_DAPropertyElement))]
    [CLSCompliant(true)]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Description("Contains information gathered about an OPC property.")]
    public class DAPropertyElement : _DAPropertyElement
    {
        [NotNull] private VarType _dataType = VarTypes.Empty;
        [NotNull] private string _description = "";
        [NotNull] private string _itemId = "";
        [NotNull] private string _itemPath = "";
        [NotNull] private DAPropertyId _propertyId = new DAPropertyId();
        [NotNull] private XmlQualifiedName _qualifiedName = XmlQualifiedName.Empty;

        /// <summary>
        /// Creates an element for an unknown property.
        /// </summary>
        public DAPropertyElement()
        {
        }

        /// <summary>
        /// Creates an element with all its properties given.
        /// </summary>
        public DAPropertyElement([NotNull] DAPropertyId propertyId, [NotNull] XmlQualifiedName qualifiedName,
            [NotNull] VarType dataType, [NotNull] string description, [NotNull] string itemId, [NotNull] string itemPath)
        {
            Contract.Requires<ArgumentNullException>(qualifiedName != null, nameof(qualifiedName));

            PropertyId = propertyId;
            _qualifiedName = qualifiedName;
            DataType = dataType;
            Description = description;
            ItemId = itemId;
            ItemPath = itemPath;
        }

        /// <summary>
        /// The canonical data type of this property.
        /// </summary>
        [Description("The canonical data type of this property.")]
        [NotNull]
        public VarType DataType
        {
            get { return _dataType; }
            set
            {
                Contract.Requires<ArgumentNullException>(value != null, nameof(value));
                _dataType = value;
            }
        }

        /// <summary>
        /// A non-localized text description of the property.
        /// </summary>
        [Description("A non-localized text description of the property.")]
        [NotNull]
        public string Description
        {
            get { return _description; }
            set { _description = value ?? ""; }
        }

        /// <summary>
        /// A fully qualified Item Id that can be used to access this property.
        /// </summary>
        [Description("A fully qualified Item Id that can be used to access this property.")]
        [NotNull]
        public string ItemId
        {
            get { return _itemId; }
            set { _itemId = value ?? ""; }
        }

        /// <summary>
        /// The node path of the item that gives this property. Only used with OPC XML.
        /// </summary>
        [Description("Contains node path (empty string for the root, null reference if unknown). Only used with OPC XML.")]
        [NotNull]
        public string ItemPath
        {
            get { return _itemPath; }
            set { _itemPath = value ?? ""; }
        }

        /// <summary>
        /// A string identifier of the property, for pre-defined properties. An empty string if the property is not known.
        /// </summary>
        [Description("A string identifier of the property, for pre-defined properties. An empty string if the property is not known.")]
        [NotNull]
        public string Name
        {
            get { return PropertyId.GetName(); }
        }

        /// <summary>
        /// The Property ID for this property.
        /// </summary>
        [Description("The Property ID for this property.")]
        [NotNull]
        public DAPropertyId PropertyId
        {
            get { return _propertyId; }
            set
            {
                Contract.Requires<ArgumentNullException>(value != null, nameof(value));
                _propertyId = value;
            }
        }

        /// <summary>
        /// The qualified name for this property (used with OPC XML-DA).
        /// </summary>
        [Description("The qualified name for this property (used with OPC XML-DA).")]
        [NotNull]
        public XmlQualifiedName QualifiedName
        {
            get { return _qualifiedName; }
        }

        /// <summary>
        /// The string form of the qualified name for this property (used with OPC XML-DA).
        /// </summary>
        [Description("The string form of the qualified name for this property (used with OPC XML-DA).")]
        [NotNull]
        public string QualifiedNameString
        {
            get { return QualifiedName.ToString(); }
            set { _qualifiedName = DAPropertyDescriptor.ParseQualifiedName(value ?? ""); }
        }

        /// <inheritdoc />
        public override bool Equals([CanBeNull] object obj)
        {
            if ((obj == null) || (GetType() != obj.GetType()))
                return false;
            var other = (DAPropertyElement)obj;
            return (other.DataType == DataType) && (other.Description == Description) && (other.ItemId == ItemId) &&
                   (other.ItemPath == ItemPath) && (other.PropertyId == PropertyId) && (other.QualifiedName == QualifiedName);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            return PropertyId.GetHashCode() ^ QualifiedName.GetHashCode() ^ ItemId.GetHashCode();
        }

        /// <inheritdoc />
        public override string ToString()
        {
            return (Description.Length != 0) ? Description : PropertyId.ToString();
        }

        string _DAPropertyElement.DisplayString => ToString();

        Type _DAPropertyElement.GetType() => GetType();
    }
}

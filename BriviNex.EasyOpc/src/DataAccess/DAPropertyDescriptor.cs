using System;
using System.ComponentModel;
using System.Diagnostics.Contracts;
using System.Xml;

using JetBrains.Annotations;

using BriviNex.EasyOpc.DataAccess.AddressSpace;

namespace BriviNex.EasyOpc.DataAccess
{
    /// <summary>
    /// Contains information necessary to identify an OPC property: its property Id, or its
    /// qualified name (used with OPC XML-DA), or both.
    /// </summary>
    [Serializable]
    [CLSCompliant(true)]
    [TypeConverter(typeof(DAPropertyDescriptorConverter))]
    [Description("Contains information necessary to identify an OPC property.")]
    public class DAPropertyDescriptor
    {
        [NotNull] private readonly DAPropertyId _propertyId;
        [NotNull] private readonly XmlQualifiedName _qualifiedName;

        /// <summary>
        /// Creates a null descriptor, one that identifies no property.
        /// </summary>
        public DAPropertyDescriptor()
            : this(new DAPropertyId(), XmlQualifiedName.Empty)
        {
        }

        /// <summary>
        /// Creates a descriptor with a property Id.
        /// </summary>
        public DAPropertyDescriptor([NotNull] DAPropertyId propertyId)
            : this(propertyId, XmlQualifiedName.Empty)
        {
        }

        /// <summary>
        /// Creates a descriptor with a qualified name, in its string form ("namespace:name").
        /// </summary>
        public DAPropertyDescriptor([NotNull] string qualifiedNameString)
            : this(new DAPropertyId(), ParseQualifiedName(qualifiedNameString))
        {
        }

        /// <summary>
        /// Creates a descriptor with a property Id and a qualified name in its string form ("namespace:name").
        /// </summary>
        public DAPropertyDescriptor([NotNull] DAPropertyId propertyId, [NotNull] string qualifiedNameString)
            : this(propertyId, ParseQualifiedName(qualifiedNameString))
        {
        }

        /// <summary>
        /// Creates a descriptor that identifies the property of a property element.
        /// </summary>
        public DAPropertyDescriptor([NotNull] DAPropertyElement propertyElement)
            : this(propertyElement.PropertyId, propertyElement.QualifiedName)
        {
        }

        private DAPropertyDescriptor([NotNull] DAPropertyId propertyId, [NotNull] XmlQualifiedName qualifiedName)
        {
            Contract.Requires<ArgumentNullException>(propertyId != null, nameof(propertyId));

            _propertyId = propertyId;
            _qualifiedName = qualifiedName;
        }

        /// <summary>
        /// A new null descriptor, on each access.
        /// </summary>
        [NotNull]
        public static DAPropertyDescriptor Null => new DAPropertyDescriptor();

        /// <summary>
        /// Equality of the property Id and the qualified name.
        /// </summary>
        public static bool operator ==([CanBeNull] DAPropertyDescriptor left, [CanBeNull] DAPropertyDescriptor right)
        {
            if (ReferenceEquals(left, right))
                return true;
            if (ReferenceEquals(left, null) || ReferenceEquals(right, null))
                return false;
            return left.Equals(right);
        }

        /// <summary>
        /// Inequality of the property Id or the qualified name.
        /// </summary>
        public static bool operator !=([CanBeNull] DAPropertyDescriptor left, [CanBeNull] DAPropertyDescriptor right)
        {
            return !(left == right);
        }

        /// <summary>
        /// Determines whether the descriptor identifies no property: no property Id and no qualified name.
        /// </summary>
        [Description("Determines whether the descriptor identifies no property.")]
        public bool IsNull
        {
            get { return PropertyId.IsNull && QualifiedName.IsEmpty; }
        }

        /// <summary>
        /// The Property ID of the property.
        /// </summary>
        [Description("The Property ID of the property.")]
        [NotNull]
        public DAPropertyId PropertyId
        {
            get { return _propertyId; }
        }

        /// <summary>
        /// The qualified name of the property (used with OPC XML-DA).
        /// </summary>
        [Description("The qualified name of the property (used with OPC XML-DA).")]
        [NotNull]
        public XmlQualifiedName QualifiedName
        {
            get { return _qualifiedName; }
        }

        /// <inheritdoc />
        public override bool Equals([CanBeNull] object obj)
        {
            if ((obj == null) || (GetType() != obj.GetType()))
                return false;
            var other = (DAPropertyDescriptor)obj;
            return (other.PropertyId == PropertyId) && (other.QualifiedName == QualifiedName);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            return PropertyId.GetHashCode() ^ QualifiedName.GetHashCode();
        }

        /// <inheritdoc />
        public override string ToString()
        {
            if (QualifiedName.IsEmpty)
                return PropertyId.ToString();
            return PropertyId.IsNull ? QualifiedName.ToString() : PropertyId + " " + QualifiedName;
        }

        /// <summary>
        /// Parses the string form of a qualified name, as <see cref="XmlQualifiedName.ToString()"/>
        /// gives it: the namespace, a colon and the name, or the name alone.
        /// </summary>
        [NotNull]
        internal static XmlQualifiedName ParseQualifiedName([NotNull] string qualifiedNameString)
        {
            Contract.Requires<ArgumentNullException>(qualifiedNameString != null, nameof(qualifiedNameString));

            int colon = qualifiedNameString.LastIndexOf(':');
            return (colon < 0)
                ? new XmlQualifiedName(qualifiedNameString)
                : new XmlQualifiedName(qualifiedNameString.Substring(colon + 1), qualifiedNameString.Substring(0, colon));
        }
    }
}

using System;
using System.ComponentModel;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Xml;

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    /// <summary>
    /// Type of event, or multiple event types combined: a value of the <see cref="AEEventTypes"/>
    /// flags. A new instance holds all event types, so a default subscription filter lets every
    /// event through.
    /// </summary>
    [Serializable]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_AEEventType))]
    [CLSCompliant(true)]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Description("Type of event, or multiple event types combined.")]
    public sealed class AEEventType : _AEEventType, IXmlSerializable
    {
        /// <summary>
        /// A default value for the internal form.
        /// </summary>
        public const AEEventTypes DefaultInternalValue = AEEventTypes.All;

        private const string XmlNs = "http://schemas.datacontract.org/2004/07/BriviNex.EasyOpc.AlarmsAndEvents";

        [NotNull]
        private static readonly INamedValues StandardNamedValues = new EnumNamedValues(typeof(AEEventTypes));

        private AEEventTypes _internalValue;

        /// <summary>
        /// Creates an instance that holds all event types.
        /// </summary>
        public AEEventType()
            : this(DefaultInternalValue)
        {
        }

        /// <summary>
        /// Creates an instance from a combination of enumerated values.
        /// </summary>
        public AEEventType(AEEventTypes internalValue)
        {
            _internalValue = internalValue;
        }

        /// <summary>
        /// An internal value of the event types - a combination of enumerated values.
        /// </summary>
        [Description("An internal value of the event types - a combination of enumerated values.")]
        [DefaultValue(DefaultInternalValue)]
        public AEEventTypes InternalValue
        {
            get { return _internalValue; }
            set { _internalValue = value; }
        }

        /// <summary>
        /// The numerical (integer) value of the event types.
        /// </summary>
        [Description("The numerical (integer) value of the event types.")]
        [XmlIgnore]
        public long NumericalValue
        {
            get { return (long)_internalValue; }
            set { _internalValue = (AEEventTypes)value; }
        }

        /// <summary>
        /// Denotes whether simple event is included in the event types.
        /// </summary>
        [Description("Denotes whether simple event is included in the event types.")]
        [XmlIgnore]
        public bool IsSimple
        {
            get { return HasFlag(AEEventTypes.Simple); }
            set { SetFlag(AEEventTypes.Simple, value); }
        }

        /// <summary>
        /// Denotes whether tracking event is included in the event types.
        /// </summary>
        [Description("Denotes whether tracking event is included in the event types.")]
        [XmlIgnore]
        public bool IsTracking
        {
            get { return HasFlag(AEEventTypes.Tracking); }
            set { SetFlag(AEEventTypes.Tracking, value); }
        }

        /// <summary>
        /// Denotes whether condition-related event is included in the event types.
        /// </summary>
        [Description("Denotes whether condition-related event is included in the event types.")]
        [XmlIgnore]
        public bool IsCondition
        {
            get { return HasFlag(AEEventTypes.Condition); }
            set { SetFlag(AEEventTypes.Condition, value); }
        }

        /// <summary>
        /// A symbolic name of the current AEEventType if it has a standard name. Empty otherwise.
        /// </summary>
        [Description("A symbolic name of the current AEEventType if it has a standard name. Empty otherwise.")]
        [XmlIgnore]
        [NotNull]
        public string StandardName
        {
            get
            {
                string standardName;
                return StandardNamedValues.FindName(_internalValue, out standardName) ? standardName : "";
            }
            set
            {
                Contract.Requires<ArgumentNullException>(value != null, nameof(value));
                if (value == StandardName)
                    return;
                object internalValue;
                if (!StandardNamedValues.FindValue(value, out internalValue))
                    throw new ArgumentException(string.Format(CultureInfo.CurrentCulture,
                        "The string \"{0}\" is not a name of any standard AEEventType.", value), nameof(value));
                _internalValue = (AEEventTypes)internalValue;
            }
        }

        /// <summary>
        /// Equality of the combined values.
        /// </summary>
        public static bool operator ==([CanBeNull] AEEventType left, [CanBeNull] AEEventType right)
        {
            if (ReferenceEquals(left, right))
                return true;
            if (ReferenceEquals(left, null) || ReferenceEquals(right, null))
                return false;
            return left.Equals(right);
        }

        /// <summary>
        /// Inequality of the combined values.
        /// </summary>
        public static bool operator !=([CanBeNull] AEEventType left, [CanBeNull] AEEventType right)
        {
            return !(left == right);
        }

        /// <summary>
        /// Makes an instance from a combination of enumerated values.
        /// </summary>
        [NotNull]
        public static implicit operator AEEventType(AEEventTypes internalValue)
        {
            return new AEEventType(internalValue);
        }

        /// <summary>
        /// The numerical value of the event types; 0 for a null reference.
        /// </summary>
        public static implicit operator long([CanBeNull] AEEventType eventType)
        {
            return (eventType == null) ? 0 : eventType.NumericalValue;
        }

        /// <inheritdoc />
        public override bool Equals([CanBeNull] object obj)
        {
            if (obj == null || GetType() != obj.GetType())
                return false;
            return ((AEEventType)obj)._internalValue == _internalValue;
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            return _internalValue.GetHashCode();
        }

        /// <inheritdoc />
        [NotNull]
        public override string ToString()
        {
            return _internalValue.ToString();
        }

        #region IXmlSerializable

        /// <inheritdoc />
        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <inheritdoc />
        public void ReadXml(XmlReader reader)
        {
            reader.MoveToContent();
            reader.ReadStartElement();
            _internalValue = reader.ReadElementContentAsEnum<AEEventTypes>("InternalValue", XmlNs);
            reader.ReadEndElement();
        }

        /// <inheritdoc />
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteElementStringAsEnum("InternalValue", XmlNs, _internalValue);
        }

        #endregion

        private bool HasFlag(AEEventTypes flag)
        {
            return (_internalValue & flag) != 0;
        }

        private void SetFlag(AEEventTypes flag, bool value)
        {
            _internalValue = value ? (_internalValue | flag) : (_internalValue & ~flag);
        }

        #region _AEEventType

        string _AEEventType.DisplayString => ToString();

        string _AEEventType.StandardName
        {
            get { return StandardName; }
            set { StandardName = value ?? ""; }
        }

        int _AEEventType.NumericalValue
        {
            get { return checked((int)NumericalValue); }
            set { NumericalValue = value; }
        }

        Type _AEEventType.GetType() => GetType();

        #endregion
    }
}

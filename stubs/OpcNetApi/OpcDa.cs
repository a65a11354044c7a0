// Stand-in for the OPC .NET API, namespace Opc.Da: the item, value, result, quality, property,
// browse, status and subscription types. Only the members that BriviNex.EasyOpc.NetApi.DataAccess
// calls, written from its callers.
namespace Opc.Da
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Xml;

    /// <summary>An item to read or subscribe to.</summary>
    public class Item : ItemIdentifier
    {
        public Item(ItemIdentifier item) : base(item) { }

        public Item(Item item) : base(item)
        {
            if (item == null)
                return;
            ReqType = item.ReqType;
            MaxAge = item.MaxAge;
            MaxAgeSpecified = item.MaxAgeSpecified;
            Deadband = item.Deadband;
            DeadbandSpecified = item.DeadbandSpecified;
        }

        /// <summary>The type the value is converted to on reading; null for the item's own type.</summary>
        public Type ReqType { get; set; }

        public int MaxAge { get; set; }

        public bool MaxAgeSpecified { get; set; }

        public float Deadband { get; set; }

        public bool DeadbandSpecified { get; set; }
    }

    /// <summary>The result of adding or changing an item in a subscription.</summary>
    public class ItemResult : Item, IResult
    {
        internal ItemResult(Item item, ResultID resultID) : base(item)
        {
            ResultID = resultID;
        }

        public ResultID ResultID { get; private set; }
    }

    /// <summary>An item with a value, quality and timestamp.</summary>
    public class ItemValue : ItemIdentifier
    {
        public ItemValue(ItemIdentifier item) : base(item) { }

        public object Value { get; set; }

        public Quality Quality { get; set; }

        public bool QualitySpecified { get; set; }

        public DateTime Timestamp { get; set; }

        public bool TimestampSpecified { get; set; }
    }

    /// <summary>The result of reading an item, or a change in a subscription.</summary>
    public class ItemValueResult : ItemValue, IResult
    {
        internal ItemValueResult(ItemIdentifier item, ResultID resultID) : base(item)
        {
            ResultID = resultID;
        }

        public ResultID ResultID { get; private set; }
    }

    /// <summary>The bits of a quality code that tell good, bad or uncertain and why.</summary>
    public enum qualityBits
    {
        good = 0xC0,
        goodLocalOverride = 0xD8,
    }

    /// <summary>A 16-bit OPC quality code.</summary>
    public struct Quality
    {
        public static readonly Quality Good = new Quality((short)qualityBits.good);

        private readonly short _code;

        public Quality(short code)
        {
            _code = code;
        }

        /// <summary>The quality and substatus bits, without the limit bits.</summary>
        public qualityBits QualityBits
        {
            get { return (qualityBits)(_code & 0xFC); }
        }

        public short GetCode()
        {
            return _code;
        }
    }

    /// <summary>Whether an item can be read and written.</summary>
    public enum accessRights
    {
        readable = 1,
        writable = 2,
        readWritable = 3,
    }

    /// <summary>The kind of engineering units of an item; the stand-in server has none.</summary>
    public enum euType
    {
    }

    /// <summary>Which parts of an item or subscription state a change applies to.</summary>
    [Flags]
    public enum StateMask
    {
        Locale = 0x04,
        UpdateRate = 0x10,
        Deadband = 0x80,
    }

    /// <summary>Identifies a property by its code; the name is optional.</summary>
    public struct PropertyID
    {
        public PropertyID(int code) : this()
        {
            Code = code;
        }

        public PropertyID(string name, int code, string ns) : this()
        {
            Code = code;
            Name = new XmlQualifiedName(name, ns);
        }

        public int Code { get; private set; }

        public XmlQualifiedName Name { get; private set; }

        public override bool Equals(object obj)
        {
            return obj is PropertyID && ((PropertyID)obj).Code == Code;
        }

        public override int GetHashCode()
        {
            return Code;
        }

        public static bool operator ==(PropertyID a, PropertyID b)
        {
            return a.Code == b.Code;
        }

        public static bool operator !=(PropertyID a, PropertyID b)
        {
            return a.Code != b.Code;
        }
    }

    /// <summary>The properties every item of the stand-in server has.</summary>
    public static class Property
    {
        public static readonly PropertyID DATATYPE = new PropertyID("dataType", 1, "");
        public static readonly PropertyID VALUE = new PropertyID("value", 2, "");
        public static readonly PropertyID QUALITY = new PropertyID("quality", 3, "");
        public static readonly PropertyID TIMESTAMP = new PropertyID("timestamp", 4, "");
        public static readonly PropertyID ACCESSRIGHTS = new PropertyID("accessRights", 5, "");
    }

    /// <summary>A property of an item, with its value when asked for.</summary>
    public class ItemProperty : IResult
    {
        public PropertyID ID { get; internal set; }

        public object Value { get; internal set; }

        public Type DataType { get; internal set; }

        public string Description { get; internal set; }

        public string ItemName { get; internal set; }

        public string ItemPath { get; internal set; }

        public ResultID ResultID { get; internal set; }
    }

    /// <summary>The properties of one item, and whether the item was found.</summary>
    public class ItemPropertyCollection : IResult, IEnumerable<ItemProperty>
    {
        private readonly List<ItemProperty> _properties = new List<ItemProperty>();

        internal ItemPropertyCollection(ResultID resultID)
        {
            ResultID = resultID;
        }

        public ResultID ResultID { get; private set; }

        internal void Add(ItemProperty property)
        {
            _properties.Add(property);
        }

        public IEnumerator<ItemProperty> GetEnumerator()
        {
            return _properties.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>Which elements a browse returns.</summary>
    public enum browseFilter
    {
        all,
        branch,
        item,
    }

    /// <summary>What a browse returns, and which properties of each element.</summary>
    public class BrowseFilters
    {
        public browseFilter BrowseFilter { get; set; }

        /// <summary>A name pattern with * and ?; null for all names.</summary>
        public string ElementNameFilter { get; set; }

        /// <summary>A vendor-specific filter; the stand-in server has none and ignores it.</summary>
        public string VendorFilter { get; set; }

        public PropertyID[] PropertyIDs { get; set; }

        public bool ReturnPropertyValues { get; set; }
    }

    /// <summary>A branch or item found by a browse.</summary>
    public class BrowseElement
    {
        public string Name { get; internal set; }

        public string ItemName { get; internal set; }

        public string ItemPath { get; internal set; }

        public bool IsItem { get; internal set; }

        public bool HasChildren { get; internal set; }

        public ItemProperty[] Properties { get; internal set; }
    }

    /// <summary>Where a browse goes on; the stand-in server returns all elements at once and makes none.</summary>
    public class BrowsePosition
    {
        internal BrowsePosition() { }
    }

    /// <summary>The state a server reports.</summary>
    public enum serverState
    {
        unknown,
        running,
        failed,
        noConfig,
        suspended,
        test,
        commFault,
    }

    /// <summary>The status of a server.</summary>
    public class ServerStatus
    {
        public serverState ServerState { get; internal set; }

        public string StatusInfo { get; internal set; }
    }

    /// <summary>The settings of a subscription.</summary>
    public class SubscriptionState
    {
        /// <summary>The update rate, in milliseconds.</summary>
        public int UpdateRate { get; set; }

        public string Locale { get; set; }
    }

    /// <summary>Receives the changed values of a subscription.</summary>
    public delegate void DataChangedEventHandler(object subscriptionHandle, object requestHandle, ItemValueResult[] values);

    /// <summary>A subscription to items of a server.</summary>
    public interface ISubscription : IDisposable
    {
        event DataChangedEventHandler DataChanged;

        SubscriptionState GetState();

        SubscriptionState ModifyState(int masks, SubscriptionState state);

        ItemResult[] AddItems(Item[] items);

        ItemResult[] ModifyItems(int masks, Item[] items);

        IdentifiedResult[] RemoveItems(ItemIdentifier[] items);
    }
}

// Stand-in for the device-side OPC DA server, which is not rebuilt: a plain in-memory server.
// One address space per ProgID, shared by all connections in the process. An item exists once it
// is written and keeps the type written; reading an unknown item fails for that item only.
namespace OpcCom
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Text.RegularExpressions;
    using Opc;
    using Opc.Da;

    internal sealed class AddressSpace
    {
        /// <summary>The one locale the server supports.</summary>
        internal const string Locale = "en-US";

        private static readonly Dictionary<string, AddressSpace> Spaces = new Dictionary<string, AddressSpace>(StringComparer.OrdinalIgnoreCase);

        private static readonly PropertyID[] AllProperties =
            { Property.DATATYPE, Property.VALUE, Property.QUALITY, Property.TIMESTAMP, Property.ACCESSRIGHTS };

        /// <summary>The items by name; each value is replaced, never changed, on a write. Also the lock.</summary>
        private readonly Dictionary<string, Entry> _items = new Dictionary<string, Entry>(StringComparer.Ordinal);

        /// <summary>The value, quality and UTC timestamp of an item.</summary>
        internal sealed class Entry
        {
            internal Entry(object value, Quality quality, DateTime timestamp)
            {
                Value = value;
                Quality = quality;
                Timestamp = timestamp;
            }

            internal object Value { get; private set; }

            internal Quality Quality { get; private set; }

            internal DateTime Timestamp { get; private set; }

            /// <summary>Whether value and quality are the same (a new timestamp alone is no change).</summary>
            internal bool SameAs(Entry other)
            {
                return other != null && Quality.GetCode() == other.Quality.GetCode()
                    && StructuralComparisons.StructuralEqualityComparer.Equals(Value, other.Value);
            }
        }

        internal static AddressSpace ForProgId(string progId)
        {
            lock (Spaces)
            {
                AddressSpace space;
                if (!Spaces.TryGetValue(progId, out space))
                    Spaces.Add(progId, space = new AddressSpace());
                return space;
            }
        }

        /// <summary>The item named <paramref name="itemName"/>, or null when it was never written.</summary>
        internal Entry Find(string itemName)
        {
            Entry entry = null;
            if (!string.IsNullOrEmpty(itemName))
            {
                lock (_items)
                    _items.TryGetValue(itemName, out entry);
            }
            return entry;
        }

        internal ItemValueResult[] Read(Item[] items)
        {
            return items.Select(item => ValueOf(item, item == null ? null : Find(item.ItemName))).ToArray();
        }

        internal IdentifiedResult[] Write(ItemValue[] values)
        {
            var results = new IdentifiedResult[values.Length];
            for (int i = 0; i < values.Length; i++)
            {
                ItemValue value = values[i];
                if (value == null || string.IsNullOrEmpty(value.ItemName))
                {
                    results[i] = new IdentifiedResult(value, ResultID.InvalidItem);
                    continue;
                }
                DateTime timestamp = !value.TimestampSpecified ? DateTime.UtcNow
                    : value.Timestamp.Kind == DateTimeKind.Local ? value.Timestamp.ToUniversalTime()
                    : DateTime.SpecifyKind(value.Timestamp, DateTimeKind.Utc);
                var entry = new Entry(Copy(value.Value), value.QualitySpecified ? value.Quality : Quality.Good, timestamp);
                lock (_items)
                    _items[value.ItemName] = entry;
                results[i] = new IdentifiedResult(value, default(ResultID));
            }
            return results;
        }

        internal ItemPropertyCollection[] GetProperties(ItemIdentifier[] itemIDs, PropertyID[] propertyIDs, bool returnValues)
        {
            return itemIDs.Select(itemID => Properties(itemID, propertyIDs, returnValues)).ToArray();
        }

        /// <summary>The children of <paramref name="itemID"/> (null for the root): item names split at dots.</summary>
        internal BrowseElement[] Browse(ItemIdentifier itemID, BrowseFilters filters)
        {
            filters = filters ?? new BrowseFilters();
            string prefix = (itemID == null || string.IsNullOrEmpty(itemID.ItemName)) ? "" : itemID.ItemName + ".";
            string[] names;
            lock (_items)
                names = _items.Keys.ToArray();
            var children = new SortedDictionary<string, BrowseElement>(StringComparer.Ordinal);
            foreach (string name in names)
            {
                if (name.Length <= prefix.Length || !name.StartsWith(prefix, StringComparison.Ordinal))
                    continue;
                string rest = name.Substring(prefix.Length);
                int dot = rest.IndexOf('.');
                string child = dot < 0 ? rest : rest.Substring(0, dot);
                BrowseElement element;
                if (!children.TryGetValue(child, out element))
                    children.Add(child, element = new BrowseElement { Name = child, ItemName = prefix + child });
                if (dot < 0)
                    element.IsItem = true;
                else
                    element.HasChildren = true;
            }

            var elements = new List<BrowseElement>();
            foreach (BrowseElement element in children.Values)
            {
                if ((filters.BrowseFilter == browseFilter.branch && !element.HasChildren)
                    || (filters.BrowseFilter == browseFilter.item && !element.IsItem)
                    || !Matches(element.Name, filters.ElementNameFilter))
                    continue;
                if (element.IsItem && filters.PropertyIDs != null)
                    element.Properties = Properties(new ItemIdentifier(null, element.ItemName), filters.PropertyIDs, filters.ReturnPropertyValues).ToArray();
                elements.Add(element);
            }
            return elements.ToArray();
        }

        /// <summary>The value of <paramref name="item"/> from <paramref name="entry"/>, converted to its ReqType when set.</summary>
        internal static ItemValueResult ValueOf(Item item, Entry entry)
        {
            if (item == null || string.IsNullOrEmpty(item.ItemName))
                return new ItemValueResult(item, ResultID.InvalidItem);
            if (entry == null)
                return new ItemValueResult(item, ResultID.UnknownItem);
            object value;
            try
            {
                value = ToType(entry.Value, item.ReqType);
            }
            catch (Exception e) when (e is InvalidCastException || e is FormatException || e is OverflowException || e is ArgumentException)
            {
                return new ItemValueResult(item, ResultID.BadType);
            }
            return new ItemValueResult(item, default(ResultID))
            {
                Value = value,
                Quality = entry.Quality,
                QualitySpecified = true,
                Timestamp = entry.Timestamp,
                TimestampSpecified = true,
            };
        }

        private ItemPropertyCollection Properties(ItemIdentifier itemID, PropertyID[] propertyIDs, bool returnValues)
        {
            Entry entry = itemID == null ? null : Find(itemID.ItemName);
            if (entry == null)
                return new ItemPropertyCollection((itemID == null || string.IsNullOrEmpty(itemID.ItemName)) ? ResultID.InvalidItem : ResultID.UnknownItem);
            var collection = new ItemPropertyCollection(default(ResultID));
            foreach (PropertyID id in propertyIDs ?? AllProperties)
            {
                var property = new ItemProperty { ID = id, ItemName = itemID.ItemName, ItemPath = itemID.ItemPath };
                Type type = entry.Value == null ? typeof(object) : entry.Value.GetType();
                // Access rights are fixed at readWritable for every item in this stub, whereas an
                // OPC DA server reports each item's own access rights.
                if (id == Property.DATATYPE)
                    Describe(property, "Item canonical data type", typeof(Type), type);
                else if (id == Property.VALUE)
                    Describe(property, "Item value", type, Copy(entry.Value));
                else if (id == Property.QUALITY)
                    Describe(property, "Item quality", typeof(Quality), entry.Quality);
                else if (id == Property.TIMESTAMP)
                    Describe(property, "Item timestamp", typeof(DateTime), entry.Timestamp);
                else if (id == Property.ACCESSRIGHTS)
                    Describe(property, "Item access rights", typeof(accessRights), accessRights.readWritable);
                else
                    property.ResultID = ResultID.InvalidProperty;
                if (!returnValues)
                    property.Value = null;
                collection.Add(property);
            }
            return collection;
        }

        private static void Describe(ItemProperty property, string description, Type dataType, object value)
        {
            property.Description = description;
            property.DataType = dataType;
            property.Value = value;
        }

        /// <summary>Whether <paramref name="name"/> fits a pattern with * and ?; an empty pattern fits all.</summary>
        private static bool Matches(string name, string pattern)
        {
            // Only * and ? are turned into wildcards here. OPC DA name filters also allow # and
            // bracketed character lists, which this stub matches as literal text.
            return string.IsNullOrEmpty(pattern)
                || Regex.IsMatch(name, "^" + Regex.Escape(pattern).Replace(@"\*", ".*").Replace(@"\?", ".") + "$");
        }

        private static object ToType(object value, Type type)
        {
            if (type == null || value == null || type.IsInstanceOfType(value))
                return Copy(value);
            var array = value as Array;
            if (array != null && type.IsArray)
            {
                Type elementType = type.GetElementType();
                Array result = Array.CreateInstance(elementType, array.Length);
                for (int i = 0; i < array.Length; i++)
                    result.SetValue(ToType(array.GetValue(i), elementType), i);
                return result;
            }
            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        /// <summary>Arrays are copied, so that neither writer nor reader shares the stored one.</summary>
        private static object Copy(object value)
        {
            var array = value as Array;
            return array == null ? value : array.Clone();
        }
    }
}

/*
 * Groups property reads so that several nodes and property IDs of one server can go into one
 * request. MakeMultipleKeyList builds the groups in two passes. In the first pass, each node's key
 * takes in the further property IDs asked for that node. In the second pass, keys with the same
 * set of property IDs are joined into one key that lists several nodes. GetMultipleKey then finds
 * the group that covers a single argument. Keys compare by reference, so a list or dictionary
 * holds each group once.
 */
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.EasyOpc.DataAccess;
using BriviNex.EasyOpc.DataAccess.OperationModel;

namespace BriviNex.EasyOpc.NetApi.DataAccess
{
    /// <summary>
    /// Groups nodes and property IDs of one server, so that they can be requested together.
    /// </summary>
    internal class NetApiMultiplePropertiesKey
    {
        /// <summary>
        /// A node is added only when it is missing, so no node appears twice.
        /// </summary>
        [JetBrains.Annotations.NotNullAttribute]
        private readonly List<DANodeDescriptor> _nodes = new List<DANodeDescriptor>();

        /// <summary>
        /// A property ID is added only when it is missing, so no ID appears twice.
        /// </summary>
        [JetBrains.Annotations.NotNullAttribute]
        private readonly List<DAPropertyId> _properties = new List<DAPropertyId>();

        /// <summary>
        /// A random value per instance, used only for GetHashCode, so hash codes agree with the
        /// reference equality in Equals.
        /// </summary>
        private readonly System.Guid _hash = System.Guid.NewGuid();

        /// <summary>
        /// A key starts with exactly one node and one property ID; it grows only through the
        /// private Contains and CanBeConcatated.
        /// </summary>
        public NetApiMultiplePropertiesKey([JetBrains.Annotations.NotNullAttribute] ServerDescriptor serverDescriptor, [JetBrains.Annotations.NotNullAttribute] DANodeDescriptor nodeDescriptor, [JetBrains.Annotations.NotNullAttribute] DAPropertyId propertyId)
        {
            ServerDescriptor = serverDescriptor;
            _nodes.Add(nodeDescriptor);
            _properties.Add(propertyId);
        }

        [JetBrains.Annotations.NotNullAttribute]
        public ServerDescriptor ServerDescriptor { get; private set; }

        [JetBrains.Annotations.NotNullAttribute]
        public DANodeDescriptor[] Nodes
        {
            // Returns a new array, so changing the array leaves the key unchanged.
            get { return _nodes.ToArray(); }
        }

        [JetBrains.Annotations.NotNullAttribute]
        public DAPropertyId[] Properties
        {
            get { return _properties.ToArray(); }
        }

        /// <summary>
        /// Two keys with equal nodes and properties are still unequal; only the same instance
        /// matches.
        /// </summary>
        public override bool Equals([CanBeNull] object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;
            return ReferenceEquals(this, obj);
        }

        public override int GetHashCode()
        {
            return _hash.GetHashCode();
        }

        /// <summary>
        /// Read-only test: true when both keys have the same server and this key already holds
        /// every node and property ID of the other key; nothing is added.
        /// </summary>
        public bool Contains([JetBrains.Annotations.NotNullAttribute] NetApiMultiplePropertiesKey multipleProperties)
        {
            return Contains(multipleProperties, false);
        }

        [JetBrains.Annotations.NotNullAttribute]
        public static List<NetApiMultiplePropertiesKey> MakeMultipleKeyList([JetBrains.Annotations.NotNullAttribute] IList<DAPropertyArguments> argumentsArray)
        {
            var multipleKeys = new List<NetApiMultiplePropertiesKey>();
            // Pass one. For example, (S,N1,P1), (S,N1,P2), (S,N2,P1) and (S,N2,P2) give the keys A
            // = {N1}{P1,P2} and B = {N2}{P1,P2}. A duplicate argument is absorbed, because its key
            // is already contained.
            for (int index = 0; index < argumentsArray.Count; index++)
            {
                NetApiMultiplePropertiesKey singleKey = GetSingleKey(argumentsArray[index]);
                bool merged = false;
                foreach (NetApiMultiplePropertiesKey key in multipleKeys)
                {
                    // Every key in this pass still has one node, so the key holding the same node
                    // always takes the new property ID.
                    if (key.Contains(singleKey, true))
                    {
                        merged = true;
                        break;
                    }
                }
                if (!merged)
                    multipleKeys.Add(singleKey);
            }

            // Concatenate keys that have the same set of properties
            for (int candidateIndex = 1; candidateIndex < multipleKeys.Count; candidateIndex++)
            {
                // Pass two. In the example, B has the same properties as A, so N2 is added to A
                // and B is removed, leaving one key {N1,N2}{P1,P2}.
                NetApiMultiplePropertiesKey candidate = multipleKeys[candidateIndex];
                for (int targetIndex = 0; targetIndex < candidateIndex; targetIndex++)
                {
                    if (multipleKeys[targetIndex].CanBeConcatated(candidate, true))
                    {
                        // Decrementing the index after the removal makes the key that shifted into
                        // this slot the next candidate. A candidate joins the earliest earlier key
                        // with an equal property set.
                        multipleKeys.RemoveAt(candidateIndex);
                        candidateIndex--;
                        break;
                    }
                }
            }
            return multipleKeys;
        }

        [JetBrains.Annotations.NotNullAttribute]
        public static NetApiMultiplePropertiesKey GetSingleKey([JetBrains.Annotations.NotNullAttribute] DAPropertyArguments propertyArguments)
        {
            // The argument's NodeDescriptor must be a NodeDescriptor instance, or the casts throw
            // InvalidCastException.
            return new NetApiMultiplePropertiesKey(
                propertyArguments.ServerDescriptor,
                new DANodeDescriptor(((NodeDescriptor)propertyArguments.NodeDescriptor).NodePath,
                                     propertyArguments.NodeDescriptor.ItemId,
                                     ((NodeDescriptor)propertyArguments.NodeDescriptor).BrowsePath),
                propertyArguments.PropertyDescriptor.PropertyId);
        }

        [JetBrains.Annotations.NotNullAttribute]
        public static NetApiMultiplePropertiesKey GetMultipleKey([JetBrains.Annotations.NotNullAttribute] DAPropertyArguments propertyArguments, [JetBrains.Annotations.NotNullAttribute] List<NetApiMultiplePropertiesKey> multipleKeys)
        {
            // Returns the first key in the list that covers the argument. If none covers it, the
            // new single key is returned, and that key is not in the list.
            NetApiMultiplePropertiesKey singleKey = GetSingleKey(propertyArguments);
            foreach (NetApiMultiplePropertiesKey key in multipleKeys)
            {
                if (key.Contains(singleKey))
                    return key;
            }
            return singleKey;
        }

        private bool Contains([JetBrains.Annotations.NotNullAttribute] NetApiMultiplePropertiesKey multipleProperties, bool addKeyIfPossible)
        {
            // Keys for different servers never match. The given key's nodes must all be present
            // already, because this method never adds nodes.
            if (ServerDescriptor != multipleProperties.ServerDescriptor)
                return false;
            if (multipleProperties.Nodes.Any(nodeDescriptor => !_nodes.Contains(nodeDescriptor)))
                return false;
            for (int index = 0; index < multipleProperties.Properties.Length; index++)
            {
                DAPropertyId propertyId = multipleProperties.Properties[index];
                if (!_properties.Contains(propertyId))
                {
                    if (!addKeyIfPossible)
                        return false;
                    // A property added to a key with several nodes would be requested for all of
                    // them, so only a single-node key takes new property IDs.
                    if (_nodes.Count != 1)
                        return false;
                    _properties.Add(propertyId);
                }
            }
            return true;
        }

        private bool CanBeConcatated([JetBrains.Annotations.NotNullAttribute] NetApiMultiplePropertiesKey multipleProperties, bool concat)
        {
            if (ServerDescriptor != multipleProperties.ServerDescriptor)
                return false;
            // Compares the property sets as multisets, ignoring order. For example, {P1,P2} and
            // {P2,P1}: P2 is found and removed, then P1, which leaves nothing, so the result is
            // true.
            if (_properties.Count != multipleProperties.Properties.Length)
                return false;

            var remainingProperties = new List<DAPropertyId>(_properties);
            foreach (DAPropertyId property in multipleProperties.Properties)
            {
                int foundIndex = remainingProperties.FindIndex(p => Equals(p, property));
                if (foundIndex < 0)
                    return false;
                remainingProperties.RemoveAt(foundIndex);
            }
            if (remainingProperties.Count != 0)
                return false;

            // Only when concat is true are the other key's missing nodes appended; otherwise this
            // is a pure test.
            if (concat)
            {
                foreach (DANodeDescriptor nodeDescriptor in multipleProperties.Nodes)
                {
                    if (!_nodes.Contains(nodeDescriptor))
                        _nodes.Add(nodeDescriptor);
                }
            }
            return true;
        }
    }
}

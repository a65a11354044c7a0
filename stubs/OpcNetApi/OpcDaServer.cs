// Stand-in for the OPC .NET API's Opc.Da.Server: a connection to an OPC DA server made through a
// factory. Its calls go to the server the factory connected it to (for OpcCom.Factory the in-memory
// stand-in server of AddressSpace.cs). Only the members that BriviNex.EasyOpc.NetApi.DataAccess
// calls.
namespace Opc.Da
{
    using System.Collections.Generic;

    public class Server : Opc.Server
    {
        private readonly List<ISubscription> _subscriptions = new List<ISubscription>();

        /// <summary>Makes the connection object; <see cref="Opc.Server.Connect"/> connects it.</summary>
        public Server(Factory factory, URL url) : base(factory, url) { }

        /// <summary>The subscriptions made on this connection and not cancelled.</summary>
        public ICollection<ISubscription> Subscriptions
        {
            get
            {
                lock (Lock)
                    return _subscriptions.ToArray();
            }
        }

        /// <summary>Chooses which diagnostics results carry; the stand-in's results carry none besides their code.</summary>
        public void SetResultFilters(int filters) { }

        public ServerStatus GetStatus()
        {
            CheckConnected();
            return new ServerStatus { ServerState = serverState.running };
        }

        public string[] GetSupportedLocales()
        {
            CheckConnected();
            return new[] { OpcCom.AddressSpace.Locale };
        }

        public string GetLocale()
        {
            CheckConnected();
            return OpcCom.AddressSpace.Locale;
        }

        public ItemValueResult[] Read(Item[] items)
        {
            return Space.Read(items);
        }

        public IdentifiedResult[] Write(ItemValue[] items)
        {
            return Space.Write(items);
        }

        public ItemPropertyCollection[] GetProperties(ItemIdentifier[] itemIDs, PropertyID[] propertyIDs, bool returnValues)
        {
            return Space.GetProperties(itemIDs, propertyIDs, returnValues);
        }

        /// <summary>Browses the children of <paramref name="itemID"/> (null for the root), all in one page.</summary>
        public BrowseElement[] Browse(ItemIdentifier itemID, BrowseFilters filters, out BrowsePosition position)
        {
            position = null;
            return Space.Browse(itemID, filters);
        }

        /// <summary>Browse returns all elements at once, so there is never more.</summary>
        public BrowseElement[] BrowseNext(ref BrowsePosition position)
        {
            CheckConnected();
            position = null;
            return new BrowseElement[0];
        }

        public ISubscription CreateSubscription(SubscriptionState state)
        {
            lock (Lock)
            {
                var subscription = new OpcCom.Subscription(Space, state);
                _subscriptions.Add(subscription);
                return subscription;
            }
        }

        public void CancelSubscription(ISubscription subscription)
        {
            lock (Lock)
                _subscriptions.Remove(subscription);
            subscription.Dispose();
        }

        /// <summary>Disconnects, cancelling the subscriptions.</summary>
        public override void Disconnect()
        {
            ISubscription[] subscriptions;
            lock (Lock)
            {
                subscriptions = _subscriptions.ToArray();
                _subscriptions.Clear();
                base.Disconnect();
            }
            foreach (ISubscription subscription in subscriptions)
                subscription.Dispose();
        }
    }
}

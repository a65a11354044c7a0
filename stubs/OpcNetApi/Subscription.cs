// Stand-in for the device-side OPC DA server, which is not rebuilt: a subscription of the in-memory
// server. A timer at the update rate sends the items whose value or quality changed since they were
// last sent (the first time, the current value) through DataChanged, on a thread-pool thread.
// Items not written yet are kept and sent once written. Nothing is sent after Dispose.
namespace OpcCom
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using Opc;
    using Opc.Da;

    internal sealed class Subscription : ISubscription
    {
        /// <summary>The shortest period of the timer, in milliseconds, for update rates of 0 or less.</summary>
        private const int MinimumPeriod = 10;

        private readonly AddressSpace _space;
        private readonly object _lock = new object();
        private readonly Dictionary<int, Member> _members = new Dictionary<int, Member>();
        private readonly Timer _timer;
        private readonly SubscriptionState _state;
        private int _lastHandle;
        private volatile bool _disposed;

        /// <summary>An item of the subscription, and what was last sent for it.</summary>
        private sealed class Member
        {
            internal Item Item;
            internal AddressSpace.Entry Sent;
        }

        internal Subscription(AddressSpace space, SubscriptionState state)
        {
            _space = space;
            _state = new SubscriptionState();
            if (state != null)
            {
                _state.UpdateRate = state.UpdateRate;
                _state.Locale = state.Locale;
            }
            _timer = new Timer(OnTimer);
            lock (_lock)
                Arm();
        }

        public event DataChangedEventHandler DataChanged;

        public SubscriptionState GetState()
        {
            lock (_lock)
                return new SubscriptionState { UpdateRate = _state.UpdateRate, Locale = _state.Locale };
        }

        public SubscriptionState ModifyState(int masks, SubscriptionState state)
        {
            lock (_lock)
            {
                if ((masks & (int)StateMask.UpdateRate) != 0)
                {
                    _state.UpdateRate = state.UpdateRate;
                    Arm();
                }
                if ((masks & (int)StateMask.Locale) != 0)
                    _state.Locale = state.Locale;
            }
            return GetState();
        }

        /// <summary>Adds the items; each result is a copy with the same ClientHandle and a new server handle.</summary>
        public ItemResult[] AddItems(Item[] items)
        {
            var results = new ItemResult[items.Length];
            lock (_lock)
            {
                for (int i = 0; i < items.Length; i++)
                {
                    if (items[i] == null || string.IsNullOrEmpty(items[i].ItemName))
                    {
                        results[i] = new ItemResult(items[i], ResultID.InvalidItem);
                        continue;
                    }
                    var item = new Item(items[i]) { ServerHandle = ++_lastHandle };
                    _members.Add(_lastHandle, new Member { Item = item });
                    results[i] = new ItemResult(item, default(ResultID));
                }
            }
            return results;
        }

        /// <summary>Changes the deadband of the items (found by server handle) when the mask says so.</summary>
        public ItemResult[] ModifyItems(int masks, Item[] items)
        {
            var results = new ItemResult[items.Length];
            lock (_lock)
            {
                for (int i = 0; i < items.Length; i++)
                {
                    Member member = Find(items[i]);
                    if (member == null)
                    {
                        results[i] = new ItemResult(items[i], ResultID.InvalidHandle);
                        continue;
                    }
                    if ((masks & (int)StateMask.Deadband) != 0)
                    {
                        member.Item.Deadband = items[i].Deadband;
                        member.Item.DeadbandSpecified = items[i].DeadbandSpecified;
                    }
                    results[i] = new ItemResult(member.Item, default(ResultID));
                }
            }
            return results;
        }

        public IdentifiedResult[] RemoveItems(ItemIdentifier[] items)
        {
            var results = new IdentifiedResult[items.Length];
            lock (_lock)
            {
                for (int i = 0; i < items.Length; i++)
                {
                    Member member = Find(items[i]);
                    if (member != null)
                        _members.Remove((int)member.Item.ServerHandle);
                    results[i] = new IdentifiedResult(items[i], member == null ? ResultID.InvalidHandle : default(ResultID));
                }
            }
            return results;
        }

        public void Dispose()
        {
            lock (_lock)
            {
                if (_disposed)
                    return;
                _disposed = true;
                _members.Clear();
                _timer.Dispose();
            }
        }

        private Member Find(ItemIdentifier item)
        {
            Member member = null;
            if (item != null && item.ServerHandle is int)
                _members.TryGetValue((int)item.ServerHandle, out member);
            return member;
        }

        /// <summary>Sets the timer once; each tick sets it again, so ticks never overlap.</summary>
        private void Arm()
        {
            if (!_disposed)
                _timer.Change(Math.Max(_state.UpdateRate, MinimumPeriod), Timeout.Infinite);
        }

        private void OnTimer(object state)
        {
            var changes = new List<ItemValueResult>();
            lock (_lock)
            {
                if (_disposed)
                    return;
                foreach (Member member in _members.Values)
                {
                    AddressSpace.Entry entry = _space.Find(member.Item.ItemName);
                    if (entry == null || entry.SameAs(member.Sent))
                        continue;
                    member.Sent = entry;
                    changes.Add(AddressSpace.ValueOf(member.Item, entry));
                }
            }
            try
            {
                DataChangedEventHandler handler = DataChanged;
                if (changes.Count > 0 && handler != null && !_disposed)
                    handler(null, null, changes.ToArray());
            }
            catch (Exception)
            {
                // A failing client handler does not stop the server.
            }
            finally
            {
                lock (_lock)
                    Arm();
            }
        }
    }
}

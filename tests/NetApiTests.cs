using System;
using System.Collections.Concurrent;
using System.Linq;

using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.OperationModel;
using BriviNex.EasyOpc;
using BriviNex.EasyOpc.DataAccess;
using BriviNex.EasyOpc.DataAccess.AddressSpace;
using BriviNex.EasyOpc.DataAccess.OperationModel;
using BriviNex.EasyOpc.NetApi.DataAccess;
using Xunit;

namespace NSTalreTo.Tests
{
    // The jobs of IEasyDAClient through the engine (NetApiEasyDAClient, which EasyDAClient joins
    // behind the licence) against the in-memory OPC DA server stand-in. Each test has its own
    // ProgID, so its address space is its own.
    public class NetApiTests : IDisposable
    {
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(5);

        private readonly NetApiEasyDAClient _client = new NetApiEasyDAClient();

        public void Dispose()
        {
            _client.Dispose();
        }

        private static ServerDescriptor Server(string progId)
        {
            return new ServerDescriptor("", "NetApiTests." + progId);
        }

        private void Write(ServerDescriptor server, string itemId, object value)
        {
            var arguments = new DAItemValueArguments(server, new DAItemDescriptor(itemId), value);

            Assert.True(_client.WriteMultipleItemValues(new[] { arguments }).Single().Succeeded);
        }

        // MainModule's two jobs: write the values of items, then read them back from the cache and
        // from the device; each value keeps its type.
        [Fact]
        public void WrittenItemsReadBackFromCacheAndDevice()
        {
            var write = new[] { new DAItemValueArguments(), new DAItemValueArguments() };
            write[0].ServerDescriptor.ServerClass = write[1].ServerDescriptor.ServerClass = "NetApiTests.ReadBack";
            write[0].ItemDescriptor.ItemId = "Count";
            write[0].Value = 42;
            write[1].ItemDescriptor.ItemId = "Name";
            write[1].Value = "line 1";
            Assert.All(_client.WriteMultipleItemValues(write), result => Assert.True(result.Succeeded, result.ErrorMessage));

            var read = new[] { new DAReadItemArguments(), new DAReadItemArguments(), new DAReadItemArguments() };
            read[0].ItemDescriptor.ItemId = read[2].ItemDescriptor.ItemId = "Count";
            read[1].ItemDescriptor.ItemId = "Name";
            read[2].ReadParameters.DataSource = DADataSource.Device;
            foreach (DAReadItemArguments arguments in read)
                arguments.ServerDescriptor.ServerClass = "NetApiTests.ReadBack";
            DAVtqResult[] results = _client.ReadMultipleItems(read);

            Assert.Equal(new object[] { 42, "line 1", 42 }, results.Select(result => result.Vtq.Value));
            Assert.All(results, result => Assert.True(result.Vtq.Quality.IsGood));
        }

        // A read of an item never written fails for that item only.
        [Fact]
        public void UnknownItemGivesPerItemError()
        {
            ServerDescriptor server = Server("Unknown");
            Write(server, "Known", 1.5);

            DAVtqResult[] results = _client.ReadMultipleItems(new[]
            {
                new DAReadItemArguments(server, new DAItemDescriptor("Missing"), DAReadParameters.Default),
                new DAReadItemArguments(server, new DAItemDescriptor("Known"), DAReadParameters.Default),
            });

            Assert.IsType<Opc.ResultException>(results[0].Exception);
            Assert.Null(results[1].Exception);
            Assert.Equal(1.5, results[1].Vtq.Value);
        }

        // A server on another host can't be connected: every item fails, nothing throws.
        [Fact]
        public void OtherHostFailsToConnect()
        {
            var arguments = new DAReadItemArguments(new ServerDescriptor("otherhost.invalid", "NetApiTests.Remote"),
                new DAItemDescriptor("Count"), DAReadParameters.Default);

            DAVtqResult result = _client.ReadMultipleItems(new[] { arguments, arguments }).First();

            Assert.IsType<NetApiException>(result.Exception);
            Assert.False(result.Succeeded);
        }

        // Browsing gives the branches and leaves of a branch; only leaves when asked for leaves.
        [Fact]
        public void BrowseNodesListsChildren()
        {
            ServerDescriptor server = Server("Browse");
            Write(server, "Plant.Line1.Speed", 2.5);
            Write(server, "Plant.Temp", 20.0);

            DANodeElementCollection root = _client.BrowseNodes(server, new DANodeDescriptor(""), new DABrowseParameters(DABrowseFilter.All));
            DANodeElementCollection leaves = _client.BrowseNodes(server, new DANodeDescriptor("Plant"), new DABrowseParameters(DABrowseFilter.Leaves));

            DANodeElement plant = root.Single();
            Assert.Equal("Plant", plant.Name);
            Assert.True(plant.IsBranch);
            Assert.Equal(new[] { "Plant.Temp" }, leaves.Select(element => element.ItemId));
        }

        // The data type and access rights filters keep the leaves whose property values match.
        [Fact]
        public void BrowseFiltersByDataTypeAndAccessRights()
        {
            ServerDescriptor server = Server("BrowseFilter");
            Write(server, "Count", 1);
            Write(server, "Temp", 20.0);
            var parameters = new DABrowseParameters(DABrowseFilter.Leaves)
            {
                DataTypeFilter = VarTypes.R8,
                AccessRightsFilter = DAAccessRights.Writable,
            };

            DANodeElementCollection leaves = _client.BrowseNodes(server, new DANodeDescriptor(""), parameters);

            Assert.Equal(new[] { "Temp" }, leaves.Select(element => element.ItemId));
        }

        // Properties give the value and the data type (as a variant type) of an item.
        [Fact]
        public void GetPropertyValuesGivesValueAndDataType()
        {
            ServerDescriptor server = Server("Properties");
            Write(server, "Count", 7);
            var item = new DANodeDescriptor("Count");

            ValueResult[] results = _client.GetMultiplePropertyValues(new[]
            {
                new DAPropertyArguments(server, item, new DAPropertyDescriptor(DAPropertyIds.Value)),
                new DAPropertyArguments(server, item, new DAPropertyDescriptor(DAPropertyIds.DataType)),
            });

            Assert.Equal(7, results[0].Value);
            Assert.Equal((short)VarTypes.I4, results[1].Value);
        }

        private int Subscribe(ServerDescriptor server, string itemId, BlockingCollection<EasyDAItemChangedEventArgs> changes)
        {
            var arguments = new EasyDAItemSubscriptionArguments(server, new DAItemDescriptor(itemId),
                new DAGroupParameters(20, 0), (sender, e) => changes.Add(e), null);
            return _client.SubscribeMultipleItems(new[] { arguments }).Single();
        }

        private static object NextValue(BlockingCollection<EasyDAItemChangedEventArgs> changes)
        {
            EasyDAItemChangedEventArgs e;
            Assert.True(changes.TryTake(out e, Wait), "no change arrived");
            Assert.Null(e.Exception);
            return e.Vtq.Value;
        }

        // A subscription reports the current value, then the value a write gives.
        [Fact]
        public void SubscriptionReceivesChangeAfterWrite()
        {
            ServerDescriptor server = Server("Subscribe");
            Write(server, "Level", 1);
            var changes = new BlockingCollection<EasyDAItemChangedEventArgs>();
            int handle = Subscribe(server, "Level", changes);

            Assert.Equal(1, NextValue(changes));
            Write(server, "Level", 2);

            Assert.Equal(2, NextValue(changes));
            Assert.True(_client.IsKnownItemSubscriptionHandle(handle));
        }

        // After unsubscribing, the handle is unknown and writes report nothing.
        [Fact]
        public void UnsubscribeStopsChanges()
        {
            ServerDescriptor server = Server("Unsubscribe");
            Write(server, "Level", 1);
            var changes = new BlockingCollection<EasyDAItemChangedEventArgs>();
            int handle = Subscribe(server, "Level", changes);
            Assert.Equal(1, NextValue(changes));

            _client.UnsubscribeMultipleItems(new[] { handle });
            Write(server, "Level", 2);

            Assert.False(_client.IsKnownItemSubscriptionHandle(handle));
            EasyDAItemChangedEventArgs e;
            Assert.False(changes.TryTake(out e, TimeSpan.FromMilliseconds(300)));
        }

        // A subscription to a server that can't be reached reports the failure, and is tried
        // again after the topic retrial period rather than dropped.
        [Fact]
        public void SubscriptionToUnreachableServerIsRetried()
        {
            NetApiEasyDAClient.SharedParameters.Client.TopicRetrialPeriod = 100;
            var changes = new BlockingCollection<EasyDAItemChangedEventArgs>();
            Subscribe(new ServerDescriptor("otherhost.invalid", "NetApiTests.Retry"), "Level", changes);

            EasyDAItemChangedEventArgs e;
            for (int attempt = 1; attempt <= 2; attempt++)
            {
                Assert.True(changes.TryTake(out e, Wait), "no failure reported for attempt " + attempt);
                Assert.IsType<NetApiException>(e.Exception);
            }
        }

        // EasyDAClient, which MainModule creates, reaches the licence check before the engine; with
        // no licence on this machine its operations are refused.
        [Fact]
        public void EasyDAClientIsRefusedByTheLicence()
        {
            ServerDescriptor server = Server("Licensed");
            Write(server, "Count", 1);
            var arguments = new DAReadItemArguments(server, new DAItemDescriptor("Count"), DAReadParameters.Default);

            using (var client = new EasyDAClient())
                Assert.Throws<InvalidOperationException>(() => client.ReadMultipleItems(new[] { arguments }));
        }
    }
}

using System;

using BriviNex.BaseLib.Data;
using BriviNex.EasyOpc.DataAccess;
using BriviNex.EasyOpc.DataAccess.OperationModel;
using BriviNex.EasyOpc.OperationModel;
using Xunit;

namespace NSTalreTo.Tests
{
    // Rules of the BriviNex.EasyOpc classes that the program's read and write jobs rest on.
    public class EasyOpcTests
    {
        // MainModule logs "has no value" and skips a tag unless Vtq.HasValue; the quality decides.
        [Theory]
        [InlineData(DAQualities.GoodNonspecific, true)]
        [InlineData(DAQualities.UncertainNonspecific, true)]
        [InlineData(DAQualities.BadNonspecific, false)]
        [InlineData(DAQualities.LastKnown, true)]
        public void VtqHasValueFollowsQuality(DAQualities quality, bool hasValue)
        {
            var vtq = new DAVtq(1.5, DateTime.UtcNow, new DAQuality(quality));

            Assert.Equal(hasValue, vtq.HasValue);
        }

        // Each read argument gets its own read parameters: MainModule sets DataSource on the one it
        // builds, which must reach neither the next argument nor the default.
        [Fact]
        public void ReadArgumentsDoNotShareDefaultReadParameters()
        {
            var forced = new DAReadItemArguments();
            forced.ReadParameters.DataSource = DADataSource.Device;

            Assert.Equal(DAReadParameters.DefaultDataSource, new DAReadItemArguments().ReadParameters.DataSource);
            Assert.Equal(DAReadParameters.DefaultDataSource, DAReadParameters.Default.DataSource);
        }

        [Theory]
        [InlineData(DAQualities.GoodNonspecific, StatusInfo.Good)]
        [InlineData(DAQualities.UncertainNonspecific, StatusInfo.Uncertain)]
        [InlineData(DAQualities.BadNonspecific, StatusInfo.Bad)]
        public void VtqResultStatusFollowsQuality(DAQualities quality, StatusInfo statusInfo)
        {
            var result = new DAVtqResult(null, new DAVtq(1, new DAQuality(quality)));

            Assert.Equal(statusInfo, result.StatusInfo);
        }

        [Fact]
        public void FailedVtqResultStatusIsUnknown()
        {
            var result = new DAVtqResult(null, new InvalidOperationException(), -1, new DAVtq(1, DateTime.UtcNow));

            Assert.Equal(StatusInfo.Unknown, result.StatusInfo);
        }

        // A string or a copied descriptor becomes an item descriptor without recursing through the
        // implicit conversions, and the engine's copy equals the caller's descriptor.
        [Fact]
        public void ItemDescriptorFromStringAndCopy()
        {
            DAItemDescriptor fromString = "Tag1";
            var copy = new DAItemDescriptor(fromString);

            Assert.Equal("Tag1", fromString.ItemId);
            Assert.Equal(fromString, copy);
            Assert.NotSame(fromString, copy);
        }

        // Failed operations are reported as OpcException, whose message comes from the embedded resources.
        [Fact]
        public void OpcExceptionMessageComesFromResources()
        {
            var exception = OpcException.Create(-5, new InvalidOperationException());

            Assert.Contains("-5", exception.Message);
        }

        // A handle that no member of a composite client owns is not known; asking does not throw.
        [Fact]
        public void CompositeClientDoesNotKnowAForeignHandle()
        {
            using (var client = new CompositeEasyDAClient())
                Assert.False(client.IsKnownItemSubscriptionHandle(5));
        }
    }
}

using System;
using System.IO;
using System.Xml;

using BriviNex.BaseLib.Data;
using BriviNex.EasyOpc.DataAccess;
using BriviNex.EasyOpc.DataAccess.Engine;
using BriviNex.EasyOpc.DataAccess.OperationModel;
using BriviNex.EasyOpc.OperationModel;
using Xunit;

namespace NSTalreTo.Tests
{
    // Rules of the 004 classes (BriviNex.EasyOpc) that the program's read and write jobs rest on.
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

        // The engine rejects a null node descriptor; MainModule's descriptor is null until ItemId is set.
        [Fact]
        public void ItemDescriptorIsNullUntilItemIdIsSet()
        {
            var arguments = new DAItemValueArguments();
            Assert.True(arguments.ItemDescriptor.IsNull);

            arguments.ItemDescriptor.ItemId = "Tag1";
            Assert.False(arguments.ItemDescriptor.IsNull);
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

        // The settings MainModule makes before creating its write-socket client.
        [Fact]
        public void MainModuleSettingsAreAccepted()
        {
            var shared = EasyDASharedParameters.Default;
            shared.Engine.AutoAdjustmentPeriod = -1;
            shared.Topic.SlowdownWeight = 0;
            shared.Topic.SpeedupWeight = 0;
            var instance = EasyDAInstanceParameters.Default;
            instance.UpdateRates.ReadAutomatic = -1;
            instance.UpdateRates.WriteAutomatic = -1;

            Assert.Equal(-1, shared.Engine.AutoAdjustmentPeriod);
            Assert.Equal(EasyDAClientUpdateRates.DefaultReadAutomatic, EasyDAInstanceParameters.Default.UpdateRates.ReadAutomatic);
            Assert.Throws<ArgumentOutOfRangeException>(() => shared.Topic.SlowdownWeight = -1);
        }

        // The engine reads its reconnect and status periods from the shared client parameters;
        // their XML form keeps every value.
        [Fact]
        public void ClientParametersXmlRoundTrip()
        {
            var parameters = new EasyDAClientParameters { ServerStatusCheckPeriod = 1234, ClientReconnectDelay = -1, TopicRetrialPeriod = 777 };
            var text = new StringWriter();
            using (var writer = XmlWriter.Create(text))
            {
                writer.WriteStartElement("EasyDAClientParameters");
                parameters.WriteXml(writer);
                writer.WriteEndElement();
            }

            var read = new EasyDAClientParameters();
            using (var reader = XmlReader.Create(new StringReader(text.ToString())))
                read.ReadXml(reader);

            Assert.Equal(parameters, read);
        }

        // Failed operations are reported as OpcException, whose message comes from the embedded resources.
        [Fact]
        public void OpcExceptionMessageComesFromResources()
        {
            var exception = OpcException.Create(-5, new InvalidOperationException());

            Assert.Contains("-5", exception.Message);
        }
    }
}

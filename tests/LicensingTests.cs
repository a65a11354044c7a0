using System;
using BriviNex.BaseLib.Licensing;
using BriviNex.EasyOpc.DataAccess;
using BriviNex.EasyOpc.DataAccess.OperationModel;
using BriviNex.EasyOpc.Engine;
using Xunit;

namespace NSTalreTo.Tests
{
    public class LicensingTests
    {
        // This machine has no CryptoAPI: no licence is obtained, and a write through the licensing
        // client ends in the code's own refusal, neither reaching the base client nor failing the
        // static constructor.
        [Fact]
        public void LicensedWriteIsRefusedWithoutLicence()
        {
            var baseClient = new UnsupportedEasyDAClient();
            var client = new LicensingEasyDAClient(baseClient, baseClient, new NamedCaller());
            var arguments = new DAItemValueArguments();
            arguments.ServerDescriptor.ServerClass = "Test.Server";
            arguments.ItemDescriptor.ItemId = "Item";
            arguments.Value = 1.5;

            var refusal = Assert.Throws<InvalidOperationException>(() => client.WriteMultipleItemValues(new[] { arguments }));
            Assert.Equal(typeof(CommonLicensing), refusal.TargetSite.DeclaringType);
        }

        // The built-in trial names no release date and no trial length, so it has degraded already.
        [Fact]
        public void TrialLicenseIsRefusedByItsDegradeDate()
        {
            var probe = new TrialProbe();
            License trial = probe.MakeTrial();

            string offendingDataField;
            Assert.True(probe.IsInvalidLicense(trial, out offendingDataField));
            Assert.Equal("DegradeDate", offendingDataField);
        }

        private sealed class NamedCaller : INamedCaller
        {
            public string CallerName
            {
                get { return ""; }
            }
        }

        /// <summary>
        /// Reaches the protected definition of the built-in (trial) license.
        /// </summary>
        private sealed class TrialProbe : EasyLicensing
        {
            public TrialProbe() : base("EasyDAClient") { }

            public License MakeTrial()
            {
                var builtInStore = new BuiltInStore();
                DefineBuiltInLicenses(builtInStore);
                License license;
                Assert.True(builtInStore.GetLicense(LicenseId, out license));
                return license;
            }
        }
    }
}

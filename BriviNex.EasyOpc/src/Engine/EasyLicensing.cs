using System;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Licensing;

namespace BriviNex.EasyOpc.Engine
{
    /// <summary>
    /// Licensing of the EasyOpc clients: one instance per licensed option (such as "EasyDAClient"),
    /// reading the licenses of the registry store, with a built-in trial license.
    /// </summary>
    [ComVisible(false)]
    public class EasyLicensing : CommonLicensing
    {
        private const string SecretBaseName = "BriviNex.EasyOpc";

        private const string EasyOpcName = "EasyOpc";

        /// <summary>
        /// The code names no release date. The earliest date that the trial's UTC file time can
        /// hold (1 January 1601) is taken rather than DateTime.MinValue, whose file time does not
        /// exist (ToFileTimeUtc would throw out of the activation); with a zero trial validity the
        /// trial license's DegradeDate is that date, so the trial is never valid, and the licence
        /// check stays in force.
        /// </summary>
        private static readonly DateTime NoReleaseDate = DateTime.FromFileTimeUtc(0);

        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        /// <param name="optionName">Name of the option being licensed.</param>
        public EasyLicensing([NotNull] string optionName)
            : base(SecretBaseName, EasyOpcName, EasyOpcName, new LicensedEntityInformation(), optionName,
                NoReleaseDate, TimeSpan.Zero)
        {
        }

        /// <summary>
        /// Creates the trial license: the license of this instance's ID, which degrades at the
        /// specified date.
        /// </summary>
        /// <param name="builtInStore">Built-in license store to which we are creating the license.</param>
        /// <param name="degradeDate">Date after which the license becomes invalid, as a UTC file time.</param>
        protected override License MakeTrialLicense(LicenseStore builtInStore, long degradeDate)
        {
            if (builtInStore == null)
                throw new ArgumentNullException(nameof(builtInStore));
            Contract.EndContractBlock();

            License license = builtInStore.CreateLicense();
            license.SetField("ID", LicenseId);
            license.SetField("DegradeDate", degradeDate);
            return license;
        }
    }
}

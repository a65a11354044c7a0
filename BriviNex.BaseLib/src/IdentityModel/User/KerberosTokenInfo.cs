using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IdentityModel.Selectors;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Principal;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Security;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.IdentityModel.User
{
    #region Declaration

    /// <summary>
    /// A Kerberos (issued) token info.
    /// </summary>
    [Serializable]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances("BriviNex.BaseLibFactory.IdentityModel.User.KerberosTokenInfoInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances(typeof(AnonymousTokenInfo))]

    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_KerberosTokenInfo))]
    [ComVisible(true)]
    [Guid("8D78F8AD-55CD-418A-B0D9-1F0F563181CD")]
    [Description("A Kerberos (issued) token info.")]
    [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    [Designable]
    [CLSCompliant(false)]
    [SecuritySafeCritical]
    [SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
    #endregion Declaration
    public class KerberosTokenInfo : TokenInfo, _KerberosTokenInfo, INotifyPropertyChanged
    {
        #region Default Values

        /// <summary>
        /// Standard name of the Kerberos token info.
        /// </summary>
        public const string DefaultStandardName = "NotConfigured";

        #endregion

        #region Constructors and Destructor

        /// <summary>
        /// Standard constructor
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public KerberosTokenInfo()
            : this(DefaultNetworkSecurity)
        {
        }

        /// <summary>
        /// Standard constructor
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public KerberosTokenInfo([NotNull] NetworkSecurity networkSecurity)
        {
            // Every member dereferences NetworkSecurity without a check, so the field must never
            // be null. The default constructor meets this rule by passing DefaultNetworkSecurity.
            if (networkSecurity == null)
                throw new ArgumentNullException(nameof(networkSecurity));

            // The value is assigned through the setter so its null check and change notification
            // apply. OnPropertyChanged is virtual, so an override in a derived class runs here,
            // before that class's constructor body.
            NetworkSecurity = networkSecurity;
        }

        /// <summary>
        /// Copy constructor; the copy gets its own network security, with the same credentials.
        /// </summary>
        public KerberosTokenInfo([NotNull] KerberosTokenInfo kerberosTokenInfo)
            : this(new NetworkSecurity(kerberosTokenInfo.NetworkSecurity.CustomNetworkCredential, new Net.NetworkCredential2
            {
                UserName = kerberosTokenInfo.NetworkSecurity.NetworkCredential.UserName,
                Password = kerberosTokenInfo.NetworkSecurity.NetworkCredential.Password,
                Domain = kerberosTokenInfo.NetworkSecurity.NetworkCredential.Domain,
            }))
        {
        }

        #endregion

        #region Private Fields

        // This field is set only through the NetworkSecurity setter, which rejects null.
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private NetworkSecurity _networkSecurity;

        #endregion

        #region Public Default Instances

        /// <summary>
        /// The default value of the <see cref="NetworkSecurity"/> property.
        /// </summary>
        [NotNull]
        public static NetworkSecurity DefaultNetworkSecurity { get { return new NetworkSecurity(); } }

        #endregion

        #region Public Static Properties

        /// <summary>
        /// Not-configured ("null") instance of the <see cref="KerberosTokenInfo"/> class.
        /// </summary>
        [NotNull]
        public static KerberosTokenInfo NotConfigured { get { return new KerberosTokenInfo(); } }

        #endregion

        #region Public Static Operators

        /// <summary>
        /// Compares two KerberosTokenInfo objects for equality.
        /// </summary>
        public static bool operator ==([CanBeNull] KerberosTokenInfo left, [CanBeNull] KerberosTokenInfo right)
        {
            // object.Equals handles null on either side before it calls the override, so this
            // operator never calls itself again.
            return Equals(left, right);
        }

        /// <summary>
        /// Compares two KerberosTokenInfo objects for inequality.
        /// </summary>
        public static bool operator !=([CanBeNull] KerberosTokenInfo left, [CanBeNull] KerberosTokenInfo right)
        {
            return !Equals(left, right);
        }

        #endregion

        #region Public Instance Properties

        /// <summary>
        /// Determines whether Kerberos token is (sufficiently) configured.
        /// </summary>
        [Description("Determines whether Kerberos token is (sufficiently) configured.")]
        [DefaultValue(false)]
        [Browsable(false)]
        [Category("Classification")]
        public bool IsConfigured
        {
            // This property holds no state of its own. IsConfigured and IsNull follow whatever
            // NetworkSecurity holds now, so replacing or changing NetworkSecurity changes both.
            get { return NetworkSecurity.IsConfigured; }
        }

        /// <summary>
        /// Determines whether this Kerberos token is a null token.
        /// </summary>
        [Description("Determines whether this Kerberos token is a null token.")]
        [DefaultValue(true)]
        [Browsable(false)]
        [Category("Classification")]
        public bool IsNull
        {
            get { return NetworkSecurity.IsNull; }
        }

        /// <summary>
        /// Security settings representing the identity of the token.
        /// </summary>
        [Description("Security settings representing the identity of the token.")]
        [ValidValues("BriviNex.BaseLibFactory.Security.NetworkSecurityInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues(typeof(NetworkSecurity))]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [SuppressMessage("BriviNex.Contracts", "CX5110:ImplementedPropertyNotNullRequiresEnsures")]
        [SuppressMessage("BriviNex.Contracts", "CX5111:PropertiesImplementedFromShouldNotHaveInvariant")]
        public NetworkSecurity NetworkSecurity
        {
            get { return _networkSecurity; }
            set
            {
                // Null is rejected, matching the InvalidValue attribute, so the field keeps its
                // non-null rule.
                if (value == null)
                    throw new ArgumentNullException(nameof(value));

                // Only reference identity is checked. Assigning the same instance raises no event,
                // but a distinct instance raises PropertyChanged even when it compares equal.
                if (ReferenceEquals(value, _networkSecurity))
                    return;
                _networkSecurity = value;
                // CallerMemberName fills in "NetworkSecurity" as the property name.
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Token profile.
        /// </summary>
        /// <returns>
        /// OASIS Token Profile.
        /// </returns>
        [DefaultValue("http://docs.oasis-open.org/wss/oasis-wss-kerberos-token-profile-1.1")]
        public override string TokenProfile
        {
            // Must match the DefaultValue attribute string so designers treat it as the default.
            get { return "http://docs.oasis-open.org/wss/oasis-wss-kerberos-token-profile-1.1"; }
        }

        #endregion

        #region Public Instance Methods

        /// <summary>
        /// Creates an instance of a class that derives from <see cref="SecurityTokenProvider"/>.
        /// </summary>
        /// <param name="tokenInfoPolicy">The token instance policy. Should not be <c>null</c>.</param>
        /// <returns>
        /// Instance of an object deriving from <see cref="SecurityTokenProvider"/>, that represents this
        /// token info.
        /// In case of particular derivations of <see cref="TokenInfo"/> that only support client credentials, such
        /// as the <see cref="AnonymousTokenInfo"/> or <see cref="ConfiguredTokenInfo"/> classes,
        /// <c>null</c> is returned.
        /// </returns>
        [SecuritySafeCritical]
        [SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
        [CLSCompliant(false)]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
        public override SecurityTokenProvider CreateSecurityTokenProvider(TokenInfoPolicy tokenInfoPolicy)
        {
            // This check runs before tokenInfoPolicy is read. tokenInfoPolicy is dereferenced
            // below without a null check, so callers must pass a non-null policy.
            if (!IsConfigured)
                throw new InvalidOperationException(Resource1.KerberosTokenInfo_CreateSecurityTokenProvider_NotConfigured);
            // The service principal name from the policy names the target service the Kerberos
            // ticket is requested for.
            string servicePrincipalName = tokenInfoPolicy.ServicePrincipalName;
            SecurityTokenProvider securityTokenProvider;
            // With a custom credential, that credential obtains the ticket. Otherwise the provider
            // uses the default credentials of the current Windows identity. Both branches request
            // Impersonation, which lets the service act as this identity on its own machine.
            if (NetworkSecurity.CustomNetworkCredential)
                securityTokenProvider = new KerberosSecurityTokenProvider(servicePrincipalName,
                    TokenImpersonationLevel.Impersonation, NetworkSecurity.NetworkCredential);
            else
                securityTokenProvider = new KerberosSecurityTokenProvider(servicePrincipalName,
                    TokenImpersonationLevel.Impersonation);

            return securityTokenProvider;
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current <see cref="KerberosTokenInfo"/> object.
        /// </summary>
        /// <param name="obj">
        /// The object to compare with the current object.
        /// </param>
        /// <returns>
        /// <c>true</c> if the specified object is equal to the current object; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals([CanBeNull] object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != GetType())
                return false;
            return MembersEqual((KerberosTokenInfo) obj);
        }

        /// <summary>
        /// Returns the standard token info name to use if none is set.
        /// </summary>
        protected override string GetDefaultStandardName()
        {
            return DefaultStandardName;
        }

        /// <summary>
        /// Protected comparison method.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool MembersEqual([NotNull] KerberosTokenInfo other)
        {
            if (other == null) throw new ArgumentNullException(nameof(other));

            // Equality is delegated to NetworkSecurity's own Equals, after object.Equals handles
            // the null cases.
            return
                Equals(NetworkSecurity, other.NetworkSecurity);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        public override int GetHashCode()
        {
            // unchecked makes the multiply wrap on overflow instead of throwing once more members
            // are folded in the same way.
            unchecked
            {
                // Starting from 0, (0 * 397) ^ h equals h, so the result is exactly
                // NetworkSecurity.GetHashCode(). Keep this in step with MembersEqual.
                int hashCode = 0;
                // ReSharper disable NonReadonlyMemberInGetHashCode
                hashCode = (hashCode * 397) ^ NetworkSecurity.GetHashCode();
                // ReSharper restore NonReadonlyMemberInGetHashCode
                return hashCode;
            }
        }

        /// <summary>
        /// Determines whether this token info is applicable, as inferred from the endpoint address provided.
        /// </summary>
        /// <param name="tokenInfoPolicy">
        /// The token instance policy. Cannot be <c>null</c>.
        /// </param>
        /// <returns>
        /// <c>true</c> if this token does apply to the endpoint address; <c>false</c> otherwise.
        /// </returns>
        /// <remarks>
        /// <para>
        /// Note that this method is usually not called for <see cref="TokenInfoPolicy"/> instances that already define
        /// the <see cref="TokenInfoPolicy.LocalTokenInfo"/>. In such cases, the value in the
        /// <see cref="TokenInfoPolicy.LocalTokenInfo"/> is used.
        /// </para>
        /// <para>
        /// Moreover, the value returned by this method is sometimes considered as secondary
        /// source of <see cref="TokenInfo"/>. Applications that use highly
        /// sophisticated logic for <see cref="TokenInfo"/> selection (for example UA server implementations
        /// that support autoconfiguration of security) may offer better user experience when they provide
        /// correct value to the <see cref="TokenInfoPolicy.LocalTokenInfo"/> property.
        /// </para>
        /// </remarks>
        public override bool IsApplicable(TokenInfoPolicy tokenInfoPolicy)
        {
            if (tokenInfoPolicy == null)
                throw new ArgumentNullException(nameof(tokenInfoPolicy));

            // The base rules are checked first. A NetworkSecurity that reports IsNull is never
            // applicable.
            return base.IsApplicable(tokenInfoPolicy) && !IsNull;
        }

        /// <summary>
        /// Returns a <see cref="string"/> that represents the current <see cref="KerberosTokenInfo"/>.
        /// </summary>
        /// <returns>
        /// A <see cref="string"/> that represents the current <see cref="KerberosTokenInfo"/>.
        /// </returns>
        public override string ToString()
        {
            // A not-configured instance reads "NotConfigured", the same text as
            // DefaultStandardName. Otherwise the text is "NetworkSecurity=" followed by
            // NetworkSecurity's own ToString.
            if (!IsConfigured)
                return DefaultStandardName;
            return
                string.Concat("NetworkSecurity=", NetworkSecurity);
        }

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        [Description("Occurs when a property value changes.")]
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        #region _KerberosTokenInfo Members

        string _KerberosTokenInfo.DisplayString
        {
            // COM clients get the same text as ToString.
            get { return ToString(); }
        }


        string _KerberosTokenInfo.StandardName
        {
            // Forwards to the _Parameters implementation so COM and .NET callers share one
            // StandardName.
            get { return ((_Parameters)this).StandardName; }
            set { ((_Parameters)this).StandardName = value; }
        }


        Type _KerberosTokenInfo.GetType()
        {
            return GetType();
        }

        #endregion
        #region INotifyPropertyChanged Members

        /// <summary>
        /// Raises the PropertyChanged event.
        /// </summary>
        /// <param name="propertyName">
        /// Name of the changed property.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed")]
        protected virtual void OnPropertyChanged([CallerMemberName] [CanBeNull] string propertyName = null)
        {
            // The delegate is copied to a local first. If another thread removes the last handler
            // between the check and the call, the call still has a non-null delegate to invoke.
            var localPropertyChanged = PropertyChanged;
            if (localPropertyChanged != null)
                localPropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        #region Private Instance Methods

        /// <summary>
        /// Internal reset routine.
        /// </summary>
        protected void ResetNetworkSecurity()
        {
            // Assigns a new default instance. Because it is a different reference, this always
            // raises PropertyChanged.
            NetworkSecurity = DefaultNetworkSecurity;
        }

        /// <summary>
        /// Internal serialization helper routine.
        /// </summary>
        /// <returns>
        /// <c>true</c> if the serialization should take place.
        /// </returns>
        protected bool ShouldSerializeNetworkSecurity()
        {
            // DefaultNetworkSecurity builds a new instance on every call, so this result depends
            // on whether NetworkSecurity overloads != to compare values. The designer finds
            // ResetNetworkSecurity and ShouldSerializeNetworkSecurity by name, so renaming either
            // one means the designer no longer uses it.
            return NetworkSecurity != DefaultNetworkSecurity;
        }

        #endregion
        #endregion
    }
}

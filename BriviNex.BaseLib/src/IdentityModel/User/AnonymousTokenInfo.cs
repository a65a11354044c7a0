using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.IdentityModel.Selectors;
using System.Runtime.InteropServices;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;
using Resource1 = BriviNex.BaseLib.IdentityModel.Resource1;

namespace BriviNex.BaseLib.IdentityModel.User
{
    #region Declaration

    /// <summary>
    /// An anonymous token info.
    /// </summary>
    [Serializable]
    [Designable]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances("BriviNex.BaseLibFactory.IdentityModel.User.AnonymousTokenInfoInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances(typeof(AnonymousTokenInfo))]

    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_AnonymousTokenInfo))]
    [ComVisible(true)]
    [Guid("64D7A89F-8DA0-4339-8C65-A27474C547B6")]
    [Description("An anonymous token info.")]
    [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    [SecuritySafeCritical]
    [SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    #endregion Declaration
    public class AnonymousTokenInfo : TokenInfo, _AnonymousTokenInfo
    {
        #region Public Constants

        /// <summary>
        /// Standard name of the anonymous token info.
        /// </summary>
        public const string DefaultStandardName = "Configured";

        /// <summary>
        /// The default value of the <see cref="IsConfigured"/> property.
        /// </summary>
        public const bool DefaultIsConfigured = true;

        #endregion

        #region Constructors and Destructor

        /// <summary>
        /// Standard constructor
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public AnonymousTokenInfo()
        {
            // Matches DefaultIsConfigured and the DefaultValue attribute on IsConfigured, so a new
            // instance is a usable identity and the designer shows it as unchanged.
            IsConfigured = true;
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public AnonymousTokenInfo([NotNull] AnonymousTokenInfo anonymousTokenInfo)
        {
            if (anonymousTokenInfo == null)
                throw new ArgumentNullException(nameof(anonymousTokenInfo));

            // Only IsConfigured is copied. It is the only member MembersEqual and GetHashCode use,
            // so the copy compares equal to its source.
            IsConfigured = anonymousTokenInfo.IsConfigured;
        }

        #endregion

        #region Public Static Properties

        /// <summary>
        /// Configured anonymous token info.
        /// </summary>
        [NotNull]
        public static AnonymousTokenInfo Configured { get { return new AnonymousTokenInfo { IsConfigured = true }; } }

        /// <summary>
        /// Non-configured anonymous token info.
        /// </summary>
        [NotNull]
        public static AnonymousTokenInfo NotConfigured { get { return new AnonymousTokenInfo { IsConfigured = false }; } }

        #endregion

        #region Public Static Operators

        /// <summary>
        /// Compares two AnonymousTokenInfo objects for equality.
        /// </summary>
        public static bool operator ==([CanBeNull] AnonymousTokenInfo left, [CanBeNull] AnonymousTokenInfo right)
        {
            // The static object.Equals returns true for two nulls and false for one null before it
            // calls the override, so this operator never calls itself again.
            return Equals(left, right);
        }

        /// <summary>
        /// Compares two AnonymousTokenInfo objects for inequality.
        /// </summary>
        public static bool operator !=([CanBeNull] AnonymousTokenInfo left, [CanBeNull] AnonymousTokenInfo right)
        {
            // Must stay the exact negation of operator ==.
            return !Equals(left, right);
        }

        #endregion

        #region Public Instance Properties

        /// <summary>
        /// Determines whether the anonymous token is configured and can be used as user identity.
        /// </summary>
        [Description("Determines whether the anonymous token is configured and can be used as user identity.")]
        [DefaultValue(DefaultIsConfigured)]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [Category("Classification")]
        // ReSharper disable once AutoPropertyCanBeMadeGetOnly.Global
        public bool IsConfigured { get; set; }

        /// <summary>
        /// Determines whether this anonymous token is a null token.
        /// </summary>
        [Description("Determines whether this anonymous token is a null token.")]
        [Browsable(false)]
        [DefaultValue(true)]
        [Category("Classification")]
        public bool IsNull
        {
            // IsNull is the inverse of IsConfigured: the NotConfigured instance is the null token
            // and the Configured instance is not.
            get { return !IsConfigured; }
        }

        #endregion

        #region Public Instance Methods

        /// <summary>
        /// Creates an instance of a class that derives from <see cref="SecurityTokenProvider"/>.
        /// </summary>
        /// <param name="tokenInfoPolicy">
        /// The token instance policy. Cannot be <c>null</c>.
        /// </param>
        /// <returns>
        /// Instance of an object deriving from <see cref="SecurityTokenProvider"/>, that represents this
        /// token info.
        /// In case of particular derivations of <see cref="TokenInfo"/> that only support client credentials, such
        /// as the <see cref="AnonymousTokenInfo"/> or <see cref="ConfiguredTokenInfo"/> classes,
        /// <c>null</c> is returned.
        /// </returns>
        [SecuritySafeCritical]
        [CLSCompliant(false)]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
        [SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
        public override SecurityTokenProvider CreateSecurityTokenProvider(TokenInfoPolicy tokenInfoPolicy)
        {
            // A configured anonymous identity sends no token, so null is the success result here.
            // Callers must accept null and not treat it as a failure. Only the not-configured
            // state is an error.
            if (!IsConfigured)
                throw new InvalidOperationException(Resource1.AnonymousTokenInfo_CreateSecurityTokenProvider_NotConfigured);
            return null;
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current <see cref="AnonymousTokenInfo"/> object.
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
            // An exact type match keeps equality symmetric. An instance of a derived type never
            // equals a base instance, whichever side the call starts from.
            if (obj.GetType() != GetType())
                return false;
            return MembersEqual((AnonymousTokenInfo) obj);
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
        protected bool MembersEqual([NotNull] AnonymousTokenInfo other)
        {
            if (other == null) throw new ArgumentNullException(nameof(other));

            // Keep this in step with GetHashCode, which also hashes IsConfigured alone. A member
            // added to one must be added to the other.
            return
                IsConfigured.Equals(other.IsConfigured);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        public override int GetHashCode()
        {
            // ReSharper disable NonReadonlyMemberInGetHashCode
            return IsConfigured.GetHashCode();
            // ReSharper restore NonReadonlyMemberInGetHashCode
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
            // A null policy is rejected here instead of being passed on to the base check.
            if (tokenInfoPolicy == null)
                throw new ArgumentNullException(nameof(tokenInfoPolicy));

            // The base rules are checked first. A not-configured instance is never applicable,
            // even when the base accepts the policy.
            return base.IsApplicable(tokenInfoPolicy) && !IsNull;
        }

        /// <summary>
        /// Token profile.
        /// </summary>
        /// <returns>
        /// OASIS Token Profile.
        /// </returns>
        [DefaultValue("")]
        public override string TokenProfile
        {
            get { return ""; }
        }

        /// <summary>
        /// Returns a <see cref="string"/> that represents the current <see cref="AnonymousTokenInfo"/>.
        /// </summary>
        /// <returns>
        /// A <see cref="string"/> that represents the current <see cref="AnonymousTokenInfo"/>.
        /// </returns>
        [NotNull]
        public override string ToString()
        {
            // The two results match the names of the static NotConfigured and Configured
            // properties, because DefaultStandardName is "Configured".
            if (!IsConfigured)
                return "NotConfigured";
            return DefaultStandardName;
        }

        #region _AnonymousTokenInfo Members

        // COM clients see StandardName only through this interface. The cast forwards to the
        // _Parameters implementation, so COM and .NET callers read and write the same value.
        string _AnonymousTokenInfo.StandardName
        {
            get { return ((_Parameters)this).StandardName; }
            set { ((_Parameters)this).StandardName = value; }
        }

        string _AnonymousTokenInfo.DisplayString
        {
            // Gives the same text as ToString, so COM clients see "Configured" or "NotConfigured".
            get { return ToString(); }
        }


        Type _AnonymousTokenInfo.GetType()
        {
            // Exposes the runtime type to COM clients. The class interface is None, so
            // object.GetType is not visible to them.
            return GetType();
        }

        #endregion

        #endregion

      }
}

/*
 * Holds a user's identity as four token infos (anonymous, Kerberos, user name and X.509
 * certificate); each property setter rejects null and raises PropertyChanged whenever a different
 * object is assigned. Static factories start from the default constructor, fill in one kind and
 * set the other three to their NotConfigured values. Equality, hashing and ToString all walk the
 * same four members, and OverrideBy merges another identity by copying only its configured token
 * infos. Reset and ShouldSerialize methods pair with each property for designer tooling, and the
 * internal TokenInfos property hands the four out as a fresh collection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing.Design;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Net;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.IdentityModel.User
{
    // ----------------------------------------------------------------------------------------------------

    /// <summary>
    /// Specifies user's identity, using one or more token infos, such as anonymous, user name, Kerberos,
    /// or X.509 certificate.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_UserIdentity))]
    [ComVisible(true)]
    [Description("Specifies user's identity, using one or more token infos, such as anonymous, user name, Kerberos, or X.509 certificate.")]
    [CLSCompliant(true)]
    [Designable]
    [Editor("BriviNex.BaseLib.Design.UserIdentityEditor, BriviNex.BaseLibDesign, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
    [Guid("191B5A33-48BC-4BDA-873C-12922E2DBE3E")]
    [MembersFrom(typeof(_Parameters))]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_infos")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances("BriviNex.BaseLibFactory.IdentityModel.User.UserIdentityInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances(typeof(UserIdentity))]
    [TypeConverter(typeof(ExpandableObjectConverter))]
// ReSharper disable once RedundantExtendsListEntry
    public class UserIdentity : Parameters, INotifyPropertyChanged, _UserIdentity
    {
        #region Constructors and factories

        /// <summary>
        /// Default ctor.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UserIdentity()
            : this(DefaultAnonymousTokenInfo, DefaultKerberosTokenInfo, DefaultUserNameTokenInfo, DefaultX509CertificateTokenInfo)
        {
        }

        /// <summary>
        /// Primary ctor.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        private UserIdentity(
            [NotNull] AnonymousTokenInfo anonymousTokenInfo,
            [NotNull] KerberosTokenInfo kerberosTokenInfo,
            [NotNull] UserNameTokenInfo userNameTokenInfo,
            [NotNull] X509CertificateTokenInfo x509CertificateTokenInfo)
        {
            // Assigning through the property setters applies their null checks from construction
            // on, and OnPropertyChanged also runs here; with no subscribers yet nothing is raised,
            // but an override in a derived class runs before the derived constructor body.
            AnonymousTokenInfo = anonymousTokenInfo;
            KerberosTokenInfo = kerberosTokenInfo;
            UserNameTokenInfo = userNameTokenInfo;
            X509CertificateTokenInfo = x509CertificateTokenInfo;
        }

        /// <summary>
        /// Factory method for anonymous identity.
        /// </summary>
        [NotNull]
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        public static UserIdentity CreateAnonymousIdentity()
        {
            // The nested initializer `AnonymousTokenInfo = { IsConfigured = true }` sets the flag
            // on the instance the default constructor already placed there rather than assigning a
            // new one, so the setter and its PropertyChanged are not involved for that member.
            return new UserIdentity
            {
                AnonymousTokenInfo = { IsConfigured = true },
                KerberosTokenInfo = KerberosTokenInfo.NotConfigured,
                UserNameTokenInfo = UserNameTokenInfo.NotConfigured,
                X509CertificateTokenInfo = X509CertificateTokenInfo.NotConfigured,
            };
        }

        /// <summary>
        /// Factory method for Kerberos identity.
        /// </summary>
        [NotNull]
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        public static UserIdentity CreateKerberosIdentity()
        {
            // The Kerberos member is not replaced here: the nested initializer changes
            // NetworkSecurity on the instance the default constructor assigned, which is
            // KerberosTokenInfo.NotConfigured, and switches the custom network credential off.
            return new UserIdentity
            {
                AnonymousTokenInfo = AnonymousTokenInfo.NotConfigured,
                KerberosTokenInfo = { NetworkSecurity = { CustomNetworkCredential = false } },
                UserNameTokenInfo = UserNameTokenInfo.NotConfigured,
                X509CertificateTokenInfo = X509CertificateTokenInfo.NotConfigured,
            };
        }

        /// <summary>
        /// Factory method for identity with provided network credentials.
        /// </summary>
#pragma warning disable CA1062
        [NotNull]
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static UserIdentity CreateKerberosIdentity(
            [NotNull] NetworkCredential2 networkCredential)
        {
            #region Contract

            // A null credential throws ArgumentNullException; a credential whose user name is null
            // or empty throws ArgumentException instead.
            Contract.Requires<ArgumentNullException>(networkCredential != null, nameof(networkCredential));
            Contract.Requires<ArgumentException>(
                !string.IsNullOrEmpty(networkCredential.UserName),
                "The user name must not be empty for a configured Kerberos user token.");

            #endregion

            // Both the custom-credential flag and the credential itself are set on the existing
            // Kerberos instance from the default constructor; the credential object is stored as
            // given, not copied by this code.
            var result = new UserIdentity
            {
                AnonymousTokenInfo = AnonymousTokenInfo.NotConfigured,
                KerberosTokenInfo =
                {
                    NetworkSecurity =
                    {
                        CustomNetworkCredential = true,
                        NetworkCredential = networkCredential,
                    },
                },
                UserNameTokenInfo = UserNameTokenInfo.NotConfigured,
                X509CertificateTokenInfo = X509CertificateTokenInfo.NotConfigured,
            };
            return result;
        }
#pragma warning restore CA1062

        /// <summary>
        /// Factory method for user name identity.
        /// </summary>
        [NotNull]
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        public static UserIdentity CreateUserNameIdentity(
            [NotNull] string userName,
            [NotNull] string password)
        {
            #region Contract

            // Both strings must be non-null, and the next contract also needs at least one of them
            // non-empty: ("", "secret") passes, ("user", "") passes, ("", "") throws
            // ArgumentException.
            Contract.Requires<ArgumentNullException>(userName != null, nameof(userName));
            Contract.Requires<ArgumentNullException>(password != null, nameof(password));
            Contract.Requires<ArgumentException>(
                (!string.IsNullOrEmpty(userName)) || (!string.IsNullOrEmpty(password)),
                "Either the user name, or the password (or both) must not be empty for a configured user name identity.");

            #endregion

            // Unlike the other factories, the user name member gets a brand-new instance built
            // from the two strings instead of having the default one edited in place.
            var result = new UserIdentity
            {
                AnonymousTokenInfo = AnonymousTokenInfo.NotConfigured,
                KerberosTokenInfo = KerberosTokenInfo.NotConfigured,
                UserNameTokenInfo = new UserNameTokenInfo(userName, password),
                X509CertificateTokenInfo = X509CertificateTokenInfo.NotConfigured,
            };
            return result;
        }

        /// <summary>
        /// Factory method for X.509v3 identity.
        /// </summary>
        [NotNull]
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        public static UserIdentity CreateX509CertificateIdentity(
            [NotNull] string fileName,
            [NotNull] string password)
        {
            #region Contract

            // The password may be empty but not null; only the file name must be non-empty.
            Contract.Requires<ArgumentNullException>(fileName != null, nameof(fileName));
            Contract.Requires<ArgumentNullException>(password != null, nameof(password));
            Contract.Requires<ArgumentException>(
                !string.IsNullOrEmpty(fileName),
                "The name of a certificate file must not be empty for a configured X509 certificate token.");

            #endregion

            // The X.509 member left by the default constructor gets its FileName and Password set
            // in place by the nested initializer.
            var result = new UserIdentity
            {
                AnonymousTokenInfo = AnonymousTokenInfo.NotConfigured,
                KerberosTokenInfo = KerberosTokenInfo.NotConfigured,
                UserNameTokenInfo = UserNameTokenInfo.NotConfigured,
                X509CertificateTokenInfo = {FileName = fileName, Password = password},
            };
            return result;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// A new default instance of <see cref="UserIdentity"/>.
        /// </summary>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        // ReSharper disable once UnusedMember.Global
        public static UserIdentity Default
        {
            // Builds a new instance on every access, so callers can change the result without
            // affecting anyone else who reads Default.
            get { return new UserIdentity(); }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Determines whether the specified <see cref="Object"/> is equal to the current <see cref="Object"/>.
        /// </summary>
        public override bool Equals(object obj)
        {
            // A null argument is never equal, and the same reference always is.
            if (ReferenceEquals(null, obj))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // Requires the exact same runtime type, so a derived instance never equals a plain
            // UserIdentity even when all four token infos match; the cast below relies on this
            // check.
            if (obj.GetType() != GetType())
                return false;
            return MembersEqual((UserIdentity) obj);
        }

        /// <summary>
        /// Returns a hash code for the current instance.
        /// </summary>
        public override int GetHashCode()
        {
            // Combines the four member hashes with the same members MembersEqual compares, so
            // equal identities hash alike; unchecked lets the multiply wrap on overflow. With
            // member hashes 1, 2, 3 and 4 the steps give 397, 399, 158403, 158400, 62884800 and
            // finally 62884804.
            unchecked
            {
                var result = AnonymousTokenInfo.GetHashCode();
                result = (result * 397) ^ KerberosTokenInfo.GetHashCode();
                result = (result * 397) ^ UserNameTokenInfo.GetHashCode();
                result = (result * 397) ^ X509CertificateTokenInfo.GetHashCode();
                return result;
            }
        }

        /// <summary>
        /// Overrides this instance by setting the members that are configured in the other instance.
        /// </summary>
#pragma warning disable CA1062
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public void OverrideBy([NotNull] UserIdentity other)
        {
            #region Contract

            // A null argument fails the contract before any member of it is read.
            Contract.Requires<ArgumentNullException>(other != null, nameof(other));

            #endregion

            // Only configured members of the other identity are taken; unconfigured ones leave
            // this instance's value untouched. Each taken member goes through its copy
            // constructor, so this identity holds a new object rather than the other's, and since
            // that object is never reference-equal to the current one, each copy raises
            // PropertyChanged.
            if (other.AnonymousTokenInfo.IsConfigured)
                AnonymousTokenInfo = new AnonymousTokenInfo(other.AnonymousTokenInfo);

            if (other.KerberosTokenInfo.IsConfigured)
                KerberosTokenInfo = new KerberosTokenInfo(other.KerberosTokenInfo);

            if (other.UserNameTokenInfo.IsConfigured)
                UserNameTokenInfo = new UserNameTokenInfo(other.UserNameTokenInfo);

            if (other.X509CertificateTokenInfo.IsConfigured)
                X509CertificateTokenInfo = new X509CertificateTokenInfo(other.X509CertificateTokenInfo);
        }
#pragma warning restore CA1062

        /// <summary>
        /// Returns a <see cref="String"/> that represents the current <see cref="Object"/>.
        /// </summary>
        [NotNull]
        public override string ToString()
        {
            // Lists the configured kinds in fixed order: with Kerberos and user name configured
            // the result is "(Kerberos, UserName)", and with none configured it is "()".
            var tokens = new List<string>();
            if (AnonymousTokenInfo.IsConfigured)
                tokens.Add("Anonymous");
            if (KerberosTokenInfo.IsConfigured)
                tokens.Add("Kerberos");
            if (UserNameTokenInfo.IsConfigured)
                tokens.Add("UserName");
            if (X509CertificateTokenInfo.IsConfigured)
                tokens.Add("X509Certificate");
// ReSharper disable once CoVariantArrayConversion
            return string.Format(CultureInfo.InvariantCulture, "({0})", string.Join(", ", tokens));
        }

        #endregion

        #region Public Events

        // Handlers are excluded from serialization, so a deserialized instance starts with no
        // subscribers.
        [NonSerialized]
        private PropertyChangedEventHandler _PropertyChanged;

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        [Description("Occurs when a property value changes.")]
        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                // Lock-free subscribe: builds the combined delegate from a snapshot and stores it
                // only if the field still holds that snapshot; if another thread changed it in
                // between, CompareExchange returns the newer value and the loop retries with it,
                // so no handler is lost.
                var original = _PropertyChanged;
                PropertyChangedEventHandler check;
                do
                {
                    check = original;
                    var sum = (PropertyChangedEventHandler) Delegate.Combine(check, value);
                    original = Interlocked.CompareExchange(ref _PropertyChanged, sum, check);
                } while (original != check);
            }

            remove
            {
                // Same compare-and-retry loop as add, using Delegate.Remove; removing a handler
                // that was never added leaves the list as it was.
                var original = _PropertyChanged;
                PropertyChangedEventHandler check;
                do
                {
                    check = original;
                    var sum = (PropertyChangedEventHandler) Delegate.Remove(check, value);
                    original = Interlocked.CompareExchange(ref _PropertyChanged, sum, check);
                } while (original != check);
            }
        }

        #endregion

        #region Interface _UserIdentity implementation

        string _UserIdentity.DisplayString
        {
            // The COM display string is the same text ToString produces, such as "(Anonymous)".
            get { return ToString(); }
        }

        string _UserIdentity.StandardName
        {
            // Forwards both directions to the explicit _Parameters implementation inherited from
            // the base class, so COM clients see the same name through either interface.
            get { return ((_Parameters)this).StandardName; }
            set { ((_Parameters)this).StandardName = value; }
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// Compares the other object's value with the own value, and returns a value indicating whether they are equal,
        /// used in method <see cref="Equals(object)"/>.
        /// </summary>
#pragma warning disable CA1062
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool MembersEqual([NotNull] UserIdentity other)
        {
            #region Contract

            // Called from Equals only after the type check, but it also guards against null when a
            // derived class calls it directly.
            Contract.Requires<ArgumentNullException>(other != null, nameof(other));

            #endregion

            // Compares in the same order as GetHashCode and stops at the first member that
            // differs; each comparison uses that token info's own Equals.
            return AnonymousTokenInfo.Equals(other.AnonymousTokenInfo) &&
                   KerberosTokenInfo.Equals(other.KerberosTokenInfo) &&
                   UserNameTokenInfo.Equals(other.UserNameTokenInfo) &&
                   X509CertificateTokenInfo.Equals(other.X509CertificateTokenInfo);
        }
#pragma warning restore CA1062

        [SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed")]
        protected virtual void OnPropertyChanged([CanBeNull] [CallerMemberName] string propertyName = null)
        {
            // Reading the field once into a local means a handler removed on another thread
            // between the null check and the call cannot cause a NullReferenceException.
            var propertyChanged = _PropertyChanged;
            if (propertyChanged != null)
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        // The Reset and ShouldSerialize methods follow the System.ComponentModel naming pattern
        // that property descriptors look up by reflection, letting a designer restore each member
        // to its default value and decide whether to persist it.
        protected void ResetAnonymousTokenInfo()
        {
            AnonymousTokenInfo = DefaultAnonymousTokenInfo;
        }

        protected void ResetKerberosTokenInfo()
        {
            KerberosTokenInfo = DefaultKerberosTokenInfo;
        }

        protected void ResetUserNameTokenInfo()
        {
            UserNameTokenInfo = DefaultUserNameTokenInfo;
        }

        protected void ResetX509CertificateTokenInfo()
        {
            X509CertificateTokenInfo = DefaultX509CertificateTokenInfo;
        }

        protected bool ShouldSerializeAnonymousTokenInfo()
        {
            // Returns true when the current member differs from the default per the token info
            // type's != operator; the default is fetched anew on each call.
            return AnonymousTokenInfo != DefaultAnonymousTokenInfo;
        }

        protected bool ShouldSerializeKerberosTokenInfo()
        {
            return KerberosTokenInfo != DefaultKerberosTokenInfo;
        }

        protected bool ShouldSerializeUserNameTokenInfo()
        {
            return UserNameTokenInfo != DefaultUserNameTokenInfo;
        }

        protected bool ShouldSerializeX509CertificateTokenInfo()
        {
            return X509CertificateTokenInfo != DefaultX509CertificateTokenInfo;
        }

        #endregion

        #region Private fields

        // Backing fields for the four public properties; the setters' contracts and the
        // constructor's assignments keep them non-null after construction, which Equals,
        // GetHashCode and ToString depend on.
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private AnonymousTokenInfo _anonymousTokenInfo;

        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private KerberosTokenInfo _kerberosTokenInfo;

        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private UserNameTokenInfo _userNameTokenInfo;

        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private X509CertificateTokenInfo _x509CertificateTokenInfo;

        #endregion

        #region Private Properties

        // Together these defaults make a default-constructed identity hold
        // AnonymousTokenInfo.Configured and NotConfigured for the other three kinds.
        [NotNull]
        private static AnonymousTokenInfo DefaultAnonymousTokenInfo
        {
            get { return AnonymousTokenInfo.Configured; }
        }

        [NotNull]
        private static KerberosTokenInfo DefaultKerberosTokenInfo
        {
            get { return KerberosTokenInfo.NotConfigured; }
        }

        [NotNull]
        private static UserNameTokenInfo DefaultUserNameTokenInfo
        {
            get { return UserNameTokenInfo.NotConfigured; }
        }

        [NotNull]
        private static X509CertificateTokenInfo DefaultX509CertificateTokenInfo
        {
            get { return X509CertificateTokenInfo.NotConfigured; }
        }

        #endregion

        #region Internal Properties

        /// <summary>
        /// List of token infos.
        /// </summary>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        internal TokenInfoCollection TokenInfos
        {
            get
            {
                // Builds a new collection on each read in the order anonymous, user name, X.509,
                // Kerberos, which differs from field order; all four are included whether
                // configured or not, and the same token info objects are added rather than copies.
                var result = new TokenInfoCollection
                {
                    AnonymousTokenInfo,
                    UserNameTokenInfo,
                    X509CertificateTokenInfo,
                    KerberosTokenInfo,
                };
                return result;
            }
        }

        #endregion

        #region Public properties

        /// <summary>
        /// An anonymous token info.
        /// </summary>
        /// <exception cref="ArgumentNullException">
        ///   The value is <b>null</b>.
        /// </exception>
        [Description("An anonymous token info.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [RefreshProperties(RefreshProperties.All)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [ValidValues("BriviNex.BaseLibFactory.IdentityModel.User.AnonymousTokenInfoInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues(typeof(AnonymousTokenInfo))]
        public AnonymousTokenInfo AnonymousTokenInfo
        {
            get { return _anonymousTokenInfo; }
            set
            {
                #region Contract

                // Null throws ArgumentNullException, keeping the field's non-null rule that Equals
                // and GetHashCode rely on.
                Contract.Requires<ArgumentNullException>(value != null, nameof(value));

                #endregion

                // Reference equality, not Equals, decides whether to skip: assigning the same
                // object raises nothing, while a distinct but equal object is stored and raises
                // PropertyChanged.
                if (ReferenceEquals(value, _anonymousTokenInfo))
                    return;
                _anonymousTokenInfo = value;
                // CallerMemberName supplies "AnonymousTokenInfo" as the property name; the other
                // three setters raise their own names the same way.
                OnPropertyChanged();
            }
        }
        
        /// <summary>
        /// A Kerberos (issued) token info.
        /// </summary>
        /// <exception cref="ArgumentNullException">
        ///   The value is <b>null</b>.
        /// </exception>
        [Description("A Kerberos (issued) token info.")]
        [CLSCompliant(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [RefreshProperties(RefreshProperties.All)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [ValidValues("BriviNex.BaseLibFactory.IdentityModel.User.KerberosTokenInfoInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues(typeof(KerberosTokenInfo))]
        public KerberosTokenInfo KerberosTokenInfo
        {
            get { return _kerberosTokenInfo; }
            set
            {
                #region Contract

                // The Kerberos setter follows the same pattern: reject null, skip the very same
                // reference, otherwise store and notify.
                Contract.Requires<ArgumentNullException>(value != null, nameof(value));

                #endregion

                if (ReferenceEquals(value, _kerberosTokenInfo))
                    return;
                _kerberosTokenInfo = value;
                OnPropertyChanged();
            }
        }
        
        /// <summary>
        /// A user name token info (with optional password).
        /// </summary>
        /// <exception cref="ArgumentNullException">
        ///   The value is <b>null</b>.
        /// </exception>
        [Description("A user name token info (with optional password).")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [RefreshProperties(RefreshProperties.All)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [ValidValues("BriviNex.BaseLibFactory.IdentityModel.User.UserNameTokenInfoInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues(typeof(UserNameTokenInfo))]
        public UserNameTokenInfo UserNameTokenInfo
        {
            get { return _userNameTokenInfo; }
            set
            {
                #region Contract

                // The user name setter follows the same pattern as the others: reject null, skip
                // the very same reference, otherwise store and notify.
                Contract.Requires<ArgumentNullException>(value != null, nameof(value));

                #endregion

                if (ReferenceEquals(value, _userNameTokenInfo))
                    return;
                _userNameTokenInfo = value;
                OnPropertyChanged();
            }
        }
        
        /// <summary>
        /// A token info represented by an X.509 certificate.
        /// </summary>
        /// <exception cref="ArgumentNullException">
        ///   The value is <b>null</b>.
        /// </exception>
        [Description("A token info represented by an X.509 certificate.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [RefreshProperties(RefreshProperties.All)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [ValidValues("BriviNex.BaseLibFactory.IdentityModel.User.X509CertificateTokenInfoInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues(typeof(X509CertificateTokenInfo))]
        public X509CertificateTokenInfo X509CertificateTokenInfo
        {
            get { return _x509CertificateTokenInfo; }
            set
            {
                #region Contract

                // The X.509 setter follows the same pattern as the others: reject null, skip the
                // very same reference, otherwise store and notify.
                Contract.Requires<ArgumentNullException>(value != null, nameof(value));

                #endregion

                if (ReferenceEquals(value, _x509CertificateTokenInfo))
                    return;
                _x509CertificateTokenInfo = value;
                OnPropertyChanged();
            }
        }

        #endregion

        #region Interface _UserIdentity Members

        Type _UserIdentity.GetType()
        {
            // Gives COM clients the runtime type through the interface; calling object.GetType
            // here avoids recursing into this explicit member.
            return GetType();
        }

        #endregion

        #region Operator overloads

        /// <summary>
        /// Determines whether the specified <see cref="System.Object"/>s are equal.
        /// </summary>
        public static bool operator ==([CanBeNull] UserIdentity left, [CanBeNull] UserIdentity right)
        {
            // object.Equals treats two nulls as equal and one null as unequal, and otherwise calls
            // the overridden Equals, so == compares content and not references.
            return object.Equals(left, right);
        }

        /// <summary>
        /// Determines whether the specified <see cref="System.Object"/>s are not equal.
        /// </summary>
        public static bool operator !=([CanBeNull] UserIdentity left, [CanBeNull] UserIdentity right)
        {
            // Defined as the exact negation of ==, so the two operators can never both be true for
            // the same pair.
            return !object.Equals(left, right);
        }

        #endregion
    }

    // ----------------------------------------------------------------------------------------------------
}

using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Net;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Net;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Security
{
    #region class NetworkSecurity

    /// <summary>
    /// Security settings based on a network credential information.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("BEF2D6B7-4073-4590-AAAB-1072FAC8B015")]
    [ComDefaultInterface(typeof(_NetworkSecurity))]
    [ComVisible(true)]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [TypeConverter(typeof(NetworkSecurityConverter))]
    [Description("Security settings based on a network credential information.")]
    [Designable]
    [Instances(typeof(NetworkSecurity))]
    [Instances("BriviNex.BaseLibFactory.Security.NetworkSecurityInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidDataMemberTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [CLSCompliant(true)]
    [Serializable]
    [SecuritySafeCritical]
    public class NetworkSecurity : _NetworkSecurity, INotifyPropertyChanged, ISerializable
    {
        #region Public constants

        // Matches the empty string the converter turns into a default NetworkSecurity; no code
        // shown reads this constant.
        public const string DefaultAsString = "";
        // The parameterless constructor starts in custom-credential mode with empty credentials,
        // so a default instance reports IsNull as true and IsConfigured as false.
        public const bool DefaultCustomNetworkCredential = true;

        #endregion

        #region Private constants

        private const string NotConfiguredName = "NotConfigured";

        #endregion
        
        #region Construction and destruction

        /// <summary>
        /// Initializes a new instance of the <see cref="NetworkSecurity"/> class.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public NetworkSecurity()
            : this(DefaultCustomNetworkCredential, DefaultNetworkCredential)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NetworkSecurity"/> class.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public NetworkSecurity(bool customNetworkCredential)
            : this(customNetworkCredential, DefaultNetworkCredential)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NetworkSecurity"/> class.
        /// </summary>
        /// <param name="networkCredential">The network credential.</param>
        /// <param name="customNetworkCredential">If true, the NetworkCredential member contains the network credentials that are used to impersonate the client.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public NetworkSecurity(bool customNetworkCredential, [NotNull] NetworkCredential2 networkCredential)
        {
            // Throws before any assignment, so a half-built instance with a null credential is
            // never observed; the NetworkCredential setter checks null again.
            Requires.ArgumentNotNull(networkCredential, "networkCredential");

            // Raises PropertyChanged only when the value differs from the field's default of
            // false, and no handler can be attached yet inside the constructor.
            CustomNetworkCredential = customNetworkCredential;
            // Goes through the setter so this instance subscribes to the credential's
            // PropertyChanged; assigning the field directly would lose change forwarding.
            NetworkCredential = networkCredential;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NetworkSecurity"/> class with serialized data.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected NetworkSecurity([NotNull] SerializationInfo info, StreamingContext context)
            : this()
        {
            Requires.ArgumentNotNull(info, "info");

            // Chains through this() first, so NetworkCredential already holds the shared default
            // before the three strings below are written into it.
            CustomNetworkCredential = info.GetBoolean("CustomNetworkCredential");
            // Mutates the object returned by NetworkCredential2.Empty instead of replacing it; if
            // Empty returns a shared instance, every deserialized object and every default would
            // share and overwrite the same credential.
            NetworkCredential.UserName = info.GetString("NetworkCredential.UserName");
            NetworkCredential.Password = info.GetString("NetworkCredential.Password");
            // The three keys must stay spelled exactly as in GetObjectData, or deserialization
            // throws SerializationException for a missing member.
            NetworkCredential.Domain = info.GetString("NetworkCredential.Domain");
        }

        #endregion

        #region Static methods

        /// <summary>
        /// Gets the value that represents a non-existed configuration.
        /// </summary>
        [NotNull]
        public static NetworkSecurity NotConfigured
        {
            // Returns a new instance on every call, so callers can mutate it freely, but
            // comparisons must use == or Equals, never ReferenceEquals.
            get { return new NetworkSecurity(); }
        }

        /// <summary>
        /// Implements the operator ==.
        /// </summary>
        public static bool operator ==([CanBeNull] NetworkSecurity left, [CanBeNull] NetworkSecurity right)
        {
            // Delegates to object.Equals(a, b), which handles nulls and then calls the virtual
            // Equals; two nulls compare equal.
            return Equals(left, right);
        }

        /// <summary>
        /// Implements the operator !=.
        /// </summary>
        public static bool operator !=([CanBeNull] NetworkSecurity left, [CanBeNull] NetworkSecurity right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        /// Gets the default value of the NetworkCredential property.
        /// </summary>
        [NotNull]
        protected static NetworkCredential2 DefaultNetworkCredential
        {
            // Every default constructor and ResetNetworkCredential assign whatever this returns,
            // so the sharing behaviour of NetworkCredential2.Empty decides whether instances alias
            // each other.
            get { return NetworkCredential2.Empty; }
        }

        /// <summary>
        /// Create a user string from the specified domain and user name.
        /// </summary>
        [NotNull]
        private static string MakeUserString([NotNull] string domain, [NotNull] string userName)
        {
            // A domain of "PLANT" with user "op1" gives PLANT\op1; an empty domain gives just op1
            // with no leading backslash.
            if (!domain.IsEmpty())
            {
                return domain + @"\" + userName;
            }
            else
            {
                return userName;
            }
        }

        #endregion
        
        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether the user identity specified by NetworkCredential will be used to impersonate the client.
        /// </summary>
        [DefaultValue(DefaultCustomNetworkCredential)]
        [RefreshProperties(RefreshProperties.All)]
        [PropertyBehavior(true)]
        [Description("Determines whether a client identity specified by NetworkCredential will be used to impersonate the client.")]
        [ValidValue(DefaultCustomNetworkCredential)]
        [ValidValue(false)]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard",
            MessageId="CheckSpelling_NetworkCredential")]
        public bool CustomNetworkCredential
        {
            get { return _customNetworkCredential; }
            set
            {
                // Skipping equal values prevents redundant notifications, which matters because
                // IsCurrentUser writes through this setter.
                if (value == _customNetworkCredential)
                    return;

                _customNetworkCredential = value;
                // RefreshProperties.All makes the designer re-read IsCurrentUser, IsNull and
                // IsConfigured, which all derive from this flag.
                OnPropertyChanged(propertyName: "CustomNetworkCredential");
            }
        }

        /// <summary>
        /// Gets a value indicating whether this network security is (sufficiently) configured.
        /// </summary>
        [DefaultValue(false)]
        [Category("Classification")]
        [Browsable(false)]
        [Description("Determines whether the network security is (sufficiently) configured.")]
        public bool IsConfigured
        {
            get
            {
                // A current-user setting needs no stored credentials, so it always counts as
                // configured.
                if (!CustomNetworkCredential)
                    return true;

                // Only the user name is required; an empty password or domain still counts as
                // configured.
                return !string.IsNullOrEmpty(NetworkCredential.UserName);
            }
        }

        /// <summary>
        /// Gets a value indicating whether this network security is a current user security.
        /// </summary>
        [DefaultValue(false)]
        [Category("Classification")]
        [PropertyBehavior(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("Determines whether this network security determines a current user.")]
        public bool IsCurrentUser
        {
            get
            {
                // This is the inverse of CustomNetworkCredential and has no storage of its own, so
                // it is hidden from designer serialization to avoid persisting the same state
                // twice.
                return !CustomNetworkCredential;
            }
            set
            {
                CustomNetworkCredential = !value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this network security is a null security, i.e. impersonating nobody.
        /// </summary>
        [DefaultValue(true)]
        [Category("Classification")]
        [RefreshProperties(RefreshProperties.All)]
        [Description("Determines whether this network security is a null security.")]
        [ValidValue(true)]
        [ValidValue(false)]
        public bool IsNull
        {
            // Null means custom mode with all three strings empty; current-user mode is never null
            // even when the credential strings are empty.
            get { return CustomNetworkCredential && NetworkCredential.Domain.IsEmpty() && NetworkCredential.UserName.IsEmpty() && NetworkCredential.Password.IsEmpty(); }
        }
        
        /// <summary>
        /// Gets or sets the network credentials that are used to impersonate the client.
        /// </summary>
        /// <remarks>
        /// A <see cref="NetworkCredential2">NetworkCredential2 object</see>.
        /// </remarks>
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Description("The identity of the security token.")]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public NetworkCredential2 NetworkCredential
        {
            get { return _networkCredential; }
            set
            {
                Requires.ArgumentNotNull(value, "value");

                // Reassigning the same instance returns early so the handler is not subscribed
                // twice, which would double every forwarded notification.
                if (ReferenceEquals(value, _networkCredential))
                    return;

                // Null only during the first assignment from a constructor, because the field
                // starts unset.
                if (_networkCredential != null)
                    _networkCredential.PropertyChanged -= NetworkCredentialOnPropertyChanged;

                _networkCredential = value;
                // Assigning a credential raises no PropertyChanged of its own; only later changes
                // inside the credential are forwarded.
                _networkCredential.PropertyChanged += NetworkCredentialOnPropertyChanged;
            }
        }

        #endregion

        #region Event dispatchers

        private void NetworkCredentialOnPropertyChanged(
            [NotNull] object sender, [NotNull] PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Prefixes the inner property name, so a UserName change arrives as
            // "NetworkCredential.UserName".
            OnPropertyChanged("NetworkCredential." + propertyChangedEventArgs.PropertyName);
        }

        #endregion

        #region Event-invoking methods

        /// <summary>
        /// Raises the <see cref="PropertyChanged"/> event.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed")]
        protected virtual void OnPropertyChanged([CanBeNull] [CallerMemberName] string propertyName = null)
        {
            // Copying to a local first avoids a race where the last handler unsubscribes between
            // the null check and the invoke.
            var eventHandler = PropertyChanged;
            if (eventHandler != null)
                eventHandler(this, new PropertyChangedEventArgs(propertyName));
        }
        
        #endregion

        #region Event declarations

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        [field: NonSerialized]
        [Description("Occurs when a property value changes.")]
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Object methods

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // Exact type match, so a subclass never equals a base instance even with identical
            // members; this keeps Equals symmetric.
            if (obj.GetType() != this.GetType())
                return false;
            return MembersEqual((NetworkSecurity) obj);
        }
        
        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                int hashCode = 0;
                // ReSharper disable NonReadonlyFieldInGetHashCode
                hashCode = (hashCode*397) ^ CustomNetworkCredential.GetHashCode();
                // The hash depends on mutable state, so an instance used as a dictionary key or
                // hash-set entry must not be changed afterwards.
                hashCode = (hashCode*397) ^ (NetworkCredential).GetHashCode();
                // ReSharper restore NonReadonlyFieldInGetHashCode
                return hashCode;
            }
        }

        /// <summary>
        /// Returns a string representation of this object.
        /// </summary>
        /// <returns>
        /// A string representing this object.
        /// </returns>
        [NotNull]
        public override string ToString()
        {
            if (!IsConfigured)
                return NotConfiguredName;

            if (IsCurrentUser)
                return "CurrentUser";

            // Quotes the result so a user named "CurrentUser" or "NotConfigured" cannot be
            // mistaken for the two fixed labels returned above; a null domain or user is treated
            // as empty.
            return '"' + MakeUserString(NetworkCredential.Domain ?? "", NetworkCredential.UserName ?? "") + '"';
        }

        #endregion

        #region Object interface implementation methods

        /// <summary>
        /// Gets the credentials.
        /// </summary>
        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        public ICredentials GetCredentials()
        {
            // Returning null means "no credentials" and lets callers fall back to anonymous access
            // instead of sending empty custom credentials.
            if (!IsConfigured)
                return null;

            if (CustomNetworkCredential)
                return NetworkCredential;

            // Current-user mode hands over the process security context instead of the stored
            // strings, which are ignored in this mode.
            return CredentialCache.DefaultCredentials;
        }
        
        /// <summary>
        /// Fills the object with serialization information.
        /// </summary>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public virtual void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            // Contract.Requires is enforced only when Code Contracts rewriting is enabled, so
            // without it a null info fails on the first AddValue.
            Contract.Requires(info != null);

            info.AddValue("CustomNetworkCredential", CustomNetworkCredential);
            info.AddValue("NetworkCredential.Domain", NetworkCredential.Domain);
            info.AddValue("NetworkCredential.UserName", NetworkCredential.UserName);
            // The password is written as stored, so it ends up in the serialized stream in clear
            // text.
            info.AddValue("NetworkCredential.Password", NetworkCredential.Password);
        }

        #endregion

        #region Explicit _NetworkSecurity interface implementations

        string _NetworkSecurity.DisplayString
        {
            get { return ToString(); }
        }
        
        Type _NetworkSecurity.GetType()
        {
            return GetType();
        }

        #endregion
        
        #region Private methods

        /// <summary>
        /// Compares member values of the current object and of the "other" object.
        /// </summary>
        /// <param name="other">Another instance of this object.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool MembersEqual([NotNull] NetworkSecurity other)
        {
            Requires.ArgumentNotNull(other, "other");

            // Compares the credential by value through NetworkCredential2.Equals, which
            // GetHashCode must stay consistent with.
            return
                CustomNetworkCredential.Equals(other.CustomNetworkCredential)
                && (NetworkCredential).Equals(other.NetworkCredential);

        }
        
        #endregion

        #region Private methods supporting the PersistableObject functionality

        /// <summary>
        /// Resets the <see cref="NetworkCredential"/> property to its default value.
        /// </summary>
        protected void ResetNetworkCredential()
        {
            // Goes through the setter so event subscriptions are moved to the new credential.
            NetworkCredential = DefaultNetworkCredential;
        }

        /// <summary>
        /// Determines whether to persist the <see cref="NetworkCredential"/> property.
        /// </summary>
        protected bool ShouldSerializeNetworkCredential()
        {
            // The designer writes the credential only when at least one string is non-empty, which
            // matches the IsNull check for custom mode.
            return
                !String.IsNullOrEmpty(NetworkCredential.Domain)
                || !String.IsNullOrEmpty(NetworkCredential.UserName)
                || !String.IsNullOrEmpty(NetworkCredential.Password)
                ;
        }
        
        #endregion

        #region Instance fields (serialized)

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _customNetworkCredential;

        // NonSerialized because GetObjectData writes the three strings itself; the deserialization
        // constructor rebuilds the credential from those strings.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        [NonSerialized]
        private NetworkCredential2 _networkCredential;

        #endregion
    }

    #endregion

    #region class NetworkSecurityConverter

    /// <summary>
    /// Type converter for the <see cref="NetworkSecurity"/> class.
    /// </summary>
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class NetworkSecurityConverter : ExpandableObjectConverter
    {
        #region Public methods

        /// <summary>
        /// Determines whether this converter can convert the object to the specified type, using the specified context.
        /// </summary>
        /// <returns>
        /// true if this converter can perform the conversion; otherwise, false.
        /// </returns>
        /// <param name="context">An <see cref="T:System.ComponentModel.ITypeDescriptorContext"/> that provides a format context that can be used to extract additional information about the environment from which this converter is invoked. This parameter or properties of this parameter can be null.</param>
        /// <param name="destinationType">A <see cref="T:System.Type"/> that represents the type you want to convert to.</param>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override bool CanConvertTo([CanBeNull] ITypeDescriptorContext context, Type destinationType)
        {
            // Advertising InstanceDescriptor lets designer code generation emit a constructor call
            // for this value.
            if (destinationType == typeof(InstanceDescriptor))
                return true;

            return base.CanConvertTo(context, destinationType);
        }

        /// <summary>
        /// Converts the given object to the type of this converter, using the specified context and culture information.
        /// </summary>
        /// <returns>
        /// An <see cref="T:System.Object"/> that represents the converted value.
        /// </returns>
        /// <exception cref="T:System.NotSupportedException">The conversion cannot be performed.</exception>
        /// <param name="context">An <see cref="T:System.ComponentModel.ITypeDescriptorContext"/> that provides a format context that can be used to extract additional information about the environment from which this converter is invoked. This parameter or properties of this parameter can be null.</param>
        /// <param name="culture">The <see cref="T:System.Globalization.CultureInfo"/> to use as the current culture.</param>
        /// <param name="value">The <see cref="T:System.Object"/> to convert.</param>
        [SuppressMessage("Microsoft.Performance", "CA1820:TestForEmptyStringsUsingStringLength")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // An empty string converts to a default instance, mirroring DefaultAsString; any other
            // string is passed to the base converter.
            if (value is string && (string) value == "")
            {
                // Empty null network security
                return new NetworkSecurity();
            }

            return base.ConvertFrom(context, culture, value);
        }


        /// <summary>
        /// Converts the given object to the specified type, using the specified context and culture information.
        /// </summary>
        /// <returns>
        /// An <see cref="T:System.Object"/> that represents the converted value.
        /// </returns>
        /// <exception cref="T:System.NotSupportedException">The conversion cannot be performed.</exception>
        /// <param name="context">An <see cref="T:System.ComponentModel.ITypeDescriptorContext"/> that provides a format context that can be used to extract additional information about the environment from which this converter is invoked. This parameter or properties of this parameter can be null.</param>
        /// <param name="culture">A <see cref="T:System.Globalization.CultureInfo"/>. If null is passed, the current culture is assumed.</param>
        /// <param name="value">The <see cref="T:System.Object"/> to convert.</param>
        /// <param name="destinationType">The <see cref="T:System.Type"/> to convert the value parameter to.</param>
        [SecuritySafeCritical]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override object ConvertTo([CanBeNull] ITypeDescriptorContext context, [CanBeNull] CultureInfo culture, [CanBeNull] object value, Type destinationType)
        {
            var networkSecurity = value as NetworkSecurity;

            // A null value is allowed through and handled per destination type below; any non-null
            // value that is not a NetworkSecurity throws.
            if (value != null && networkSecurity == null)
            {
                throw new ArgumentException(
                    string.Format(CultureInfo.CurrentCulture,
                        "The value passed to a type converter is not a NetworkSecurity, but a '{0}'.", value.GetType()),
                    "value");
            }

            if (destinationType == typeof(InstanceDescriptor))
            {

                ConstructorInfo constructorInfo;

                // A null value produces an empty string even though an InstanceDescriptor was
                // requested.
                if (value == null)
                {
                    return string.Empty;
                }
                else if (networkSecurity.IsNull)
                {
                    // A null security maps to the parameterless constructor, which recreates
                    // custom mode with empty credentials.
                    constructorInfo = typeof(NetworkSecurity).GetConstructor(Type.EmptyTypes);
                    return new InstanceDescriptor(constructorInfo, new object[0]);
                }
                else
                {
                    if (networkSecurity.CustomNetworkCredential)
                    {
                        if (!string.IsNullOrEmpty(networkSecurity.NetworkCredential.Domain))
                        {
                            // Looks up a (string, string, string) constructor, which the class
                            // shown does not declare; GetConstructor then returns null and the
                            // InstanceDescriptor is built with a null member.
                            constructorInfo = typeof (NetworkSecurity).GetConstructor(
                                new[] {typeof (string), typeof (string), typeof (string)});
                            var args3 = new object[]
                            {
                                networkSecurity.NetworkCredential.UserName,
                                networkSecurity.NetworkCredential.Password,
                                networkSecurity.NetworkCredential.Domain
                            };
                            return new InstanceDescriptor(constructorInfo, args3);
                        }
                        else
                        {
                            constructorInfo = typeof(NetworkSecurity).GetConstructor(
                                new[] { typeof(string), typeof(string) });
                            var args2 = new object[]
                            {
                                networkSecurity.NetworkCredential.UserName,
                                networkSecurity.NetworkCredential.Password
                            };
                            return new InstanceDescriptor(constructorInfo, args2);
                        }
                    }
                    else
                    {
                        // CustomNetworkCredential == false
                        constructorInfo = typeof(NetworkSecurity).GetConstructor(
                            new[] { typeof(bool) });
                        // Always passes false here, so the bool constructor recreates current-user
                        // mode with default credentials.
                        var args1 = new object[] { networkSecurity.CustomNetworkCredential };
                        return new InstanceDescriptor(constructorInfo, args1);
                    }
                }
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }

        #endregion
    }

    #endregion
}

using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Design;
using System.Globalization;
using System.IdentityModel.Selectors;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.IdentityModel.User
{
	/// <summary>
	///   A token info represented by an X.509 certificate.
	/// </summary>
	[Serializable]
	[Description("A token info represented by an X.509 certificate.")]
	[Designable]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	[GuidAttribute("0734BCFD-6F75-4F91-94C7-77E234800148")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof(_X509CertificateTokenInfo))]
	[ComVisible(true)]
	[SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
	[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Instances("BriviNex.BaseLibFactory.IdentityModel.User.X509CertificateTokenInfoInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Instances(typeof(X509CertificateTokenInfo))]
	[CLSCompliant(true)]
	[SecuritySafeCritical]
	// ReSharper disable once RedundantExtendsListEntry
	public class X509CertificateTokenInfo : TokenInfo, _X509CertificateTokenInfo, INotifyPropertyChanged
	{
		#region Initialization

		/// <summary>
		///   Initializes the instance.
		/// </summary>
		/// <remarks>
		///   <para>
		///     The default value of <see cref="FileName"/> property is an empty string.
		///   </para>
		/// </remarks>
		// ReSharper disable RedundantNameQualifier
		// ReSharper disable once VirtualMemberCallInContructor - This is safe here.
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public X509CertificateTokenInfo()
			: this("", "")
		{
			// The chained constructor already assigns the same flags, so this second assignment
			// matches the value and raises no event.
			KeyStorageFlags = X509KeyStorageFlags.MachineKeySet | X509KeyStorageFlags.Exportable;
		}

		// ReSharper restore RedundantNameQualifier

		/// <summary>
		///   Initializes the instance.
		/// </summary>
		/// <param name="fileName">
		///   Name of a certificate file. Cannot be <b>null</b>.
		/// </param>
		/// <param name="password">
		///   Password required to access the X.509 certificate data. Cannot be <b>null</b>.
		/// </param>
		// ReSharper disable once VirtualMemberCallInContructor - This is safe here.
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public X509CertificateTokenInfo([NotNull] string fileName, [NotNull] string password)
		{
			// Contract
			if (fileName == null)
				throw new ArgumentNullException(nameof(fileName));

			if (password == null)
				throw new ArgumentNullException(nameof(password));

			// Null is rejected before any assignment, so FileName and Password are never null;
			// hashing, comparison and IsConfigured depend on that.
			FileName = fileName;
			// The default flags give machine-level private key storage with an exportable key;
			// they are used when the certificate file is loaded in CreateSecurityTokenProvider.
			KeyStorageFlags = X509KeyStorageFlags.MachineKeySet | X509KeyStorageFlags.Exportable;
			Password = password;
		}

		/// <summary>
		///   Copy constructor.
		/// </summary>
		public X509CertificateTokenInfo([NotNull] X509CertificateTokenInfo x509CertificateTokenInfo)
			: this(x509CertificateTokenInfo.FileName, x509CertificateTokenInfo.Password)
		{
			KeyStorageFlags = x509CertificateTokenInfo.KeyStorageFlags;
		}

		#endregion

		#region Public Static Properties

		/// <summary>
		///   A token info that is not configured.
		/// </summary>
		[NotNull]
		[InvalidValue(null, typeof(ArgumentNullException))]
		public static X509CertificateTokenInfo NotConfigured
		{
			// A new instance is built on each read, so changing one result never affects another.
			get { return new X509CertificateTokenInfo(); }
		}

		#endregion

		#region Public Methods

		/// <summary>
		///   Creates token provider for this token info.
		/// </summary>
		/// <remarks>
		///   See Windows Communication Foundation documentation for details on the operation.
		/// </remarks>
		[SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
		[SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
		[SecuritySafeCritical]
		public override SecurityTokenProvider CreateSecurityTokenProvider(TokenInfoPolicy tokenInfoPolicy)
		{
			// Only the file name decides whether the info is configured; an empty password is
			// allowed and is handed to the certificate loader as it is.
			if (!IsConfigured)
				throw new InvalidOperationException(Resource1.X509CertificateTokenInfo_CreateSecurityTokenProvider_NotConfigured);
			// The certificate is loaded from disk on every call, so a missing file, a wrong
			// password or unreadable data raises its exception here rather than when the
			// properties are set.
			var certificate = new X509Certificate2(FileName, Password, KeyStorageFlags);
			// The certificate is handed to the provider, and this method does not dispose it.
			return new X509SecurityTokenProvider(certificate);
		}

		/// <summary>
		///   Indicates whether the current object is equal to another object of the same type.
		/// </summary>
		/// <param name="obj">
		///   Object to compare with this instance.
		/// </param>
		/// <returns>
		///   True if the current object is equal to the other parameter; false otherwise.
		/// </returns>
		public override bool Equals([CanBeNull] object obj)
		{
			// Equality needs the exact runtime type, so instances of derived classes never equal
			// this type.
			if (ReferenceEquals(null, obj))
				return false;
			if (ReferenceEquals(this, obj))
				return true;
			if (obj.GetType() != GetType())
				return false;
			return MembersEqual((X509CertificateTokenInfo) obj);
		}

		/// <summary>
		///   Returns a hash code for this instance.
		/// </summary>
		/// <returns>
		///   Hash code that is suitable for use in hashing algorithms and data structures such as a hash table.
		/// </returns>
		public override int GetHashCode()
		{
			// Overflow is expected, so unchecked keeps a checked build from throwing. Example:
			// with hash values f for FileName, p for Password and k for the flags value, the
			// result is (((f * 397) ^ p) * 397) ^ k.
			unchecked
			{
				var result = 0;
				// KeyStorageFlags is part of both the hash and MembersEqual; because the fields are
				// mutable, changing one while the instance is a dictionary key makes it unreachable.
				result = (result * 397) ^ FileName.GetHashCode();
				result = (result * 397) ^ Password.GetHashCode();
				result = (result * 397) ^ (int) KeyStorageFlags;
				return result;
			}
		}

		/// <summary>
		///   Returns whether this token info is applicable in the given context.
		/// </summary>
		/// <param name="tokenInfoPolicy">
		///   Token info policy.
		/// </param>
		/// <returns>
		///   True if the token info is applicable; false otherwise.
		/// </returns>
		public override bool IsApplicable(TokenInfoPolicy tokenInfoPolicy)
		{
			// Contract
			if (tokenInfoPolicy == null)
				throw new ArgumentNullException(nameof(tokenInfoPolicy));

			// An instance with both file name and password empty is never applicable.
			return base.IsApplicable(tokenInfoPolicy) && !IsNull;
		}


		#endregion

		#region Public / Overridden Properties

		/// <summary>
		///   A value indicating WS-Security token profile of the token information.
		/// </summary>
		[DefaultValue("http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-x509-token-profile-1.0")]
		public override string TokenProfile
		{
			get { return "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-x509-token-profile-1.0"; }
		}

		#endregion

		#region Public Methods - Typical Overridden

		/// <summary>
		///   Returns a human-readable string that represents this instance.
		/// </summary>
		/// <returns>
		///   A string that represents this instance.
		/// </returns>
		[NotNull]
		public override string ToString()
		{
			// An info that has a password but an empty file name still counts as not configured
			// and shows the default standard name.
			if (!IsConfigured)
				return DefaultStandardName;
			var currentCulture = CultureInfo.CurrentCulture;
			// Only the file name is shown, wrapped in double quotes; the password never appears in
			// the display text.
			return string.Format(currentCulture, "\"{0}\"", FileName);
		}

		#endregion

		#region Public Operators

		/// <summary>
		///   Equality operator.
		/// </summary>
		/// <param name="left">
		///   Left operand.
		/// </param>
		/// <param name="right">
		///   Right operand.
		/// </param>
		/// <returns>
		///   True if the parameters are equal; false otherwise.
		/// </returns>
		public static bool operator ==([CanBeNull] X509CertificateTokenInfo left, [CanBeNull] X509CertificateTokenInfo right)
		{
			// object.Equals(object, object) handles nulls before calling the overridden Equals, so
			// two nulls compare equal.
			return Equals(left, right);
		}

		/// <summary>
		///   Inequality operator.
		/// </summary>
		/// <param name="left">
		///   Left operand.
		/// </param>
		/// <param name="right">
		///   Right operand.
		/// </param>
		/// <returns>
		///   True if the don't parameters are equal; false otherwise.
		/// </returns>
		public static bool operator !=([CanBeNull] X509CertificateTokenInfo left, [CanBeNull] X509CertificateTokenInfo right)
		{
			return !Equals(left, right);
		}

		#endregion

		#region Public Instance Properties

		/// <summary>
		///   Name of the file containing the X.509 certificate data.
		/// </summary>
		[Description("The name of a certificate file.")]
		[DefaultValue(DefaultFileName)]
		[RefreshProperties(RefreshProperties.All)]
		[Editor("System.Windows.Forms.Design.FileNameEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(UITypeEditor))]
		[ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
		[ValidValues(typeof(string))]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[PropertyBehavior(true)]
		[NotNull]
		public string FileName
		{
			get { return _fileName; }
			set
			{
				// Contract
				if (value == null)
					throw new ArgumentNullException(nameof(value));

				// Setting the current value again raises no event.
				if (value == _fileName)
					return;
				_fileName = value;
				OnPropertyChanged();
			}
		}

		/// <summary>
		///   A set of <see cref="X509KeyStorageFlags"/> enumeration values describing the location and export options of the
		///   private key of the X.509 certificate.
		/// </summary>
		[Description("Defines the location and export options of the private key of the X.509 certificate.")]
		[DefaultValue(DefaultKeyStorageFlags)]
		[Editor("BriviNex.BaseLib.Design.FlagsEnumEditor, BriviNex.BaseLibDesign, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
		[ValidValues(typeof(X509KeyStorageFlags))]
		[PropertyBehavior(true)]
		[SuppressMessage("Microsoft.Naming", "CA1726:UsePreferredTerms", MessageId = "Flags")]
		[SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
		public X509KeyStorageFlags KeyStorageFlags
		{
			get { return _keyStorageFlags; }
			set
			{
				// There is no null check here because this is an enum value; any combination of
				// flags, including values that are not defined, is stored without validation.
				if (value == _keyStorageFlags)
					return;
				_keyStorageFlags = value;
				OnPropertyChanged();
			}
		}

		/// <summary>
		///   The password required to access the X.509 certificate data.
		/// </summary>
		[Description("The password required to access the X.509 certificate data.")]
		[DefaultValue(DefaultPassword)]
		[RefreshProperties(RefreshProperties.All)]
		[ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
		[ValidValues(typeof(string))]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[PropertyBehavior(true)]
		[NotNull]
		public string Password
		{
			get { return _password; }
			set
			{
				// Contract
				if (value == null)
					throw new ArgumentNullException(nameof(value));

				if (value == _password)
					return;
				_password = value;
				OnPropertyChanged();
			}
		}

		#endregion

		#region Public Instance Properties - Redundant

		/// <summary>
		///   Determines whether the token info is (sufficiently) configured.
		/// </summary>
		[Description("Determines whether the token info is (sufficiently) configured.")]
		[Category("Classification")]
		[DefaultValue(false)]
		[Browsable(false)]
		public bool IsConfigured
		{
			// This is not the negation of IsNull: a password with an empty file name is neither
			// configured nor null.
			get { return !FileName.IsEmpty(); }
		}

		/// <summary>
		///   Determines whether the token info is a null token info.
		/// </summary>
		[Description("Determines whether the token info is a null token info.")]
		[Category("Classification")]
		[DefaultValue(true)]
		public bool IsNull
		{
			get { return FileName.IsEmpty() && Password.IsEmpty(); }
		}

		#endregion

		#region Public Constants

		/// <summary>
		///   The default file name (= <see cref="string.Empty"/>).
		/// </summary>
		public const string DefaultFileName = "";

		/// <summary>
		///   The default storage flags (= <c>X509KeyStorageFlags.MachineKeySet|X509KeyStorageFlags.Exportable</c>).
		/// </summary>
		[SuppressMessage("Microsoft.Naming", "CA1726:UsePreferredTerms", MessageId = "Flags")]
		public const X509KeyStorageFlags DefaultKeyStorageFlags = X509KeyStorageFlags.MachineKeySet | X509KeyStorageFlags.Exportable;

		/// <summary>
		///   The default password (= <see cref="string.Empty"/>).
		/// </summary>
		public const string DefaultPassword = "";

		/// <summary>
		///   The default standard name (= <c>"NotConfigured"</c>).
		/// </summary>
		public const string DefaultStandardName = "NotConfigured";

		#endregion

		#region Protected Methods

		/// <summary>
		///   Returns the default standard name.
		/// </summary>
		/// <returns>
		///   Returned value.
		/// </returns>
		protected override string GetDefaultStandardName()
		{
			return DefaultStandardName;
		}

		/// <summary>
		///   Determines whether the values of properties of this instance are equal to the values of the corresponding
		///   properties of another instance.
		/// </summary>
		/// <param name="other">
		///   Object to compare with for equality.
		/// </param>
		/// <returns>
		///   True if the properties are equal; false otherwise.
		/// </returns>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		protected bool MembersEqual([NotNull] X509CertificateTokenInfo other)
		{
			// Contract
			if ((object)other == null)
				throw new ArgumentNullException(nameof(other));

			// The comparison is ordinal and case-sensitive, so file paths that differ only in
			// letter case are not equal even where the file system treats them as the same file.
			return string.Equals(FileName, other.FileName) && string.Equals(Password, other.Password) &&
				KeyStorageFlags == other.KeyStorageFlags;
		}

		/// <summary>
		///   Raises the <see cref="PropertyChanged"/> event.
		/// </summary>
		/// <param name="propertyName">
		///   Parameter for the event.
		/// </param>
		[SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed")]
		protected virtual void OnPropertyChanged([CanBeNull] [CallerMemberName] string propertyName = null)
		{
			// Copying to a local keeps a handler removed at the same moment from causing a
			// NullReferenceException.
			var propertyChanged = _propertyChanged;
			if (propertyChanged == null)
				return;
			propertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}

		#endregion
	
		#region PropertyChanged Event

		/// <summary>
		/// Subscribers are left out of serialization, so deserialized copies begin with no
		/// handlers.
		/// </summary>
		[NonSerialized]
		private PropertyChangedEventHandler _propertyChanged;

		/// <summary>
		///   Occurs when a property value changes.
		/// </summary>
		[Description("Occurs when a property value changes.")]
		public event PropertyChangedEventHandler PropertyChanged
		{
			// A lock-free add that retries when another thread has changed the field since it was
			// read, so no concurrent subscription is lost.
			add
			{
				PropertyChangedEventHandler handler2;
				PropertyChangedEventHandler propertyChanged = _propertyChanged;
				do
				{
					handler2 = propertyChanged;
					PropertyChangedEventHandler handler3 = (PropertyChangedEventHandler) Delegate.Combine(handler2, value);
					propertyChanged = Interlocked.CompareExchange(ref _propertyChanged, handler3, handler2);
				} while (propertyChanged != handler2);
			}
			// The same retry loop as add, with Delegate.Remove; removing a handler that was never
			// added leaves the list as it is.
			remove
			{
				PropertyChangedEventHandler handler2;
				PropertyChangedEventHandler propertyChanged = _propertyChanged;
				do
				{
					handler2 = propertyChanged;
					PropertyChangedEventHandler handler3 = (PropertyChangedEventHandler) Delegate.Remove(handler2, value);
					propertyChanged = Interlocked.CompareExchange(ref _propertyChanged, handler3, handler2);
				} while (propertyChanged != handler2);
			}
		}
	
		#endregion

		#region _Properties Implementation

		/// <summary>
		///   ComVisible Property wrapper
		/// </summary>
		string _X509CertificateTokenInfo.DisplayString
		{
			get { return ToString(); }
		}

		/// <summary>
		///   ComVisible Property wrapper
		/// </summary>
		string _X509CertificateTokenInfo.StandardName
		{
			get { return ((_Parameters)this).StandardName; }
			set { ((_Parameters)this).StandardName = value; }
		}

		/// <summary>
		///   ComVisible Property wrapper
		/// </summary>
		string _X509CertificateTokenInfo.FileName
		{
			get { return FileName; }
			// COM callers may pass null, which becomes an empty file name instead of an
			// ArgumentNullException.
			set { FileName = value ?? DefaultFileName; }
		}

		/// <summary>
		///   ComVisible Property wrapper
		/// </summary>
		string _X509CertificateTokenInfo.Password
		{
			get { return Password; }
			// Null from COM becomes an empty password.
			set { Password = value ?? DefaultPassword; }
		}

		
		/// <summary>
		///   ComVisible GetType()
		/// </summary>
		Type _X509CertificateTokenInfo.GetType()
		{
			return GetType();
		}
		#endregion


		/// <summary>
		///   Name of the file containing the X.509 certificate data.
		/// </summary>
		[NotNull]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _fileName;
		/// <summary>
		///   A set of <see cref="X509KeyStorageFlags"/> enumeration values describing the location and export options of the
		///   private key of the X.509 certificate.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private X509KeyStorageFlags _keyStorageFlags;
		/// <summary>
		///   Password required to access the X.509 certificate data.
		/// </summary>
		[NotNull]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _password;
	}
}

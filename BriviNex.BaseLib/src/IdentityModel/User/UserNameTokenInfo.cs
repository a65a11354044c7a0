using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IdentityModel.Selectors;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.IdentityModel.User
{
	/// <summary>
	///   A user name token info (with optional password).
	/// </summary>
	[Serializable]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	[Description("A user name token info (with optional password).")]
	[Designable]
	[GuidAttribute("F16B7026-FF59-4323-949E-C94896497ACE")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof(_UserNameTokenInfo))]
	[ComVisible(true)]
	[SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
	[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Instances("BriviNex.BaseLibFactory.IdentityModel.User.UserNameTokenInfoInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Instances(typeof(UserNameTokenInfo))]
	[CLSCompliant(true)]
	[SecuritySafeCritical]
	// ReSharper disable once RedundantExtendsListEntry
	public class UserNameTokenInfo : TokenInfo, _UserNameTokenInfo, INotifyPropertyChanged
	{
		#region Initialization

		/// <summary>
		///   Initializes the instance. The user name is empty.
		/// </summary>
		// ReSharper disable once VirtualMemberCallInContructor
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public UserNameTokenInfo()
			: this("", "")
		{
		}

		/// <summary>
		///   Initializes the instance.
		/// </summary>
		/// <param name="userName">
		///   User name.
		/// </param>
		/// <param name="password">
		///   Password.
		/// </param>
		// ReSharper disable once VirtualMemberCallInContructor
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public UserNameTokenInfo([NotNull] string userName, [NotNull] string password)
		{
			#region Contract

			// Null is rejected up front, so every instance keeps non-null UserName and Password;
			// GetHashCode, MembersEqual and IsConfigured rely on that and would otherwise throw
			// NullReferenceException.
			if (userName == null)
				throw new ArgumentNullException(nameof(userName));

			if (password == null)
				throw new ArgumentNullException(nameof(password));

			#endregion

			// Both values pass through the property setters, so a subscriber attached by a derived
			// constructor would see these as change notifications; a setter skips the event when
			// the value is unchanged.
			UserName = userName;
			Password = password;
		}

		/// <summary>
		///   Copy constructor.
		/// </summary>
		public UserNameTokenInfo([NotNull] UserNameTokenInfo userNameTokenInfo)
			: this(userNameTokenInfo.UserName, userNameTokenInfo.Password)
		{
		}

		#endregion

		#region Public Static Properties

		/// <summary>
		///   A token info that is not configured.
		/// </summary>
		[NotNull]
		[InvalidValue(null, typeof(ArgumentNullException))]
		public static UserNameTokenInfo NotConfigured
		{
			// A new instance is built on each read, so callers may change the result without
			// affecting later reads; two results compare equal but are never the same reference.
			get { return new UserNameTokenInfo(); }
		}

		#endregion

		#region Public Methods

		/// <summary>
		///   Creates token provider for this token info.
		/// </summary>
		/// <remarks>
		///   See Windows Communication Foundation documentation for details on the operation.
		/// </remarks>
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
		[SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
		[SecuritySafeCritical]
		[CLSCompliant(false)]
		public override SecurityTokenProvider CreateSecurityTokenProvider(TokenInfoPolicy tokenInfoPolicy)
		{
			// IsConfigured is true when either the user name or the password is non-empty, so a
			// password with an empty user name still yields a provider.
			if (!IsConfigured)
				throw new InvalidOperationException(Resource1.UserNameTokenInfo_CreateSecurityTokenProvider_NotConfigured);
			return new UserNameSecurityTokenProvider(UserName, Password);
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
			// Equality needs the exact runtime type, so an instance never equals an instance of a
			// derived class even when both hold the same user name and password.
			if (ReferenceEquals(null, obj))
				return false;
			if (ReferenceEquals(this, obj))
				return true;
			if (obj.GetType() != GetType())
				return false;
			return MembersEqual((UserNameTokenInfo) obj);
		}

		/// <summary>
		///   Returns a hash code for this instance.
		/// </summary>
		/// <returns>
		///   Hash code that is suitable for use in hashing algorithms and data structures such as a hash table.
		/// </returns>
		public override int GetHashCode()
		{
			// Overflow is expected while mixing, so unchecked keeps a checked build from throwing.
			// Example: with hash values p for Password and u for UserName, the result is (p * 397)
			// ^ u, since the first step multiplies 0.
			unchecked
			{
				var result = 0;
				// The hash is computed from the same two properties that MembersEqual compares, so
				// equal instances always hash alike; because both are mutable, changing either
				// while the instance is a dictionary key makes it unreachable.
				result = (result * 397) ^ Password.GetHashCode();
				result = (result * 397) ^ UserName.GetHashCode();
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

			// An instance with both user name and password empty is never applicable, whatever the
			// base class decides for the policy.
			return base.IsApplicable(tokenInfoPolicy) && !IsNull;
		}


		#endregion

		#region Public / Overridden Properties

		/// <summary>
		///   A value indicating WS-Security token profile of the token information.
		/// </summary>
		[DefaultValue("http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-username-token-profile-1.0")]
		public override string TokenProfile
		{
			get { return "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-username-token-profile-1.0"; }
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
			// When nothing is configured this gives the same text as GetDefaultStandardName, so
			// the display and the standard name stay in step.
			if (!IsConfigured)
				return DefaultStandardName;
			return "\"" + UserName + "\"";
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
		public static bool operator ==([CanBeNull] UserNameTokenInfo left, [CanBeNull] UserNameTokenInfo right)
		{
			// This goes through object.Equals(object, object), which handles null on either side
			// before calling the overridden Equals, so two nulls compare equal and a single null
			// compares unequal.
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
		public static bool operator !=([CanBeNull] UserNameTokenInfo left, [CanBeNull] UserNameTokenInfo right)
		{
			return !Equals(left, right);
		}

		#endregion

		#region Public Instance Properties

		/// <summary>
		///   Password.
		/// </summary>
		[Description("Gets or sets the password.")]
		[DefaultValue(DefaultPassword)]
		[RefreshProperties(RefreshProperties.All)]
		[ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
		[ValidValues(typeof(string))]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[PropertyBehavior(true)]
		[NotNull]
		[SuppressMessage("BriviNex.Contracts", "CX5110:ImplementedPropertyNotNullRequiresEnsures")]
		[SuppressMessage("BriviNex.Contracts", "CX5111:PropertiesImplementedFromShouldNotHaveInvariant")]
		public string Password
		{
			get { return _password; }
			set
			{
				#region Contract

				if (value == null)
					throw new ArgumentNullException(nameof(value));

				#endregion

				// Setting the current value again raises no PropertyChanged event.
				if (value == _password)
					return;
				_password = value;
				// With no argument, CallerMemberName fills in "Password" as the property name in
				// the event.
				OnPropertyChanged();
			}
		}

		/// <summary>
		///   User name.
		/// </summary>
		[Description("Gets or sets the user name.")]
		[DefaultValue(DefaultUserName)]
		[RefreshProperties(RefreshProperties.All)]
		[ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
		[ValidValues(typeof(string))]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[PropertyBehavior(true)]
		[NotNull]
		[SuppressMessage("BriviNex.Contracts", "CX5110:ImplementedPropertyNotNullRequiresEnsures")]
		[SuppressMessage("BriviNex.Contracts", "CX5111:PropertiesImplementedFromShouldNotHaveInvariant")]
		public string UserName
		{
			get { return _userName; }
			set
			{
				// Contract
				if (value == null)
					throw new ArgumentNullException(nameof(value));

				if (value == _userName)
					return;
				_userName = value;
				OnPropertyChanged();
			}
		}

		#endregion

		#region Public Instance Properties - Redundant

		/// <summary>
		///   Determines whether the user name is (sufficiently) configured.
		/// </summary>
		[Description("Determines whether the user name token is (sufficiently) configured.")]
		[Category("Classification")]
		[DefaultValue(false)]
		[Browsable(false)]
		public bool IsConfigured
		{
			// True when at least one field is non-empty; IsNull is exactly its negation, being
			// true only when both are empty.
			get { return !UserName.IsEmpty() || !Password.IsEmpty(); }
		}

		/// <summary>
		///   Determines whether the user name is a null object.
		/// </summary>
		[Description("Determines whether this user name token is a null token.")]
		[Category("Classification")]
		[DefaultValue(true)]
		[Browsable(false)]
		public bool IsNull
		{
			get { return UserName.IsEmpty() && Password.IsEmpty(); }
		}

		#endregion

		#region Public Constants

		/// <summary>
		///   The default password (= <see cref="string.Empty"/>).
		/// </summary>
		public const string DefaultPassword = "";

		/// <summary>
		///   The default standard name (= <c>"NotConfigured"</c>).
		/// </summary>
		public const string DefaultStandardName = "NotConfigured";

		/// <summary>
		///   The default user name (= <see cref="string.Empty"/>).
		/// </summary>
		public const string DefaultUserName = "";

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
		protected bool MembersEqual([NotNull] UserNameTokenInfo other)
		{
			// Contract
			if ((object)other == null)
				throw new ArgumentNullException(nameof(other));

			// string.Equals with no comparison argument is ordinal and case-sensitive, so user
			// names that differ only in letter case are not equal.
			return string.Equals(Password, other.Password) && string.Equals(UserName, other.UserName);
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
			// Copying the field to a local first means a handler removed on another thread between
			// the null check and the call cannot produce a NullReferenceException.
			var propertyChanged = _propertyChanged;
			if (propertyChanged == null)
				return;
			propertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}

		#endregion

		#region PropertyChanged Event

		// Subscribers are left out of serialization, so a deserialized or copied instance begins
		// with none.
		[NonSerialized]
		private PropertyChangedEventHandler _propertyChanged;

		/// <summary>
		///   Occurs when a property value changes.
		/// </summary>
		[Description("Occurs when a property value changes.")]
		public event PropertyChangedEventHandler PropertyChanged
		{
			// A lock-free add: build the combined delegate and publish it only if the field still
			// holds the value that was read; otherwise retry with the newer value so no concurrent
			// subscription is lost.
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
			// The same compare-and-retry loop as add, with Delegate.Remove; removing a handler
			// that was never added leaves the list as it is.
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
		string _UserNameTokenInfo.DisplayString
		{
			get { return ToString(); }
		}

		/// <summary>
		///   ComVisible Property wrapper
		/// </summary>
		string _UserNameTokenInfo.StandardName
		{
			get { return ((_Parameters)this).StandardName; }
			set { ((_Parameters)this).StandardName = value; }
		}

		/// <summary>
		///   ComVisible Property wrapper
		/// </summary>
		string _UserNameTokenInfo.Password
		{
			get { return Password; }
			// COM callers may pass null, which is replaced with the empty default rather than
			// letting the setter throw ArgumentNullException.
			set { Password = value ?? DefaultPassword; }
		}

		/// <summary>
		///   ComVisible Property wrapper
		/// </summary>
		string _UserNameTokenInfo.UserName
		{
			get { return UserName; }
			// As with Password, null from COM turns into an empty user name instead of an
			// exception.
			set { UserName = value ?? DefaultUserName; }
		}

		/// <summary>
		///   ComVisible GetType()
		/// </summary>
		Type _UserNameTokenInfo.GetType()
		{
			return GetType();
		}
		#endregion

		/// <summary>
		///   User name.
		/// </summary>
		[NotNull]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _userName;
		/// <summary>
		///   Password.
		/// </summary>
		[NotNull]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _password;
	}
}

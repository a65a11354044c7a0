using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Security.Permissions;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc;

namespace BriviNex.EasyOpc.DataAccess.Engine
{
	/// <summary>
	/// Describes how the client will prefer to
	/// perform OPC read and write operations.
	/// </summary>
	[Serializable]
	[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Instances(typeof(DAClientMode))]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	[Tester("BriviNex.UnitTestLib.Testers.ValidDataMemberTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[CLSCompliant(true)]
	[ComDefaultInterface(typeof(_DAClientMode))]
	[ComVisible(true)]
	[Description("Specifies allowed and desired methods of accessing the data in the OPC server.")]
	[Designable]
	[Guid("093526CF-696F-4986-A4F4-44ED5060AE6B")]
	[Instances("BriviNex.EasyOpcClassicFactory.DataAccess.Engine.DAClientModeInstances, BriviNex.EasyOpcClassicFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[ClassInterface(ClassInterfaceType.None)]
	[KnownType(typeof(DAReadWriteMethod))]
	[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	public class DAClientMode : Parameters, _DAClientMode, INotifyPropertyChanged
	{
		#region Defaults

		#region DefaultAllowAsynchronousMethod

		/// <summary>
		/// Default value of the <c>AllowAsynchronousMethod</c> property.
		/// </summary>
		public const bool DefaultAllowAsynchronousMethod = true;

		#endregion // DefaultAllowAsynchronousMethod

		#region DefaultAllowSynchronousMethod

		/// <summary>
		/// Default value of the <c>AllowSynchronousMethod</c> property.
		/// </summary>
		public const bool DefaultAllowSynchronousMethod = true;

		#endregion // DefaultAllowSynchronousMethod

		#region DefaultDesiredMethod

		/// <summary>
		/// Default value of the <c>DesiredMethod</c> property.
		/// </summary>
		public const DAReadWriteMethod DefaultDesiredMethod = DAReadWriteMethod.Asynchronous;

		#endregion // DefaultDesiredMethod

		#endregion // Defaults

		#region Construction

		#region DAClientMode(clientMode)

		/// <summary>
		/// Constructor. Creates a new instance and sets properties to settings of an existing instance.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		[SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
		public DAClientMode([NotNull] DAClientMode clientMode)
		: this()
		{
			// The chained default constructor has already run when this check is made.
			if (clientMode == null) throw new ArgumentNullException("clientMode");
			// Marks the preceding if-throw as the method's precondition for Code Contracts.
			Contract.EndContractBlock();

			// Fields are written directly, not through the setters, so copying raises no
			// PropertyChanged events. The defaults set by the chained constructor are always
			// overwritten here.
			this._allowAsynchronousMethod = clientMode.AllowAsynchronousMethod;
			this._allowSynchronousMethod = clientMode.AllowSynchronousMethod;
			this._desiredMethod = clientMode.DesiredMethod;
		}

		#endregion // DAClientMode(clientMode)

		#region DAClientMode()

		/// <summary>
		/// Constructor. Creates a new instance with default settings.
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		[SecuritySafeCritical]
		[SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
		public DAClientMode(): base()
		{
		}

		#endregion // DAClientMode()

		#endregion // Construction

		#region Dynamic Default Object

		#region Default

		/// <summary>
		/// Returns a new <c>DAClientMode</c> instance with default settings.
		/// </summary>
		[NotNull]
		public static DAClientMode Default
		{
			// Each read builds a fresh instance, so a caller may change the result without
			// affecting later reads of Default.
			get { return new DAClientMode(); }
		}

		#endregion // Default

		#endregion // Dynamic Default Object

		#region Operators

		#region operator ==

		/// <summary>
		/// Equality operator.
		/// </summary>
		public static bool operator ==([CanBeNull] DAClientMode clientMode1, [CanBeNull] DAClientMode clientMode2)
		{
			// This also covers both operands being null, which counts as equal.
			if (ReferenceEquals(clientMode1, clientMode2))
				return true;
			// Exactly one operand is null here, because the case where both are null was handled
			// above.
			if (ReferenceEquals(clientMode1, null) || ReferenceEquals(clientMode2, null))
				return false;
			// This dispatches to the virtual Equals, so the runtime type test there also applies
			// to the operators.
			return clientMode1.Equals(clientMode2);
		}

		#endregion // operator ==

		#region operator !=

		/// <summary>
		/// Inequality operator.
		/// </summary>
		public static bool operator !=([CanBeNull] DAClientMode clientMode1, [CanBeNull] DAClientMode clientMode2)
		{
			// Defined through == so the two operators can never disagree.
			return !(clientMode1 == clientMode2);
		}

		#endregion // operator !=

		#endregion // Operators

		#region Settings: Readable/Writable Properties

		#region AllowAsynchronousMethod

		/// <summary>
		/// Gets or sets the asynchronous read and write method permission flag.
		/// </summary>
		/// <remarks>
		/// When set to <b>True</b>, asynchronous OPC reads and writes are allowed.
		/// </remarks>
		/// <seealso cref="DesiredMethod"/>
		/// <seealso cref="AllowSynchronousMethod"/>
		[Description("When True, asynchronous OPC reads and writes will be allowed.")]
		[DefaultValue(DefaultAllowAsynchronousMethod)]
		[ValidValue(false)]
		[ValidValue(true)]
		[PropertyBehavior(true)]
		public bool AllowAsynchronousMethod
		{
			get { return this._allowAsynchronousMethod; }
			set
			{
				// Assigning the current value returns early, so listeners hear only about real
				// changes.
				if (value == this._allowAsynchronousMethod)
					return;

				this._allowAsynchronousMethod = value;
				// The compiler fills in "AllowAsynchronousMethod" as the property name through
				// CallerMemberName.
				this.OnPropertyChanged();
			}
		}

		#endregion // AllowAsynchronousMethod

		#region AllowSynchronousMethod

		/// <summary>
		/// Gets or sets the synchronous read and write method permission flag.
		/// </summary>
		/// <remarks>
		/// When set to <b>True</b>, synchronous OPC reads and writes are allowed.
		/// </remarks>
		/// <seealso cref="DesiredMethod"/>
		/// <seealso cref="AllowAsynchronousMethod"/>
		[Description("When True, synchronous OPC reads and writes will be allowed.")]
		[DefaultValue(DefaultAllowSynchronousMethod)]
		[ValidValue(false)]
		[ValidValue(true)]
		[PropertyBehavior(true)]
		public bool AllowSynchronousMethod
		{
			get { return this._allowSynchronousMethod; }
			set
			{
				// Assigning the current value returns early, so listeners hear only about real
				// changes.
				if (value == this._allowSynchronousMethod)
					return;

				this._allowSynchronousMethod = value;
				this.OnPropertyChanged();
			}
		}

		#endregion // AllowSynchronousMethod

		#region DesiredMethod

		/// <summary>
		/// Gets or sets the desired method of reading and writing OPC data.
		/// </summary>
		/// <seealso cref="AllowAsynchronousMethod"/>
		/// <seealso cref="AllowSynchronousMethod"/>
		[Description("Determines whether synchronous or asynchronous OPC reads and writes will be preferred.")]
		[DefaultValue(DefaultDesiredMethod)]
		[ValidValue(DAReadWriteMethod.Synchronous)]
		[ValidValue(DAReadWriteMethod.Asynchronous)]
		[PropertyBehavior(true)]
		public DAReadWriteMethod DesiredMethod
		{
			get { return this._desiredMethod; }
			set
			{
				// Assigning the current value returns early, so listeners hear only about real
				// changes.
				if (value == this._desiredMethod)
					return;

				this._desiredMethod = value;
				this.OnPropertyChanged();
			}
		}

		#endregion // DesiredMethod

		#endregion // Settings: Readable/Writable Properties

		#region Settings: Methods

		#region CopyTo(target)

		/// <summary>
		/// Copies all properties to another object.
		/// </summary>
		/// <param name="target">Target instance for copying all properties to.</param>
		/// <exception cref="ArgumentNullException">
		/// The required <paramref name="target"/> argument is <b>null</b>.
		/// </exception>
		/// <include file='Common.xmldoc' path='doc/member[@name="CopyTo"]/remarks/*'/>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		public void CopyTo([NotNull] DAClientMode target)
		{
			if (target == null)
				throw new ArgumentNullException("target");
			// Marks the null check above as the precondition for Code Contracts.
			Contract.EndContractBlock();

			// Unlike the copy constructor, this goes through the setters, so the target raises
			// PropertyChanged only for each setting whose value actually differs.
			target.AllowAsynchronousMethod = this.AllowAsynchronousMethod;
			target.AllowSynchronousMethod = this.AllowSynchronousMethod;
			target.DesiredMethod = this.DesiredMethod;
		}

		#endregion // CopyTo(target)

		#endregion // Settings: Methods

		#region Abstract Parameters: Methods

		#region MembersEqual(clientMode)

		/// <summary>
		/// Tests whether the members of another given object are equal to members of this object.
		/// </summary>
		/// <param name="clientMode">The other object to compare with this object.</param>
		/// <exception cref="ArgumentNullException">
		/// The required <paramref name="clientMode"/> argument is <b>null</b>.
		/// </exception>
		/// <include file='Common.xmldoc' path='doc/member[@name="MembersEqual"]/remarks/*'/>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
		[SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
		protected bool MembersEqual([NotNull] DAClientMode clientMode)
		{
			// Equals never reaches this throw, because it rejects null before calling here; only
			// direct callers can.
			if (clientMode == null)
				throw new ArgumentNullException("clientMode");
			Contract.EndContractBlock();

			// All three settings must match. For example, two instances that differ only in
			// DesiredMethod are not equal.
			return
				clientMode.AllowAsynchronousMethod == this.AllowAsynchronousMethod &&
				clientMode.AllowSynchronousMethod == this.AllowSynchronousMethod &&
				clientMode.DesiredMethod == this.DesiredMethod;
		}

		#endregion // MembersEqual(clientMode)

		#endregion // Abstract Parameters: Methods

		#region Plumbing: Overridden Object Methods

		#region Equals(obj)

		/// <summary>
		/// Determines whether the specified object is equal to the current object.
		/// </summary>
		/// <param name="obj">Object to compare this instance to.</param>
		/// <returns>
		/// <b>True</b> when both objects are of the same type and their properties are equal.
		/// <b>False</b> if the type is not the same, or if the objects cannot be compared for whatever reason.
		/// </returns>
		/// <include file='Common.xmldoc' path='doc/member[@name="Equals"]/remarks/*'/>
		public override bool Equals(object obj)
		{
			// Returning false for null keeps Equals from throwing, while MembersEqual would throw
			// on null.
			if (obj == null)
				return false;
			if (this.GetType() != obj.GetType())
				return false;
			// The type test above makes this cast always succeed, and it means an instance of a
			// derived type never equals a plain DAClientMode, even with matching settings.
			return this.MembersEqual((DAClientMode)obj);
		}

		#endregion // Equals(obj)

		#region GetHashCode()

		/// <summary>
		/// Returns hash code of the object instance.
		/// </summary>
		/// <returns>
		/// Hash code of the object instance.
		/// </returns>
		public override int GetHashCode()
		{
			return
				this.AllowAsynchronousMethod.GetHashCode() ^
				this.AllowAsynchronousMethod.GetHashCode() ^
				this.DesiredMethod.GetHashCode();
		}

		#endregion // GetHashCode()

		#endregion // Plumbing: Overridden Object Methods

		#region Plumbing: INotifyPropertyChanged

		#region PropertyChanged

		/// <overloads>
		/// Occurs when a property value changes.
		/// </overloads>
		/// <summary>
		/// Occurs when a property value changes.
		/// </summary>
		[field: NonSerialized]
		[Description("Occurs when a property value changes.")]
		public event PropertyChangedEventHandler PropertyChanged;

		#endregion // PropertyChanged

		#region OnPropertyChanged(propertyName)

		/// <summary>
		/// Raises the &lt;<c>PropertyChanged</c>&gt; event.
		/// </summary>
		/// <param name="propertyName">The name of the property that has changed. Passed back in
		/// event parameters. When called implicitly by the compiler, this gets its value from
		/// one of the compiler-generated <c>CallerMemberName</c> special attributes.</param>
		[SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed")]
		protected virtual void OnPropertyChanged([CallerMemberName] [CanBeNull] string propertyName = null)
		{
			// The handler is read into a local once, so a subscriber removed on another thread
			// between the null test and the call cannot cause a null dereference.
			PropertyChangedEventHandler handler = this.PropertyChanged;
			if (handler != null)
				handler(this, new PropertyChangedEventArgs(propertyName));
		}

		#endregion // OnPropertyChanged(propertyName)

		#endregion // Plumbing: INotifyPropertyChanged

		#region Plumbing: _DAClientMode Implementation

		#region _DAClientMode.DisplayString

		string _DAClientMode.DisplayString
		{
			// The COM display text is always whatever ToString returns.
			get { return this.ToString(); }
		}

		#endregion // _DAClientMode.DisplayString

		#region _DAClientMode.StandardName

		string _DAClientMode.StandardName
		{
			// The cast reaches the StandardName implementation that the base class exposes through
			// _Parameters, so both interfaces share one value.
			get { return ((_Parameters)this).StandardName; }
			set { ((_Parameters)this).StandardName = value; }
		}

		#endregion // _DAClientMode.StandardName

		#region _DAClientMode.GetType()

		Type _DAClientMode.GetType()
		{
			// Object.GetType is not virtual, so this returns the runtime type of the instance,
			// including any derived type.
			return base.GetType();
		}

		#endregion // _DAClientMode.GetType()

		#endregion // Plumbing: _DAClientMode Implementation

		#region Fields

		// Field initializers run before any constructor body, so every new instance starts with
		// the public default constants. For example, a new instance allows both methods and
		// prefers Asynchronous.
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool _allowAsynchronousMethod = DefaultAllowAsynchronousMethod;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool _allowSynchronousMethod = DefaultAllowSynchronousMethod;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private DAReadWriteMethod _desiredMethod = DefaultDesiredMethod;

		#endregion // Fields
	}
}

namespace BriviNex.EasyOpc.DataAccess.OperationModel
{
#region Using directives

using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;

using JetBrains.Annotations;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Utilities;
using BriviNex.EasyOpc.DataAccess.OperationModel.Generated;
using BriviNex.EasyOpc.DataAccess.OperationModel.StandardUseCaseExtensions;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;
#endregion

///<summary>
/// Holds the <see cref="OperationArguments.State"/> property and provides a base class
/// for operation(s) that have an OPC server and item descriptor, and a data value as arguments.
///</summary>
[MembersFrom(typeof(_DAItemArguments))]
[Guid("1DAA6BDB-354E-413D-9BBB-1B7CCA230BD9")]
[ComDefaultInterface(typeof(_DAItemValueArguments))]
[ClassInterface(ClassInterfaceType.None)]
[ComVisible(true)]
[Description("Holds an OPC server and item descriptor, and OPC group parameters, as arguments to some operation.")]
[TypeConverter(typeof(ExpandableObjectConverter))]
[CLSCompliant(true)]
[Instances("BriviNex.EasyOpcClassicFactory.DataAccess.OperationModel.DAItemValueArgumentsInstances, BriviNex.EasyOpcClassicFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Serializable]
[Designable]
public class DAItemValueArguments : DAItemArguments, _DAItemValueArguments
{
	#region Construction

	/// <summary>
	///  Creates a new instance of the <see cref="DAItemValueArguments"/> class.
	/// </summary>
	/// <overloads>
	///  Creates a new instance of the <see cref="DAItemValueArguments"/> class.
	/// </overloads>
	public DAItemValueArguments()
		: this(ServerDescriptor.Null, DAItemDescriptor.Null, null, null) {}

	/// <summary>
	///  Creates a new instance of the <see cref="DAItemValueArguments"/> class.
	/// </summary>
	/// <param name="serverDescriptor">
	///  An instance of the <see cref="BriviNex.EasyOpc.ServerDescriptor"/> class
	///  identifying the OPC server.
	/// </param>
	/// <param name="itemDescriptor">
	///  An instance of the <see cref="DAItemDescriptor"/> class
	///  identifying the OPC item.
	/// </param>
	/// <param name="value">
	///  The value.
	/// </param>
	/// <param name="state">
	///  The value of the <see cref="OperationArguments.State"/> parameter.
	/// </param>
	[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
	[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
	public DAItemValueArguments([NotNull] ServerDescriptor serverDescriptor, [NotNull] DAItemDescriptor itemDescriptor, [CanBeNull] object value,
		[CanBeNull] object state)
		: base(serverDescriptor, itemDescriptor, state)
	{
		// These checks run only after the base constructor has already stored both descriptors, so
		// a null reaches the base first.
		Contract.Requires<ArgumentNullException>(serverDescriptor != null, "serverDescriptor");
		Contract.Requires<ArgumentNullException>(itemDescriptor != null, "itemDescriptor");

		// CheckValue is virtual and runs before any subclass constructor body, so an override must
		// not read subclass fields here; they are still at their defaults.
		CheckValue(value);
		Value = value;
	}

	/// <summary>
	///  Creates a new instance of the <see cref="DAItemValueArguments"/> class.
	/// </summary>
	/// <param name="serverDescriptor">
	///  An instance of the <see cref="BriviNex.EasyOpc.ServerDescriptor"/> class
	///  identifying the OPC server.
	/// </param>
	/// <param name="itemDescriptor">
	///  An instance of the <see cref="DAItemDescriptor"/> class
	///  identifying the OPC item.
	/// </param>
	/// <param name="value">
	///  The value.
	/// </param>
	public DAItemValueArguments([NotNull] ServerDescriptor serverDescriptor, [NotNull] DAItemDescriptor itemDescriptor, [CanBeNull] object value)
		: this(serverDescriptor, itemDescriptor, value, null)
	{
		// The chained constructor repeats these checks, so both overloads reject null descriptors
		// the same way.
		Contract.Requires<ArgumentNullException>(serverDescriptor != null, "serverDescriptor");
		Contract.Requires<ArgumentNullException>(itemDescriptor != null, "itemDescriptor");
	}

	#endregion

	#region Construction - serialization support

	/// <summary>
	/// Creates a new instance of the <see cref="DAItemValueArguments"/> class.
	/// </summary>
	/// <param name="info">The <see cref="SerializationInfo"/> instance that holds the serialized data associted with the type.</param>
	/// <param name="context">The <see cref="StreamingContext"/> instance that contains the contextual information about the source or destination.</param>
	[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
	protected DAItemValueArguments([NotNull] SerializationInfo info, StreamingContext context)
		: base (info, context)
	{
		// Value is read back under the same "Value" key that GetObjectData writes; renaming either
		// key breaks round-tripping of stored data.
		Contract.Requires<ArgumentNullException>(info != null, "info");

		// Assigning through the property runs CheckValue on the deserialized value, so a subclass
		// override can reject stored data on load.
		Value = info.GetObject("Value");
	}

	#endregion

	#region Operators

	/// <summary>
	/// The equality operator.
	/// </summary>
	/// <param name="args1"> A <see cref="DAItemValueArguments"/> instance. </param>
	/// <param name="args2"> A <see cref="DAItemValueArguments"/> instance. </param>
	/// <returns>
	/// The result of the operator.
	/// </returns>
	public static bool operator ==([CanBeNull] DAItemValueArguments args1, [CanBeNull] DAItemValueArguments args2)
	{
		// Covers both-null and same-instance, so two nulls compare equal without calling Equals.
		if (ReferenceEquals(args1, args2))
			return true;

		// Exactly one side is null here, since the both-null case returned above.
		if (ReferenceEquals(args1, null)  ||  ReferenceEquals(args2, null))
			return false;

		// Delegates to Equals, which also requires the exact same runtime type, so a base and a
		// derived instance are never equal.
		return args1.Equals(args2);
	}

	/// <summary>
	/// The inequality operator.
	/// </summary>
	/// <param name="args1"> A <see cref="DAItemValueArguments"/> instance. </param>
	/// <param name="args2"> A <see cref="DAItemValueArguments"/> instance. </param>
	/// <returns>
	/// The result of the operator.
	/// </returns>
	public static bool operator !=([CanBeNull] DAItemValueArguments args1, [CanBeNull] DAItemValueArguments args2)
	{
		// Defined through == so the two operators can never disagree.
		return !(args1 == args2);
	}

	#endregion

	#region _DAItemValueArguments Members

	/// <summary>
	/// Null is the default and a valid value; a null Value is allowed, unlike the descriptors.
	/// </summary>
	[DefaultValue(null)]
	[Description("Gets or sets the data value that is an argument to the operation.")]
	[PropertyBehavior(true)]
	[ValidValue(null)]
	[ValidValues("BriviNex.BaseLibFactory.ObjectInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	public object Value
	{
		// No copy is made; a mutable Value changed by the caller also changes equality and hashing
		// of this instance.
		get { return _value; }
		// Every assignment, including from constructors and deserialization, goes through
		// CheckValue before storing.
		set { CheckValue(value);  _value = value; }
	}

	/// <summary>
	/// Hidden from the debugger so the Value property shows instead of the field as well.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[CanBeNull]
	private object _value;

	/// <summary>
	/// Tests for equality with another object.
	/// </summary>
	/// <param name="obj">
	/// The object.
	/// </param>
	/// <returns>
	/// The result of the operator.
	/// </returns>
	public override bool Equals([CanBeNull] object obj)
	{
		// Null is never equal; GetType is called on obj below, so this guard must stay first.
		if (obj == null)
			return false;

		// Exact type match, not "is", keeps equality symmetric between this class and subclasses.
		if (GetType() != obj.GetType())
			return false;

		// Safe cast because the runtime types were just found identical.
		var arguments = (DAItemValueArguments)obj;

		// ReSharper disable BaseObjectEqualsIsObjectEquals - there should be no inherited implementation other than Object.Equals()
		return base.Equals(arguments)  &&  Equals(arguments.Value, Value);
		// ReSharper restore BaseObjectEqualsIsObjectEquals
	}

	/// <summary>
	/// Returns a hash code.
	/// </summary>
	/// <returns>
	/// A hash code.
	/// </returns>
	public override int GetHashCode()
	{
		// XOR of base and value hashes; equal objects give equal hashes because Equals compares
		// the same parts. A null Value is passed to ObjectUtilities.GetHashCode rather than
		// dereferenced.
		return base.GetHashCode() ^
			ObjectUtilities.GetHashCode(Value);
	}

	/// <summary>
	/// Gets the serialization data.
	/// </summary>
	/// <param name="info">The <see cref="SerializationInfo"/> instance that holds the serialized data associted with the type.</param>
	/// <param name="context">The <see cref="StreamingContext"/> instance that contains the contextual information about the source or destination.</param>
	[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
	[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
	[SecurityCritical]
	public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
	{
		// Base data is written first so the deserialization constructor, which also calls base
		// first, finds all keys.
		Contract.Requires<ArgumentNullException>(info != null, "info");

		base.GetObjectData(info, context);
		// The key "Value" must match the one read in the deserialization constructor.
		info.AddValue("Value", Value);
	}

	#endregion

	#region Explicit interface implementations

	/// <summary>
	/// Returns a string that represents the current object.
	/// </summary>
	/// <returns>
	/// A string that represents the current object.
	/// </returns>
	string _DAItemValueArguments.DisplayString
	{
		// COM clients see this through the interface; it returns the same text as ToString.
		get { return ToString(); }
	}

	#endregion

	#region Overridable protected methods

	/// <summary>
	/// Checks whether the passed value is valid.
	/// </summary>
	protected virtual void CheckValue([CanBeNull] object value) {}
	#endregion

	/// <summary>
	/// Gets the <see cref="Type">type</see> of the current instance.
	/// </summary>
	/// <returns>
	/// The exact <see cref="Type">runtime type</see> of the current instance.
	/// </returns>
	Type _DAItemValueArguments.GetType()
	{
		// Gives COM callers the exact runtime type, since the interface method would otherwise
		// hide Object.GetType.
		return base.GetType();
	}
}
}

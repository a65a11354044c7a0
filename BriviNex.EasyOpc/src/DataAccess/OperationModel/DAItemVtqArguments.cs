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

/// <summary>
/// Holds the <see cref="OperationArguments.State"/> property and provides a base class
/// for operation(s) that have an OPC server and item descriptor and a value/timestamp/quality (DAVtq) as arguments.
/// </summary>
[MembersFrom(typeof(_DAItemArguments))]
[Guid("D31DCB89-EF2E-4E3C-85A3-0B813A5DCB10")]
[ComDefaultInterface(typeof(_DAItemVtqArguments))]
[ClassInterface(ClassInterfaceType.None)]
[ComVisible(true)]
[Description("Holds an OPC server and item descriptor, and a value/timestamp/quality (DAVtq), as arguments  to some operation.")]
[TypeConverter(typeof(ExpandableObjectConverter))]
[CLSCompliant(true)]
[Instances("BriviNex.EasyOpcClassicFactory.DataAccess.OperationModel.DAItemVtqArgumentsInstances, BriviNex.EasyOpcClassicFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Serializable]
[Designable]
[SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_DAVtq")]
public class DAItemVtqArguments : DAItemArguments, _DAItemVtqArguments
{
	#region Construction

	/// <summary>
	///  Creates a new instance of the <see cref="DAItemVtqArguments"/> class.
	/// </summary>
	/// <overloads>
	///  Creates a new instance of the <see cref="DAItemVtqArguments"/> class.
	/// </overloads>
	public DAItemVtqArguments()
		: this(DefaultServerDescriptor, DefaultItemDescriptor, DefaultVtq, null) {}

	/// <summary>
	///  Creates a new instance of the <see cref="DAItemVtqArguments"/> class.
	/// </summary>
	/// <param name="serverDescriptor">
	///  An instance of the <see cref="ServerDescriptor"/> class
	///  identifying the OPC server.
	/// </param>
	/// <param name="itemDescriptor">
	///  An instance of the <see cref="DAItemDescriptor"/> class
	///  identifying the OPC item.
	/// </param>
	/// <param name="vtq">
	///  An instance of the <see cref="DAVtq"/> class.
	/// </param>
	/// <param name="state">
	///  The value of the <see cref="OperationArguments.State"/> parameter.
	/// </param>
	[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
	[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
	public DAItemVtqArguments([NotNull] ServerDescriptor serverDescriptor, [NotNull] DAItemDescriptor itemDescriptor,
		[NotNull] DAVtq vtq, [CanBeNull] object state)
		: base(serverDescriptor, itemDescriptor, state)
	{
		// These run after the base constructor has already used the descriptors, so a null
		// descriptor reaches the base first.
		Contract.Requires<ArgumentNullException>(serverDescriptor != null, "serverDescriptor");
		Contract.Requires<ArgumentNullException>(itemDescriptor != null, "itemDescriptor");
		Contract.Requires<ArgumentNullException>(vtq != null, "vtq");

		// CheckVtq is virtual and runs before derived constructor bodies, so an override must not
		// depend on derived fields.
		CheckVtq(vtq);
		// Stored into the field directly; the property setter would repeat the null check and
		// CheckVtq just done.
		_vtq = vtq;
	}

	/// <summary>
	///  Creates a new instance of the <see cref="DAItemVtqArguments"/> class.
	/// </summary>
	/// <param name="serverDescriptor">
	///  An instance of the <see cref="ServerDescriptor"/> class
	///  identifying the OPC server.
	/// </param>
	/// <param name="itemDescriptor">
	///  An instance of the <see cref="DAItemDescriptor"/> class
	///  identifying the OPC item.
	/// </param>
	/// <param name="vtq">
	///  An instance of the <see cref="DAVtq"/> class.
	/// </param>
	public DAItemVtqArguments([NotNull] ServerDescriptor serverDescriptor, [NotNull] DAItemDescriptor itemDescriptor, [NotNull] DAVtq vtq)
		: this(serverDescriptor, itemDescriptor, vtq, null)
	{
		// Repeated from the chained constructor so both overloads reject the same null arguments.
		Contract.Requires<ArgumentNullException>(serverDescriptor != null, "serverDescriptor");
		Contract.Requires<ArgumentNullException>(itemDescriptor != null, "itemDescriptor");
		Contract.Requires<ArgumentNullException>(vtq != null, "vtq");
	}

	#endregion

	#region Construction - serialization support

	/// <summary>
	/// Creates a new instance of the <see cref="DAItemVtqArguments"/> class.
	/// </summary>
	/// <param name="info">The <see cref="SerializationInfo"/> instance that holds the serialized data associted with the type.</param>
	/// <param name="context">The <see cref="StreamingContext"/> instance that contains the contextual information about the source or destination.</param>
	[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
	protected DAItemVtqArguments([NotNull] SerializationInfo info, StreamingContext context)
		: base (info, context)
	{
		// Reads the "Vtq" key written by GetObjectData; GetObjectNotNull is used so Vtq never ends
		// up null after loading.
		Contract.Requires<ArgumentNullException>(info != null, "info");

		// Assigned through the setter, so the null check and CheckVtq also apply to deserialized
		// data.
		Vtq = info.GetObjectNotNull<DAVtq>("Vtq");
	}

	#endregion

	#region Public instance properties

	/// <summary>
	/// Holds an object with a value-timestamp-quality (DAVtq).
	/// </summary>
	[NotNull]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private DAVtq _vtq;

	/// <summary>
	/// Gets the default value of the <see cref="Vtq"/> property.
	/// </summary>
	[NotNull]
	public static DAVtq DefaultVtq
	{
		// The default is DAVtq.Null; ShouldSerializeVtq compares against this, so changing it
		// changes which values the designer persists.
		get { return  DAVtq.Null; }
	}
	#endregion

	#region Operators

	/// <summary>
	/// The equality operator.
	/// </summary>
	/// <param name="args1"> A <see cref="DAItemVtqArguments"/> instance. </param>
	/// <param name="args2"> A <see cref="DAItemVtqArguments"/> instance. </param>
	/// <returns>
	/// The result of the operator.
	/// </returns>
	public static bool operator ==([CanBeNull] DAItemVtqArguments args1, [CanBeNull] DAItemVtqArguments args2)
	{
		// Both-null and same-instance return true without calling Equals.
		if (ReferenceEquals(args1, args2))
			return true;

		// Only one side is null at this point.
		if (ReferenceEquals(args1, null)  ||  ReferenceEquals(args2, null))
			return false;

		// Equals demands the same runtime type, so instances of different subclasses are never
		// equal.
		return args1.Equals(args2);
	}

	/// <summary>
	/// The inequality operator.
	/// </summary>
	/// <param name="args1"> A <see cref="DAItemVtqArguments"/> instance. </param>
	/// <param name="args2"> A <see cref="DAItemVtqArguments"/> instance. </param>
	/// <returns>
	/// The result of the operator.
	/// </returns>
	public static bool operator !=([CanBeNull] DAItemVtqArguments args1, [CanBeNull] DAItemVtqArguments args2)
	{
		// Written as the negation of == so the two operators always agree.
		return !(args1 == args2);
	}

	#endregion

	#region _DAItemVtqArguments Members

	/// <summary>
	/// Null is rejected by the setter, unlike Value in DAItemValueArguments; the designer metadata
	/// records the same rule.
	/// </summary>
	[Description("Gets or sets a DAVtq (value, timestamp and quality) that is an argument to the operation.")]
	[SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_DAVtq")]
	[InvalidValue(null, typeof(ArgumentNullException))]
	[PropertyBehavior(true)]
	[ValidValues("BriviNex.EasyOpcClassicFactory.DataAccess.DAVtqInstances, BriviNex.EasyOpcClassicFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	public DAVtq Vtq
	{
		get { return _vtq;  }
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		set {
			// Null is refused before CheckVtq, so overrides of CheckVtq always receive a non-null
			// vtq.
			Contract.Requires<ArgumentNullException>(value != null, "value");
			CheckVtq(value);
			_vtq = value; }
	}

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
		// Must come first because obj.GetType is called next.
		if (obj == null)
			return false;

		// Exact type match keeps equality symmetric with subclasses.
		if (GetType() != obj.GetType())
			return false;

		var arguments = (DAItemVtqArguments)obj;

		// ReSharper disable BaseObjectEqualsIsObjectEquals - there should be no inherited implementation other than Object.Equals()
		return base.Equals(arguments)  &&  arguments.Vtq == Vtq;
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
		// Vtq is never null, so it is dereferenced without a guard; equal instances hash alike
		// because Equals uses the same parts.
		return base.GetHashCode() ^ Vtq.GetHashCode();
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
		// Base data goes first, matching the order of the deserialization constructor.
		Contract.Requires<ArgumentNullException>(info != null, "info");

		base.GetObjectData(info, context);
		// The key "Vtq" must match the one read on deserialization.
		info.AddValue("Vtq", Vtq);
	}

	#endregion

	#region Explicit interface implementations

	/// <summary>
	/// Returns a string that represents the current object.
	/// </summary>
	/// <returns>
	/// A string that represents the current object.
	/// </returns>
	string _DAItemVtqArguments.DisplayString
	{
		// Gives COM clients the ToString text.
		get { return ToString(); }
	}

	#endregion

	#region Overridable protected methods

	/// <summary>
	/// Checks whether the passed value is valid.
	/// </summary>
	protected virtual void CheckVtq([NotNull] DAVtq vtq)
	{
		// The base check only rejects null; overrides add their own rules and are also called from
		// constructors and the setter.
		Contract.Requires<ArgumentNullException>(vtq != null, "vtq");
	}
	#endregion

	#region Serialization support

	/// <summary>
	/// Resets the <see cref="Vtq" /> property to its default value.
	/// </summary>
	protected void ResetVtq()
	{
		// Found by name through the designer Reset convention, together with ShouldSerializeVtq.
		Vtq = DefaultVtq;
	}

	/// <summary>
	/// Returns a value indicating whether the <see cref="Vtq" /> property should be serialized.
	/// </summary>
	/// <returns>
	/// A value indicating whether the <see cref="Vtq" /> property should be serialized.
	/// </returns>
	protected bool ShouldSerializeVtq()
	{
		// Uses the DAVtq operator !=, so a value equal to DAVtq.Null by that operator is treated
		// as default and not persisted.
		return Vtq != DefaultVtq;
	}

	#endregion

	/// <summary>
	/// Gets the <see cref="Type">type</see> of the current instance.
	/// </summary>
	/// <returns>
	/// The exact <see cref="Type">runtime type</see> of the current instance.
	/// </returns>
	Type _DAItemVtqArguments.GetType()
	{
		// Lets COM callers get the exact runtime type through the interface.
		return base.GetType();
	}
}
}

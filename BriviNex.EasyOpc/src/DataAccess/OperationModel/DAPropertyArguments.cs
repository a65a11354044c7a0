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
using BriviNex.EasyOpc.DataAccess.OperationModel.Generated;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;
#endregion

/// <summary>
/// Provides a base class for operation(s) that have an OPC server, OPC node and OPC property descriptors as arguments.
/// </summary>
[MembersFrom(typeof(_OperationArguments))]
[Guid("D310A9B5-12AB-4B1C-9D65-801E1336EB8F")]
[ComDefaultInterface(typeof(_DAPropertyArguments))]
[ClassInterface(ClassInterfaceType.None)]
[ComVisible(true)]
[Description("Holds an OPC server, OPC node and OPC property descriptors, as arguments to some operation.")]
[TypeConverter(typeof(ExpandableObjectConverter))]
[SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
[CLSCompliant(true)]
[Instances("BriviNex.EasyOpcClassicFactory.DataAccess.OperationModel.DAPropertyArgumentsInstances, BriviNex.EasyOpcClassicFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Serializable]
[Designable]
public partial class DAPropertyArguments : OperationArguments, _DAPropertyArguments
{
	#region Construction

	/// <summary>
	/// Creates a new instance of the <see cref="DAPropertyArguments"/> class.
	/// </summary>
	/// <overloads>
	///  Creates a new instance of the <see cref="DAPropertyArguments"/> class.
	/// </overloads>
	public DAPropertyArguments()
		: this(DefaultServerDescriptor, DefaultNodeDescriptor, DefaultPropertyDescriptor, null) {}

	/// <summary>
	///  Creates a new instance of the <see cref="DAPropertyArguments"/> class.
	/// </summary>
	/// <param name="serverDescriptor">
	///  An instance of the <see cref="ServerDescriptor"/> class
	///  identifying the OPC server.
	/// </param>
	/// <param name="nodeDescriptor">
	///  An instance of the <see cref="DANodeDescriptor"/> class
	///  identifying the OPC node.
	/// </param>
	/// <param name="propertyDescriptor">
	///  An instance of the <see cref="DAPropertyDescriptor"/> class
	///  identifying the OPC property.
	/// </param>
	/// <param name="state">
	///  The value of the <see cref="OperationArguments.State"/> parameter.
	/// </param>
	[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
	[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
	public DAPropertyArguments([NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor, [NotNull] DAPropertyDescriptor propertyDescriptor,
		[CanBeNull] object state)
		: base(state)
	{
		// These run after base(state), which takes no descriptors, so nothing uses a null
		// descriptor before these checks.
		Contract.Requires<ArgumentNullException>(serverDescriptor != null, "serverDescriptor");
		Contract.Requires<ArgumentNullException>(nodeDescriptor != null, "nodeDescriptor");
		Contract.Requires<ArgumentNullException>(propertyDescriptor != null, "propertyDescriptor");

		// Assigned through the setters, so each descriptor passes the setter's null check again.
		ServerDescriptor = serverDescriptor;
		NodeDescriptor = nodeDescriptor;
		PropertyDescriptor = propertyDescriptor;
	}

	/// <summary>
	///  Creates a new instance of the <see cref="DAPropertyArguments"/> class.
	/// </summary>
	/// <param name="serverDescriptor">
	///  An instance of the <see cref="ServerDescriptor"/> class
	///  identifying the OPC server.
	/// </param>
	/// <param name="nodeDescriptor">
	///  An instance of the <see cref="DANodeDescriptor"/> class
	///  identifying the OPC node.
	/// </param>
	/// <param name="propertyDescriptor">
	///  An instance of the <see cref="DAPropertyDescriptor"/> class
	///  identifying the OPC property.
	/// </param>
	public DAPropertyArguments([NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor, [NotNull] DAPropertyDescriptor propertyDescriptor)
		: this(serverDescriptor, nodeDescriptor, propertyDescriptor, null)
	{
		// Repeated so this overload rejects nulls the same way as the four-argument constructor.
		Contract.Requires<ArgumentNullException>(serverDescriptor != null, "serverDescriptor");
		Contract.Requires<ArgumentNullException>(nodeDescriptor != null, "nodeDescriptor");
		Contract.Requires<ArgumentNullException>(propertyDescriptor != null, "propertyDescriptor");
	}

	/// <summary>
	///  Creates a new instance of the <see cref="DAPropertyArguments"/> class.
	/// </summary>
	/// <param name="machineName">
	///  The value of the <see cref="ServerDescriptor.MachineName"/> property.
	/// </param>
	/// <param name="serverClass">
	///  The value of the <see cref="ServerDescriptor.ServerClass"/> property.
	/// </param>
	/// <param name="itemId">
	///  The value of the <see cref="NodeDescriptor.ItemId"/> property.
	/// </param>
	/// <param name="propertyId">
	///  The value of the <see cref="PropertyDescriptor.PropertyId"/> property.
	/// </param>
	public DAPropertyArguments([NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId, [NotNull] DAPropertyId propertyId)
		: this(machineName, serverClass, itemId, propertyId, null)
	{
		// The chained five-argument constructor, not shown here, builds the descriptors from these
		// strings and the property id; all four must be non-null.
		Contract.Requires<ArgumentNullException>(machineName != null, "machineName");
		Contract.Requires<ArgumentNullException>(serverClass != null, "serverClass");
		Contract.Requires<ArgumentNullException>(itemId != null, "itemId");
		Contract.Requires<ArgumentNullException>(propertyId != null, "propertyId");
	}
	#endregion

	#region Construction - serialization support

	/// <summary>
	/// Creates a new instance of the <see cref="DAPropertyArguments"/> class.
	/// </summary>
	/// <param name="info">The <see cref="SerializationInfo"/> instance that holds the serialized data associted with the type.</param>
	/// <param name="context">The <see cref="StreamingContext"/> instance that contains the contextual information about the source or destination.</param>
	[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
	protected DAPropertyArguments([NotNull] SerializationInfo info, StreamingContext context)
		: base (info, context)
	{
		// Each descriptor is read with GetObjectNotNull, so a deserialized instance keeps the
		// non-null invariant of the setters.
		Contract.Requires<ArgumentNullException>(info != null, "info");

		// Keys must match the names written in GetObjectData exactly.
		ServerDescriptor = info.GetObjectNotNull<ServerDescriptor>("ServerDescriptor");
		NodeDescriptor = info.GetObjectNotNull<DANodeDescriptor>("NodeDescriptor");
		PropertyDescriptor = info.GetObjectNotNull<DAPropertyDescriptor>("PropertyDescriptor");
	}

	#endregion

	#region Static properties

	/// <summary>
	/// Gets the default value of the <see cref="NodeDescriptor">NodeDescriptor</see> property.
	/// </summary>
	[NotNull]
	public static DANodeDescriptor DefaultNodeDescriptor
	{
		// The parameterless constructor and ResetNodeDescriptor both use this default, and
		// ShouldSerializeNodeDescriptor compares against it.
		get { return DANodeDescriptor.Null; }
	}

	/// <summary>
	/// Gets the default value of the <see cref="PropertyDescriptor">PropertyDescriptor</see> property.
	/// </summary>
	[NotNull]
	public static DAPropertyDescriptor DefaultPropertyDescriptor
	{
		// Fully qualified because the instance property PropertyDescriptor shares the type name.
		get { return BriviNex.EasyOpc.DataAccess.DAPropertyDescriptor.Null; }
	}

	/// <summary>
	/// Gets the default value of the <see cref="ServerDescriptor">ServerDescriptor</see> property.
	/// </summary>
	[NotNull]
	public static ServerDescriptor DefaultServerDescriptor
	{
		// Fully qualified because the instance property ServerDescriptor shares the type name.
		get { return BriviNex.EasyOpc.ServerDescriptor.Null; }
	}
	#endregion

	#region Operators

	/// <summary>
	/// The equality operator.
	/// </summary>
	/// <param name="propertyArguments1"> A <see cref="DAPropertyArguments"/> instance. </param>
	/// <param name="propertyArguments2"> A <see cref="DAPropertyArguments"/> instance. </param>
	/// <returns>
	/// The result of the operator.
	/// </returns>
	public static bool operator ==([CanBeNull] DAPropertyArguments propertyArguments1, [CanBeNull] DAPropertyArguments propertyArguments2)
	{
		// Both null or the same instance yield true without calling Equals.
		if (ReferenceEquals(propertyArguments1, propertyArguments2))
			return true;

		// Exactly one side is null here.
		if (ReferenceEquals(propertyArguments1, null)  ||  ReferenceEquals(propertyArguments2, null))
			return false;

		// Equals also requires the same runtime type.
		return propertyArguments1.Equals(propertyArguments2);
	}

	/// <summary>
	/// The inequality operator.
	/// </summary>
	/// <param name="propertyArguments1"> A <see cref="DAPropertyArguments"/> instance. </param>
	/// <param name="propertyArguments2"> A <see cref="DAPropertyArguments"/> instance. </param>
	/// <returns>
	/// The result of the operator.
	/// </returns>
	public static bool operator !=([CanBeNull] DAPropertyArguments propertyArguments1, [CanBeNull] DAPropertyArguments propertyArguments2)
	{
		// Defined via == so both operators stay consistent.
		return !(propertyArguments1 == propertyArguments2);
	}
	#endregion

	#region _DAPropertyArguments Members

	/// <summary>
	/// Gets or sets the node descriptor that is an argument to the operation.
	/// </summary>
	/// <exception cref="ArgumentNullException">The value is a null reference (<c>Nothing</c> in Visual Basic).
	/// </exception>
	[Description("Gets or sets the OPC node descriptor that is an argument to the operation.")]
	[InvalidValue(null, typeof(ArgumentNullException))]
	[PropertyBehavior(true)]
	[ValidValues(typeof(DANodeDescriptor))]
	[ValidValues("BriviNex.EasyOpcClassicFactory.DataAccess.DANodeDescriptorInstances, BriviNex.EasyOpcClassicFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	public DANodeDescriptor NodeDescriptor
	{
		// No copy is taken; the stored descriptor is the caller's instance.
		get { return _nodeDescriptor; }
		// Null is rejected so GetHashCode and Equals can dereference the field without checks.
		set { Contract.Requires<ArgumentNullException>(value != null, "value"); _nodeDescriptor = value; }
	}
	/// <summary>
	/// Hidden from the debugger so only the property is shown.
	/// </summary>
	[NotNull]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private DANodeDescriptor _nodeDescriptor;

	/// <summary>
	/// Gets or sets the server descriptor that is an argument to the operation.
	/// </summary>
	/// <exception cref="ArgumentNullException">The value is a null reference (<c>Nothing</c> in Visual Basic).
	/// </exception>
	[Description("Gets or sets the OPC server descriptor that is an argument to the operation.")]
	[InvalidValue(null, typeof(ArgumentNullException))]
	[PropertyBehavior(true)]
	[ValidValues(typeof(ServerDescriptor))]
	[ValidValues("BriviNex.EasyOpcClassicFactory.ServerDescriptorInstances, BriviNex.EasyOpcClassicFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	public ServerDescriptor ServerDescriptor
	{
		// Returns the stored instance as given.
		get { return _serverDescriptor; }
		// The non-null rule here is what lets GetHashCode call ServerDescriptor.GetHashCode
		// unguarded.
		set { Contract.Requires<ArgumentNullException>(value != null, "value"); _serverDescriptor = value; }
	}
	/// <summary>
	/// Hidden from the debugger in favour of the property.
	/// </summary>
	[NotNull]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private ServerDescriptor _serverDescriptor;

	/// <summary>
	/// Gets or sets the property descriptor  that is an argument to the operation.
	/// </summary>
	/// <exception cref="ArgumentNullException">The value is a null reference (<c>Nothing</c> in Visual Basic).
	/// </exception>
	[Description("Gets or sets the OPC property descriptor that is an argument to the operation.")]
	[InvalidValue(null, typeof(ArgumentNullException))]
	[PropertyBehavior(true)]
	[ValidValues(typeof(DAPropertyDescriptor))]
	[ValidValues("BriviNex.EasyOpcClassicFactory.DataAccess.DAPropertyDescriptorInstances, BriviNex.EasyOpcClassicFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
	public DAPropertyDescriptor PropertyDescriptor
	{
		// Returns the stored instance as given.
		get { return _propertyDescriptor; }
		// Rejects null, so the descriptor is non-null after any successful set.
		set { Contract.Requires<ArgumentNullException>(value != null, "value"); _propertyDescriptor = value; }
	}

	/// <summary>
	/// Hidden from the debugger in favour of the property.
	/// </summary>
	[NotNull]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private DAPropertyDescriptor _propertyDescriptor;

	#endregion

	#region Explicit interface implementations
	/// <summary>
	/// Returns a string that represents the current object.
	/// </summary>
	/// <returns>
	/// A string that represents the current object.
	/// </returns>
	string _DAPropertyArguments.DisplayString
	{
		// COM clients get the ToString text through the interface.
		get { return ToString(); }
	}
	#endregion

	#region Serialization support

	/// <summary>
	/// Resets the <see cref="NodeDescriptor"/> property to its default value.
	/// </summary>
	private void ResetNodeDescriptor()
	{
		// Private, yet found by name through the designer Reset convention.
		NodeDescriptor = DefaultNodeDescriptor;
	}

	/// <summary>
	/// Returns a value indicating whether the <see cref="NodeDescriptor"/> property should be serialized.
	/// </summary>
	/// <returns>
	/// A value indicating whether the <see cref="NodeDescriptor"/> property should be serialized.
	/// </returns>
	private bool ShouldSerializeNodeDescriptor()
	{
		// Uses the descriptor's != operator, so a value equal to the Null descriptor is not
		// persisted.
		return NodeDescriptor != DefaultNodeDescriptor;
	}

	/// <summary>
	/// Resets the <see cref="PropertyDescriptor"/> property to its default value.
	/// </summary>
	private void ResetPropertyDescriptor()
	{
		// Designer Reset convention; pairs with ShouldSerializePropertyDescriptor.
		PropertyDescriptor = DefaultPropertyDescriptor;
	}

	/// <summary>
	/// Returns a value indicating whether the <see cref="PropertyDescriptor"/> property should be serialized.
	/// </summary>
	/// <returns>
	/// A value indicating whether the <see cref="PropertyDescriptor"/> property should be serialized.
	/// </returns>
	private bool ShouldSerializePropertyDescriptor()
	{
		// Values equal to the default are left out when persisted.
		return PropertyDescriptor != DefaultPropertyDescriptor;
	}

	/// <summary>
	/// Resets the <see cref="ServerDescriptor"/> property to its default value.
	/// </summary>
	private void ResetServerDescriptor()
	{
		// Designer Reset convention; pairs with ShouldSerializeServerDescriptor.
		ServerDescriptor = DefaultServerDescriptor;
	}

	/// <summary>
	/// Returns a value indicating whether the <see cref="ServerDescriptor"/> property should be serialized.
	/// </summary>
	/// <returns>
	/// A value indicating whether the <see cref="ServerDescriptor"/> property should be serialized.
	/// </returns>
	private bool ShouldSerializeServerDescriptor()
	{
		// Values equal to the default are left out when persisted.
		return ServerDescriptor != DefaultServerDescriptor;
	}
	#endregion

	#region Public instance methods

	/// <summary>
	/// Gets the serialization data.
	/// </summary>
	/// <param name="info">The <see cref="SerializationInfo"/> instance that holds the serialized data associted with the type.</param>
	/// <param name="context">The <see cref="StreamingContext"/> instance that contains the contextual information about the source or destination.</param>
	[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
	[SecurityCritical]
	[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
	public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
	{
		// Base data first, then the three descriptors, mirroring the deserialization constructor.
		Contract.Requires<ArgumentNullException>(info != null, "info");

		base.GetObjectData(info, context);
		// Key names must match those read in the deserialization constructor.
		info.AddValue("ServerDescriptor", ServerDescriptor);
		info.AddValue("NodeDescriptor", NodeDescriptor);
		info.AddValue("PropertyDescriptor", PropertyDescriptor);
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
		// Null is never equal; obj.GetType is called next.
		if (obj == null)
			return false;

		// Exact type match keeps equality symmetric with subclasses.
		if (GetType() != obj.GetType())
			return false;

		// Safe cast after the exact type check.
		var arguments = (DAPropertyArguments)obj;

		// The base class is not consulted, so State does not affect equality here. The node
		// comparison casts to NodeDescriptor, so == picks that type's operator for the left side.
		return arguments.ServerDescriptor == ServerDescriptor  &&
			   (NodeDescriptor) arguments.NodeDescriptor == NodeDescriptor  &&
			   arguments.PropertyDescriptor == PropertyDescriptor;
	}

	/// <summary>
	/// Returns a hash code.
	/// </summary>
	/// <returns>
	/// A hash code.
	/// </returns>
	public override int GetHashCode()
	{
		// XOR of the three descriptor hashes, all non-null by the setter checks. Swapping two
		// descriptors of equal hash gives the same result, which only costs hash spread, not
		// correctness.
		return ServerDescriptor.GetHashCode() ^
		       NodeDescriptor.GetHashCode() ^
			   PropertyDescriptor.GetHashCode();
	}
	#endregion

	/// <summary>
	/// Gets the <see cref="Type">Type</see> of the current instance.
	/// </summary>
	/// <returns>
	/// The exact <see cref="Type">runtime type</see> of the current instance.
	/// </returns>
	Type _DAPropertyArguments.GetType()
	{
		// Lets COM callers get the exact runtime type through the interface.
		return base.GetType();
	}
}
}

#define CODE_ANALYSIS

namespace BriviNex.EasyOpc.DataAccess
{
#region Using directives

using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using System.ComponentModel;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Testing;
using BriviNexEasyOpcDataAccessAddressSpace = BriviNex.EasyOpc.DataAccess.AddressSpace;

#endregion

/// <summary>
/// Contains information necessary to identify an OPC Data Access node, such as its Item Id.
/// </summary>
[Serializable]
[Designable, Editor("BriviNex.EasyOpc.Design.DataAccess.DANodeDescriptorEditor, BriviNex.EasyOpcClassicDesign, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
[TypeConverter(typeof(ExpandableObjectConverter))]
[Description("Contains information necessary to identify an OPC Data Access node, such as its Item Id.")]
[Guid("79B0BBE8-7B89-43D0-8549-2C75FB978EB6")]
[SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
[ClassInterface(ClassInterfaceType.None)]
[CLSCompliant(true)]
[ComVisible(true)]
[ComDefaultInterface(typeof(_DANodeDescriptor))]
[Instances("BriviNex.EasyOpcClassicFactory.DataAccess.DANodeDescriptorInstances, BriviNex.EasyOpcClassicFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[MembersFrom(typeof(_NodeDescriptor))]
[Instances(typeof(DANodeDescriptor))]
public partial class DANodeDescriptor : NodeDescriptor, _DANodeDescriptor
{
    /// <summary>
    /// The value of the <see cref="ItemId"/> property used when no other value is specified.
    /// </summary>
    public new const string DefaultItemId = null;

    /// <summary>
    /// Represents the item identifier (<see cref="ItemId"/> property) of the root node.
    /// </summary>
    public const string RootItemId = "";

    /// <summary>
    /// Represents the node path (<see cref="NodeDescriptor.NodePath"/> property) of the root node.
    /// </summary>
    public new const string RootNodePath = null;

    #region Construction

    /// <summary>
    /// Default parameter-less constructor, required by <b>XmlSerializer</b>
    /// </summary>
    public DANodeDescriptor()
    {
    }

    /// <summary>
    /// Copying constructor.
    /// </summary>
    /// <param name="nodeDescriptor">Source object to copy from.</param>
    /// <exception cref="System.ArgumentNullException">
    /// <paramref name="nodeDescriptor"/> is a null reference (<b>Nothing</b> in Visual Basic).
    /// </exception>
    public DANodeDescriptor([NotNull] DANodeDescriptor nodeDescriptor)
        : base(nodeDescriptor)
    {
        #region Contracts

        // base(nodeDescriptor) runs before this body, so this contract is checked only after the
        // base constructor has already been given the argument.
        Contract.Requires<ArgumentNullException>(nodeDescriptor != null, "value != null");

        #endregion
    }

    /// <summary>
    /// Initializes an instance with a given item identifier.
    /// </summary>
    /// <param name="itemId">
    /// Item identifier containing the information necessary to identify a node, such as the OPC browse path, etc.
    /// </param>
    /// <exception cref="System.ArgumentNullException">
    /// <paramref name="itemId"/> is a null reference (<b>Nothing</b> in Visual Basic).
    /// </exception>
    public DANodeDescriptor([NotNull] string itemId)
        : base(itemId)
    {
        #region Contracts

        // Null is rejected here, while the (itemId, browsePath) overload accepts a null item id.
        Contract.Requires<ArgumentNullException>(itemId != null, "value != null");

        #endregion
    }

    /// <summary>
    /// Initializes an instance with a given item identifier and browse path.
    /// </summary>
    /// <param name="itemId">
    /// Item identifier containing the information necessary to identify a node, such as the OPC browse path, etc.
    /// </param>
    /// <param name="browsePath">
    /// Browse path in the OPC server's address space.
    /// </param>
    public DANodeDescriptor([CanBeNull] string itemId, [CanBeNull] BrowsePath browsePath)
        : this(null, itemId, browsePath)
    {
    }

    /// <summary>
    /// Initializes an instance with a given node path, item identifier and browse path.
    /// </summary>
    /// <param name="nodePath">
    /// A path to the node within the address space of the <see cref="BriviNex.EasyOpc.DataAccess.AddressSpace.DANodesBrowser"></see> field.
    /// </param>
    /// <param name="itemId">
    /// Item identifier containing the information necessary to identify a node, such as the OPC browse path, etc.
    /// </param>
    /// <param name="browsePath">
    /// Browse path in the OPC server's address space.
    /// </param>
    public DANodeDescriptor([CanBeNull] string nodePath, [CanBeNull] string itemId, [CanBeNull] BrowsePath browsePath)
        : base(nodePath, itemId, browsePath)
    {
    }

    #endregion

    #region Default instance

    /// <summary>
    /// Represents a default-initialized <see cref="DANodeDescriptor"/> instance.
    /// </summary>
    [NotNull]
    public static DANodeDescriptor Null
    {
        get
        {
            return new DANodeDescriptor();
        }
    }

    /// <summary>
    /// Represents the root of the OPC server's node hierarchy.
    /// </summary>
    [NotNull]
    public static DANodeDescriptor Root
    {
        get
        {
            var result = new DANodeDescriptor();
            // Root is told apart by its empty item id, together with the null node path and
            // BrowsePath.Root; Null, by contrast, leaves the item id at its null default.
            result.NodePath = RootNodePath;
            // Set after NodePath so that the final ItemId is the empty string whether or not the
            // two properties share storage.
            result.ItemId = RootItemId;
            result.BrowsePath = BrowsePath.Root;
            return result;
        }
    }
    #endregion

    #region Operator overloads

    /// <summary>
    /// Defines an implicit conversion from an <see cref="BriviNexEasyOpcDataAccessAddressSpace.DANodeElement"/>
    /// to a <see cref="DANodeDescriptor"/> instance.
    /// </summary>
    /// <param name="nodeElement">The value to convert.</param>
    [CanBeNull]
    public static implicit operator DANodeDescriptor([CanBeNull] BriviNexEasyOpcDataAccessAddressSpace.DANodeElement nodeElement)
    {
        return FromDANodeElement(nodeElement);
    }

    /// <summary>
    /// Defines an implicit conversion from a System.String to a <see cref="DANodeDescriptor"/> instance.
    /// </summary>
    /// <param name="itemId">The value to convert.</param>
    [CanBeNull]
    public static implicit operator DANodeDescriptor([CanBeNull] string itemId)
    {
        return FromString(itemId);
    }

    #endregion

    #region Static methods performing conversions

    /// <summary>
    /// Converts a <see cref="BriviNexEasyOpcDataAccessAddressSpace.DANodeElement"/> instance
    /// to a DANodeDescriptor instance.
    /// </summary>
    /// <param name="nodeElement">The value to convert.</param>
    /// <returns>The converted <see cref="DANodeDescriptor"/> instance (or a null reference).</returns>
    [CanBeNull]
    [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
    public static DANodeDescriptor FromDANodeElement([CanBeNull] BriviNexEasyOpcDataAccessAddressSpace.DANodeElement nodeElement)
    {
        // The cast to object forces a reference comparison, avoiding any overloaded ==. The
        // converting constructor used here takes a DANodeElement.
        if (nodeElement != (object)null)
            return new DANodeDescriptor(nodeElement);
        return null;
    }

    /// <summary>
    /// Converts a System.String instance to a <see cref="DANodeDescriptor"/> instance.
    /// </summary>
    /// <param name="itemId">The value to convert.</param>
    /// <returns>The converted <see cref="DANodeDescriptor"/> instance (or a null reference).</returns>
    [CanBeNull]
    [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
    public static DANodeDescriptor FromString([CanBeNull] string itemId)
    {
        // Null maps to null rather than to Null or Root; an empty string yields a descriptor whose
        // item id is the root's.
        if (itemId != null)
            return new DANodeDescriptor(itemId);
        return null;
    }

    #endregion

    #region Public properties

    /// <summary>
    /// Contains OPC item identifier (empty string for the root, null reference if unknown).
    /// </summary>
    [DefaultValue(DefaultItemId), RefreshProperties(RefreshProperties.All)]
    [PropertyBehavior(true)]
    [Description("Contains OPC item identifier (empty string for the root, null reference if unknown).")]
    public string ItemId
    {
        get
        {
            // ItemId is stored as the base NodeId, so writing either one changes the other.
            return this.NodeId;
        }
        set
        {
            var oldItemId = ItemId;
            this.NodeId = value;
            // Compares the value read back after the write, so an event is raised only when the
            // stored id actually changed.
            if (ItemId != oldItemId)
                OnPropertyChanged("ItemId");
        }
    }

    #endregion

    #region Cloning

    /// <summary>
    /// Returns a copy of this object.
    /// </summary>
    public DANodeDescriptor Clone()
    {
        return new DANodeDescriptor(this);
    }

    #endregion // Cloning

    #region _DANodeDescriptor implementation

    string _DANodeDescriptor.DisplayString
    {
        get
        {
            return ToString();
        }
    }

    bool _DANodeDescriptor.Match(object other)
    {
        #region Contracts

        Contract.Requires<ArgumentNullException>(other != null, "value != null");

        #endregion

        // Casting to DANodeDescriptor throws InvalidCastException for any other non-null type.
        return Match((DANodeDescriptor)other);
    }

    // Necessary as a workaround of ClassInterfaceType.None in .NET 2.0, as there will be no GetType() available on COM side.
    Type _DANodeDescriptor.GetType()
    {
        return this.GetType();
    }

    #endregion // _DANodeDescriptor implementation

    #region Implementation of abstract parent members

    /// <summary>
    /// Gives the base class the public name of the node id, ItemId, to use where it refers to that
    /// argument.
    /// </summary>
    [NotNull]
    protected override string GetNodeIdArgumentName()
    {
        return "ItemId";
    }

    #endregion
}
}

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.LiveMapping;
// ReSharper disable UnusedParameter.Local

namespace BriviNex.BaseLib.LiveBinding
{

/// <summary>
/// Base class for a binder of <see cref="BriviNex.BaseLib.LiveBinding.MappingBinding"/>.
/// </summary>
[ToolboxItem(false)]
[Serializable]
[CLSCompliant(true)]
[System.Runtime.InteropServices.ComVisible(false)]
[SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
public abstract class MappingBinder: BinderBase
{

    /// <summary>
    /// Initializes a new instance of the binder.
    /// </summary>
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    protected MappingBinder()
    {
    }


    /// <summary>
    /// Initializes a new instance of the binder with the specified container.
    /// </summary>
    /// <param name="container">
    /// The container to add the binder to.
    /// </param>
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    protected MappingBinder([NotNull] IContainer container)
        : base(container)
    {
        Contract.Requires<ArgumentNullException>(container != null, "container");
    }


    /// <summary>
    /// Occurs whenever a linking target cannot be updated with a new value.
    /// </summary>
    [field: NonSerialized]
    [Description("Raised whenever a linking target cannot be updated with a new value.")]
    public event EventHandler<MappingUpdateFailureEventArgs> MappingUpdateFailure;


    /// <summary>
    /// Construct the object.
    /// </summary>
    protected override void Construct()
    {
        base.Construct();
        // The mapper is created after the base construction, so the groups and default group
        // already exist when CreateMapper runs.
        this.Mapper = CreateMapper();
    }


    /// <summary>
    /// When overridden in a derived class, creates a mapper to be used by this binder.
    /// </summary>
    /// <returns>
    /// Mapper to be used by this binder.
    /// </returns>
    [NotNull]
    protected abstract AbstractMapper CreateMapper();

    /// <summary>
    /// For a given collection of group bindings, returns all mappings of the current binder that belong to any of the
    /// binding groups.
    /// </summary>
    /// <param name="bindingGroups">
    /// Binding groups to find the mappings of.
    /// </param>
    /// <returns>
    /// All mappings of the current binder that belong to any of the binding groups.
    /// </returns>
    /// <remarks>
    /// The binding group may be <c>null</c>, and then it represents the default binding group.
    /// </remarks>
    [NotNull]
    protected IEnumerable<AbstractMapping> GetMappingsForGroups(
        [NotNull] IEnumerable<AbstractBindingGroup> bindingGroups)
    {
        Contract.Requires<ArgumentNullException>(bindingGroups != null, "bindingGroups");

        // Every binding returned must be a MappingBinding; any other attached binding makes
        // enumeration throw InvalidCastException. The result is lazy, so that error appears only
        // when it is read.
        var bindingGroupsCasted = GetBindingsForGroups(bindingGroups).Cast<MappingBinding>();
        // One mapping per binding, in attached-set order; a binding with no current mapping yields
        // a null element.
        var result = bindingGroupsCasted.Select(binding => binding.CurrentMapping);
        return result;
    }


    /// <summary>
    /// For a given collection of binding groups of specific type, returns all mappings of the current binder that belong
    /// to any of the binding groups.
    /// </summary>
    /// <typeparam name="TMapping">
    /// The type of a mapping.
    /// </typeparam>
    /// <typeparam name="TBindingGroup">
    /// The type of a binding group.
    /// </typeparam>
    /// <param name="bindingGroups">
    /// Binding groups to find the mappings of.
    /// </param>
    /// <returns>
    /// All mappings of the specified type and of the current linking that belong
    /// to the given collection of binding groups.
    /// </returns>
    /// <remarks>
    /// The binding group may be <c>null</c>, and then it represents the default binding group.
    /// </remarks>
    [NotNull]
    protected IEnumerable<TMapping> GetMappingsForGroups<TMapping, TBindingGroup>(
        [NotNull] IEnumerable<TBindingGroup> bindingGroups)
        where TMapping: class
        where TBindingGroup: AbstractBindingGroup
    {
        Contract.Requires<ArgumentNullException>(bindingGroups != null, "bindingGroups");
        // Each mapping must be a TMapping, or enumeration throws InvalidCastException; null
        // mappings pass through the cast as null.
        var result = GetMappingsForGroups(bindingGroups).Cast<TMapping>();
        return result;
    }

    /// <summary>
    /// Mapper instance.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [NotNull]
    protected internal AbstractMapper Mapper { get; private set; }


    /// <summary>
    /// Handles the <see cref="BriviNex.BaseLib.LiveMapping.AbstractMapper.MappingUpdateFailure"/> event of the mapper.
    /// </summary>
    /// <param name="sender">
    /// The event sender.
    /// </param>
    /// <param name="mappingUpdateFailureEventArgs">
    /// The event's arguments.
    /// </param>
    protected void MapperOnUpdateFailure([NotNull] object sender,
        [NotNull] MappingUpdateFailureEventArgs mappingUpdateFailureEventArgs)
    {
            Contract.Requires<ArgumentNullException>(sender != null, "sender");
            Contract.Requires<ArgumentNullException>(mappingUpdateFailureEventArgs != null, "mappingUpdateFailureEventArgs");

        // The sender is checked but not passed on; subscribers see this binder as the sender, not
        // the mapper.
        RaiseMappingUpdateFailure(mappingUpdateFailureEventArgs);
    }

    /// <summary>
    /// Raises the <see cref="BriviNex.BaseLib.LiveBinding.MappingBinder.MappingUpdateFailure"/> event.
    /// </summary>
    /// <param name="e">
    /// An <see cref="BriviNex.BaseLib.LiveMapping.MappingUpdateFailureEventArgs"/> that contains the event data.
    /// </param>
    private void RaiseMappingUpdateFailure([NotNull] MappingUpdateFailureEventArgs e)
    {
        // The handler is copied to a local so a concurrent unsubscribe cannot null it between the
        // check and the call; with no subscriber the failure is dropped.
        var thisEvent = MappingUpdateFailure;
        if (thisEvent != null)
            thisEvent(this, e);
    }

}

}

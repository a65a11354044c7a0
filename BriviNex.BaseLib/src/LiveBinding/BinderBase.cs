using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Extensions;

namespace BriviNex.BaseLib.LiveBinding
{

/// <summary>
/// Base class for a component binder that can be used as an abstraction for UI frameworks where
/// binding features are available.
/// </summary>
[System.ComponentModel.ToolboxItem(false)]
[System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
[System.SerializableAttribute]
[System.Runtime.InteropServices.ComVisible(false)]
[System.CLSCompliant(true)]
public abstract class BinderBase: AbstractBinder
{

    /// <summary>
    ///   Initializes a new instance of the binder.
    /// </summary>
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    protected BinderBase()
    {
    }


    /// <summary>
    ///   Initializes a new instance of the binder with the specified container.
    /// </summary>
    /// <param name="container">
    ///   The container to add the binder to.
    /// </param>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    protected BinderBase([NotNull] IContainer container)
        : base(container)
    {
        Contract.Requires<ArgumentNullException>(container != null, "container");
    }


    /// <summary>
    ///   Occurs when an event linking failure occurs.
    /// </summary>
    [field: NonSerialized]
    [Description("Raised when an event linking failure occurs.")]
    public event EventHandler<EventLinkingErrorEventArgs> EventLinkingError;


    /// <summary>
    ///   Returns true in case the specified binding is in the bound state.
    /// </summary>
    /// <param name="binding">
    ///   The binding to test.
    /// </param>
    /// <returns>
    ///   True in case the specified binding is in the bound state.
    /// </returns>
    public override bool IsBound(IAbstractBinding binding)
    {
        Contract.Requires<ArgumentNullException>(binding != null, "binding");

        // A direct cast: a binding that is not a BindingBase throws InvalidCastException here
        // rather than returning false.
        var bindingBase = (BindingBase)binding;
        return bindingBase.IsAttached;
    }


    /// <summary>
    ///   Unbinds the specified binding from this binder.
    /// </summary>
    /// <param name="binding">
    ///   The binding to unbind.
    /// </param>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public override void Unbind([NotNull] IAbstractBinding binding)
    {
        Contract.Requires<ArgumentNullException>(binding != null, "binding");

        var bindingBase = binding as BindingBase;
        if (bindingBase != null)
        {
            Type bindingType = binding.GetType();
            // The binding's runtime type is tested against each supported type, so a binding of
            // a subclass of a supported type is accepted; any non-BindingBase binding falls
            // through to the exception below.
            if (GetBindingTypes().Any(type => bindingType.IsSameOrSubclassOf(type)))
            {
                DetachBinding(bindingBase);
                return;
            }
        }

        throw new ArgumentException(
            string.Format(CultureInfo.CurrentCulture, Resource1.BinderBase_Unbind_InvalidBindingType, binding.GetType()),
            "binding");
    }


    /// <summary>
    ///   Online state.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [DefaultValue(false)]
    public override bool Online
    {
        get { return _online; }
        set
        {
            // Setting the same value is a no-op, so the changing and changed hooks run only on a
            // real transition.
            if (value == _online)
                return;

            var previousValue = _online;
            // The changing hook runs while the old value is still in place, so it can still see
            // Online as true and break links before going offline.
            OnOnlineChanging(value);
            _online = value;
            // The hook receives the previous value, not the new one, despite its parameter name;
            // the new value is already readable through Online.
            OnOnlineChanged(previousValue);
        }
    }


    /// <summary>
    /// A collection of binding groups that define common properties for similar bindings.
    /// </summary>
    [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
    [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
    [Testing.PropertyBehavior(true)]
    [Description("A collection of binding groups that define common properties for similar bindings.")]
    [NotNull]
    public IEnumerable<AbstractBindingGroup> BindingGroups { get; private set; }


    /// <summary>
    /// The binding group used with bindings that have no binding group specified.
    /// </summary>
    [SuppressMessage("BriviNex.VSI", "CX5205:ResetRequiresPublicSetter")]
    [Description("The binding group used with bindings that have no binding group specified.")]
    [NotNull]
    [Testing.PropertyBehavior(true)]
    public AbstractBindingGroup DefaultBindingGroup { get; private set; }


    /// <summary>
    ///   Links event source that may be used outside the binder (for example, by user).
    /// </summary>
    /// <param name="link">
    ///   true to make the link; false to break the link.
    /// </param>
    /// <param name="eventSource">
    ///   The <see cref="BriviNex.BaseLib.ComponentModel.EventSource" /> object.
    /// </param>
    /// <param name="eventHandler">
    ///   A delegate that represents the event handler method.
    /// </param>
    /// <remarks>
    ///   Only <see cref="BriviNex.BaseLib.ComponentModel.Linking.MemberLinkingException" />
    ///   is swallowed, and it raises the <see cref="EventLinkingError" /> event.
    /// </remarks>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public void LinkEventSource(bool link, [NotNull] EventSource eventSource, [NotNull] EventHandler eventHandler)
    {
        Contract.Requires<ArgumentNullException>(eventSource != null, "eventSource");
        Contract.Requires<ArgumentNullException>(eventHandler != null, "eventHandler");
        // A handler with no target method is rejected up front, before the event source is
        // touched.
        Contract.Requires<ArgumentException>(eventHandler.Method != null,
            "Event handler method must not be null when binder base links an event source.");

        try
        {
            eventSource.Link(link, eventHandler);
        }
        catch (ComponentModel.Linking.MemberLinkingException ex)
        {
            // Only member-linking failures are turned into the event; every other exception
            // escapes to the caller, and with no subscriber the failure is dropped silently.
            RaiseEventLinkingError(new EventLinkingErrorEventArgs(ex));
        }
    }


    /// <summary>
    ///   Creates a collection of binding groups that define common properties for similar bindings.
    /// </summary>
    /// <returns>
    ///   Collection of binding groups.
    /// </returns>
    [NotNull]
    protected abstract IEnumerable<AbstractBindingGroup> CreateBindingGroups();


    /// <summary>
    ///   Creates the default binding group.
    /// </summary>
    /// <returns>
    ///   The default binding group.
    /// </returns>
    [NotNull]
    protected abstract AbstractBindingGroup CreateDefaultBindingGroup();


    /// <summary>
    ///   Collection of all attached bindings.
    /// </summary>
    [NotNull]
    protected IEnumerable<BindingBase> AttachedBindings
    {
        get { return _attachedBindings; }
    }


    /// <summary>
    ///   Used internally to attach the specified binding to this binder, as well as to its binding group
    ///   (if it has one), but not to the default binding group.
    /// </summary>
    /// <param name="binding">
    ///   The binding to attach.
    /// </param>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    protected void AttachBinding([NotNull] BindingBase binding)
    {
        Contract.Requires<ArgumentNullException>(binding != null, "binding");
        Contract.Requires<ArgumentException>(!binding.IsAttached,
            "Binder base cannot attach a binding that is already attached.");
        Contract.Requires<ArgumentException>(binding.CurrentBinder == null,
            "Binder base cannot attach binding that has a current binder.");

        // A binding without its own group is handled through the default group, so that group's
        // links are broken and restored around the attach.
        var bindingGroupOrDefault = binding.BindingGroup ?? DefaultBindingGroup;

        // While online, the group's links are broken first so that they are never live while the
        // binding changes binder.
        if (Online)
        {
            // We have to break them now before we attach the binding to the new binder.
            bindingGroupOrDefault.MakeLinks(false);
        }

        try
        {
            // Do the actual attaching now.
            binding.Attach(this);
            // AddNew is reached only after Attach succeeds, so a failing Attach leaves the set
            // unchanged.
            _attachedBindings.AddNew(binding);
        }
        finally
        {
            // Runs even if attaching threw, so an online binder gets its group links back; the
            // binding's own links are also made then, even if it was not added.
            if (Online)
            {
                // Make the reconnection after it belongs to a new binder.
                binding.MakeLinks(this, true);
                // Reconnect the previous binding group (or default binding group). It has still the same online binder.
                bindingGroupOrDefault.MakeLinks(true);
            }
        }
    }


    /// <summary>
    ///   Construct the object.
    /// </summary>
    protected override void Construct()
    {
        base.Construct();
        // Groups are created before the default group is reset, and both exist before Online can
        // be set, since going online walks both.
        this.BindingGroups = CreateBindingGroups();
        ResetDefaultBindingGroup();
    }


    /// <summary>
    ///   Used internally to detach the specified binding from this binder, as well as from its binding group
    ///   (if it has one), but not from the default binding group.
    /// </summary>
    /// <param name="binding">
    ///   The binding to detach.
    /// </param>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    protected void DetachBinding([NotNull] BindingBase binding)
    {
        Contract.Requires<ArgumentNullException>(binding != null, "binding");
        Contract.Requires<ArgumentException>(binding.IsAttached,
            "Binder base cannot detach a binding that is not attached.");
        Contract.Requires<ArgumentException>(binding.CurrentBinder == this,
            "Binder base cannot detach binding that has improper current binder.");
        // While online, a binding's explicit group must already carry an online binder, because
        // its links are broken and remade below.
        Contract.Requires(!Online || binding.BindingGroup == null || binding.BindingGroup.OnlineBinder != null);

        var bindingGroup = binding.BindingGroup;

        // We have to break them now before we detach the binding from this binder.
        if (Online)
        {
            // Unlike attaching, detaching leaves the default group alone when the binding has no
            // group.
            if (bindingGroup != null)
                bindingGroup.MakeLinks(false);
            // The binding's own links are broken while it still belongs to this binder and are
            // never remade, since it leaves.
            binding.MakeLinks(this, false);
        }

        try
        {
            // Do the actual detaching now.
            binding.Detach(this);
            _attachedBindings.RemoveExisting(binding);
        }
        finally
        {
            // Runs even if detaching threw, so the group's links come back; the binding's own
            // links stay broken.
            if (Online)
            {
                if (bindingGroup != null)
                    bindingGroup.MakeLinks(true);
            }
        }
    }


    /// <summary>
    ///   For a collection of given binding groups, returns all bindings of the current binder that belong to any of the groups.
    /// </summary>
    /// <param name="bindingGroups">
    ///   Binding groups to find the bindings of.
    /// </param>
    /// <returns>
    ///   All bindings of the current binder that belong to any of the binding groups.
    /// </returns>
    /// <remarks>
    ///   The binding group may be <c>null</c>, and then it represents the default binding set.
    /// </remarks>
    [NotNull]
    protected IEnumerable<BindingBase> GetBindingsForGroups(
        [NotNull] IEnumerable<AbstractBindingGroup> bindingGroups)
    {
        Contract.Requires<ArgumentNullException>(bindingGroups != null, "bindingGroups");

        IEnumerable<BindingBase> result =
            from binding in AttachedBindings
            where bindingGroups.Contains(binding.BindingGroup)
            select binding;

        return result;
    }


    /// <summary>
    /// Called after the <see cref="Online"/> property has just been changed to a new value.
    /// </summary>
    /// <param name="newValue">The new value of the property.</param>
    protected virtual void OnOnlineChanged(bool newValue)
    {
        // Only on going online: bindings are linked first, then groups receive this binder as
        // their online binder.
        if (Online)
        {
            MakeBindingsLinks(true);
            SetGroupsOnlineBinder(this);
        }
    }


    /// <summary>
    /// Called just before the <see cref="Online"/> property is about to be changed to a new value.
    /// </summary>
    /// <param name="newValue">The new value of the property.</param>
    protected virtual void OnOnlineChanging(bool newValue)
    {
        // Only when leaving the online state: the reverse order of going online, groups lose their
        // online binder before the binding links are broken.
        if (Online)
        {
            SetGroupsOnlineBinder(null);
            MakeBindingsLinks(false);
        }
    }


    /// <summary>
    ///   Recreates the default binding group.
    /// </summary>
    protected void ResetDefaultBindingGroup()
    {
        this.DefaultBindingGroup = CreateDefaultBindingGroup();
    }




    /// <summary>
    ///   Returns true in case the default binding group should be serialized at design time.
    /// </summary>
    protected bool ShouldSerializeDefaultBindingGroup()
    {
        // Compares against a freshly created group, so serialization depends on how the group type
        // defines Equals; with reference equality it would always serialize.
        return !DefaultBindingGroup.Equals(CreateDefaultBindingGroup());
    }

    /// <summary>
    ///   Makes (reestablishes) links of all bindings.
    /// </summary>
    private void MakeBindingsLinks(bool make)
    {
        // Enumerates the live set, so a link call that attaches or detaches a binding during the
        // loop throws.
        foreach (var binding in _attachedBindings)
        {
            binding.MakeLinks(this, make);
        }
    }


    /// <summary>
    ///   Raises the <see cref="EventLinkingError" /> event.
    /// </summary>
    /// <param name="eventLinkingErrorEventArgs">
    ///   The event's arguments.
    /// </param>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    private void RaiseEventLinkingError([NotNull] EventLinkingErrorEventArgs eventLinkingErrorEventArgs)
    {
        // The handler is copied to a local so an unsubscribe on another thread between the check
        // and the call cannot cause a null call.
        var thisEvent = EventLinkingError;
        if (thisEvent != null)
            thisEvent(this, eventLinkingErrorEventArgs);
    }


    /// <summary>
    ///   Sets the specified online binder to all binding groups in <see cref="BindingGroups" />,
    ///   as well as to <see cref="DefaultBindingGroup" />.
    /// </summary>
    /// <param name="onlineBinder">
    ///   The online binder to set, or <c>null</c> to reset.
    /// </param>
    private void SetGroupsOnlineBinder([CanBeNull] AbstractBinder onlineBinder)
    {
        // Union drops duplicates, so a default group that is also listed in the groups is set only
        // once.
        var bindingGroups = this.BindingGroups.Union(new[] { DefaultBindingGroup });

        foreach (var bindingGroup in bindingGroups)
        {
            bindingGroup.OnlineBinder = onlineBinder;
        }
    }



    /// <summary>
    /// The <see cref="Online"/> property.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _online;

    /// <summary>
    ///   Collection of all attached bindings.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly HashSet<BindingBase> _attachedBindings = new HashSet<BindingBase>();
}


}

/*
 * Keeps every live binding in one composed bag, matches each binding to the component it targets,
 * and hands the binding and unbinding work to a composite of registered binding providers. The
 * per-component Binding and BindingBag properties are filtered views of that bag. Setting one of
 * them rebuilds the whole bag, and ChangeBindings then compares the old and new binding sets: it
 * binds bindings that were added and unbinds bindings that were removed. Between BeginInit and
 * EndInit this work is held back; EndInit binds everything, links the online and offline event
 * sources and pushes the online state to every provider. Binding failures in one batch are
 * collected and raised together through BindingErrors.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.ComponentModel.Linking;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;

namespace BriviNex.BaseLib.LiveBinding
{

/// <summary>
/// Designer extender that gives other components Binding and BindingBag properties, backed by the
/// one composed bag owned by this instance.
/// </summary>
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[ComVisible(false)]
[Designable]
[Serializable]
[SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
[SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
[ProvideProperty("Binding", typeof(IComponent))]
[ProvideProperty("BindingBag", typeof(IComponent))]
[ToolboxBitmap(typeof(BindingExtender))]
[ToolboxItem("BriviNex.BaseLib.Toolbox.BindingExtenderToolboxItem, BriviNex.BaseLibToolbox, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[DesignerCategory("Component")]
[Designer("BriviNex.BaseLib.Design.BindingExtenderDesigner, BriviNex.BaseLibDesign, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[CLSCompliant(true)]
[Description("Extends components by giving them live binding capabilities.")]
public class BindingExtender : Component, IExtenderProvider, ISupportInitialize
{
    /// <summary>
    /// The collections come from the field initializers; Construct then resets the event sources
    /// and attaches the composite provider to the bag.
    /// </summary>
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public BindingExtender()
    {
        Construct();
    }

    /// <summary>
    /// Creates fresh collections before Construct and adds itself to the container last, so the
    /// Container property is set afterwards and SanitizeBindingBag can check binding targets
    /// against it.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public BindingExtender([NotNull] IContainer container)
    {
        Contract.Requires<ArgumentNullException>(container != null);

        _bindingExceptions = new List<BindingException>();
        _composedBindingBag = new BindingBag();
        _compositeBindingProvider = new CompositeBindingProvider();

        Construct();

        container.Add(this);
    }

    /// <summary>
    /// Returns the composite provider itself, so enumerating it lists the providers currently
    /// registered; it is hidden from serialization.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [NotNull]
    public IEnumerable<IBindingProvider> BindingProviders
    {
        get
        {
            return _compositeBindingProvider;
        }
    }

    [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
    [Editor("System.ComponentModel.Design.CollectionEditor, System.Design", typeof(UITypeEditor))]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [NotNull]
    [Description("The types of bindings provided by this extender, as given by the binders that are registered with it.")]
    public IEnumerable<Type> BindingTypes
    {
        get
        {
            // These same types decide which bindings ChangeBindings actually binds.
            return _compositeBindingProvider.GetBindingTypes();
        }
    }

    [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
    [Description("Contains all bindings handled by this binding extender.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [NotNull]
    public BindingBag ComposedBindingBag
    {
        get
        {
            // Reading the bag first drops any binding whose target is not among the container's
            // components, so a read can change the bag's contents.
            SanitizeBindingBag(_composedBindingBag);

            return _composedBindingBag;
        }
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        set
        {
            Contract.Requires<ArgumentNullException>(value != null);

            // A bag that has no provider yet, or one that already uses this extender's composite,
            // is accepted; a bag tied to any other provider is rejected.
            if ((value.BindingProvider != null) && (value.BindingProvider != _compositeBindingProvider))
            {
                throw new ArgumentException("Invalid binding provider of the composed binding bag.");
            }

            // Assigning the current bag again does nothing: no bindings are compared and no
            // sanitizing runs.
            if (value == _composedBindingBag)
            {
                // No change in reference
            }
            else
            {
                // The comparison runs against the current bag before the swap, so removed bindings
                // are unbound and new ones bound; this setter does not check _initializing.
                ChangeBindings(_composedBindingBag.Bindings, value.Bindings);

                _composedBindingBag = value;

                SanitizeBindingBag(_composedBindingBag);
            }
        }
    }

    [Category("Event Links")]
    [NotNull]
    [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
    [Description("Event triggered by this source puts the binding extender into the offline mode.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public EventSource OfflineEventSource
    {
        get
        {
            return _offlineEventSource;
        }
        set
        {
            // Uses the plain Requires form, unlike the other guards, which name
            // ArgumentNullException.
            Contract.Requires(value != null);
            _offlineEventSource = value;
        }
    }

    [DefaultValue(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public bool Online
    {
        get
        {
            return _online;
        }
        set
        {
            // Only a real change goes on, so OnlineChanged fires just once per transition.
            if (value == _online)
            {
                return;
            }

            _online = value;

            OnOnlineChanged();
        }
    }

    [DefaultValue(DefaultOnlineDesign)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Description("Indicates whether the design is made in online mode.")]
    public bool OnlineDesign
    {
        [EditorBrowsable(EditorBrowsableState.Never)]
        get
        {
            return _onlineDesign;
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        set
        {
            // The value is always stored but applied to Online only in design mode; otherwise
            // EndInit reads it later.
            _onlineDesign = value;
            if (DesignMode)
            {
                Online = _onlineDesign;
            }
        }
    }

    [Category("Event Links")]
    [NotNull]
    [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
    [Description("Event triggered by this source puts the binding extender into the online mode.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public EventSource OnlineEventSource
    {
        get
        {
            return _onlineEventSource;
        }
        set
        {
            Contract.Requires(value != null);
            _onlineEventSource = value;
        }
    }

    [DefaultValue(DefaultOnlineRuntime)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    [Description("Determines whether the binding extender is online when in runtime mode.")]
    public bool OnlineRuntime
    {
        [EditorBrowsable(EditorBrowsableState.Never)]
        get
        {
            return _onlineRuntime;
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        set
        {
            // Mirrors OnlineDesign: applied at once only outside design mode, and always kept for
            // EndInit.
            _onlineRuntime = value;
            if (!DesignMode)
            {
                Online = _onlineRuntime;
            }
        }
    }

    /// <summary>
    /// Links or unlinks the handler on the source; a MemberLinkingException is reported through
    /// EventLinkingError instead of being thrown, while other exceptions still propagate.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    protected void LinkEventSource(bool link, [NotNull] EventSource eventSource, [NotNull] EventHandler eventHandler)
    {
        Contract.Requires<ArgumentNullException>(eventSource != null);
        Contract.Requires<ArgumentNullException>(eventHandler != null);
        Contract.Requires<ArgumentException>(eventHandler.Method != null, "Event handler method must not be null when binding extender links an event source.");

        try
        {
            eventSource.Link(link, eventHandler);
        }
        catch (MemberLinkingException linkingException)
        {
            RaiseEventLinkingError(new EventLinkingErrorEventArgs(linkingException));
        }
    }

    /// <summary>
    /// The provider must be offline. After it is added and BindingProvidersChanged is raised, and
    /// only outside initialization, each existing binding whose exact runtime type is among the
    /// provider's types gets bound; Contains compares Type objects, so subclasses of a listed type
    /// do not match. The provider's Online is synced last, so it comes online only after its
    /// bindings were made.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public void RegisterBindingProvider([NotNull] IBindingProvider bindingProvider)
    {
        Contract.Requires<ArgumentNullException>(bindingProvider != null);
        Contract.Requires<ArgumentException>(!bindingProvider.Online, "Binding provider must not be online when registering with the binding extender.");

        // Register the provider
        _compositeBindingProvider.Add(bindingProvider);
        RaiseBindingProvidersChanged(new EventArgs());

        // If not initialized, bind all matching bindings; otherwise deal with that at the end of initialization
        if (!_initializing)
        {
            // Clears the errors from the previous batch; UnlockBindingExceptions raises any new
            // ones as one BindingErrors event.
            LockBindingExceptions();
            try
            {
                var bindingTypes = bindingProvider.GetBindingTypes().ToArray();
                foreach (var binding in _composedBindingBag.Bindings)
                {
                    if (bindingTypes.Contains(binding.GetType()))
                    {
                        MakeBinding(binding);
                    }
                }
            }
            finally
            {
                UnlockBindingExceptions();
            }
        }
        bindingProvider.Online = Online;
    }

    /// <summary>
    /// SetBinding turns null into an empty bag, which removes every binding targeting the
    /// component.
    /// </summary>
    public void ResetBinding([NotNull] IComponent component)
    {
        Contract.Requires<ArgumentNullException>(component != null);

        // ReSharper disable AssignNullToNotNullAttribute
        SetBinding(component, null);
        // ReSharper restore AssignNullToNotNullAttribute
    }

    /// <summary>
    /// Replaces the component's bindings with none, breaking those that were bound.
    /// </summary>
    public void ResetBindingBag([NotNull] IComponent component)
    {
        Contract.Requires<ArgumentNullException>(component != null);

        SetBindingBag(component, new BindingBag());
    }

    /// <summary>
    /// Both event-source resets go through the public setters; Construct calls them so neither
    /// property starts out null.
    /// </summary>
    protected void ResetOfflineEventSource()
    {
        OfflineEventSource = new EventSource();
    }

    protected void ResetOnlineEventSource()
    {
        OnlineEventSource = new EventSource();
    }

    [Category("Live Binding")]
    [Description("The single binding defined for the component.")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [CanBeNull]
    [Editor("BriviNex.BaseLib.Design.AbstractBindingEditor, BriviNex.BaseLibDesign, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", "System.Drawing.Design.UITypeEditor, System.Drawing")]
    public IAbstractBinding GetBinding([NotNull] IComponent component)
    {
        Contract.Requires<ArgumentNullException>(component != null);

        var binding = GetBindingBag(component).Bindings.SoloElementOrDefault();
        return binding;
    }

    [Category("Live Binding")]
    [NotNull]
    [Description("The bindings defined for the component.")]
    public BindingBag GetBindingBag([NotNull] IComponent component)
    {
        Contract.Requires<ArgumentNullException>(component != null);

        var selectedBindings = new List<IAbstractBinding>();

        foreach (var binding in ComposedBindingBag.Bindings)
        {
            if (ReferenceEquals(binding.ValueTarget.TargetComponent, component))
            {
                selectedBindings.Add(binding);
            }
        }

        var returnValue = new BindingBag(ComposedBindingBag.BindingProvider,
            selectedBindings.ToArray());

        return returnValue;
    }

    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
    public bool CanExtend([NotNull] object extendee)
    {
        PublicNoContract.RequiresNotNull(extendee, "extendee");

        bool returnValue =
            !(extendee is AbstractBinding) &&
            !(extendee is AbstractBindingGroup) &&
            !(extendee is BindingExtender) &&
            !(extendee is IBindingProvider);
        return returnValue;
    }

    /// <summary>
    /// Runs after the collections exist; attaching the composite to the bag last is what lets later
    /// provider checks in the setters pass for the initial bag.
    /// </summary>
    private void Construct()
    {
        InitializeComponent();
        ResetOfflineEventSource();
        ResetOnlineEventSource();

        _composedBindingBag.BindingProvider = _compositeBindingProvider;
    }

    /// <summary>
    /// Unbinds only bindings the composite reports as bound; a BindingException is recorded for the
    /// current batch instead of being thrown.
    /// </summary>
    private void BreakBinding([NotNull] IAbstractBinding binding)
    {
        // Only the affected dependencies
        if (!_compositeBindingProvider.IsBound(binding))
        {
            return;
        }

        try
        {
            _compositeBindingProvider.Unbind(binding);
        }
        catch (BindingException bindingException)
        {
            OnBindingError(bindingException);
        }
    }

    /// <summary>
    /// Except uses default equality and also removes duplicates. Removed bindings are broken before
    /// added ones are made. Example: old {A, B} and new {B, C} break A, then make C if its exact
    /// type is known to a provider, and leave B alone. Errors are batched into one BindingErrors
    /// event.
    /// </summary>
    private void ChangeBindings([NotNull] IAbstractBinding[] oldBindings, [NotNull] IAbstractBinding[] newBindings)
    {
        LockBindingExceptions();
        try
        {
            // Bindings that have been removed --> break
            var removedBindings = oldBindings.Except(newBindings);
            foreach (var binding in removedBindings)
            {
                BreakBinding(binding);
            }

            // Bindings that have been added --> make
            var addedBindings = newBindings.Except(oldBindings);
            {
                // The provider types are read once for the whole loop.
                var bindingTypes = _compositeBindingProvider.GetBindingTypes().ToArray();
                foreach (var binding in addedBindings)
                {
                    if (bindingTypes.Contains(binding.GetType()))
                    {
                        MakeBinding(binding);
                    }
                }
            }
        }
        finally
        {
            UnlockBindingExceptions();
        }
    }

    private void InitializeComponent()
    {
        components = new Container();
    }

    /// <summary>
    /// Starts a batch by clearing the error list; it does not nest, so an inner lock and unlock
    /// would raise and clear early.
    /// </summary>
    private void LockBindingExceptions()
    {
        _bindingExceptionsLock = true;
        _bindingExceptions.Clear();
    }

    /// <summary>
    /// Binds only bindings not already bound, which makes repeat calls harmless; failures are
    /// collected like those in BreakBinding.
    /// </summary>
    private void MakeBinding([NotNull] IAbstractBinding binding)
    {
        // Only the affected dependencies
        if (_compositeBindingProvider.IsBound(binding))
        {
            return;
        }

        try
        {
            _compositeBindingProvider.Bind(binding);
        }
        catch (BindingException bindingException)
        {
            OnBindingError(bindingException);
        }
    }

    private void OnBindingError([NotNull] BindingException bindingException)
    {
        _bindingExceptions.Add(bindingException);
    }

    /// <summary>
    /// Handler linked to OfflineEventSource by MakeLinks; raising that source takes the extender
    /// offline.
    /// </summary>
    private void OfflineEventHandler([NotNull] object sender, [NotNull] EventArgs eventArgs)
    {
        Online = false;
    }

    /// <summary>
    /// Counterpart linked to OnlineEventSource.
    /// </summary>
    private void OnlineEventHandler([NotNull] object sender, [NotNull] EventArgs eventArgs)
    {
        Online = true;
    }

    /// <summary>
    /// While initializing, providers are left alone (EndInit syncs them), but OnlineChanged is
    /// still raised.
    /// </summary>
    private void OnOnlineChanged()
    {
        if (!_initializing)
        {
            SetProvidersOnline(Online);
        }

        RaiseOnlineChanged(new EventArgs());
    }

    private void RaiseBindingErrors([NotNull] BindingErrorsEventArgs bindingErrorsEventArgs)
    {
        // Copying the delegate to a local keeps a concurrent unsubscribe from nulling it between
        // the check and the call; the other Raise methods do the same.
        var h = BindingErrors;
        if (h != null)
        {
            h(this, bindingErrorsEventArgs);
        }
    }

    private void RaiseBindingProvidersChanged([NotNull] EventArgs e)
    {
        var h = BindingProvidersChanged;
        if (h != null)
        {
            h(this, e);
        }
    }

    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    private void RaiseEventLinkingError([NotNull] EventLinkingErrorEventArgs eventLinkingErrorEventArgs)
    {
        var h = EventLinkingError;
        if (h != null)
        {
            h(this, eventLinkingErrorEventArgs);
        }
    }

    private void RaiseOnlineChanged([NotNull] EventArgs e)
    {
        var h = OnlineChanged;
        if (h != null)
        {
            h(this, e);
        }
    }

    /// <summary>
    /// Does nothing when the extender is not in a container or is initializing. Otherwise it keeps
    /// the bindings whose target is one of the container's components and writes Bindings back only
    /// if at least one was dropped.
    /// </summary>
    private void SanitizeBindingBag([NotNull] BindingBag bindingBag)
    {
        if (Container == null)
            return;

        if (_initializing)
            return;

        var changed = false;
        var okBindings = new List<IAbstractBinding>();
        foreach (var binding in bindingBag.Bindings)
        {
            var component = binding.ValueTarget.TargetComponent;
            // Contains on the cast component list uses default equality.
            bool isValid = Container.Components.Cast<IComponent>().Contains(component);
            if (isValid)
                okBindings.Add(binding);
            else
            {
                changed = true;
            }
        }

        if (changed)
        {
            bindingBag.Bindings = okBindings.ToArray();
        }
    }

    /// <summary>
    /// Pushes the same state to every registered provider.
    /// </summary>
    private void SetProvidersOnline(bool online)
    {
        foreach (var bindingProvider in _compositeBindingProvider)
        {
            bindingProvider.Online = online;
        }
    }

    /// <summary>
    /// Ends a batch; BindingErrors is raised only when at least one exception was collected.
    /// </summary>
    private void UnlockBindingExceptions()
    {
        _bindingExceptionsLock = false;
        if (_bindingExceptions.Any())
        {
            RaiseBindingErrors(new BindingErrorsEventArgs(_bindingExceptions));
        }
    }

    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [Category("Live Binding")]
    public void SetBindingBag([NotNull] IComponent component, [NotNull] BindingBag value)
    {
        Contract.Requires<ArgumentNullException>(component != null);
        Contract.Requires<ArgumentNullException>(value != null);

        // Same provider rule as the ComposedBindingBag setter.
        if ((value.BindingProvider != null) && (value.BindingProvider != _compositeBindingProvider))
        {
            throw new ArgumentException("Invalid binding provider of the binding bag.");
        }

        // Separate bindings that are affected ("this" bindings) from those that are not ("others" bindings)
        var othersBindings = new List<IAbstractBinding>();
        var thisBindings = new List<IAbstractBinding>();
        foreach (var binding in ComposedBindingBag.Bindings)
        {
            if (ReferenceEquals(binding.ValueTarget.TargetComponent, component))
            {
                thisBindings.Add(binding);
            }
            else
            {
                othersBindings.Add(binding);
            }
        }

        // Prepare the new bindings
        var newBindings = new List<IAbstractBinding>();
        foreach (var binding in value.Bindings)
        {
            // If we are initializing, or the binding has already been connected to our bindings, do not clone!
            if (_initializing || thisBindings.Contains(binding, ReferenceEqualityComparer<IAbstractBinding>.Instance))
            {
                newBindings.Add(binding);
            }
            else
            {
                // The cast throws InvalidCastException if the clone is not an AbstractBinding.
                var cloned = (AbstractBinding)ObjectUtilities.WeakClone(binding);
                // Set appropriate target component to the sub-binding
                cloned.ValueTarget.TargetComponent = component;
                newBindings.Add(cloned);
                if (Container != null)
                {
                    // Siting the clone in the extender's container keeps it with the other
                    // designer components.
                    Container.Add(cloned);
                }
            }
        }

        // Combine the bindings
        var combinedBindings = othersBindings.Concat(newBindings).ToArray();

        // Make the change
        if (!_initializing)
        {
            // The old and new sets are compared only outside initialization; EndInit does the
            // binding for anything stored earlier.
            ChangeBindings(_composedBindingBag.Bindings, combinedBindings);
        }
        // Stored even during initialization, so EndInit finds these bindings.
        _composedBindingBag.Bindings = combinedBindings;
    }

    /// <summary>
    /// Designer serialization check: the Binding property is written only when GetBinding returns a
    /// binding for the component.
    /// </summary>
    protected bool ShouldSerializeBinding([NotNull] IComponent component)
    {
        Contract.Requires<ArgumentNullException>(component != null);

        bool returnValue = !(GetBinding(component) == null);
        return returnValue;
    }

    /// <summary>
    /// Writes BindingBag only when the component has at least one binding.
    /// </summary>
    protected bool ShouldSerializeBindingBag([NotNull] IComponent component)
    {
        Contract.Requires<ArgumentNullException>(component != null);

        bool returnValue = !GetBindingBag(component).IsEmpty;
        return returnValue;
    }

    /// <summary>
    /// Providers and types are serialized only when at least one provider is registered.
    /// </summary>
    protected bool ShouldSerializeBindingProviders()
    {
        return BindingProviders.Any();
    }

    protected bool ShouldSerializeBindingTypes()
    {
        return BindingTypes.Any();
    }

    /// <summary>
    /// Goes through the getter, so the bag is sanitized before the emptiness check.
    /// </summary>
    protected bool ShouldSerializeComposedBindingBag()
    {
        return !ComposedBindingBag.IsEmpty;
    }

    /// <summary>
    /// Event sources are written only when they are not IsNull.
    /// </summary>
    protected bool ShouldSerializeOfflineEventSource()
    {
        return !OfflineEventSource.IsNull;
    }

    protected bool ShouldSerializeOnlineEventSource()
    {
        return !OnlineEventSource.IsNull;
    }

    /// <summary>
    /// Outside initialization, every binding whose exact type the provider reports is unbound
    /// inside one error batch before the provider is removed from the composite.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public void UnregisterBindingProvider([NotNull] IBindingProvider bindingProvider)
    {
        Contract.Requires<ArgumentNullException>(bindingProvider != null);
        Contract.Requires<ArgumentException>(!bindingProvider.Online, "Binding provider must not be online when unregistering with the binding extender.");

        // This should also set the property value in the binding provider
        bindingProvider.Online = false;

        // If not initialized, break all matching bindings; otherwise deal with that at the end of initialization
        if (!_initializing)
        {
            LockBindingExceptions();
            try
            {
                var bindingTypes = bindingProvider.GetBindingTypes().ToArray();
                foreach (var binding in _composedBindingBag.Bindings)
                {
                    if (bindingTypes.Contains(binding.GetType()))
                    {
                        BreakBinding(binding);
                    }
                }
            }
            finally
            {
                UnlockBindingExceptions();
            }
        }

        // Unregister the provider
        _compositeBindingProvider.Remove(bindingProvider);
        // Raised only after removal, so handlers see the updated provider list.
        RaiseBindingProvidersChanged(new EventArgs());
    }

    /// <summary>
    /// Going offline first pushes false to the providers (unless initializing), then the
    /// event-source handlers are unlinked before the child container is disposed.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        Online = false;
        MakeLinks(false);

        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Does nothing in design mode. _runtimeLinked records whether handlers were attached, so
    /// unlinking happens only after an earlier link; for example, MakeLinks(false) on a
    /// never-linked extender calls nothing.
    /// </summary>
    protected virtual void MakeLinks(bool make)
    {
        // No links when in design mode, because then it's just chorus.
        if (!DesignMode)
        {
            // Unlink in the case that we are not making, but have runtime-linked previously
            if (make || _runtimeLinked)
            {
                LinkEventSource(make, OnlineEventSource, OnlineEventHandler);
                LinkEventSource(make, OfflineEventSource, OfflineEventHandler);
            }

            _runtimeLinked = make;
        }
    }

    /// <summary>
    /// Goes through the setter, so every current binding is compared away and unbound.
    /// </summary>
    protected void ResetComposedBindingBag()
    {
        ComposedBindingBag = new BindingBag();
    }

    /// <summary>
    /// Repeated calls are ignored without counting, so one EndInit ends initialization.
    /// </summary>
    public void BeginInit()
    {
        if (_initializing)
        {
            return;
        }

        _initializing = true;
    }

    /// <summary>
    /// Ignored unless BeginInit ran. The flag is cleared first so the calls that follow take their
    /// normal, non-deferred paths.
    /// </summary>
    public void EndInit()
    {
        if (!_initializing)
        {
            return;
        }

        _initializing = false;

        // Comparing against an empty set makes every stored binding whose type a provider knows.
        ChangeBindings(new IAbstractBinding[0], _composedBindingBag.Bindings);

        MakeLinks(true);

        // This goes through the Online setter; because _initializing is already false,
        // OnOnlineChanged also pushes the state to every provider. If the value is unchanged, the
        // setter returns early, so the state is pushed to every provider explicitly as well.
        Online = DesignMode? OnlineDesign : OnlineRuntime;
        // Needed because the Online setter returns early when the value does not change.
        SetProvidersOnline(Online);
    }

    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Browsable(false)]
    [Category("Live Binding")]
    [Editor("BriviNex.BaseLib.Design.AbstractBindingEditor, BriviNex.BaseLibDesign, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", "System.Drawing.Design.UITypeEditor, System.Drawing")]
    public void SetBinding([NotNull] IComponent component, [CanBeNull] IAbstractBinding value)
    {
        Contract.Requires<ArgumentNullException>(component != null);

        var bindingBag = value != null ? new BindingBag(new[] { value }) : new BindingBag();
        SetBindingBag(component, bindingBag);
    }

    /// <summary>
    /// Raised once per batch with the exceptions collected during it.
    /// </summary>
    [field: NonSerialized]
    [Description("Raised when there is one more binding errors.")]
    public event EventHandler<BindingErrorsEventArgs> BindingErrors;

    [field: NonSerialized]
    [Browsable(false)]
    [Description("Raised when a binding provider is registered or unregistered.")]
    public event EventHandler BindingProvidersChanged;

    [field: NonSerialized]
    [Description("Raised when an event linking failure occurs.")]
    public event EventHandler<EventLinkingErrorEventArgs> EventLinkingError;

    [field: NonSerialized]
    [Description("Raised when the Online property changes a value.")]
    public event EventHandler OnlineChanged;

    /// <summary>
    /// Defaults backing the DefaultValue attributes on OnlineDesign and OnlineRuntime.
    /// </summary>
    public const bool DefaultOnlineDesign = false;
    public const bool DefaultOnlineRuntime = false;
    [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
    private bool _bindingExceptionsLock;
    /// <summary>
    /// Collects BindingExceptions between LockBindingExceptions and UnlockBindingExceptions.
    /// </summary>
    [NotNull]
    private readonly List<BindingException> _bindingExceptions = new List<BindingException>();
    /// <summary>
    /// True between BeginInit and EndInit; while set, binding, provider syncing and sanitizing are
    /// put off.
    /// </summary>
    private bool _initializing;
    [NotNull]
    [NonSerialized]
    private BindingBag _composedBindingBag = new BindingBag();
    [NonSerialized]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly CompositeBindingProvider _compositeBindingProvider = new CompositeBindingProvider();
    /// <summary>
    /// True while the online and offline handlers are linked at runtime.
    /// </summary>
    private bool _runtimeLinked;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _online;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _onlineDesign;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _onlineRuntime;
    /// <summary>
    /// Child container created in InitializeComponent and disposed with the extender.
    /// </summary>
    [CanBeNull]
    private IContainer components;
    private EventSource _offlineEventSource;
    private EventSource _onlineEventSource;
}

}

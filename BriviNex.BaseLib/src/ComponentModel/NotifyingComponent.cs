using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using System.Xml.Serialization;
using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.ComponentModel
{
    /// <summary>
    /// A component that makes notifications through synchronized callbacks or events.
    /// </summary>
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_NotifyingComponent))]
    [Guid("A6E5DDFB-EC58-4C4B-BB8B-88C0662EF334")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [ToolboxItem(false)]
    [Designable]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    [CLSCompliant(true)]

    [Description("A component that makes notifications through synchronized callbacks or events.")]
    [Serializable]
    public class NotifyingComponent : Component, _NotifyingComponent
    {
        #region Design-time
        [CanBeNull]
        private IContainer components;
        #endregion

        /// <summary>
        /// Initializes a new instance of the NotifyingComponent class.
        /// </summary>
        public NotifyingComponent()
        {
            // Captures the constructing thread's context, so by default events are raised back on
            // the thread that created the component.
            this.Construct();
        }

        /// <summary>
        /// Initializes a new instance of the NotifyingComponent class.
        /// </summary>
        /// <param name="container">
        /// Container for the new instance. See <see cref="Component.Container"/> for more information.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public NotifyingComponent([NotNull] IContainer container)
        {
            if (container == null) throw new ArgumentNullException("container");

            // Construct runs before the container takes ownership, so the instance is fully
            // initialized when Add sees it and may site it.
            this.Construct();
            container.Add(this);
        }

        /// <summary>
        /// Encapsulation of a delegate to perform actions that will not throw exceptions.
        /// In case of an exception, a trace-error is output.
        /// </summary>
        /// <param name="name">
        /// Name associated with the action (e.g. name of the handler to be invoked).
        /// </param>
        /// <param name="action">
        /// Action to be executed.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        protected static void SafeCriticalCallback([NotNull] string name, [NotNull] Action action)
        {
            // Arguments are checked outside the try block, so a null name or action still throws
            // to the caller instead of being traced.
            if (name == null) throw new ArgumentNullException("name");
            if (action == null) throw new ArgumentNullException("action");

            try
            {
                // Any exception from the action is swallowed here and only written to the trace;
                // the caller never sees it and CallbackError is not involved.
                action();
            }
            catch (Exception exception)
            {
                Trace.TraceError("Exception in critical callback '{0}': {1}", name, exception);
            }
        }

        /// <summary>
        /// Gets or sets synchronization context used by the object when performing asynchronous operations
        /// (including event notifications).
        /// </summary>
        [CanBeNull]
        [Browsable(false)]
        [DefaultValue(null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("Contains synchronization context used by the object when performing asynchronous operations (including event notifications).")]
        [PropertyBehavior(true)]
        [ValidValue(null)]
        [XmlIgnore]
        public SynchronizationContext SynchronizationContext { get; set; }

        #region _NotifyingComponent Members

        /// <summary>
        /// Returns string representation of the object, mainly for debugging purposes.
        /// </summary>
        /// <returns>
        /// String representation of the object, mainly for debugging purposes.
        /// </returns>
        string _NotifyingComponent.DisplayString
        {
            get { return this.ToString(); }
        }

        Type _NotifyingComponent.GetType()
        {
            return this.GetType();
        }

        #endregion

        /// <summary>
        /// Processed an error occurred within safe calls.
        /// </summary>
        /// <param name="name">
        /// Name associated with the action (e.g. name of the handler to be invoked).
        /// </param>
        /// <param name="exception">
        /// <see cref="Exception"/> that occurred.
        /// </param>
        /// <remarks>
        /// The default implementation does nothing.
        /// </remarks>
        protected virtual void CallbackError([NotNull] string name, [NotNull] Exception exception)
        {
            // The arguments are checked even though nothing else happens, so overrides that call
            // the base get the same null checks.
            if (name == null) throw new ArgumentNullException("name");
            if (exception == null) throw new ArgumentNullException("exception");
        }

        /// <summary>
        /// Invokes an event delegate on the current <see cref="SynchronizationContext"/>.
        /// </summary>
        /// <typeparam name="TEventArgs">
        /// The event data type.
        /// </typeparam>
        /// <param name="handler">
        /// The event delegate.
        /// </param>
        /// <param name="eventArgs">
        /// <see cref="EventArgs"/> or similar event-specific arguments.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate")]
        [SecuritySafeCritical]
        protected void Raise<TEventArgs>([CanBeNull] Handler<TEventArgs> handler, [NotNull] TEventArgs eventArgs)
        {
            if (eventArgs == null) throw new ArgumentNullException("eventArgs");

            if (handler == null)
                return;

            // This installs the component's context as the current context of the calling thread
            // only briefly; the caller's own context is restored right after it is read back.
            SynchronizationContext previousContext = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(this.SynchronizationContext);

            // After the previous line this reads back the component's own context, so the choice
            // between direct and posted delivery follows the property value.
            SynchronizationContext syncContext = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(previousContext);

            // With no context the handler runs synchronously on the raising thread before Raise
            // returns, and its exceptions go to CallbackError.
            if (syncContext == null)
            {
                // Invoke directly (synchronously)
                // Note: The delegate name does not seem fine-grained enough (especially for those cases where a generic
                // method is used like FirstValue<TItem>(), but the delegate type is specific enough.
                // Sure, we could use reflection to narrow the name to method name, but it seems that using the "name"
                // in that sense (as something that may not be human readable) is wrong.
                // So, just use the delegate type.
                SafeCallback(handler.GetType().ToString(), () => handler(this, eventArgs));
            }
            else
            {
                // Post for asynchronous notification

                // Prepare state for the callback
                var callbackState = new CallbackState<TEventArgs>(handler, this, eventArgs);

                // Create and fill a SendOrPostCallback delegate (this is what syncContext methods require)
                var sendOrPostCallback = new SendOrPostCallback(Callback<TEventArgs>);

                // A context that refuses the post, for example one whose message loop has ended,
                // drops the notification silently rather than failing the raising code.
                try
                {
                    // Post is asynchronous, so Raise returns before the handler runs; eventArgs
                    // must stay valid until the callback executes on the context.
                    syncContext.Post(sendOrPostCallback, callbackState);
                }
                catch (InvalidOperationException)
                {
                    // If this exception happens, we just ignore it.
                }
            }
        }

        /// <summary>
        /// Encapsulation of a delegate to perform actions that will not throw exceptions.
        /// In case of an exception, a call to <see cref="CallbackError"/> is made.
        /// </summary>
        /// <param name="name">
        /// Name associated with the action (e.g. name of the handler to be invoked).
        /// </param>
        /// <param name="action">
        /// Action to be executed.
        /// </param>

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        protected void SafeCallback([NotNull] string name, [NotNull] Action action)
        {
            // Arguments are checked outside the try block, so null arguments throw to the caller;
            // only failures of the action itself are routed to CallbackError.
            if (name == null) throw new ArgumentNullException("name");
            if (action == null) throw new ArgumentNullException("action");

            try
            {
                action();
            }
            catch (Exception exception)
            {
                // If CallbackError itself throws, that exception escapes SafeCallback.
                CallbackError(name, exception);
            }
        }

        /// <summary>
        /// Runs on the posted context; state is always the CallbackState built in Raise with the
        /// same TEventArgs, so the cast matches.
        /// </summary>
        private void Callback<TEventArgs>([NotNull] object state)
        {
            // Avoid possible exceptions in critical code (in case the other party screws up)
            var callbackState = (CallbackState<TEventArgs>)state;
            Handler<TEventArgs> handler = callbackState.Handler;
            // The sender passed is the component stored in the state, and exceptions go through
            // the same CallbackError path as synchronous delivery.
            SafeCallback(handler.GetType().ToString(), () => handler(callbackState.NotifyingComponent, callbackState.EventArgs));
        }

        private void Construct()
        {
            #region Design-time
            this.InitializeComponent();
            #endregion

            // Set after InitializeComponent; a thread with no current context leaves the property
            // null, which makes Raise deliver synchronously.
            this.SynchronizationContext = SynchronizationContext.Current;
        }

        /// <summary>
        /// Releases unmanaged resources and performs other cleanup operations before the
        /// <see cref="NotifyingComponent"/> is reclaimed by garbage collection.
        /// </summary>
        /// <param name="disposing">
        /// True if called from IDisposable.Dispose; false if called from finalizer
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // Managed components are disposed only from Dispose, not from the finalizer, where
            // they may already be collected.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Design-time
        private void InitializeComponent()
        {
            components = new Container();
        }
        #endregion

        #region Event Delegates

        [SuppressMessage("BriviNex.Interoperability", "CX1402:ComVisibleOnPublicTypesOnly")]
        [ComVisible(false)]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "e")]
        protected delegate void Handler<in TEventArgs>([NotNull] object sender, [NotNull] TEventArgs e);

        #endregion

        /// <summary>
        /// Contains information passed in the callback via the `state` argument.
        /// We need a separate class so more (and different) things can be passed at the same time.
        /// </summary>
        private class CallbackState<TEventArgs>
        {
            /// <summary>
            /// Initializes a new instance of the CallbackState class.
            /// </summary>
            public CallbackState([NotNull] Handler<TEventArgs> handler, [NotNull] NotifyingComponent notifyingComponent, [NotNull] TEventArgs eventArgs)
            {
                this.Handler = handler;
                this.NotifyingComponent = notifyingComponent;
                this.EventArgs = eventArgs;
            }

            [NotNull]
            public NotifyingComponent NotifyingComponent { get; private set; }

            [NotNull]
            public Handler<TEventArgs> Handler { get; private set; }

            [NotNull]
            public TEventArgs EventArgs { get; private set; }
        }
    }
}

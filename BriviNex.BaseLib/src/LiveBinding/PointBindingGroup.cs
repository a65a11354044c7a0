#region Using directives

using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Testing;

#endregion

namespace BriviNex.BaseLib.LiveBinding
{
    /// <summary>
    /// A group of <see cref="PointBinding"/> objects.
    /// </summary>
    [Serializable]
    [ToolboxItem(false)]
    [DesignTimeVisible(false)]
    [CLSCompliant(true)]
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Designable]
    public class PointBindingGroup : AbstractBindingGroup
    {
        #region Public Constants

        /// <summary>
        /// Default value of the auto-read setting.
        /// </summary>
        public const bool DefaultAutoRead = false;

        /// <summary>
        /// Default value of the auto-subscribe setting.
        /// </summary>
        public const bool DefaultAutoSubscribe = true;

        /// <summary>
        /// Default value of the auto-write setting.
        /// </summary>
        public const bool DefaultAutoWrite = false;

        #endregion

        #region Private Fields

        /// <summary>
        /// Both event sources are filled in by Construct through the Reset methods, so after
        /// construction they are never null.
        /// </summary>
        private EventSource _readEventSource;

        private EventSource _writeEventSource;

        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public PointBindingGroup()
        {
        }

        #endregion

        #region Operators

        /// <summary>
        /// Determines whether two specified objects are equal.
        /// </summary>
        /// <param name="left">The first object to compare.</param>
        /// <param name="right">The second object to compare.</param>
        /// <returns><c>true</c> if the objects are equal; otherwise, <c>false</c>.</returns>
        public static bool operator ==([CanBeNull] PointBindingGroup left, [CanBeNull] PointBindingGroup right)
        {
            // The static object.Equals call handles either side being null, then falls through to
            // the virtual Equals. Writing left == right here would recurse into this operator.
            return Equals(left, right);
        }

        /// <summary>
        /// Determines whether two specified objects are not equal.
        /// </summary>
        /// <param name="left">The first object to compare.</param>
        /// <param name="right">The second object to compare.</param>
        /// <returns><c>true</c> if the objects are not equal; otherwise, <c>false</c>.</returns>
        public static bool operator !=([CanBeNull] PointBindingGroup left, [CanBeNull] PointBindingGroup right)
        {
            // This is the negation of the same static call, so it stays consistent with the ==
            // operator for nulls.
            return !Equals(left, right);
        }

        #endregion

        #region Public Properties

        #region Behavior

        /// <summary>
        /// Determines whether <b>Read</b> is executed on point bindings when entering the online mode.
        /// </summary>
        /// <remarks>
        /// <para>
        /// Entering the online mode is indicated by raising the <see cref="AbstractBinder.Online">OnlineBinder.Online</see> event.
        /// </para>
        /// </remarks>
        [DefaultValue(DefaultAutoRead)]
        [Category("Behavior")]
        [Description("Determines whether \"Read\" is executed on point bindings when entering the online mode.")]
        public bool AutoRead { get; set; }

        /// <summary>
        /// Determines whether the point bindings are subscribed/unsubscribed when entering/leaving the online mode.
        /// </summary>
        /// <remarks>
        /// <para>
        /// Entering/leaving the online mode is indicated by raising the
        /// <see cref="AbstractBinder.Online">OnlineBinder.Online</see> event.
        /// </para>
        /// </remarks>
        [DefaultValue(DefaultAutoSubscribe)]
        [Category("Behavior")]
        [Description("Determines whether the point bindings are subscribed/unsubscribed when entering/leaving the online mode.")]
        public bool AutoSubscribe { get; set; }

        /// <summary>
        /// Determines whether <b>Write</b> is executed on point bindings when leaving the online mode.
        /// </summary>
        /// <remarks>
        /// <para>
        /// Leaving the online mode is indicated by raising the <see cref="AbstractBinder.Online">OnlineBinder.Online</see> event.
        /// </para>
        /// </remarks>
        [DefaultValue(DefaultAutoWrite)]
        [Category("Behavior")]
        [Description("Determines whether \"Write\" is executed on point bindings when leaving the online mode.")]
        public bool AutoWrite { get; set; }

        #endregion

        /// <summary>
        /// Online binder that uses this binding group, as a point binder.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [CanBeNull]
        public new PointBinder OnlineBinder
        {
            // The cast throws InvalidCastException if the base binder is set to an AbstractBinder
            // that is not a PointBinder.
            get { return (PointBinder) base.OnlineBinder; }
        }

        #region Event Links

        /// <summary>
        /// Event triggered by this source executes <b>Read</b> on associated point bindings.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("Event Links")]
        [Description("Event triggered by this source executes \"Read\" on associated point bindings.")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public EventSource ReadEventSource
        {
            get { return _readEventSource; }
            set
            {
                // Contract
                // ReSharper disable once ExceptionNotDocumented
                Contract.Requires(value != null);

                // There is no change check, so linking is unaffected. An event source replaced
                // while the group is linked stays linked on the old instance until the links are
                // undone.
                _readEventSource = value;
            }
        }

        /// <summary>
        /// Event triggered by this source executes <b>Write</b> on associated point bindings.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("Event Links")]
        [Description("Event triggered by this source executes \"Write\" on associated point bindings.")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public EventSource WriteEventSource
        {
            get { return _writeEventSource; }
            set
            {
                // Contract
                // ReSharper disable once ExceptionNotDocumented
                Contract.Requires(value != null);

                _writeEventSource = value;
            }
        }

        #endregion

        #endregion

        #region Public Methods

        /// <summary>
        /// Determines whether the specified <see cref="object"/> is equal to this instance.
        /// </summary>
        /// <returns>
        /// <c>true</c> if the specified <see cref="object"/> is equal to this instance;
        /// otherwise, <c>false</c>.
        /// </returns>
        /// <param name="obj">The <see cref="object"/> to compare with this instance.</param>
        /// <filterpriority>2</filterpriority>
        public override bool Equals([CanBeNull] object obj)
        {
            // This also compares auto flags and event sources by value, not by reference, so two
            // distinct groups with the same settings are equal.
            if (ReferenceEquals(null, obj))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // An exact runtime type match is required, so a derived group never equals a plain
            // PointBindingGroup with the same settings.
            if (obj.GetType() != GetType())
                return false;
            return Equals((PointBindingGroup) obj);
        }

        /// <summary>
        /// Executes <b>Read</b> on the associated point binding group.
        /// </summary>
        /// <remarks>
        /// <para>
        /// For correct operation, the <see cref="OnlineBinder">OnlineBinder</see> property must be set to the associated binder. This action typically occurs
        /// during object construction. Generally, you <i>should not</i> directly set the <see cref="OnlineBinder">OnlineBinder</see> property;
        /// rather, you should add the binding group to the <see cref="AbstractBinder.BindingGroups">BindingGroups</see>
        /// collection of the binder object.
        /// </para>
        /// </remarks>
        /// <seealso cref="PointBinder.Read"/>
        /// <exception cref="InvalidOperationException">Thrown when <see cref="OnlineBinder">OnlineBinder</see> is <c>null</c>
        /// or when the <see cref="OnlineBinder">OnlineBinder</see> is not online.
        /// </exception>
        public void ExecuteRead()
        {
            // Contract
            Contract.Requires<InvalidOperationException>(OnlineBinder != null, Resource1.PointBindingGroup_ExecuteRead_OnlineBinder_Null);
            // The cast in the OnlineBinder getter runs before this check, so a non-PointBinder
            // binder fails with a cast error rather than this message.
            Contract.Requires(OnlineBinder.Online, "Internal error. Online binder is not online when executing Read on the point binding group.");

            // Go
            var group = (this == OnlineBinder.DefaultBindingGroup) ? null : this;
            // The binder's own default group is passed as null instead of this; every other group
            // is passed as itself.
            OnlineBinder.Read(group);
        }

        /// <summary>
        /// Executes <b>Subscribe</b> on the associated point binding group.
        /// </summary>
        /// <remarks>
        /// <para>
        /// For correct operation, the <see cref="OnlineBinder">OnlineBinder</see> property must be set to the associated binder. This action typically occurs
        /// during object construction. Generally, you <i>should not</i> directly set the <see cref="OnlineBinder">OnlineBinder</see> property;
        /// rather, you should add the binding group to the <see cref="AbstractBinder.BindingGroups">BindingGroups</see>
        /// collection of the binder object.
        /// </para>
        /// </remarks>
        /// <seealso cref="PointBinder.Subscribe(bool)"/>
        /// <exception cref="InvalidOperationException">Thrown when <see cref="OnlineBinder">OnlineBinder</see> is <c>null</c>
        /// or when the <see cref="OnlineBinder">OnlineBinder</see> is not online.
        /// </exception>
        public void ExecuteSubscribe(bool active)
        {
            // Contract
            Contract.Requires<InvalidOperationException>(OnlineBinder != null, Resource1.PointBindingGroup_ExecuteSubscribe_OnlineBinder_Null);
            Contract.Requires(OnlineBinder.Online, "Internal error. Online binder is not online when executing Subscribe on the point binding group.");

            // Go
            var group = (this == OnlineBinder.DefaultBindingGroup) ? null : this;
            // Here active is the make flag from MakeLinks: true subscribes when linking, false
            // unsubscribes when unlinking.
            OnlineBinder.Subscribe(active, group);
        }

        /// <summary>
        /// Executes <b>Write</b> on the associated point binding group.
        /// </summary>
        /// <remarks>
        /// <para>
        /// For correct operation, the <see cref="OnlineBinder">OnlineBinder</see> property must be set to the associated binder. This action typically occurs
        /// during object construction. Generally, you <i>should not</i> directly set the <see cref="OnlineBinder">OnlineBinder</see> property;
        /// rather, you should add the binding group to the <see cref="AbstractBinder.BindingGroups">BindingGroups</see>
        /// collection of the binder object.
        /// </para>
        /// </remarks>
        /// <seealso cref="PointBinder.Write"/>
        /// <exception cref="InvalidOperationException">Thrown when <see cref="OnlineBinder">OnlineBinder</see> property is <c>null</c>
        /// or when the <see cref="OnlineBinder">OnlineBinder</see> is not online.
        /// </exception>
        public void ExecuteWrite()
        {
            // Contract
            Contract.Requires<InvalidOperationException>(OnlineBinder != null, Resource1.PointBindingGroup_ExecuteWrite_OnlineBinder_Null);
            Contract.Requires(OnlineBinder.Online, "Internal error. Online binder is not online when executing Write on the point binding group.");

            // Go
            var group = (this == OnlineBinder.DefaultBindingGroup) ? null : this;
            // This is called from MakeLinks(false) before the binder is cleared, so OnlineBinder
            // is still set while the final write runs.
            OnlineBinder.Write(group);
        }

        /// <summary>
        /// Returns the <see cref="int"/> hash code.
        /// </summary>
        /// <returns>Hash code.</returns>
        /// <filterpriority>2</filterpriority>
        public override int GetHashCode()
        {
            // The unchecked block lets the multiply by 397 wrap instead of throwing on overflow.
            unchecked
            {
                int hashCode = 0;
                // The hash is built from mutable settings, so changing a flag or event source
                // changes it. A group should not be altered while it is a key in a hash-based
                // collection.
                hashCode = (hashCode * 397) ^ AutoRead.GetHashCode();
                hashCode = (hashCode * 397) ^ AutoSubscribe.GetHashCode();
                hashCode = (hashCode * 397) ^ AutoWrite.GetHashCode();
                // With the defaults (false, true, false), the flag steps give 0, then 1, then 397.
                // The two event source hashes are mixed in after that.
                hashCode = (hashCode * 397) ^ ReadEventSource.GetHashCode();
                hashCode = (hashCode * 397) ^ WriteEventSource.GetHashCode();
                return hashCode;
            }
        }

        //=== Protected internal methods

        /// <summary>
        /// Links events that are raised by the online binder with AutoRead and AutoWrite.
        /// </summary>
        /// <param name="make">If <c>true</c>, make (create, add) the links;
        ///   otherwise, undo (destroy, remove) the links.</param>
        /// <exception cref="InvalidOperationException">Requires that <see cref="AbstractBindingGroup.OnlineBinder">OnlineBinder</see> is not <c>null</c>.</exception>
        protected internal override void MakeLinks(bool make)
        {
            // Contract
            Contract.Requires<InvalidOperationException>(base.OnlineBinder != null, Resource1.AbstractBindingGroup_MakeLinks_OnlineBinder_Null);

            // Do work
            base.MakeLinks(make);

            // Ordering matters here. On linking, Read runs before subscribing. On unlinking, Write
            // runs while still subscribed, and unsubscribing follows.
            if (make)
            {
                if (AutoRead)
                    ExecuteRead();
            }
            else
            {
                if (AutoWrite)
                    ExecuteWrite();
            }

            // The flag is read at link time, so changing AutoSubscribe between link and unlink
            // means the unsubscribe may be skipped, or done without a matching subscribe.
            if (AutoSubscribe)
                ExecuteSubscribe(make);

            // The event sources are linked last, and they are unlinked last too, which is after
            // the final write above.
            OnlineBinder.LinkEventSource(make, ReadEventSource, ReadEventHandler);
            OnlineBinder.LinkEventSource(make, WriteEventSource, WriteEventHandler);
        }

        /// <summary>
        /// Protected method that performs construction of the component. Called from constructors.
        /// </summary>
        protected override void Construct()
        {
            // This runs from the base constructor, before this class's constructor body, so these
            // defaults are in place before anything else in the group is touched.
            base.Construct();

            AutoRead = DefaultAutoRead;
            AutoSubscribe = DefaultAutoSubscribe;
            AutoWrite = DefaultAutoWrite;

            // A fresh EventSource is assigned here and never null, which GetHashCode and
            // LinkEventSource rely on.
            ResetReadEventSource();
            ResetWriteEventSource();
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <returns>
        /// true if the current object is equal to the <paramref name="other"/> parameter; otherwise, false.
        /// </returns>
        /// <param name="other">An object to compare with this object.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] PointBindingGroup other)
        {
            // Contract
            // ReSharper disable ExceptionNotDocumented
            Contract.Requires<ArgumentNullException>(other != null);
            // ReSharper restore ExceptionNotDocumented

            if (ReferenceEquals(this, other))
                return true;
            // The event sources are compared by value through their Equals, not by reference.
            return (AutoRead == other.AutoRead) && (AutoSubscribe == other.AutoSubscribe) && (AutoWrite == other.AutoWrite)
                && Equals(ReadEventSource, other.ReadEventSource)
                && Equals(WriteEventSource, other.WriteEventSource);
        }

        /// <summary>
        /// Resets <see cref="ReadEventSource"/> to a default value.
        /// </summary>
        protected void ResetReadEventSource()
        {
            ReadEventSource = new EventSource();
        }

        /// <summary>
        /// Resets <see cref="WriteEventSource"/> to a default value.
        /// </summary>
        protected void ResetWriteEventSource()
        {
            WriteEventSource = new EventSource();
        }

        /// <summary>
        /// Returns a value that indicates whether serialization processes should serialize the value
        /// for the <see cref="ReadEventSource"/> property.
        /// </summary>
        /// <returns><c>true</c> if the property value has been changed; otherwise, <c>false</c>.</returns>
        protected bool ShouldSerializeReadEventSource()
        {
            // An event source whose IsNull is true is left out of designer serialization; on
            // reload the default set by Construct stands in for it.
            return !ReadEventSource.IsNull;
        }

        /// <summary>
        /// Returns a value that indicates whether serialization processes should serialize the value
        /// for the <see cref="WriteEventSource"/> property.
        /// </summary>
        /// <returns><c>true</c> if the property value has been changed; otherwise, <c>false</c>.</returns>
        protected bool ShouldSerializeWriteEventSource()
        {
            return !WriteEventSource.IsNull;
        }

        /// <summary>
        /// Event handler that is called for the <c>Read</c> event.
        /// </summary>
        /// <param name="sender">The object which raised the event.</param>
        /// <param name="eventArgs">A <see cref="EventArgs"/> instance that contains the event data.</param>
        private void ReadEventHandler([NotNull] object sender, [NotNull] EventArgs eventArgs)
        {
            // This runs only while the event source is linked, which is only while an OnlineBinder
            // is assigned. The online check in ExecuteRead still applies when the event fires.
            ExecuteRead();
        }

        /// <summary>
        /// Event handler that is called for the <c>Write</c> event.
        /// </summary>
        /// <param name="sender">The object which raised the event.</param>
        /// <param name="eventArgs">A <see cref="EventArgs"/> instance that contains the event data.</param>
        private void WriteEventHandler([NotNull] object sender, [NotNull] EventArgs eventArgs)
        {
            ExecuteWrite();
        }

        #endregion
    }
}

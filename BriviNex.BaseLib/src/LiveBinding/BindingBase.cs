using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.LiveBinding
{
    /// <summary>
    /// Base class for components binding .NET components.
    /// </summary>
    /// <seealso cref="AbstractBinder"/>
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [ComVisible(false)]
    [CLSCompliant(true)]
    [ToolboxItem(false)]
    public class BindingBase : AbstractBinding
    {
        #region Private fields

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [CanBeNull]
        private AbstractBindingGroup _bindingGroup;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [CanBeNull]
        private AbstractBinder _currentBinder;

        [NotNull]
        private readonly object _serialize = new object();

        #endregion


        /// <summary>Protected constructor; avoids direct instantiation.</summary>
        protected BindingBase()
        {
        }

        /// <summary>
        /// Protected constructor; avoids direct instantiation. Copy constructor.
        /// </summary>
        /// <param name="binding">Other binding to copy from.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected BindingBase([NotNull] BindingBase binding)
            : base(binding)
        {
            // Parameter validation
            Contract.Requires<ArgumentNullException>(!ReferenceEquals(binding, null), "binding");

            // A second assignment of the readonly lock object; it has no effect beyond what the
            // field initializer already did.
            _serialize = new object();
            // This goes through the setter, so copying a binding whose group has an OnlineBinder
            // throws InvalidOperationException.
            BindingGroup = binding.BindingGroup;
        }

        /// <summary>
        /// Protected constructor; avoids direct instantiation.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected BindingBase([NotNull] IContainer container)
            : base(container)
        {
            // Parameter validation
            Contract.Requires<ArgumentNullException>(!ReferenceEquals(container, null), "container");
            _serialize = new object();
        }

        /// <summary>
        /// The binding group this binding belongs to.
        /// </summary>
        /// <value>
        /// The binding group this binding belongs to.
        /// </value>
        /// <remarks>
        /// <para>
        /// When property value is set to <c>null</c>, a default binding group for the binder is used.
        /// </para>
        /// </remarks>
        [DefaultValue(null)]
        [Category("Binding")]
        [Description("The binding group. Determines behavior common for all bindings in the group. A default binding group is used if none specified.")]
        [CanBeNull]
        [PropertyBehavior(true)]
        public AbstractBindingGroup BindingGroup
        {
            get { return _bindingGroup; }
            set
            {
                if (ReferenceEquals(value, _bindingGroup))
                    return;
                AbstractBindingGroup oldGroup = _bindingGroup;
                // The check is on both sides: moving out of an online group or into one throws,
                // and only offline-to-offline changes are allowed, including to and from null.
                bool oldGroupChange = (oldGroup != null) && (oldGroup.OnlineBinder != null);
                bool newGroupChange = (value != null) && (value.OnlineBinder != null);
                if (oldGroupChange || newGroupChange)
                {
                    throw new InvalidOperationException("It is not possible to change the binding group of the binding while online.");
                }
                _bindingGroup = value;
            }
        }

        #region IBinding Members

        /// <summary>
        /// The binder to which this binding is attached, if any; <c>null</c> if not attached to any binder.
        /// </summary>
        /// <value>
        /// The current binder.
        /// </value>
        [PropertyBehavior(true)]
        [Browsable(false)]
        [CanBeNull]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public AbstractBinder CurrentBinder
        {
            get { return _currentBinder; }
            private set
            {
                if (ReferenceEquals(value, _currentBinder))
                    return;
                AbstractBinder oldValue = _currentBinder;
                _currentBinder = value;
                // The hook is called after the field is updated, so an override sees the new
                // CurrentBinder and gets the old one as its argument.
                OnCurrentBinderChange(oldValue);
            }
        }

        /// <summary>
        /// Determines whether the binding is attached to any binder.
        /// </summary>
        /// <value>
        /// <c>true</c> if binding is attached to a binder; otherwise, <c>false</c>.
        /// </value>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [Category("Classification")]
        public bool IsAttached
        {
            [DebuggerStepThrough]
            get { return CurrentBinder != null; }
        }

        /// <summary>
        /// Attaches the binding to a binder.
        /// </summary>
        /// <param name="binder">The binder.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public void Attach([NotNull] AbstractBinder binder)
        {
            Contract.Requires<ArgumentNullException>(!ReferenceEquals(binder, null), "binder");
            // This is checked outside the lock, so two threads attaching at once can both pass it;
            // only the assignment and AfterAttach are serialized.
            Contract.Requires<InvalidOperationException>(CurrentBinder == null, "The binding is already attached to some binder.");

            // Do it inside lock
            lock (_serialize)
            {
                // This is checked before CurrentBinder is set, so a failure leaves the binding
                // detached.
                if (ValueTarget.TargetComponent == null)
                {
                    throw new BindingException(string.Format(CultureInfo.CurrentCulture,
                        Resource1.BindingBase_Attach_TargetComponent_Null, ValueTarget
                        ));
                }

                CurrentBinder = binder;
                // If AfterAttach throws, CurrentBinder stays set, and the binding counts as
                // attached even though setup did not finish.
                AfterAttach();
            }
        }

        /// <summary>
        /// Detaches this binding from a binder.
        /// </summary>
        /// <param name="binder">The binder.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public void Detach([NotNull] AbstractBinder binder)
        {
            Contract.Requires<ArgumentNullException>(!ReferenceEquals(binder, null), "binder");
            Contract.Requires<InvalidOperationException>(CurrentBinder != null, "This binding is not attached to any binder.");
            Contract.Requires<InvalidOperationException>(ReferenceEquals(binder, CurrentBinder), "The binding is not attached to this binder.");

            // Do it inside lock
            lock (_serialize)
            {
                // The binder is cleared before AfterDetach, so overrides must not rely on
                // CurrentBinder in that method.
                CurrentBinder = null;
                AfterDetach();
            }
        }
        #endregion

        /// <summary>
        /// Connects (or disconnects) links for the binding.
        /// </summary>
        /// <param name="binder">The binder this binding is attached to. Not null.</param>
        /// <param name="make"><c>true</c> to make links; <c>false</c> to break links.</param>
        /// <seealso cref="BinderBase.MakeLinks"/>
        protected internal virtual void MakeLinks([NotNull] BinderBase binder, bool make)
        {
            Contract.Requires<ArgumentNullException>(!ReferenceEquals(binder, null), "binder");
        }

        /// <summary>
        /// Performs additional custom actions after attaching the binding.
        /// </summary>
        /// <seealso cref="BindingBase.Attach"/>
        /// <seealso cref="BindingBase.AfterDetach"/>
        protected virtual void AfterAttach()
        {
        }

        /// <summary>
        /// Performs additional custom actions after detaching the binding.
        /// </summary>
        /// <seealso cref="BindingBase.Detach"/>
        /// <seealso cref="BindingBase.AfterAttach"/>
        protected virtual void AfterDetach()
        {
        }

        /// <summary>
        /// Called when <see cref="CurrentBinder"/> changes. Override this method to run some code each time
        /// the binder changes.
        /// </summary>
        /// <param name="oldValue">The binder the binding was previously attached to; <c>null</c> if it was not attached to any binder.</param>
        protected virtual void OnCurrentBinderChange([CanBeNull] AbstractBinder oldValue)
        {
        }
    }
}

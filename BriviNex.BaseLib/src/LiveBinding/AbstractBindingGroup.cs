#region Using directives

using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;

#endregion

namespace BriviNex.BaseLib.LiveBinding
{
    /// <summary>
    /// A base class for class binding groups.
    /// </summary>
    [Serializable]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [CLSCompliant(true)]
    [ComVisible(false)]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    [ToolboxItem(false)]
    [DesignTimeVisible(false)]
    [Designable]
    public class AbstractBindingGroup : Component
    {
        #region Private Fields

        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private AbstractBinder _onlineBinder;

        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public AbstractBindingGroup()
        {
            // Construct is virtual and runs here, inside the base constructor, before any derived
            // constructor body, so an override must not depend on state that a derived constructor
            // sets.
            Construct();
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="container">The System.ComponentModel.IContainer to which to add this component.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public AbstractBindingGroup([NotNull] IContainer container)
        {
            // Contract
            // ReSharper disable ExceptionNotDocumented
            Contract.Requires<ArgumentNullException>(container != null);
            // ReSharper restore ExceptionNotDocumented

            Construct();
            // The component is added to the container only after Construct has finished, so the
            // container never holds a half-initialised group.
            container.Add(this);
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Online binder that uses this binding group.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DefaultValue(null)]
        [Browsable(false)]
        [CanBeNull]
        public AbstractBinder OnlineBinder
        {
            get { return _onlineBinder; }
            internal set
            {
                // Assigning the same binder again returns early, so the links are not torn down
                // and rebuilt, and the auto read, write and subscribe actions do not run a second
                // time.
                if (value == _onlineBinder)
                    return;

                // Links must be undone while the old binder is still assigned, because MakeLinks
                // requires a non-null OnlineBinder and acts through it. Reordering this with the
                // assignment below would unlink against the new binder.
                if (_onlineBinder != null)
                    MakeLinks(false);
                _onlineBinder = value;
                // Setting null only unlinks from the old binder; no new links are made.
                if (_onlineBinder != null)
                    MakeLinks(true);
            }
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Protected method that performs construction of the component. Called from constructors.
        /// </summary>
        protected virtual void Construct()
        {
        }

        /// <summary>
        /// Handles linking of events that are raised by the online binder.
        /// </summary>
        /// <param name="make">If <c>true</c>, make (create, add) the links;
        ///   otherwise, undo (destroy, remove) the links.</param>
        /// <exception cref="InvalidOperationException">Requires that <see cref="OnlineBinder"/> is not <c>null</c>.</exception>
        protected internal virtual void MakeLinks(bool make)
        {
            // Contract
            Contract.Requires<InvalidOperationException>(OnlineBinder != null, Resource1.AbstractBindingGroup_MakeLinks_OnlineBinder_Null);
        }

        #endregion
    }
}

using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.ObjectSpace;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib
{
    /// <summary>
    /// A leaf node that acts as a front-end to a leaf back-end object.
    /// </summary>
    /// <seealso cref="ObjectSpace.Leaf"/>
    /// <seealso cref="Branch"/>
    /// <seealso cref="Node"/>
    [CLSCompliant(true)]
    [ComVisible(false)]
    [TypeConverter(typeof(LeafFrontEndConverter))]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ToolboxItem(false)]
    public class LeafFrontEnd : Leaf
    {
        #region Public

        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public LeafFrontEnd()
            : this("")
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="name">
        /// Node name. Cannot be null.
        /// </param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public LeafFrontEnd([NotNull] string name)
            : base(name)
        {
            // The base constructor has already run with the name by the time this check executes,
            // so a null name reaches the base before the contract throws.
            System.Diagnostics.Contracts.Contract.Requires<ArgumentNullException>(name != null, "name != null");
        }
        #endregion

        /// <summary>
        /// Back-end object that this instance is a front-end to.
        /// </summary>
        /// <remarks>
        /// This is an <see cref="ObjectSpace.ILeafBackEnd"/> object.
        /// </remarks>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [CanBeNull]
        public ILeafBackEnd LeafBackEnd
        {
            get { return _leafBackEnd; }
            set
            {
                // The old value is captured before assignment so the change hook can receive it;
                // the hook fires only when the reference actually changes, so re-assigning the
                // same back-end object is silent.
                ILeafBackEnd oldValue = _leafBackEnd;
                _leafBackEnd = value;
                if (! ReferenceEquals(_leafBackEnd, oldValue))
                    OnLeafBackEndChange(oldValue);
            }
        }
        #endregion

        #region Private

        #region Private Fields
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [CanBeNull] private ILeafBackEnd _leafBackEnd;
        #endregion
        #endregion

        #region Protected
        #region Overrides

        /// <summary> Called when the component is disposed of. </summary>
        /// <param name="disposing"> If <c>true</c>, dispose of all resources held by this instance. </param>
        protected override void Dispose(bool disposing)
        {
            // The guard makes repeated Dispose calls dispose the back-end at most once, while the
            // base Dispose still runs on every call.
            if (! _disposed)
            {
                // Dispose of back-end leaf (only if it's not null!)
                if (_leafBackEnd != null)
                {
                    // The back-end is disposed whether disposing is true or false, so this also
                    // runs on the finalizer path.
                    _leafBackEnd.Dispose();
                    // Clearing the field after disposal keeps the LeafBackEnd getter from handing
                    // out a disposed object. No change notification is raised here.
                    _leafBackEnd = null;
                }
                _disposed = true;
            }
            // The base is called outside the guard so its own disposal logic decides how repeated
            // calls are handled.
            base.Dispose(disposing);
        }
        #endregion

        #region Other Methods

        /// <summary>
        /// Called when <see cref="LeafBackEnd"/> changes.
        /// </summary>
        /// <remarks>
        /// This facility is provided for yet deeper customization.
        /// </remarks>
        protected virtual void OnLeafBackEndChange([CanBeNull] ILeafBackEnd oldValue)
        {
        }
        #endregion
        #endregion

        // Private Fields
        private bool _disposed;
    }
}

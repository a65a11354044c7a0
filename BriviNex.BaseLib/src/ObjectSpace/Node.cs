using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Threading;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.ObjectSpace
{
    /// <summary>
    /// Represents a node in the node space.
    /// </summary>
    [Serializable]
    [ToolboxItem(false)]
    [Designable]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [System.CLSCompliant(true)]
    [ComVisible(false)]
    [DesignTimeVisible(false)]
    [PropertyTab("System.Windows.Forms.Design.EventsTab, System.Windows.Forms, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089", PropertyTabScope.Component)]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    public class Node : Component, INode, INotifyPropertyChanged, INotifyPropertyChanging
    {
        #region Constructors
        /// <summary>
        /// Constructor.
        /// </summary>
        public Node() : this("")
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="name">
        /// The name of the node. Cannot be null.
        /// </param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected Node([NotNull] string name)
        {
            // Checked before assigning, so a null name fails here with the parameter named "name"
            // instead of inside the Name setter as "value".
            if (name == null)
                throw new ArgumentNullException("name");
            // Goes through the virtual setter, so an override of Name runs before a derived
            // constructor body; no handlers can be attached yet, so no change events reach anyone.
            Name = name;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Increments the lock count of this node.
        /// </summary>
        public void Lock()
        {
            // Only the 0-to-1 transition calls the hook, so nested Lock calls open one lock
            // period.
            if (Interlocked.Increment(ref _lockCount) == 1)
                OnFirstLock();
        }

        /// <summary>
        /// Overridden ToString method. Returns a string representation of this object.
        /// </summary>
        public override string ToString()
        {
            return DeclarationString;
        }

        /// <summary>
        /// Decrements the lock count of this node.
        /// </summary>
        public void Unlock()
        {
            // Only the transition back to zero calls the hook; an Unlock without a matching Lock
            // drives the count negative, and the hook does not run again until the count comes
            // back to zero.
            if (Interlocked.Decrement(ref _lockCount) == 0)
                OnLastUnlock();
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// A string that declares this node.
        /// </summary>
        [DefaultValue("")]
        [Browsable(false)]
        public virtual string DeclarationString
        {
            get { return Name; }
        }

        /// <summary>
        /// A value indicating whether this node is a branch.
        /// </summary>
        [Category("Classification")]
        [DefaultValue(false)]
        [Browsable(false)]
        public virtual bool IsBranch
        {
            get { return false; }
        }

        /// <summary>
        /// A value indicating whether this node is a leaf.
        /// </summary>
        [Browsable(false)]
        [Category("Classification")]
        [DefaultValue(false)]
        public virtual bool IsLeaf
        {
            get { return false; }
        }

        /// <summary>
        /// A value indicating whether this node is a root.
        /// </summary>
        [Category("Classification")]
        [Browsable(false)]
        [DefaultValue(false)]
        public virtual bool IsRoot
        {
            get { return false; }
        }

        /// <summary>
        /// The name of this node in the node space.
        /// </summary>
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [DefaultValue("")]
        [Description("The name of this node in the node space.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual string Name
        {
            get { return _name; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value");
                // Assigning an equal name raises neither event, so subscribers that drop and
                // recreate state on rename do no work for a no-op.
                if (value == _name)
                    return;
                // Copying the delegate first means a handler unsubscribing on another thread
                // cannot leave a null between the check and the call.
                PropertyChangingEventHandler propertyChanging = PropertyChanging;
                if (propertyChanging != null)
                    propertyChanging(this, new PropertyChangingEventArgs("Name"));
                // PropertyChanging sees the old name and PropertyChanged sees the new one;
                // listeners that key external state by name depend on this order.
                _name = value;
                PropertyChangedEventHandler propertyChanged = PropertyChanged;
                if (propertyChanged != null)
                    propertyChanged(this, new PropertyChangedEventArgs("Name"));
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// Occurs when a property value has changed.
        /// </summary>
        [field: NonSerialized]
        [Browsable(false)]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Occurs when a property value is changing.
        /// </summary>
        [field: NonSerialized]
        [Browsable(false)]
        public event PropertyChangingEventHandler PropertyChanging;
        #endregion

        #region Protected Members
        /// <summary>
        /// A value indicating whether this node is currently locked.
        /// </summary>
        protected bool IsLocked
        {
            // True for any positive count, so nested locks keep the node locked until the
            // outermost Unlock.
            get { return _lockCount >= 1; }
        }

        /// <summary>
        /// Called when the first lock operation succeeds.
        /// </summary>
        protected virtual void OnFirstLock()
        {
        }

        /// <summary>
        /// Called when the final unlock operation succeeds.
        /// </summary>
        protected virtual void OnLastUnlock()
        {
        }
        #endregion

        #region Private Fields
        /// <summary>
        /// Changed only through Interlocked in Lock and Unlock; IsLocked reads it without
        /// synchronization.
        /// </summary>
        private int _lockCount;

        [NotNull] private string _name;
        #endregion
    }
}

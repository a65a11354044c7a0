using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.ObjectSpace
{
    /// <summary>
    /// Represents a branch, i.e. a node that contains collection of sub-nodes (leaves or branches).
    /// </summary>
    [CLSCompliant(true)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ToolboxItem(false)]
    [ComVisible(false)]
    [Designable]
    public class Branch : Node, IBranch
    {
        #region Constructors
        /// <summary>
        /// Constructor.
        /// </summary>
        public Branch() : this("")
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="name">
        /// The name of the node. Cannot be null.
        /// </param>
        protected Branch([NotNull] string name) : base(name)
        {
            // Repeats the base check so the parameter name in the exception stays "name" for this
            // constructor too.
            if (name == null)
                throw new ArgumentNullException("name");
            // Nodes
            NodeCollection nodeCollection = new NodeCollection(this);
            // Set once here; the setter is private, so every handler attached to this collection
            // stays valid for the life of the branch.
            Nodes = nodeCollection;
        }
        #endregion

        #region IBranch
        #region Public Properties
        /// <summary>
        /// A value indicating whether this node is a branch.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The value of this property is always <c>true</c>.
        /// </para>
        /// </remarks>
        [DefaultValue(true)]
        public override bool IsBranch
        {
            get { return true; }
        }

        /// <summary>
        /// The collection of all nodes (sub-nodes) in this branch.
        /// </summary>
        [SuppressMessage("BriviNex.VSI", "CX5205:ResetRequiresPublicSetter")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Description("A collection of sub-nodes (leaves and branches) under this branch.")]
        public NodeCollection Nodes { get; private set; }
        #endregion
        #endregion

        #region Overridden Object methods
        /// <summary>
        /// Overridden ToString method. Returns a string representation of this object.
        /// </summary>
        public override string ToString()
        {
            // Example: a branch named "A" prints as "A " followed by the collection's own text.
            return String.Format(CultureInfo.CurrentCulture, "{0} {1}", base.ToString(), Nodes);
        }
        #endregion

        #region Public Make-Hidden-Browsable methods
        /// <summary>
        /// A method that allows you to reset the Nodes property.
        /// </summary>
        protected void ResetNodes()
        {
            // Clears in place instead of replacing the collection, so collection-change
            // subscribers keep receiving events.
            Nodes.Clear();
        }
        #endregion

        #region Nta
        #region Protected Methods
        /// <summary>
        /// A method that allows you to query for the default value for the Nodes property.
        /// </summary>
        protected bool ShouldSerializeNodes()
        {
            // An empty collection counts as the default, so the designer writes out Nodes only
            // when it holds at least one node.
            return Nodes.Count != 0;
        }
        #endregion
        #endregion
    }
}

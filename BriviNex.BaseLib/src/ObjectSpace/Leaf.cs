using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.ObjectSpace
{
    /// <summary>
    /// Represents a leaf node, i.e. a node that is "true leaf" in the node space structure, containing no further
    /// nodes.
    /// </summary>
    [ComVisible(false)]
    [ToolboxItem(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [CLSCompliant(true)]
    [Designable]
    public class Leaf : Node, ILeaf, INode
    {
        #region Constructors
        /// <summary>
        /// Constructor.
        /// </summary>
        public Leaf() : this("")
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="name">
        /// The name of the node. Cannot be null.
        /// </param>
        protected Leaf([NotNull] string name) : base(name)
        {
            // Repeats the base check so the exception for this constructor names "name".
            if (name == null)
                throw new ArgumentNullException("name");
        }
        #endregion
        #region Overridden INode Methods
        /// <summary>
        /// A value indicating whether this node is a leaf.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The value of this property is always <c>true</c>.
        /// </para>
        /// </remarks>
        [DefaultValue(true)]
        public override bool IsLeaf
        {
            // Fixed at true, so BranchFrontEnd treats every Leaf-derived node as a leaf and casts
            // it to LeafFrontEnd.
            get { return true; }
        }
        #endregion
    }
}

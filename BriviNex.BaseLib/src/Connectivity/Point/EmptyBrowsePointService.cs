using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Browsing.Extensions;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Connectivity.Point
{
    /// <summary>
    /// A browse point service that does not support any points.
    /// </summary>
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidDataMemberTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
#if !WindowsCE
    [ComVisible(false)]
#endif
    [CLSCompliant(true)]
    public class EmptyBrowsePointService : IBrowsePointService
    {
        #region Implementation of IBrowsePointService

        /// <summary>
        /// Determines whether the instance supports the specified point.
        /// </summary>
        /// <param name="point">Point.</param>
        /// <returns>
        /// Returns <b>false</b>, always in this case.
        /// </returns>
        public bool Supports(object point)
        {
            var contractValueOfPoint = point;
            if (contractValueOfPoint == null) throw new ArgumentNullException("point");

            return false;
        }

        /// <summary>
        /// Creates an empty browseable node enumerator, always in this case.
        /// </summary>
        /// <param name="rootNode">The root node.</param>
        public IBrowseable CreateBrowseable(object rootNode)
        {
            var contractValueOfRootNode = rootNode;
            if (contractValueOfRootNode == null) throw new ArgumentNullException("rootNode");

            IBrowseable result = new EmptyBrowseable();
            return result;
        }

        /// <summary>
        /// Determines whether the specified node is a node representing a point.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <returns>
        /// Always <b>false</b> in this case.
        /// </returns>
        public bool IsPointNode(object node)
        {
            var contractValueOfNode = node;
            if (contractValueOfNode == null) throw new ArgumentNullException("node");

            bool result = false;
            return result;
        }

        /// <summary>
        /// Enumerates a node path from the point.
        /// Always returns an empty enumeration in this case.
        /// </summary>
        public IEnumerable<object> NodePathFromPoint(object point)
        {
            return Enumerable.Empty<object>();
        }

        /// <summary>
        /// Returns a point from a node path.
        /// Always returns <b>null</b> in this case.
        /// </summary>
        public object PointFromNodePath(IEnumerable<object> nodePath)
        {
            var contractValueOfNodePath = nodePath;
            if (contractValueOfNodePath == null) throw new ArgumentNullException("nodePath");
            Contract.Requires(Contract.ForAll(nodePath, o => o != null));

            object result = null;
            return result;
        }

        #endregion
    }
}

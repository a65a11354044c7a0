using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.OperationModel;
using BriviNex.EasyOpc.LiveMapping;

namespace BriviNex.EasyOpc.DataAccess.LiveMapping
{
    /// <summary>
    /// DA mapping source from the outside to the DA OPC data.
    /// </summary>
    /// <remarks>
    /// <para>
    /// The class does not override the <c>Equals</c> and <c>GetHashCode</c> methods at this time.
    /// As they are specified by the <see cref="DAMappingSource"/> base class,
    /// the decision not to override them is binding for all derived classes.
    /// </para>
    /// </remarks>

    [ComVisible(false)]
    public abstract class DAFolderSource : DAMappingSource
    {
#region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="serverDescriptor">Server descriptor.</param>
        /// <param name="nodeDescriptor">Node descriptor.</param>

        protected DAFolderSource(
            [NotNull] ServerDescriptor serverDescriptor,
            [NotNull] DANodeDescriptor nodeDescriptor)
            : base(serverDescriptor, nodeDescriptor)
        {
            // The base constructor has already run; these checks keep the documented contract of
            // this class explicit.
            if (serverDescriptor == null)
                throw new ArgumentNullException(nameof(serverDescriptor));
            if (nodeDescriptor == null)
                throw new ArgumentNullException(nameof(nodeDescriptor));
            Contract.EndContractBlock();
        }

#endregion

#region Properties

        /// <summary>
        /// Bindings attached to this source.
        /// </summary>
        [NotNull]
        protected IEnumerable<DAFolderMapping> Mappings { get { return base.Mappings.Cast<DAFolderMapping>(); } }

#endregion
    }
}

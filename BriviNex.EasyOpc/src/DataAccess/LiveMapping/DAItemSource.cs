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
    /// DA mapping source from the outside to an OPC item.
    /// </summary>
    /// <remarks>
    /// <para>
    /// The class does not override the <c>Equals</c> and <c>GetHashCode</c> methods at this time.
    /// As they are specified by the <see cref="DAMappingSource"/> base class,
    /// the decision not to override them is binding for all derived classes.
    /// </para>
    /// </remarks>

    [ComVisible(false)]
    public abstract class DAItemSource : DAMappingSource
    {
#region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="serverDescriptor">Server descriptor.</param>
        /// <param name="itemDescriptor">Item descriptor.</param>

        protected DAItemSource(
            [NotNull] ServerDescriptor serverDescriptor,
            [NotNull] DAItemDescriptor itemDescriptor)
            : base(serverDescriptor, itemDescriptor)
        {
            // The item descriptor is passed to the base as the node descriptor, so equality and
            // hashing of item sources compare item descriptors.
            if (serverDescriptor == null)
                throw new ArgumentNullException(nameof(serverDescriptor));
            if (itemDescriptor == null)
                throw new ArgumentNullException(nameof(itemDescriptor));
            Contract.EndContractBlock();
        }

#endregion

#region Properties

        /// <summary>
        /// Bindings attached to this source.
        /// </summary>
        [NotNull]
        protected IEnumerable<DAItemMapping> Mappings { get { return base.Mappings.Cast<DAItemMapping>(); } }

#endregion
    }
}

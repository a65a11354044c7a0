using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Extensions;

namespace BriviNex.BaseLib.Browsing
{
    /// <summary>
    /// A browse node for a network domain; with an empty domain name, the node for the whole network.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [ComVisible(false)]
    [CLSCompliant(true)]
    [DisplayName("Network Domain")]
    public class NetworkDomainBrowseNode
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="domainName">The name of the domain; empty for the whole network.</param>
        public NetworkDomainBrowseNode([NotNull] string domainName)
        {
            TraceContracts.NotNull(domainName, "domainName");
            DomainName = domainName;
        }

        /// <summary>The name of the domain; empty for the whole network.</summary>
        [NotNull]
        [Description("The name of the network domain.")]
        public string DomainName { get; private set; }

        /// <summary>Determines whether the node stands for the whole network (its domain name is empty).</summary>
        [Description("Determines whether the node represents the whole network.")]
        public bool IsNetwork
        {
            get { return DomainName.IsEmpty(); }
        }

        public override bool Equals([CanBeNull] object obj)
        {
            if (ReferenceEquals(this, obj))
                return true;
            return (obj != null) && (obj.GetType() == GetType()) && (((NetworkDomainBrowseNode)obj).DomainName == DomainName);
        }

        public override int GetHashCode()
        {
            return DomainName.GetHashCode();
        }

        public override string ToString()
        {
            return DomainName;
        }
    }
}

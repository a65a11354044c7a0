using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using JetBrains.Annotations;

using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Network
{
    /// <summary>
    /// Implements a network management client that returns a simulated data.
    /// </summary>
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class SimulatedNetworkManagementClient : INetworkManagementClient
    {
        #region Static Members

        /// <summary>
        /// Gets an empty instance.
        /// </summary>
        /// <value>A new instance, with all properties or fields set to null.</value>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public static SimulatedNetworkManagementClient Empty
        {
            // Each read builds a fresh instance, so callers may change the collections without
            // affecting other users of this property.
            get { return new SimulatedNetworkManagementClient(); }
        }

        /// <summary>
        /// Gets a sample instance, suitable for sample documentation.
        /// </summary>
        /// <value>A new instance, filled with sample data.</value>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public static SimulatedNetworkManagementClient Sample
        {
            // Every domain listed in Domains also has an entry in ServersDictionary, so
            // enumerating servers of any listed domain never throws.
            get
            {
                SimulatedNetworkManagementClient sampleOPStatus = new SimulatedNetworkManagementClient();
                // The primary domain must be a key of ServersDictionary, or ServerEnum with a null
                // domain would throw.
                sampleOPStatus.PrimaryDomainName = "SimulatedDomain1";

                // Domains
                sampleOPStatus.Domains.Add(new ServerInfo("SimulatedDomain1"));
                sampleOPStatus.Domains.Add(new ServerInfo("SimulatedDomain2"));
                sampleOPStatus.Domains.Add(new ServerInfo("SimulatedDomain3"));
                sampleOPStatus.Domains.Add(new ServerInfo("SimulatedDomain4"));
                sampleOPStatus.Domains.Add(new ServerInfo("SimulatedDomain5"));

                // Servers
                sampleOPStatus.ServersDictionary["SimulatedDomain1"] = CreateSimulatedServers();
                // Each domain gets its own collection, so changing the servers of one domain
                // leaves the others untouched.
                sampleOPStatus.ServersDictionary["SimulatedDomain2"] = CreateSimulatedServers();
                sampleOPStatus.ServersDictionary["SimulatedDomain3"] = CreateSimulatedServers();
                sampleOPStatus.ServersDictionary["SimulatedDomain4"] = CreateSimulatedServers();
                sampleOPStatus.ServersDictionary["SimulatedDomain5"] = CreateSimulatedServers();
                
                return sampleOPStatus;
            }
        }

        [NotNull]
        private static Collection<ServerInfo> CreateSimulatedServers()
        {
            // Returns a new collection of five computers on every call; callers rely on not
            // sharing it.
            Collection<ServerInfo> serverInfoCollection = new Collection<ServerInfo>();
            serverInfoCollection.Add(new ServerInfo("SimulatedComputer1"));
            serverInfoCollection.Add(new ServerInfo("SimulatedComputer2"));
            serverInfoCollection.Add(new ServerInfo("SimulatedComputer3"));
            serverInfoCollection.Add(new ServerInfo("SimulatedComputer4"));
            serverInfoCollection.Add(new ServerInfo("SimulatedComputer5"));
            return serverInfoCollection;
        }

        #endregion


        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage",
            "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public SimulatedNetworkManagementClient()
        {
            // All three members are set here so that the getters never return null, as their
            // NotNull annotations promise.
            Domains = new Collection<ServerInfo>();
            // An empty name is not a key in the fresh dictionary, so ServerEnum with a null domain
            // throws until data is added.
            PrimaryDomainName = "";
            ServersDictionary = new Dictionary<string, Collection<ServerInfo>>();
        }

        /// <summary>
        /// Gets a collection of domains (or domain-like parts of the network) .
        /// </summary>
        /// <value>A collection of objects implementing <see cref="ServerInfo"/>.</value>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public Collection<ServerInfo> Domains { get; private set; }

        /// <summary>
        /// Gets or sets the name of the primary domain.
        /// </summary>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public string PrimaryDomainName
        {
            get { return _primaryDomainName; }
            set
            {
                if (value == null) throw new ArgumentNullException("value");
                _primaryDomainName = value;
            }
        }
        private string _primaryDomainName;

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design",
            "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public Dictionary<string, Collection<ServerInfo>> ServersDictionary { get; private set; }

        /// <summary>
        /// Method performing actual enumeration of servers (or server-like parts of the network).
        /// </summary>
        /// <param name="serverTypes">Types of the servers to enumerate.</param>
        /// <param name="domain">Name of the domain; or null to specify the primary domain.</param>
        /// <returns>A collection of objects implementing <see cref="ServerInfo"/>.</returns>
        public IEnumerable<ServerInfo> ServerEnum(ServerTypes serverTypes, string domain)
        {
            // If enumerating domains, just return information about these.
            if (serverTypes == ServerTypes.SV_TYPE_DOMAIN_ENUM)
                return Domains;

            // Domain names.
            if (domain == null)
                domain = PrimaryDomainName;

            // Return servers
            Collection<ServerInfo> servers;
            // Domain lookup uses the default ordinal comparer, so names must match in case
            // exactly.
            if (!ServersDictionary.TryGetValue(domain, out servers))
            {
                string errorMessage = String.Format(System.Globalization.CultureInfo.CurrentCulture,
                    "Simulated domain \"{0}\" not found.", domain);
                // An unknown domain is reported as a network management error, like a failed real
                // enumeration, rather than as an empty result.
                throw new NetworkManagementException(errorMessage);
            }
            // The stored collection itself is returned, so callers that cast and change it change
            // the simulated data.
            return servers;
        }

    }
}

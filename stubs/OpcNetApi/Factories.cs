// Stand-in for the OPC .NET API's factories OpcCom.Factory (OPC DA over COM) and OpcXml.Factory
// (OPC XML-DA). There is no COM here: OpcCom.Factory connects to the in-memory OPC DA server
// stand-in (AddressSpace.cs) of this process, for hosts that are this machine only. There is no
// XML-DA server here: OpcXml.Factory fails to connect.
namespace OpcCom
{
    using System;
    using System.Net;
    using Opc;

    public class Factory : Opc.Factory
    {
        /// <summary>Connects to the address space of the ProgID (the first path segment of the URL).</summary>
        internal override AddressSpace Connect(URL url)
        {
            string host = url.HostName;
            int colon = host.IndexOf(':');
            if (colon >= 0)
                host = host.Substring(0, colon);
            if (!IsThisMachine(host))
                throw new InvalidOperationException("No OPC DA server can be reached on host '" + host + "'; only this machine's in-memory server is there.");
            string progId = url.Path.Split('/')[0];
            if (progId.Length == 0)
                throw new ArgumentException("The URL '" + url + "' names no ProgID.", "url");
            return AddressSpace.ForProgId(progId);
        }

        private static bool IsThisMachine(string host)
        {
            return host.Length == 0
                || string.Equals(host, "localhost", StringComparison.OrdinalIgnoreCase)
                || host == "127.0.0.1"
                || string.Equals(host, Environment.MachineName, StringComparison.OrdinalIgnoreCase)
                || string.Equals(host, Dns.GetHostName(), StringComparison.OrdinalIgnoreCase);
        }
    }
}

namespace OpcXml
{
    using System;
    using Opc;

    public class Factory : Opc.Factory
    {
        internal override OpcCom.AddressSpace Connect(URL url)
        {
            throw new InvalidOperationException("No OPC XML-DA server can be reached at '" + url + "'.");
        }
    }
}

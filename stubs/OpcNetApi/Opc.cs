// Stand-in for the OPC .NET API, namespace Opc: URL, Factory, Server, ConnectData,
// ServerShutdownEventHandler, NotConnectedException, ResultException, ItemIdentifier, IResult,
// ResultID and IdentifiedResult. Only the members that BriviNex.EasyOpc.NetApi.DataAccess calls,
// written from its callers.
namespace Opc
{
    using System;
    using System.Globalization;
    using System.Net;

    /// <summary>A server URL: scheme://host/path, e.g. opcda://host/ProgID/{CLSID}.</summary>
    public class URL
    {
        private readonly string _text;

        public URL(string url)
        {
            _text = url ?? "";
            int colon = _text.IndexOf(':');
            Scheme = colon < 0 ? _text : _text.Substring(0, colon);
            string rest = colon < 0 ? "" : _text.Substring(colon + 1);
            HostName = "";
            if (rest.StartsWith("//", StringComparison.Ordinal))
            {
                rest = rest.Substring(2);
                int slash = rest.IndexOf('/');
                HostName = slash < 0 ? rest : rest.Substring(0, slash);
                rest = slash < 0 ? "" : rest.Substring(slash);
            }
            Path = rest.TrimStart('/');
        }

        public string Scheme { get; private set; }

        /// <summary>The host, with a port if one is given; empty for this machine.</summary>
        internal string HostName { get; private set; }

        /// <summary>What follows the host, without the leading slash.</summary>
        internal string Path { get; private set; }

        public override string ToString()
        {
            return _text;
        }
    }

    /// <summary>Makes the connections of a <see cref="Server"/> for one technology.</summary>
    public abstract class Factory : IDisposable
    {
        internal Factory() { }

        /// <summary>Connects to the server that <paramref name="url"/> names; throws when there is none.</summary>
        internal abstract OpcCom.AddressSpace Connect(URL url);

        /// <summary>The factories hold nothing to release.</summary>
        public void Dispose() { }
    }

    /// <summary>Called when a server shuts down.</summary>
    public delegate void ServerShutdownEventHandler(string reason);

    /// <summary>A connection to a server, made through its factory.</summary>
    public abstract class Server : IDisposable
    {
        private readonly Factory _factory;
        private readonly URL _url;
        private volatile OpcCom.AddressSpace _space;
        private bool _disposed;

        /// <summary>The lock that guards the connection state.</summary>
        internal readonly object Lock = new object();

        internal Server(Factory factory, URL url)
        {
            if (factory == null)
                throw new ArgumentNullException("factory");
            if (url == null)
                throw new ArgumentNullException("url");
            _factory = factory;
            _url = url;
        }

        /// <summary>The stand-in server never shuts down, so it raises no shutdown.</summary>
        public event ServerShutdownEventHandler ServerShutdown
        {
            add { }
            remove { }
        }

        public bool IsConnected
        {
            get { return _space != null; }
        }

        /// <summary>The address space of the connected server; throws when not connected.</summary>
        internal OpcCom.AddressSpace Space
        {
            get
            {
                OpcCom.AddressSpace space = _space;
                if (space == null)
                    throw new NotConnectedException();
                return space;
            }
        }

        internal void CheckConnected()
        {
            if (_space == null)
                throw new NotConnectedException();
        }

        /// <summary>Connects; the credentials, proxy and group name are not needed by the in-memory server.</summary>
        public void Connect(ConnectData connectData)
        {
            lock (Lock)
            {
                if (_disposed)
                    throw new ObjectDisposedException(GetType().FullName);
                if (_space == null)
                    _space = _factory.Connect(_url);
            }
        }

        public virtual void Disconnect()
        {
            lock (Lock)
                _space = null;
        }

        public void Dispose()
        {
            lock (Lock)
            {
                if (_disposed)
                    return;
                Disconnect();
                _disposed = true;
            }
            _factory.Dispose();
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Picks from <paramref name="locales"/> the one that fits <paramref name="locale"/> best: the same
        /// name, else the same language, else the first. Never throws.
        /// </summary>
        public static string FindBestLocale(string locale, string[] locales)
        {
            if (locales == null || locales.Length == 0)
                return locale;
            foreach (string supported in locales)
            {
                if (string.Equals(supported, locale, StringComparison.OrdinalIgnoreCase))
                    return supported;
            }
            string language = Language(locale);
            foreach (string supported in locales)
            {
                if (language.Length > 0 && string.Equals(Language(supported), language, StringComparison.OrdinalIgnoreCase))
                    return supported;
            }
            return locales[0];
        }

        private static string Language(string locale)
        {
            locale = locale ?? "";
            int dash = locale.IndexOf('-');
            return dash < 0 ? locale : locale.Substring(0, dash);
        }
    }

    /// <summary>What a connection needs besides the URL.</summary>
    public class ConnectData
    {
        /// <summary>The in-memory server needs neither credentials nor a proxy.</summary>
        public ConnectData(NetworkCredential credentials, WebProxy proxy) { }

        public string ConnectionGroupName { get; set; }
    }

    /// <summary>Thrown by a call on a server that is not connected.</summary>
    public class NotConnectedException : Exception
    {
        public NotConnectedException() : base("The OPC server is not connected.") { }
    }

    /// <summary>Carries a failed result.</summary>
    public class ResultException : Exception
    {
        public ResultException(IResult result)
            : base(result == null ? "The OPC operation failed." : "The OPC operation failed: " + result.ResultID + ".")
        {
        }
    }

    /// <summary>A result code: success when not negative.</summary>
    public struct ResultID
    {
        internal static readonly ResultID UnknownItem = new ResultID(unchecked((int)0x80040101), "the item does not exist, it is made by its first write");
        internal static readonly ResultID InvalidItem = new ResultID(unchecked((int)0x80040102), "the item has no name");
        internal static readonly ResultID BadType = new ResultID(unchecked((int)0x80040103), "the value cannot be converted to the requested type");
        internal static readonly ResultID InvalidHandle = new ResultID(unchecked((int)0x80040104), "the item is not in this subscription");
        internal static readonly ResultID InvalidProperty = new ResultID(unchecked((int)0x80040105), "the item has no such property");

        private readonly string _text;

        private ResultID(int code, string text) : this()
        {
            Code = code;
            _text = text;
        }

        public int Code { get; private set; }

        public bool Succeeded()
        {
            return Code >= 0;
        }

        public bool Failed()
        {
            return Code < 0;
        }

        public override string ToString()
        {
            string code = "0x" + Code.ToString("X8", CultureInfo.InvariantCulture);
            return _text == null ? code : _text + " (" + code + ")";
        }
    }

    /// <summary>The result of an operation on one item.</summary>
    public interface IResult
    {
        ResultID ResultID { get; }
    }

    /// <summary>Names an item: its access path and its name.</summary>
    public class ItemIdentifier
    {
        public ItemIdentifier(string itemPath, string itemName)
        {
            ItemPath = itemPath;
            ItemName = itemName;
        }

        /// <summary>Copies the names and handles of <paramref name="source"/>, which may be null.</summary>
        internal ItemIdentifier(ItemIdentifier source)
        {
            if (source == null)
                return;
            ItemPath = source.ItemPath;
            ItemName = source.ItemName;
            ClientHandle = source.ClientHandle;
            ServerHandle = source.ServerHandle;
        }

        public string ItemPath { get; set; }

        public string ItemName { get; set; }

        public object ClientHandle { get; set; }

        /// <summary>The handle the server gave the item in a subscription.</summary>
        internal object ServerHandle { get; set; }
    }

    /// <summary>The result of an operation on an item that returns no data.</summary>
    public class IdentifiedResult : ItemIdentifier, IResult
    {
        internal IdentifiedResult(ItemIdentifier item, ResultID resultID) : base(item)
        {
            ResultID = resultID;
        }

        public ResultID ResultID { get; private set; }
    }
}

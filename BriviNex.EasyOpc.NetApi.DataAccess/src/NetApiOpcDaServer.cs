/*
 * Wraps one OPC .NET API Data Access server object for a server key and manages its lifetime. The
 * constructor builds the object for an XML-DA ("http") or COM ("opcda") URL. Clients attach
 * through CreateServerLink and detach through ServerLinkDisposed. When no link is left, a one-shot
 * detach timer hands this object to the owner's destroy callback after a hold period. A status
 * timer, rearmed at the end of each pass, and the server's shutdown event both run
 * ServerStatusRecognize. That method recreates or reconnects the server, reads its status, drops a
 * bad connection and reports changes to the links. _server is guarded by _serverLock and the link
 * list by its own lock; the status pass takes _timerServerStatusLock before either of them.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Security;
using System.Threading;
using JetBrains.Annotations;
using Opc;
using Opc.Da;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Net;
using BriviNex.BaseLib.Security;
using BriviNex.BaseLib.Threading;
using BriviNex.EasyOpc.DataAccess.OperationModel;
using BriviNex.EasyOpc.DataAccess;
using BriviNex.EasyOpc.Engine;
using BriviNex.EasyOpc;
using Server = Opc.Da.Server;

namespace BriviNex.EasyOpc.NetApi.DataAccess
{
    [SecuritySafeCritical]
    internal partial class NetApiOpcDaServer : IDisposable
    {
        /// <summary>
        /// The Windows LCIDs for the system-default and user-default locale; ToLocale(int) maps
        /// both, and 0, to the invariant culture.
        /// </summary>
        private const int LOCALE_SYSTEM_DEFAULT = 0x0800;
        private const int LOCALE_USER_DEFAULT = 0x0400;

        #region Constructor and Destructor

        // ------------------------------------------------------------------------
        // Constructor and Destructor
        // ------------------------------------------------------------------------

        #region Fields

        // ---- Fields

        // Lock on the server object...
        [JetBrains.Annotations.NotNullAttribute]
        private readonly object _serverLock = new object();

        /// <summary>
        /// Replaced by CreateNewServer, and disposed and set to null on a bad status or on Dispose;
        /// null makes the next timer pass create a new object.
        /// </summary>
        [CanBeNull]
        private Server _server;

        /// <summary>
        /// Set together with each reported status. When it is non-null, the next _connectDisabled
        /// is true and the object may be destroyed once it has no links.
        /// </summary>
        [CanBeNull]
        private volatile Exception _serverStatusException;

        [JetBrains.Annotations.NotNullAttribute]
        private volatile NetApiOpcDaServerStatus _serverStatus = NetApiOpcDaServerStatus.Unrecognized;

        /// <summary>
        /// Set true at the end of every status pass that reaches the timer rearm.
        /// </summary>
        private volatile bool _serverStatusWasInvestigated;

        /// <summary>
        /// Checked before Server_ServerShutdown is detached from the server and cleared when it is
        /// detached.
        /// </summary>
        private volatile bool _serverShutdownLinked;

        /// <summary>
        /// True when the last reported status carried an exception. While it is true, the detach
        /// timer won't destroy the object, the status timer destroys it once no links remain, and
        /// an exception state makes the next pass create a new server.
        /// </summary>
        private volatile bool _connectDisabled;

        [JetBrains.Annotations.NotNullAttribute]
        private readonly List<NetApiOpcDaServerLink> _links = new List<NetApiOpcDaServerLink>();

        /// <summary>
        /// A new GUID string for each created server object, passed to
        /// ConnectData.ConnectionGroupName on connect.
        /// </summary>
        [CanBeNull]
        private string _connectionGroupName;

        /// <summary>
        /// Set when a bad status leaves no server or no subscriptions. The next good status reports
        /// it to the links once as exceptionToTransmit and then clears it.
        /// </summary>
        private volatile bool _serverHasNoSubscriptionAfterBadStatus;

        /// <summary>
        /// One-shot timer. ServerLinkDisposed starts it when the last link goes, and
        /// CreateServerLink stops it.
        /// </summary>
        [JetBrains.Annotations.NotNullAttribute]
        private readonly Timer _timerServerDetach;

        /// <summary>
        /// One-shot timer that each status pass rearms with a delay taken from the client
        /// parameters.
        /// </summary>
        [JetBrains.Annotations.NotNullAttribute]
        private readonly Timer _timerServerStatus;

        [JetBrains.Annotations.NotNullAttribute]
        private readonly object _timerServerStatusLock = new object();

        [CanBeNull]
        private readonly WebProxy _proxy;

        /// <summary>
        /// The Environment.TickCount at which the current hold started, and the hold's length in
        /// milliseconds; the detach timer waits for the hold.
        /// </summary>
        private int _holdTick;
        private int _holdPeriod;

        private bool _disposed;

        /// <summary>
        /// Owner callback that removes this object. The status pass checks _disposed after calling
        /// it, since the object may be gone by then.
        /// </summary>
        [JetBrains.Annotations.NotNullAttribute]
        private readonly Action<NetApiOpcDaServer> _destroyOpcServer;

        #endregion



        /// <summary>
        /// DefaultConnectionLimit is process-wide and applies to HTTP service points created after
        /// this point.
        /// </summary>
        static NetApiOpcDaServer()
        {
            // By default, allow more connections than two
            ServicePointManager.DefaultConnectionLimit = 20;
        }

        /// <summary>
        /// Timers built with only a callback don't fire until Change is called. A failure to build
        /// the server object is rethrown here, so, for example, an unsupported scheme yields no
        /// instance.
        /// </summary>
        public NetApiOpcDaServer([CanBeNull] WebProxy proxy, [JetBrains.Annotations.NotNullAttribute] NetApiOpcServerKey serverKey, [JetBrains.Annotations.NotNullAttribute] Action<NetApiOpcDaServer> destroyOpcServer)
        {
            _destroyOpcServer = destroyOpcServer;
            _timerServerDetach = new Timer(OnTimerServerDetach);
            _timerServerStatus = new Timer(OnTimerServerStatus);
            _proxy = proxy;
            ServerKey = new NetApiOpcServerKey(serverKey);
            var exception = CreateNewServer();
            if (exception != null)
                throw exception;
        }


        /// <summary>
        /// Returns the exception rather than throwing it, so the status pass can turn it into a
        /// status. The new object is built before the old one is disposed. If building throws,
        /// _server and Technology keep their values, but _connectionGroupName already holds the new
        /// GUID. Errors from disposing the old object are ignored.
        /// </summary>
        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private Exception CreateNewServer()
        {
            try
            {
                OpcTechnologies technology;
                lock (_serverLock)
                {
                    _connectionGroupName = Guid.NewGuid().ToString();
                    Server newServer = CreateServerForURL(NetApiEasyToOpcNetApi.ToUrl(ServerKey.ServerDescriptor), out technology);
                    Server oldServer = _server;
                    _server = newServer;
                    Technology = technology;
                    try
                    {
                        if (oldServer != null)
                            oldServer.Dispose();
                    }
                    catch  { }
                    return null;
                }
            }
            catch (Exception exception)
            {
                return exception;
            }
        }


        /// <summary>
        /// Runs a status pass with fromTimer false, so the shutdown reason becomes the status and
        /// the periodic timer is stopped first.
        /// </summary>
        private void Server_ServerShutdown([CanBeNull] string reason)
        {
            ServerStatusRecognize(null, false, reason);
        }

        [JetBrains.Annotations.NotNullAttribute]
        public NetApiOpcServerKey ServerKey { get; private set; }

        public OpcTechnologies Technology { get; private set; }


        /// <summary>
        /// Checks _disposed both outside and inside the lock. For example, with no links and
        /// _connectDisabled true, the result is true for testOnlyLinks true and false for
        /// testOnlyLinks false; any link gives false.
        /// </summary>
        public bool CanBeDestroyed(bool testOnlyLinks)
        {
            if (_disposed)
                return false;
            lock (_links) // if we depend on links, we need to lock them...
            {
                if (_disposed)
                    return false;
                return (!_links.Any() && (testOnlyLinks || !_connectDisabled));
            }
        }


        public void Connect([CanBeNull] out Exception exception)
        {
            Connect(true, true, out exception);
        }


        [JetBrains.Annotations.NotNullAttribute]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        public NetApiOpcDaServerLink CreateServerLink([JetBrains.Annotations.NotNullAttribute] NetApiEasyDAClient netApiEasyDaClient, [CanBeNull] Action<object, NetApiOpcDaServerStatusEventArgs> serverStatusChanged)
        {
            if (_disposed)
                throw new ObjectDisposedException(GetType().FullName);
            // Stopping the detach timer when a link arrives keeps a server whose last link had
            // just gone from being destroyed.
            lock (_links) // if we depend on links, we need to lock them...
            {
                if (_disposed)
                    throw new ObjectDisposedException(GetType().FullName);
                var link = new NetApiOpcDaServerLink(this, netApiEasyDaClient, serverStatusChanged);
                _links.Add(link);
                _timerServerDetach.Change(Timeout.Infinite, Timeout.Infinite);
                return link;
            }
        }


        /// <summary>
        /// The link's serverDetach period extends the hold, and the detach timer starts only when
        /// no link remains. A hold of zero or less fires it at once, because Change rejects
        /// negative due times other than Timeout.Infinite.
        /// </summary>
        public void ServerLinkDisposed([JetBrains.Annotations.NotNullAttribute]NetApiOpcDaServerLink link, int serverDetach)
        {
            if (_disposed)
                return;
            lock (_links) // if we depend on links, we need to lock them...
            {
                if (_disposed)
                    return;
                _links.Remove(link);
                HoldFor(serverDetach);
                if (CanBeDestroyed(true))
                {
                    _timerServerDetach.Change((_holdPeriod > 0) ? _holdPeriod : 0, Timeout.Infinite);
                }
            }
        }


        public override int GetHashCode()
        {
            return ServerKey.GetHashCode();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// _disposed is set while both outer locks are held, so the second checks in the other
        /// methods see it. Links are removed from the list here but not disposed.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (_disposed)
                return;
            // The status timer lock is taken first, as ServerStatusRecognize takes it, so a status
            // check that is running and Dispose never wait for each other.
            lock (_timerServerStatusLock)
            lock (_links)
            {
                // Avoid multiple disposing...
                if (_disposed)
                    return;
                // Remember we are disposed
                _disposed = true;
                lock (_serverLock)
                {
                    if (disposing)
                    {
                        // Stop timers
                        _timerServerDetach.Dispose();
                        // This thread already holds these locks; Monitor locks are reentrant, so
                        // these nested locks don't block.
                        lock (_timerServerStatusLock)
                            _timerServerStatus.Dispose();

                        // Dispose .NET OPCDA server object
                        lock (_serverLock)
                        {
                            if (_server != null)
                            {
                                // The shutdown handler is detached only while it is linked and the
                                // server is connected.
                                if (_serverShutdownLinked && _server.IsConnected)
                                {
                                    _serverShutdownLinked = false;
                                    _server.ServerShutdown -= Server_ServerShutdown;
                                }
                                _server.Dispose();
                                _server = null;
                            }
                        }
                    }

                    // Remove subscription references
                    _links.Clear();
                }
            }
        }

        #endregion



        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        [JetBrains.Annotations.NotNullAttribute]
        private static Server CreateServerForURL([JetBrains.Annotations.NotNullAttribute] URL url, out OpcTechnologies technology)
        {
            // OPC XML-DA client support
            if (url.Scheme == "http")
            {
                Server server = null;
                OpcXml.Factory factory = null;
                try
                {
                    technology = OpcTechnologies.Xml;
                    factory = new OpcXml.Factory();
                    server = new Server(factory, url);
                }
                catch (Exception)
                {
                    // Would be thrown if URL's scheme is invalid.
                    if (server != null)
                        server.Dispose();
                    else if (factory != null)
                        factory.Dispose();
                    throw;
                }
                return server;
            }

            // OPCDACOM client support
            if (url.Scheme == "opcda")
            {
                technology = OpcTechnologies.Com;
                Server server = null;
                OpcCom.Factory factory = null;
                try
                {
                    factory = new OpcCom.Factory();
                    server = new Server(factory, url);
                }
                catch (Exception)
                {
                    // Would be thrown if URL's scheme is invalid.
                    if (server != null)
                        server.Dispose();
                    else if (factory != null)
                        factory.Dispose();
                    throw;
                }
                return server;
            }

            throw new NotSupportedException(string.Format(CultureInfo.CurrentCulture, Resource1.NetApiOpcDaServer_CreateServerForUrl_UnsupportedScheme_TextFormat, url.Scheme, url));
        }


        /// <summary>
        /// Connect to the OPC Server, if not connected.
        /// </summary>
        /// <param name="proxy"></param>
        /// <param name="server"></param>
        /// <param name="networkSecurity"></param>
        /// <param name="connectionGroupName"></param>
        private static void ConnectToServer([CanBeNull] WebProxy proxy, [JetBrains.Annotations.NotNullAttribute] Opc.Server server, [JetBrains.Annotations.NotNullAttribute] NetworkSecurity networkSecurity, [CanBeNull] string connectionGroupName)
        {
            // Already connected?
            if (server.IsConnected)
                return;

            // Credentials are passed only when network security is configured; otherwise
            // ConnectData gets null credentials and the proxy.
            NetworkCredential2 credentials = networkSecurity.IsConfigured ? networkSecurity.NetworkCredential : null;

            Exception exception = null;
            // The connect runs through delegate BeginInvoke while this thread blocks in EndInvoke.
            // The closure captures the exception, already wrapped in NetApiException by
            // ServerConnect, and it is rethrown here on the caller's thread.
            Action callMethod = () =>
            {
                var ourServer = server; // for cleaner debugging
                var ourConnectData = new ConnectData((NetworkCredential)credentials, proxy) { ConnectionGroupName = connectionGroupName };
                ServerConnect(ourServer, ourConnectData, out exception);
            };
            var asyncResult = callMethod.BeginInvoke(null, null);
            callMethod.EndInvoke(asyncResult);

            if (exception != null)
                throw exception;

            var daServer = server as Server;
            if (daServer != null)
            {
                // Set result filters to 63, to cause result descriptions to be returned.
                daServer.SetResultFilters(63);
            }
        }


        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private static void ServerConnect([JetBrains.Annotations.NotNullAttribute] Opc.Server server, [JetBrains.Annotations.NotNullAttribute] ConnectData connectData, [CanBeNull] out Exception exception)
        {
            try
            {
                server.Connect(connectData);
                exception = null;
            }
            catch (Exception e)
            {
                exception = new NetApiException(e);
            }
        }


    /// <summary>
    /// If a hold is still running now, the requested period is raised to TimePlus.TimeoutSince's
    /// figure for that hold when that figure is larger, so a shorter request never cuts the hold
    /// short. The hold then restarts at the current tick.
    /// </summary>
    private void HoldFor(int period)
    {
      int now = Environment.TickCount;
      if (IsHeldAt(now))
      {
          int estimate = TimePlus.TimeoutSince(_holdTick, _holdPeriod, now);
        if (period < estimate)
          period = estimate;
      }
      _holdTick = now;
      _holdPeriod = period;
    }

    /// <summary>
    /// True while TimePlus says the interval of _holdPeriod from _holdTick isn't over at the given
    /// tick.
    /// </summary>
    private bool IsHeldAt(int tickCount)
    {
        return !TimePlus.IsIntervalOver(_holdTick, _holdPeriod, tickCount);
    }

        /// <summary>
        /// Checks again under the lock, since a link may have arrived, or connect may have been
        /// disabled, after the timer was armed. While connect is disabled, destroying is left to
        /// the status pass. The callback runs outside the lock.
        /// </summary>
        private void OnTimerServerDetach([CanBeNull] object state)
        {
            if (_disposed)
                return;
            lock (_links) // if we depend on links, we need to lock them...
            {
                if (!CanBeDestroyed(false))
                    return;
            }
            _destroyOpcServer(this);
        }


        private void OnTimerServerStatus([CanBeNull] object state)
        {
            ServerStatusRecognize(state, true, null);
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "state")]
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        private void ServerStatusRecognize([CanBeNull] object state, bool fromTimer, [CanBeNull] string shutdownInfo)
        {
            if (_disposed)
                return;
            lock (_timerServerStatusLock)
            {
                // To be safe ... but who knows ?...
                if (_disposed)
                    return;

                // Check whether we can destroy our server object, only when not disposed.
                if (fromTimer)
                {
                    bool canBeDestroyed;
                    // Taking _links here keeps the _connectDisabled read and the link check
                    // together.
                    lock (_links) // Locking the lock that would be eventually locked (in CanBeDestroyed) anyway, only in a different way.
                        canBeDestroyed = _connectDisabled && (CanBeDestroyed(true));
                    if (canBeDestroyed)
                    {
                        _destroyOpcServer(this);

                        // We disposed the object while disconnecting it. Obviously, we do not want to recreate it.
                        if (_disposed)
                            return;
                    }
                }
                else
                {
                    // We are being called from the shutdown event, and only to handle it.
                    // Ensure that the periodic timer is disabled, before unlocking.
                    _timerServerStatus.Change(Timeout.Infinite, Timeout.Infinite);
                }

                // Acquire server lock
                bool exceptionToTransmit = false;
                bool serverKillDone = false; // for server failure tollerance
                NetApiOpcDaServerStatus newServerStatus;
                lock (_serverLock) // to be able to access "_server" in a consistent state...
                {
                    // To be safe ... but who knows ?...
                    if (_disposed)
                        return;

                    if (fromTimer)
                    {
                        Exception exception = null;
                        // A new server object is built when none exists or the last failure left
                        // it in the Exception state; otherwise the existing one is reconnected.
                        if ((_server == null) || (_connectDisabled && (_serverStatus.ServerState == NetApiOpcDaServerState.Exception)))
                            exception = CreateNewServer();
                        if (exception == null)
                            Connect(false, false, out exception);
                        ServerStatus status = null;
                        if (exception == null)
                            status = GetStatus(false, out exception);
                        if (exception == null)
                            newServerStatus = (status == null) ? NetApiOpcDaServerStatus.Unrecognized : new NetApiOpcDaServerStatus(status);
                        else
                            newServerStatus = new NetApiOpcDaServerStatus(exception);
                    }
                    else
                    {
                        newServerStatus = new NetApiOpcDaServerStatus(shutdownInfo);
                    }

                    // On a bad status the server is disconnected and disposed. _server is then
                    // null, so _serverHasNoSubscriptionAfterBadStatus is set.
                    if (!newServerStatus.IsOk)
                    {
                        try
                        {
                            if (_server != null)
                            {
                                if (_serverShutdownLinked && _server.IsConnected)
                                {
                                    _serverShutdownLinked = false;
                                    _server.ServerShutdown -= Server_ServerShutdown;
                                    _server.Disconnect();
                                }
                                // Set before Dispose, so the kill is reported even if disposing
                                // throws.
                                serverKillDone = true;
                                _server.Dispose();
                                _server = null;
                            }
                        }
                        catch { }
                        // If the OPC Server was shut down without using OPC interface's Shutdown() method, 
                        // there's not going to be a Shutdown event, but the server will have no subscriptions.
                        if (_server == null || _server.Subscriptions == null || _server.Subscriptions.Count <= 0)
                            _serverHasNoSubscriptionAfterBadStatus = true;
                    }
                    else
                    {
                        // The earlier loss is passed on exactly once, with the first good status
                        // after it.
                        exceptionToTransmit = _serverHasNoSubscriptionAfterBadStatus;
                        _serverHasNoSubscriptionAfterBadStatus = false;
                    }
                }

                // Recognize, but transmit the exception only once
                bool isDifferent = !_serverStatus.IsSame(newServerStatus);
                // Links are notified when the status differs, when a kill happened, or when an
                // earlier loss is being reported; they get all three flags.
                if (exceptionToTransmit || serverKillDone || isDifferent)
                {
                    // Set the new status
                    _serverStatusException = newServerStatus.StatusException;
                    _serverStatus = newServerStatus;

                    // Go through links
                    NetApiOpcDaServerLink[] linksArray;
                    lock (_links) // if we depend on links, we need to lock, and lists are well encapsulated...
                    {
                        if (_disposed)
                            return;
                        // The copy lets the link callbacks run without holding _links.
                        linksArray = _links.ToArray();
                    }
                    foreach (NetApiOpcDaServerLink netApiOpcServerLink in linksArray)
                    {
                        if (netApiOpcServerLink != null)
                            netApiOpcServerLink.OnServerStatusChanged(this, new NetApiOpcDaServerStatusEventArgs(newServerStatus, isDifferent, exceptionToTransmit, serverKillDone));
                    }
                }

                // Destroy the server object, if it cannot be used.
                if (_serverStatusException != null)
                {
                    // A failed object with no links goes to the owner; it is recreated on demand.
                    if (CanBeDestroyed(true)) // We'll recrate it on demand...
                    {
                        _destroyOpcServer(this);

                        // We disposed the object while disconnecting it. Obviously, we do not want to recreate it.
                        if (_disposed)
                            return;
                    }
                }

                // Do the rest under the timer lock...
                bool oldConnectDisabled = _connectDisabled;
                _connectDisabled = (_serverStatusException != null);
                var parameters = (EasyClientParameters) NetApiEasyDAClient.SharedParameters.Client;
                // The delay is chosen as follows. A good status uses ServerStatusCheckPeriod. A
                // failure in the Shutdown state uses ServerShutdownReconnectDelay. Otherwise, the
                // first failure after a good status uses ClientReconnectDelay, and each further
                // failure uses ServerFailedReconnectDelay.
                _timerServerStatus.Change(!_connectDisabled ? parameters.ServerStatusCheckPeriod :
                  (_serverStatus.ServerState == NetApiOpcDaServerState.Shutdown ? parameters.ServerShutdownReconnectDelay :
                  (oldConnectDisabled ? parameters.ServerFailedReconnectDelay : parameters.ClientReconnectDelay)),
                  Timeout.Infinite);
                // Tell everybody that server status was recognized
                _serverStatusWasInvestigated = true;
            }
        }


        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        [CanBeNull]
        public string ToLocale(long locale, [CanBeNull] out Exception exception)
        {
            // Convert LCID to string
            var localeString = ToLocale((int)locale, out exception);
            if (exception == null)
            {
                // Try to match it to the supported locale
                string[] locales = GetSupportedLocales(out exception);
                if (exception == null)
                {
                    // The culture name is matched against the server's supported locales. If
                    // conversion or the locale query fails, the result and exception of
                    // GetLocale(out) are returned instead.
                    localeString = Server.FindBestLocale(localeString, locales);
                    return localeString;
                }
            }
            return GetLocale(out exception);
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        [LocalizationRequired(false)]
        [CanBeNull]
        private static string ToLocale(int locale, [CanBeNull] out Exception exception)
        {
            try
            {
                exception = null;
                // The two default LCIDs and 0 become the invariant culture's name. An LCID that
                // CultureInfo rejects gives an ArgumentException and a null result.
                if ((locale == LOCALE_SYSTEM_DEFAULT) || (locale == LOCALE_USER_DEFAULT) || (locale == 0))
                {
                    return CultureInfo.InvariantCulture.Name;
                }
                else
                {
                    return new CultureInfo(locale).Name;
                }
            }
            catch
            {
                exception = new ArgumentException(string.Format(CultureInfo.CurrentCulture, Resource1.NetApiOpcDaServer_ToLocale_InvalidLCID_TextFormat, locale));
            }
            return null;
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public static int GetLocale([CanBeNull] string input)
        {
            // Null or empty input gives 0. A name CultureInfo accepts gives its LCID, for example
            // "en-US" gives 1033. An unknown name gives the current culture's LCID.
            if (string.IsNullOrEmpty(input))
            {
                return 0; // no specific LCID
            }

            CultureInfo culture;
            try
            {
                culture = new CultureInfo(input);
            }
            catch
            {
                culture = CultureInfo.CurrentCulture;
            }

            return culture.LCID;
        }

        #region Disposed checks

        [CanBeNull]
        private Exception GetDisposedException()
        {
            // Null while the object is alive; otherwise an ObjectDisposedException named after
            // this type.
            if (!_disposed)
                return null;
            return new ObjectDisposedException(GetType().FullName);
        }


        [CanBeNull]
        private Server GetServer([CanBeNull] out Exception exception)
        {
            // A missing server object is reported as Opc.NotConnectedException, not as null alone.
            if (_server != null)
            {
                exception = null;
                return _server;
            }
            exception = new Opc.NotConnectedException();
            return null;
        }


        [CanBeNull]
        private static Exception InvalidSubscriptionException([JetBrains.Annotations.NotNullAttribute] NetApiOpcDaSubscription subscription)
        {
            // An invalid subscription is reported as an ObjectDisposedException named after its
            // type; a valid one gives null.
            if (!subscription.IsValid)
                return new ObjectDisposedException(subscription.GetType().FullName);
            return null;
        }

        #endregion

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [CanBeNull]
        public ServerStatus GetStatus([CanBeNull] out Exception exception)
        {
            // Public entry point that passes true to the overload, while the status pass calls it
            // with false.
            return GetStatus(true, out exception);
        }
    }
}

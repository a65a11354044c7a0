using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.CompilerServices;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Threading.Utilities;
using BriviNex.BaseLib.Xml;

namespace BriviNex.EasyOpc.Engine
{
    /// <summary>
    /// Contains parameters that influence operations that target a specific OPC server a whole.
    /// </summary>
    [Serializable]
    [CLSCompliant(true)]
    [MembersFrom(typeof(_Parameters))]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Description("Contains parameters that influence operations that target a specific OPC server a whole.")]
    public class EasyClientParameters : Parameters, _EasyClientParameters, INotifyPropertyChanged, IXmlSerializable
    {
        /// <exclude />
        public const int DefaultClientReconnectDelay = 5000;
        /// <exclude />
        public const long DefaultExecutionContext = 20;
        /// <exclude />
        public const int DefaultServerFailedReconnectDelay = 30000;
        /// <exclude />
        public const int DefaultServerShutdownReconnectDelay = 10000;
        /// <exclude />
        public const int DefaultServerStatusCheckPeriod = 10000;
        /// <exclude />
        public const bool DefaultUseCustomSecurity = true;

        private const string XmlNs = "http://schemas.datacontract.org/2004/07/BriviNex.EasyOpc.Engine";

        private int _clientReconnectDelay = DefaultClientReconnectDelay;
        private long _executionContext = DefaultExecutionContext;
        private int _serverFailedReconnectDelay = DefaultServerFailedReconnectDelay;
        private int _serverShutdownReconnectDelay = DefaultServerShutdownReconnectDelay;
        private int _serverStatusCheckPeriod = DefaultServerStatusCheckPeriod;
        private bool _turnOffActivationSecurity;
        private bool _turnOffCallSecurity;
        private bool _useCustomSecurity = DefaultUseCustomSecurity;

        /// <summary>
        /// Creates an instance and initializes it with default values.
        /// </summary>
        public EasyClientParameters()
        {
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="clientParameters">Instance to create a copy of.</param>
        public EasyClientParameters([NotNull] EasyClientParameters clientParameters)
        {
            Contract.Requires<ArgumentNullException>(clientParameters != null, nameof(clientParameters));

            _clientReconnectDelay = clientParameters.ClientReconnectDelay;
            _executionContext = clientParameters.ExecutionContext;
            _serverFailedReconnectDelay = clientParameters.ServerFailedReconnectDelay;
            _serverShutdownReconnectDelay = clientParameters.ServerShutdownReconnectDelay;
            _serverStatusCheckPeriod = clientParameters.ServerStatusCheckPeriod;
            _turnOffActivationSecurity = clientParameters.TurnOffActivationSecurity;
            _turnOffCallSecurity = clientParameters.TurnOffCallSecurity;
            _useCustomSecurity = clientParameters.UseCustomSecurity;
        }

        /// <summary>
        /// Client reconnect delay: the wait before the first reconnection attempt after a server
        /// failed. Number of milliseconds.
        /// </summary>
        [Description("Client reconnect delay. Number of milliseconds.")]
        [DefaultValue(DefaultClientReconnectDelay)]
        public int ClientReconnectDelay
        {
            get { return _clientReconnectDelay; }
            set { SetTimeout(ref _clientReconnectDelay, value); }
        }

        /// <summary>
        /// Indicates execution contexts in which the OPC server object is to be run.
        /// </summary>
        [Description("Indicates execution contexts in which the OPC server object is to be run.")]
        [DefaultValue(DefaultExecutionContext)]
        public long ExecutionContext
        {
            get { return _executionContext; }
            set
            {
                Contract.Requires<ArgumentOutOfRangeException>((0 <= value) && (value <= uint.MaxValue));
                if (value == _executionContext)
                    return;
                _executionContext = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Server failed reconnect delay: the wait between later reconnection attempts while the
        /// server keeps failing. Number of milliseconds.
        /// </summary>
        [Description("Server failed reconnect delay. Number of milliseconds.")]
        [DefaultValue(DefaultServerFailedReconnectDelay)]
        public int ServerFailedReconnectDelay
        {
            get { return _serverFailedReconnectDelay; }
            set { SetTimeout(ref _serverFailedReconnectDelay, value); }
        }

        /// <summary>
        /// Server shutdown reconnect delay: the wait before reconnecting to a server that has shut
        /// down. Number of milliseconds.
        /// </summary>
        [Description("Server shutdown reconnect delay. Number of milliseconds.")]
        [DefaultValue(DefaultServerShutdownReconnectDelay)]
        public int ServerShutdownReconnectDelay
        {
            get { return _serverShutdownReconnectDelay; }
            set { SetTimeout(ref _serverShutdownReconnectDelay, value); }
        }

        /// <summary>
        /// Server status check period: how often a connected server's status is checked. Number of
        /// milliseconds.
        /// </summary>
        [Description("Server status check period. Number of milliseconds.")]
        [DefaultValue(DefaultServerStatusCheckPeriod)]
        public int ServerStatusCheckPeriod
        {
            get { return _serverStatusCheckPeriod; }
            set { SetTimeout(ref _serverStatusCheckPeriod, value); }
        }

        /// <summary>
        /// Indicates that activation security should be turned off when the OPC server object is created.
        /// </summary>
        [Description("Indicates that activation security should be turned off when the OPC server object is created.")]
        [DefaultValue(false)]
        public bool TurnOffActivationSecurity
        {
            get { return _turnOffActivationSecurity; }
            set { SetFlag(ref _turnOffActivationSecurity, value); }
        }

        /// <summary>
        /// Sets the authentication level for COM object access to None.
        /// </summary>
        [Description("Sets the authentication level for COM object access to None.")]
        [DefaultValue(false)]
        public bool TurnOffCallSecurity
        {
            get { return _turnOffCallSecurity; }
            set { SetFlag(ref _turnOffCallSecurity, value); }
        }

        /// <summary>
        /// Indicates that custom security settings should be used for COM object access.
        /// </summary>
        [Description("Indicates that custom security settings should be used for COM object access.")]
        [DefaultValue(DefaultUseCustomSecurity)]
        public bool UseCustomSecurity
        {
            get { return _useCustomSecurity; }
            set { SetFlag(ref _useCustomSecurity, value); }
        }

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        [Description("Occurs when a property value changes.")]
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Copies all members of this instance to another instance.
        /// </summary>
        /// <param name="target">Instance to copy members to.</param>
        public void CopyTo([NotNull] EasyClientParameters target)
        {
            Contract.Requires<ArgumentNullException>(target != null, nameof(target));

            target.ClientReconnectDelay = ClientReconnectDelay;
            target.ExecutionContext = ExecutionContext;
            target.ServerFailedReconnectDelay = ServerFailedReconnectDelay;
            target.ServerShutdownReconnectDelay = ServerShutdownReconnectDelay;
            target.ServerStatusCheckPeriod = ServerStatusCheckPeriod;
            target.TurnOffActivationSecurity = TurnOffActivationSecurity;
            target.TurnOffCallSecurity = TurnOffCallSecurity;
            target.UseCustomSecurity = UseCustomSecurity;
        }

        /// <inheritdoc />
        public override bool Equals([CanBeNull] object obj)
        {
            if (obj == null || GetType() != obj.GetType())
                return false;
            return MembersEqual((EasyClientParameters)obj);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            return ClientReconnectDelay.GetHashCode() ^ ExecutionContext.GetHashCode() ^
                ServerFailedReconnectDelay.GetHashCode() ^ ServerShutdownReconnectDelay.GetHashCode() ^
                ServerStatusCheckPeriod.GetHashCode() ^ TurnOffActivationSecurity.GetHashCode() ^
                TurnOffCallSecurity.GetHashCode() ^ UseCustomSecurity.GetHashCode();
        }

        #region IXmlSerializable

        /// <inheritdoc />
        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <inheritdoc />
        public void ReadXml(XmlReader reader)
        {
            reader.MoveToContent();
            reader.ReadStartElement();
            ReadXmlElement(reader);
            reader.ReadEndElement();
        }

        /// <inheritdoc />
        public void WriteXml(XmlWriter writer)
        {
            WriteXmlElement(writer);
        }

        #endregion

        /// <summary>
        /// Indicates whether the members of this object equal those of another object.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        protected bool MembersEqual([NotNull] EasyClientParameters clientParameters)
        {
            Contract.Requires<ArgumentNullException>(clientParameters != null, nameof(clientParameters));

            return
                (clientParameters.ClientReconnectDelay == ClientReconnectDelay) &&
                (clientParameters.ExecutionContext == ExecutionContext) &&
                (clientParameters.ServerFailedReconnectDelay == ServerFailedReconnectDelay) &&
                (clientParameters.ServerShutdownReconnectDelay == ServerShutdownReconnectDelay) &&
                (clientParameters.ServerStatusCheckPeriod == ServerStatusCheckPeriod) &&
                (clientParameters.TurnOffActivationSecurity == TurnOffActivationSecurity) &&
                (clientParameters.TurnOffCallSecurity == TurnOffCallSecurity) &&
                (clientParameters.UseCustomSecurity == UseCustomSecurity);
        }

        /// <summary>
        /// Raises the <see cref="PropertyChanged"/> event.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName][CanBeNull] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Reads the members from XML elements, in the order <see cref="WriteXmlElement"/> writes them.
        /// </summary>
        protected virtual void ReadXmlElement([NotNull] XmlReader reader)
        {
            Contract.Requires<ArgumentNullException>(reader != null, nameof(reader));

            ClientReconnectDelay = reader.ReadElementContentAsInt("ClientReconnectDelay", XmlNs);
            ExecutionContext = reader.ReadElementContentAsLong("ExecutionContext", XmlNs);
            ServerFailedReconnectDelay = reader.ReadElementContentAsInt("ServerFailedReconnectDelay", XmlNs);
            ServerShutdownReconnectDelay = reader.ReadElementContentAsInt("ServerShutdownReconnectDelay", XmlNs);
            ServerStatusCheckPeriod = reader.ReadElementContentAsInt("ServerStatusCheckPeriod", XmlNs);
            TurnOffActivationSecurity = reader.ReadElementContentAsBoolean("TurnOffActivationSecurity", XmlNs);
            TurnOffCallSecurity = reader.ReadElementContentAsBoolean("TurnOffCallSecurity", XmlNs);
            UseCustomSecurity = reader.ReadElementContentAsBoolean("UseCustomSecurity", XmlNs);
        }

        /// <summary>
        /// Writes the members as XML elements.
        /// </summary>
        protected virtual void WriteXmlElement([NotNull] XmlWriter writer)
        {
            Contract.Requires<ArgumentNullException>(writer != null, nameof(writer));

            writer.WriteElementStringAsInt("ClientReconnectDelay", XmlNs, ClientReconnectDelay);
            writer.WriteElementStringAsLong("ExecutionContext", XmlNs, ExecutionContext);
            writer.WriteElementStringAsInt("ServerFailedReconnectDelay", XmlNs, ServerFailedReconnectDelay);
            writer.WriteElementStringAsInt("ServerShutdownReconnectDelay", XmlNs, ServerShutdownReconnectDelay);
            writer.WriteElementStringAsInt("ServerStatusCheckPeriod", XmlNs, ServerStatusCheckPeriod);
            writer.WriteElementStringAsBoolean("TurnOffActivationSecurity", XmlNs, TurnOffActivationSecurity);
            writer.WriteElementStringAsBoolean("TurnOffCallSecurity", XmlNs, TurnOffCallSecurity);
            writer.WriteElementStringAsBoolean("UseCustomSecurity", XmlNs, UseCustomSecurity);
        }

        // The delays and periods feed a timer, so each must be a valid timeout (-1 for infinite).
        private void SetTimeout(ref int field, int value, [CallerMemberName] string propertyName = null)
        {
            Contract.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsValidTimeout(value));
            if (value == field)
                return;
            field = value;
            OnPropertyChanged(propertyName);
        }

        private void SetFlag(ref bool field, bool value, [CallerMemberName] string propertyName = null)
        {
            if (value == field)
                return;
            field = value;
            OnPropertyChanged(propertyName);
        }

        #region _EasyClientParameters

        string _EasyClientParameters.DisplayString => ToString();

        string _EasyClientParameters.StandardName
        {
            get { return ((_Parameters)this).StandardName; }
            set { ((_Parameters)this).StandardName = value; }
        }

        int _EasyClientParameters.ExecutionContext
        {
            get { return unchecked((int)ExecutionContext); }
            set { ExecutionContext = unchecked((uint)value); }
        }

        Type _EasyClientParameters.GetType() => GetType();

        #endregion
    }
}

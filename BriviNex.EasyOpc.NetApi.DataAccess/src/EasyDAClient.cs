using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.DataAccess.Engine;
using BriviNex.EasyOpc.NetApi.DataAccess;

namespace BriviNex.EasyOpc.DataAccess
{
    /// <summary>
    /// The OPC Data Access client: every operation goes through the licence check
    /// (<see cref="LicensingEasyDAClient"/>) to the engine on the OPC .NET API
    /// (<see cref="NetApiEasyDAClient"/>), with this object as the licensed instance.
    /// </summary>
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    public class EasyDAClient : DelegatingEasyDAClient, IEasyDAClientSettings, INamedCaller
    {
        /// <summary>
        /// The engine under the licence check; it holds the instance parameters.
        /// </summary>
        [NotNull]
        private readonly NetApiEasyDAClient _engineClient;

        /// <summary>
        /// Initializes a new instance of the <see cref="EasyDAClient"/> class.
        /// </summary>
        public EasyDAClient()
            : this(new NetApiEasyDAClient())
        {
        }

        private EasyDAClient([NotNull] NetApiEasyDAClient engineClient)
            : base(engineClient)
        {
            _engineClient = engineClient;
            // The licensing client needs this object, which the base constructor call cannot pass.
            BaseClient = new LicensingEasyDAClient(engineClient, this, this);
        }

        /// <summary>
        /// Parameters that are always shared by all instances of the component: those of the engine.
        /// </summary>
        [Description("Parameters that are always shared by all instances of the component.")]
        [InvalidValue(null, typeof(System.ArgumentNullException))]
        [NotNull]
        public static EasyDASharedParameters SharedParameters
        {
            get { return NetApiEasyDAClient.SharedParameters; }
            set { NetApiEasyDAClient.SharedParameters = value; }
        }

        /// <summary>
        /// Parameters that influence the behavior of just this instance of the component.
        /// </summary>
        public EasyDAInstanceParameters InstanceParameters
        {
            get { return _engineClient.InstanceParameters; }
            set { _engineClient.InstanceParameters = value; }
        }

        /// <summary>
        /// Parameters that influence the behavior of the component when it is isolated.
        /// </summary>
        public EasyDAAdaptableParameters IsolatedParameters
        {
            get { return _engineClient.IsolatedParameters; }
            set { _engineClient.IsolatedParameters = value; }
        }

        /// <summary>
        /// Whether this instance works with a connection to the OPC server that is not shared with
        /// other instances.
        /// </summary>
        public bool Isolated
        {
            get { return _engineClient.Isolated; }
            set { _engineClient.Isolated = value; }
        }

        /// <summary>
        /// The type that uses this client is not known, so the caller name is empty.
        /// </summary>
        string INamedCaller.CallerName
        {
            get { return ""; }
        }
    }
}

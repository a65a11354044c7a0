using System;
using System.ComponentModel;
using System.Diagnostics.Contracts;
using System.Runtime.CompilerServices;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.DataAccess.Engine
{
    /// <summary>
    /// Parameters that are always shared by all instances of the client object.
    /// </summary>
    [Serializable]
    [CLSCompliant(true)]
    [MembersFrom(typeof(_Parameters))]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Description("Parameters that are always shared by all instances of the component.")]
    public class EasyDASharedParameters : Parameters, INotifyPropertyChanged
    {
        [NotNull] private EasyDAClientParameters _client = new EasyDAClientParameters();
        [NotNull] private EasyDAEngineParameters _engine = new EasyDAEngineParameters();
        [NotNull] private EasyDATopicParameters _topic = new EasyDATopicParameters();

        /// <summary>
        /// Creates an instance and initializes it with default values.
        /// </summary>
        public EasyDASharedParameters()
        {
        }

        /// <summary>
        /// Copy constructor; the contained parameter objects are copied too.
        /// </summary>
        /// <param name="sharedParameters">Instance to create a copy of.</param>
        public EasyDASharedParameters([NotNull] EasyDASharedParameters sharedParameters)
        {
            Contract.Requires<ArgumentNullException>(sharedParameters != null, nameof(sharedParameters));

            _client = new EasyDAClientParameters(sharedParameters.Client);
            _engine = new EasyDAEngineParameters(sharedParameters.Engine);
            _topic = new EasyDATopicParameters(sharedParameters.Topic);
        }

        /// <summary>
        /// A new instance initialized to default values, on each access.
        /// </summary>
        [NotNull]
        public static EasyDASharedParameters Default => new EasyDASharedParameters();

        /// <summary>
        /// Contains parameters that influence operations that target a specific OPC server as a whole.
        /// </summary>
        [Description("Contains parameters that influence operations that target a specific OPC server as a whole.")]
        [NotNull]
        public EasyDAClientParameters Client
        {
            get { return _client; }
            set { Set(ref _client, value); }
        }

        /// <summary>
        /// Contains parameters that influence the behavior of the component on the engine (global) level.
        /// </summary>
        [Description("Contains parameters that influence the behavior of the component on the engine (global) level.")]
        [NotNull]
        public EasyDAEngineParameters Engine
        {
            get { return _engine; }
            set { Set(ref _engine, value); }
        }

        /// <summary>
        /// Contains parameters that influence how the component works with OPC items.
        /// </summary>
        [Description("Contains parameters that influence how the component works with OPC items.")]
        [NotNull]
        public EasyDATopicParameters Topic
        {
            get { return _topic; }
            set { Set(ref _topic, value); }
        }

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        [Description("Occurs when a property value changes.")]
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <inheritdoc />
        public override bool Equals([CanBeNull] object obj)
        {
            if (obj == null || GetType() != obj.GetType())
                return false;
            var other = (EasyDASharedParameters)obj;
            return other.Client.Equals(Client) && other.Engine.Equals(Engine) && other.Topic.Equals(Topic);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            return Client.GetHashCode() ^ Engine.GetHashCode() ^ Topic.GetHashCode();
        }

        /// <summary>
        /// Raises the <see cref="PropertyChanged"/> event.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName][CanBeNull] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private void Set<T>(ref T field, [NotNull] T value, [CallerMemberName] string propertyName = null) where T : class
        {
            Contract.Requires<ArgumentNullException>(value != null, nameof(value));
            if (ReferenceEquals(value, field))
                return;
            field = value;
            OnPropertyChanged(propertyName);
        }
    }
}

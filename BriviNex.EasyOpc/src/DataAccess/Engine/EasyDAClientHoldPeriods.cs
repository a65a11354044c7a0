using System;
using System.ComponentModel;
using System.Diagnostics.Contracts;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Threading.Utilities;

namespace BriviNex.EasyOpc.DataAccess.Engine
{
    /// <summary>
    /// Contains optimization parameters that reduce the load on the OPC server by keeping the
    /// connections open should they be soon needed again.
    /// </summary>
    [Serializable]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_EasyDAClientHoldPeriods))]
    [CLSCompliant(true)]
    [MembersFrom(typeof(_Parameters))]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Description("Contains optimization parameters that reduce the load on the OPC server by keeping the " +
        "connections open should they be soon needed again.")]
    public class EasyDAClientHoldPeriods : Parameters, _EasyDAClientHoldPeriods, INotifyPropertyChanged
    {
        /// <exclude />
        public const int DefaultItemDetach = 1000;
        /// <exclude />
        public const int DefaultServerDetach = 30000;
        /// <exclude />
        public const int DefaultTopicRead = 60000;
        /// <exclude />
        public const int DefaultTopicWrite = 60000;

        private int _itemDetach = DefaultItemDetach;
        private int _serverDetach = DefaultServerDetach;
        private int _topicRead = DefaultTopicRead;
        private int _topicWrite = DefaultTopicWrite;

        /// <summary>
        /// Creates an instance and initializes it with default values.
        /// </summary>
        public EasyDAClientHoldPeriods()
        {
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="holdPeriods">Instance to create a copy of.</param>
        public EasyDAClientHoldPeriods([NotNull] EasyDAClientHoldPeriods holdPeriods)
        {
            Contract.Requires<ArgumentNullException>(holdPeriods != null, nameof(holdPeriods));

            _itemDetach = holdPeriods.ItemDetach;
            _serverDetach = holdPeriods.ServerDetach;
            _topicRead = holdPeriods.TopicRead;
            _topicWrite = holdPeriods.TopicWrite;
        }

        /// <summary>
        /// A new instance initialized to default values, on each access.
        /// </summary>
        [NotNull]
        public static EasyDAClientHoldPeriods Default => new EasyDAClientHoldPeriods();

        /// <summary>
        /// After an item is unsubscribed, the connection to the OPC item is kept at least this
        /// long. In milliseconds.
        /// </summary>
        [Description("After an Item object is detached (UnsubscribeItem after SubscribeItem), connection " +
            "to the OPC item will be maintained at least for the time period specified here.")]
        [DefaultValue(DefaultItemDetach)]
        public int ItemDetach
        {
            get { return _itemDetach; }
            set { SetPeriod(ref _itemDetach, value); }
        }

        /// <summary>
        /// After a server object is detached, the connection to the OPC server is kept at least
        /// this long. In milliseconds.
        /// </summary>
        [Description("After a server object is detached, connection to the OPC server will be maintained at least " +
            "for the time period specified here.")]
        [DefaultValue(DefaultServerDetach)]
        public int ServerDetach
        {
            get { return _serverDetach; }
            set { SetPeriod(ref _serverDetach, value); }
        }

        /// <summary>
        /// After an item read, the connection to the OPC item is kept at least this long. In
        /// milliseconds.
        /// </summary>
        [Description("After an item read call, connection to an OPC item will be maintained at least for the time " +
            "period specified here.")]
        [DefaultValue(DefaultTopicRead)]
        public int TopicRead
        {
            get { return _topicRead; }
            set { SetPeriod(ref _topicRead, value); }
        }

        /// <summary>
        /// After an item write, the connection to the OPC item is kept at least this long. In
        /// milliseconds.
        /// </summary>
        [Description("After an item write call, connection to an OPC item will be maintained at least for the time " +
            "period specified here.")]
        [DefaultValue(DefaultTopicWrite)]
        public int TopicWrite
        {
            get { return _topicWrite; }
            set { SetPeriod(ref _topicWrite, value); }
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
            var other = (EasyDAClientHoldPeriods)obj;
            return other.ItemDetach == ItemDetach && other.ServerDetach == ServerDetach &&
                   other.TopicRead == TopicRead && other.TopicWrite == TopicWrite;
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            return ItemDetach ^ ServerDetach ^ TopicRead ^ TopicWrite;
        }

        /// <summary>
        /// Raises the <see cref="PropertyChanged"/> event.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName][CanBeNull] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private void SetPeriod(ref int field, int value, [CallerMemberName] string propertyName = null)
        {
            Contract.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsValidTimeout(value));
            if (value == field)
                return;
            field = value;
            OnPropertyChanged(propertyName);
        }

        #region _EasyDAClientHoldPeriods

        string _EasyDAClientHoldPeriods.DisplayString => ToString();

        string _EasyDAClientHoldPeriods.StandardName
        {
            get { return ((_Parameters)this).StandardName; }
            set { ((_Parameters)this).StandardName = value; }
        }

        Type _EasyDAClientHoldPeriods.GetType() => GetType();

        #endregion
    }
}

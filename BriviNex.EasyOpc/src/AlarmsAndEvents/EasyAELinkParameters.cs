using System;
using System.ComponentModel;
using System.Diagnostics.Contracts;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Threading.Utilities;

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    /// <summary>
    /// Contains parameters that influence how the component works with OPC event subscriptions
    /// ("links"): how soon a failed link is retried, the buffer size, and the range the
    /// notification rate is kept in.
    /// </summary>
    [Serializable]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_EasyAELinkParameters))]
    [CLSCompliant(true)]
    [MembersFrom(typeof(_Parameters))]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Description("Contains parameters that influence operations that target a specific OPC item.")]
    public class EasyAELinkParameters : Parameters, _EasyAELinkParameters, INotifyPropertyChanged
    {
        /// <exclude />
        public const int DefaultBufferSize = 0;
        /// <exclude />
        public const int DefaultFastestNotificationRate = 0;
        /// <exclude />
        public const int DefaultLinkRetrialDelay = 10000;
        /// <exclude />
        public const int DefaultSlowestNotificationRate = 3600000;

        private int _bufferSize = DefaultBufferSize;
        private int _fastestNotificationRate = DefaultFastestNotificationRate;
        private int _linkRetrialDelay = DefaultLinkRetrialDelay;
        private int _slowestNotificationRate = DefaultSlowestNotificationRate;

        /// <summary>
        /// Creates an instance and initializes it with default values.
        /// </summary>
        public EasyAELinkParameters()
        {
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="linkParameters">Instance to create a copy of.</param>
        public EasyAELinkParameters([NotNull] EasyAELinkParameters linkParameters)
        {
            Contract.Requires<ArgumentNullException>(linkParameters != null, nameof(linkParameters));

            _bufferSize = linkParameters.BufferSize;
            _fastestNotificationRate = linkParameters.FastestNotificationRate;
            _linkRetrialDelay = linkParameters.LinkRetrialDelay;
            _slowestNotificationRate = linkParameters.SlowestNotificationRate;
        }

        /// <summary>
        /// A new instance initialized to default values, on each access.
        /// </summary>
        [NotNull]
        public static EasyAELinkParameters Default => new EasyAELinkParameters();

        /// <summary>
        /// Subscription buffer size: the number of events the server may buffer before it sends
        /// them; 0 lets the server choose.
        /// </summary>
        [Description("Subscription buffer size.")]
        [DefaultValue(DefaultBufferSize)]
        public int BufferSize
        {
            get { return _bufferSize; }
            set
            {
                Contract.Requires<ArgumentOutOfRangeException>(value >= 0);
                Set(ref _bufferSize, value);
            }
        }

        /// <summary>
        /// Fastest notification rate: a smaller requested rate is raised to this. Number of milliseconds.
        /// </summary>
        [Description("Fastest notification rate. Number of milliseconds.")]
        [DefaultValue(DefaultFastestNotificationRate)]
        public int FastestNotificationRate
        {
            get { return _fastestNotificationRate; }
            set
            {
                Contract.Requires<ArgumentOutOfRangeException>(AEUtilities.IsValidNotificationRate(value));
                Set(ref _fastestNotificationRate, value);
            }
        }

        /// <summary>
        /// Link retrial delay: the wait between attempts to re-establish a failed link. Number of milliseconds.
        /// </summary>
        [Description("Link retrial delay. Number of milliseconds.")]
        [DefaultValue(DefaultLinkRetrialDelay)]
        public int LinkRetrialDelay
        {
            get { return _linkRetrialDelay; }
            set
            {
                Contract.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsValidTimeout(value));
                Set(ref _linkRetrialDelay, value);
            }
        }

        /// <summary>
        /// Slowest notification rate: a larger requested rate is lowered to this. Number of milliseconds.
        /// </summary>
        [Description("Slowest notification rate. Number of milliseconds.")]
        [DefaultValue(DefaultSlowestNotificationRate)]
        public int SlowestNotificationRate
        {
            get { return _slowestNotificationRate; }
            set
            {
                Contract.Requires<ArgumentOutOfRangeException>(AEUtilities.IsValidNotificationRate(value));
                Set(ref _slowestNotificationRate, value);
            }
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
            var other = (EasyAELinkParameters)obj;
            return other.BufferSize == BufferSize && other.FastestNotificationRate == FastestNotificationRate &&
                   other.LinkRetrialDelay == LinkRetrialDelay && other.SlowestNotificationRate == SlowestNotificationRate;
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            return BufferSize ^ FastestNotificationRate ^ LinkRetrialDelay ^ SlowestNotificationRate;
        }

        /// <summary>
        /// Raises the <see cref="PropertyChanged"/> event.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName][CanBeNull] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private void Set(ref int field, int value, [CallerMemberName] string propertyName = null)
        {
            if (value == field)
                return;
            field = value;
            OnPropertyChanged(propertyName);
        }

        #region _EasyAELinkParameters

        string _EasyAELinkParameters.DisplayString => ToString();

        string _EasyAELinkParameters.StandardName
        {
            get { return ((_Parameters)this).StandardName; }
            set { ((_Parameters)this).StandardName = value; }
        }

        Type _EasyAELinkParameters.GetType() => GetType();

        #endregion
    }
}

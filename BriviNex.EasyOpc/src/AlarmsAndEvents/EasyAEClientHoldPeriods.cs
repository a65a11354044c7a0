using System;
using System.ComponentModel;
using System.Diagnostics.Contracts;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Threading.Utilities;
using BriviNex.EasyOpc.AlarmsAndEvents.Engine;

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    /// <summary>
    /// Contains optimization parameters that reduce the load on the OPC server by keeping the
    /// connections open should they be soon needed again.
    /// </summary>
    [Serializable]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_EasyAEClientHoldPeriods))]
    [CLSCompliant(true)]
    [MembersFrom(typeof(_Parameters))]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Description("Contains optimization parameters that reduce the load on the OPC server by keeping the " +
        "connections open should they be soon needed again.")]
    public class EasyAEClientHoldPeriods : Parameters, _EasyAEClientHoldPeriods, INotifyPropertyChanged
    {
        /// <exclude />
        public const int DefaultServerDetach = 30000;

        private int _serverDetach = DefaultServerDetach;

        /// <summary>
        /// Creates an instance and initializes it with default values.
        /// </summary>
        public EasyAEClientHoldPeriods()
        {
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="holdPeriods">Instance to create a copy of.</param>
        public EasyAEClientHoldPeriods([NotNull] EasyAEClientHoldPeriods holdPeriods)
        {
            Contract.Requires<ArgumentNullException>(holdPeriods != null, nameof(holdPeriods));

            _serverDetach = holdPeriods.ServerDetach;
        }

        /// <summary>
        /// A new instance initialized to default values, on each access.
        /// </summary>
        [NotNull]
        public static EasyAEClientHoldPeriods Default => new EasyAEClientHoldPeriods();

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
            set
            {
                Contract.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsValidTimeout(value));
                if (value == _serverDetach)
                    return;
                _serverDetach = value;
                OnPropertyChanged();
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
            return ((EasyAEClientHoldPeriods)obj).ServerDetach == ServerDetach;
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            return ServerDetach;
        }

        /// <summary>
        /// Raises the <see cref="PropertyChanged"/> event.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName][CanBeNull] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #region _EasyAEClientHoldPeriods

        string _EasyAEClientHoldPeriods.DisplayString => ToString();

        string _EasyAEClientHoldPeriods.StandardName
        {
            get { return ((_Parameters)this).StandardName; }
            set { ((_Parameters)this).StandardName = value; }
        }

        Type _EasyAEClientHoldPeriods.GetType() => GetType();

        #endregion
    }
}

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
    /// Contains parameters that influence the behavior of just one instance of the client object.
    /// </summary>
    [Serializable]
    [CLSCompliant(true)]
    [MembersFrom(typeof(_Parameters))]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Description("Contains parameters that influence the behavior of just this instance of the component.")]
    public class EasyDAInstanceParameters : Parameters, INotifyPropertyChanged
    {
        [NotNull] private EasyDAClientHoldPeriods _holdPeriods = new EasyDAClientHoldPeriods();
        [NotNull] private EasyDAClientMode _mode = new EasyDAClientMode();
        [NotNull] private EasyDAClientUpdateRates _updateRates = new EasyDAClientUpdateRates();

        /// <summary>
        /// Creates an instance and initializes it with default values.
        /// </summary>
        public EasyDAInstanceParameters()
        {
        }

        /// <summary>
        /// Copy constructor; the contained parameter objects are copied too.
        /// </summary>
        /// <param name="instanceParameters">Instance to create a copy of.</param>
        public EasyDAInstanceParameters([NotNull] EasyDAInstanceParameters instanceParameters)
        {
            Contract.Requires<ArgumentNullException>(instanceParameters != null, nameof(instanceParameters));

            _holdPeriods = new EasyDAClientHoldPeriods(instanceParameters.HoldPeriods);
            _mode = new EasyDAClientMode(instanceParameters.Mode);
            _updateRates = new EasyDAClientUpdateRates(instanceParameters.UpdateRates);
        }

        /// <summary>
        /// A new instance initialized to default values, on each access.
        /// </summary>
        [NotNull]
        public static EasyDAInstanceParameters Default => new EasyDAInstanceParameters();

        /// <summary>
        /// Specifies optimization parameters that reduce the load on the OPC server.
        /// </summary>
        [Description("Specifies optimization parameters that reduce the load on the OPC server.")]
        [NotNull]
        public EasyDAClientHoldPeriods HoldPeriods
        {
            get { return _holdPeriods; }
            set { Set(ref _holdPeriods, value); }
        }

        /// <summary>
        /// Specifies common parameters such as allowed and desired methods of accessing the data.
        /// </summary>
        [Description("Specifies common parameters such as allowed and desired methods of accessing the data in the OPC server.")]
        [NotNull]
        public EasyDAClientMode Mode
        {
            get { return _mode; }
            set { Set(ref _mode, value); }
        }

        /// <summary>
        /// Contains "hints" for OPC update rates used when other explicit information is missing.
        /// </summary>
        [Description("Contains \"hints\" for OPC update rates used when other explicit information is missing.")]
        [NotNull]
        public EasyDAClientUpdateRates UpdateRates
        {
            get { return _updateRates; }
            set { Set(ref _updateRates, value); }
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
            var other = (EasyDAInstanceParameters)obj;
            return other.HoldPeriods.Equals(HoldPeriods) && other.Mode.Equals(Mode) && other.UpdateRates.Equals(UpdateRates);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            return HoldPeriods.GetHashCode() ^ Mode.GetHashCode() ^ UpdateRates.GetHashCode();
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

using System;
using System.ComponentModel;
using System.Diagnostics.Contracts;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    /// <summary>
    /// Contains parameters that influence the behavior of just one instance of the client object.
    /// </summary>
    [Serializable]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_EasyAEInstanceParameters))]
    [CLSCompliant(true)]
    [MembersFrom(typeof(_Parameters))]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Description("Contains parameters that influence the behavior of just this instance of the component.")]
    public class EasyAEInstanceParameters : Parameters, _EasyAEInstanceParameters, INotifyPropertyChanged
    {
        [NotNull] private EasyAEClientHoldPeriods _holdPeriods = new EasyAEClientHoldPeriods();
        [NotNull] private EasyAEClientMode _mode = new EasyAEClientMode();

        /// <summary>
        /// Creates an instance and initializes it with default values.
        /// </summary>
        public EasyAEInstanceParameters()
        {
        }

        /// <summary>
        /// Copy constructor; the contained parameter objects are copied too.
        /// </summary>
        /// <param name="instanceParameters">Instance to create a copy of.</param>
        public EasyAEInstanceParameters([NotNull] EasyAEInstanceParameters instanceParameters)
        {
            Contract.Requires<ArgumentNullException>(instanceParameters != null, nameof(instanceParameters));

            _holdPeriods = new EasyAEClientHoldPeriods(instanceParameters.HoldPeriods);
            _mode = new EasyAEClientMode(instanceParameters.Mode);
        }

        /// <summary>
        /// A new instance initialized to default values, on each access.
        /// </summary>
        [NotNull]
        public static EasyAEInstanceParameters Default => new EasyAEInstanceParameters();

        /// <summary>
        /// Specifies optimization parameters that reduce the load on the OPC server.
        /// </summary>
        [Description("Specifies optimization parameters that reduce the load on the OPC server.")]
        [NotNull]
        public EasyAEClientHoldPeriods HoldPeriods
        {
            get { return _holdPeriods; }
            set { Set(ref _holdPeriods, value); }
        }

        /// <summary>
        /// Specifies common parameters.
        /// </summary>
        [Description("Specifies common parameters.")]
        [NotNull]
        public EasyAEClientMode Mode
        {
            get { return _mode; }
            set { Set(ref _mode, value); }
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
            var other = (EasyAEInstanceParameters)obj;
            return other.HoldPeriods.Equals(HoldPeriods) && other.Mode.Equals(Mode);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            return HoldPeriods.GetHashCode() ^ Mode.GetHashCode();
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

        #region _EasyAEInstanceParameters

        string _EasyAEInstanceParameters.DisplayString => ToString();

        string _EasyAEInstanceParameters.StandardName
        {
            get { return ((_Parameters)this).StandardName; }
            set { ((_Parameters)this).StandardName = value; }
        }

        Type _EasyAEInstanceParameters.GetType() => GetType();

        #endregion
    }
}

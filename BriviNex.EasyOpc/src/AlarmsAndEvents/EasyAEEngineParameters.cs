using System;
using System.ComponentModel;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Threading.Utilities;
using BriviNex.EasyOpc.AlarmsAndEvents.Engine;
using BriviNex.EasyOpc.Engine;

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    /// <summary>
    /// Contains parameters that are perpetually shared among all instances of the OPC
    /// Alarms&amp;Events client object.
    /// </summary>
    [Serializable]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_EasyAEEngineParameters))]
    [CLSCompliant(true)]
    [MembersFrom(typeof(_EasyEngineParameters))]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Description("Contains parameters that are perpetually shared among all instances of the OPC Alarms&Events client object.")]
    public class EasyAEEngineParameters : EasyEngineParameters, _EasyAEEngineParameters
    {
        /// <exclude />
        public const int DefaultClientLruSize = 200;
        /// <exclude />
        public const int DefaultMaxClientAge = 5000;

        private int _clientLruSize = DefaultClientLruSize;
        private int _maxClientAge = DefaultMaxClientAge;

        /// <summary>
        /// Creates an instance and initializes it with default values.
        /// </summary>
        public EasyAEEngineParameters()
        {
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="engineParameters">Instance to create a copy of.</param>
        public EasyAEEngineParameters([NotNull] EasyAEEngineParameters engineParameters)
            : base(engineParameters)
        {
            Contract.Requires<ArgumentNullException>(engineParameters != null, nameof(engineParameters));

            _clientLruSize = engineParameters.ClientLruSize;
            _maxClientAge = engineParameters.MaxClientAge;
        }

        /// <summary>
        /// A new instance initialized to default values, on each access.
        /// </summary>
        [NotNull]
        public static EasyAEEngineParameters Default => new EasyAEEngineParameters();

        /// <summary>
        /// Client LRU size. Maximum number of OPC servers the engine can be connected to at a same time.
        /// </summary>
        [Description("Client LRU size. Maximum number of OPC servers the engine can be connected to at a same time.")]
        [DefaultValue(DefaultClientLruSize)]
        public int ClientLruSize
        {
            get { return _clientLruSize; }
            set
            {
                Contract.Requires<ArgumentOutOfRangeException>(value >= 1);
                if (value == _clientLruSize)
                    return;
                _clientLruSize = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Maximum client age. Number of milliseconds.
        /// </summary>
        [Description("Maximum client age. Number of milliseconds.")]
        [DefaultValue(DefaultMaxClientAge)]
        public int MaxClientAge
        {
            get { return _maxClientAge; }
            set
            {
                Contract.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsValidTimeout(value));
                if (value == _maxClientAge)
                    return;
                _maxClientAge = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Copies all members of this instance to another instance.
        /// </summary>
        /// <param name="target">Instance to copy members to.</param>
        public void CopyTo([NotNull] EasyAEEngineParameters target)
        {
            Contract.Requires<ArgumentNullException>(target != null, nameof(target));

            base.CopyTo(target);
            target.ClientLruSize = ClientLruSize;
            target.MaxClientAge = MaxClientAge;
        }

        /// <inheritdoc />
        public override bool Equals([CanBeNull] object obj)
        {
            if (obj == null || GetType() != obj.GetType())
                return false;
            var other = (EasyAEEngineParameters)obj;
            return MembersEqual(other) && (other.ClientLruSize == ClientLruSize) && (other.MaxClientAge == MaxClientAge);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            return base.GetHashCode() ^ ClientLruSize ^ MaxClientAge;
        }

        #region _EasyAEEngineParameters

        string _EasyAEEngineParameters.DisplayString => ToString();

        string _EasyAEEngineParameters.StandardName
        {
            get { return ((_Parameters)this).StandardName; }
            set { ((_Parameters)this).StandardName = value; }
        }

        Type _EasyAEEngineParameters.GetType() => GetType();

        #endregion
    }
}

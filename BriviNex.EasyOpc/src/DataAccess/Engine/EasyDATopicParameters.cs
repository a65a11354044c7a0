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
    /// Contains parameters that influence how the engine adapts its work on OPC items ("topics"),
    /// i.e. how strongly it slows down or speeds up. A weight of 0 turns the adaptation off.
    /// </summary>
    [Serializable]
    [CLSCompliant(true)]
    [MembersFrom(typeof(_Parameters))]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Description("Contains parameters that influence how the engine works with OPC items.")]
    public class EasyDATopicParameters : Parameters, INotifyPropertyChanged
    {
        /// <exclude />
        public const float DefaultSlowdownWeight = 0.5f;
        /// <exclude />
        public const float DefaultSpeedupWeight = 0.5f;

        private float _slowdownWeight = DefaultSlowdownWeight;
        private float _speedupWeight = DefaultSpeedupWeight;

        /// <summary>
        /// Creates an instance and initializes it with default values.
        /// </summary>
        public EasyDATopicParameters()
        {
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="topicParameters">Instance to create a copy of.</param>
        public EasyDATopicParameters([NotNull] EasyDATopicParameters topicParameters)
        {
            Contract.Requires<ArgumentNullException>(topicParameters != null, nameof(topicParameters));

            _slowdownWeight = topicParameters.SlowdownWeight;
            _speedupWeight = topicParameters.SpeedupWeight;
        }

        /// <summary>
        /// A new instance initialized to default values, on each access.
        /// </summary>
        [NotNull]
        public static EasyDATopicParameters Default => new EasyDATopicParameters();

        /// <summary>
        /// Weight of the slowdown of a topic's processing. 0 disables the slowdown.
        /// </summary>
        [Description("Weight of the slowdown. 0 disables the slowdown.")]
        [DefaultValue(DefaultSlowdownWeight)]
        public float SlowdownWeight
        {
            get { return _slowdownWeight; }
            set { SetWeight(ref _slowdownWeight, value); }
        }

        /// <summary>
        /// Weight of the speedup of a topic's processing. 0 disables the speedup.
        /// </summary>
        [Description("Weight of the speedup. 0 disables the speedup.")]
        [DefaultValue(DefaultSpeedupWeight)]
        public float SpeedupWeight
        {
            get { return _speedupWeight; }
            set { SetWeight(ref _speedupWeight, value); }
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
            var other = (EasyDATopicParameters)obj;
            return other.SlowdownWeight == SlowdownWeight && other.SpeedupWeight == SpeedupWeight;
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            return SlowdownWeight.GetHashCode() ^ SpeedupWeight.GetHashCode();
        }

        /// <summary>
        /// Raises the <see cref="PropertyChanged"/> event.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName][CanBeNull] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        // A weight is a finite factor of 0 or more; NaN fails the comparison.
        private void SetWeight(ref float field, float value, [CallerMemberName] string propertyName = null)
        {
            Contract.Requires<ArgumentOutOfRangeException>(!float.IsInfinity(value) && value >= 0f);
            if (value == field)
                return;
            field = value;
            OnPropertyChanged(propertyName);
        }
    }
}

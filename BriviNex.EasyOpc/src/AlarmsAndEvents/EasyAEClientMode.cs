using System;
using System.ComponentModel;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.EasyOpc.AlarmsAndEvents.Engine;

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    /// <summary>
    /// Specifies how the OPC client object performs various operations on OPC Alarms&amp;Events servers.
    /// </summary>
    [Serializable]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_EasyAEClientMode))]
    [CLSCompliant(true)]
    [MembersFrom(typeof(_AEClientMode))]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Description("Specifies how the OPC client object performs various operations on OPC Alarms&Events servers.")]
    public class EasyAEClientMode : AEClientMode, _EasyAEClientMode
    {
        /// <exclude />
        public const string DefaultAcknowledgerId = "";

        [NotNull] private string _acknowledgerId = DefaultAcknowledgerId;

        /// <summary>
        /// Creates an instance and initializes it with default values.
        /// </summary>
        public EasyAEClientMode()
        {
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="clientMode">Instance to create a copy of.</param>
        public EasyAEClientMode([NotNull] EasyAEClientMode clientMode)
            : base(clientMode)
        {
            Contract.Requires<ArgumentNullException>(clientMode != null, nameof(clientMode));

            _acknowledgerId = clientMode.AcknowledgerId;
        }

        /// <summary>
        /// A new instance initialized to default values, on each access.
        /// </summary>
        [NotNull]
        public static new EasyAEClientMode Default => new EasyAEClientMode();

        /// <summary>
        /// A string identifying who is acknowledging the conditions.
        /// </summary>
        [Description("A string identifying who is acknowledging the conditions.")]
        [DefaultValue(DefaultAcknowledgerId)]
        [NotNull]
        public string AcknowledgerId
        {
            get { return _acknowledgerId; }
            set
            {
                Contract.Requires<ArgumentNullException>(value != null, nameof(value));
                if (value == _acknowledgerId)
                    return;
                _acknowledgerId = value;
                OnPropertyChanged();
            }
        }

        /// <inheritdoc />
        public override bool Equals([CanBeNull] object obj)
        {
            return base.Equals(obj) && (((EasyAEClientMode)obj).AcknowledgerId == AcknowledgerId);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            return base.GetHashCode() ^ AcknowledgerId.GetHashCode();
        }

        #region _EasyAEClientMode

        string _EasyAEClientMode.DisplayString => ToString();

        string _EasyAEClientMode.StandardName
        {
            get { return ((_Parameters)this).StandardName; }
            set { ((_Parameters)this).StandardName = value; }
        }

        string _EasyAEClientMode.AcknowledgerId
        {
            get { return AcknowledgerId; }
            set { AcknowledgerId = value ?? ""; }
        }

        Type _EasyAEClientMode.GetType() => GetType();

        #endregion
    }
}

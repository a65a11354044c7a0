using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Engine
{
    /// <summary>
    /// Adaptable parameters for non-isolated client objects. The engine adapts nothing through
    /// them yet, so the class carries only the members of <see cref="Parameters"/>.
    /// </summary>
    [Serializable]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_EasyAEAdaptableParameters))]
    [CLSCompliant(true)]
    [MembersFrom(typeof(_Parameters))]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Description("Adaptable parameters for non-isolated client objects.")]
    public class EasyAEAdaptableParameters : Parameters, _EasyAEAdaptableParameters
    {
        /// <summary>
        /// A new instance initialized to default values, on each access.
        /// </summary>
        [NotNull]
        public static EasyAEAdaptableParameters Default => new EasyAEAdaptableParameters();

        /// <inheritdoc />
        public override bool Equals([CanBeNull] object obj)
        {
            return obj != null && GetType() == obj.GetType();
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            return GetType().GetHashCode();
        }

        #region _EasyAEAdaptableParameters

        string _EasyAEAdaptableParameters.DisplayString => ToString();

        string _EasyAEAdaptableParameters.StandardName
        {
            get { return ((_Parameters)this).StandardName; }
            set { ((_Parameters)this).StandardName = value; }
        }

        Type _EasyAEAdaptableParameters.GetType() => GetType();

        #endregion
    }
}

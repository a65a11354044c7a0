using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.DataAccess.Engine
{
    /// <summary>
    /// Adaptable parameters for non-isolated client objects. The engine adapts nothing through
    /// them yet, so the class carries only the members of <see cref="Parameters"/>.
    /// </summary>
    [Serializable]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_EasyDAAdaptableParameters))]
    [CLSCompliant(true)]
    [MembersFrom(typeof(_Parameters))]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Description("Adaptable parameters for non-isolated client objects.")]
    public class EasyDAAdaptableParameters : Parameters, _EasyDAAdaptableParameters
    {
        /// <summary>
        /// A new instance initialized to default values, on each access.
        /// </summary>
        [NotNull]
        public static EasyDAAdaptableParameters Default => new EasyDAAdaptableParameters();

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

        #region _EasyDAAdaptableParameters

        string _EasyDAAdaptableParameters.DisplayString => ToString();

        string _EasyDAAdaptableParameters.StandardName
        {
            get { return ((_Parameters)this).StandardName; }
            set { ((_Parameters)this).StandardName = value; }
        }

        Type _EasyDAAdaptableParameters.GetType() => GetType();

        #endregion
    }
}

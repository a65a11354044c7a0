using System;
using System.ComponentModel;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.DataAccess.Engine
{
    /// <summary>
    /// Specifies common parameters such as allowed and desired methods of accessing the data in the OPC server.
    /// </summary>
    [Serializable]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_EasyDAClientMode))]
    [CLSCompliant(true)]
    [MembersFrom(typeof(_DAClientMode))]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Description("Specifies common parameters such as allowed and desired methods of accessing the data in the OPC server.")]
    public class EasyDAClientMode : DAClientMode, _EasyDAClientMode
    {
        /// <summary>
        /// Creates an instance and initializes it with default values.
        /// </summary>
        public EasyDAClientMode()
        {
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="clientMode">Instance to create a copy of.</param>
        public EasyDAClientMode([NotNull] EasyDAClientMode clientMode)
            : base(clientMode)
        {
            Contract.Requires<ArgumentNullException>(clientMode != null, nameof(clientMode));
        }

        /// <summary>
        /// A new instance initialized to default values, on each access.
        /// </summary>
        [NotNull]
        public static new EasyDAClientMode Default => new EasyDAClientMode();

        #region _EasyDAClientMode

        string _EasyDAClientMode.DisplayString => ToString();

        string _EasyDAClientMode.StandardName
        {
            get { return ((_Parameters)this).StandardName; }
            set { ((_Parameters)this).StandardName = value; }
        }

        Type _EasyDAClientMode.GetType() => GetType();

        #endregion
    }
}

using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.ComponentModel.Linking
{
    /// <summary>
    ///    Provides information about an event pertaining to a target object linked to an instance of
    ///    <see cref="ILinkingSource"/>.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Designable]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    [CLSCompliant(true)]
    [ComVisible(false)]
    public class DataEventArgs : EventArgs
    {
        /// <summary>
        ///    Initializes a new instance of the <see cref="DataEventArgs"/> class.
        /// </summary>
        /// <param name="data">
        ///    The data.
        /// </param>
        /// <param name="targetObject">
        ///    The target object.
        /// </param>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        public DataEventArgs([CanBeNull] object data, [CanBeNull] object targetObject)
        {
            // Both values may be null; no check is made, so subclasses can pass default values
            // through unchanged.
            Data = data;
            // Stored as object so the generic subclasses can reinterpret it through their own
            // typed properties.
            TargetObject = targetObject;
        }

        /// <summary>
        ///    The data of the event.
        /// </summary>
        [Description("The data of the event.")]
        [DefaultValue(null)]
        [CanBeNull]
        public object Data { get; private set; }

        /// <summary>
        ///    The target object of the linking.
        /// </summary>
        [DefaultValue(null)]
        [CanBeNull]
        [Description("The target object of the linking.")]
        public object TargetObject { get; private set; }
    }
}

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
    /// <typeparam name="TData">
    ///    The type of the <see cref="DataEventArgs.Data"/> property.
    /// </typeparam>
    [ComVisible(false)]
    public class DataEventArgs<TData> : DataEventArgs
    {
        /// <summary>
        ///    Initializes a new instance of the <see cref="DataEventArgs{TData}"/> class.
        /// </summary>
        /// <param name="data">
        ///    The data.
        /// </param>
        /// <param name="targetObject">
        ///    The target object.
        /// </param>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        public DataEventArgs([CanBeNull] TData data, [CanBeNull] object targetObject)
            : base(data, targetObject)
        {
        }

        /// <summary>
        ///    The data of the event.
        /// </summary>
        [CanBeNull]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        public new TData Data
        {
            // Hides the untyped base property; code holding a DataEventArgs reference still sees
            // the object value.
            get
            {
                // A null stored value maps to default(TData), so a value type yields its zero
                // value rather than failing on unboxing.
                object data = base.Data;
                if (data == null)
                    return default(TData);
                // Throws InvalidCastException if the stored value is not a TData, which can happen
                // only if the base constructor was called directly.
                return (TData)data;
            }
        }
    }
}

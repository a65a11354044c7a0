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
    /// <typeparam name="TTarget">
    ///    The type of the <see cref="DataEventArgs.TargetObject"/> property.
    /// </typeparam>
    [ComVisible(false)]
    public class DataEventArgs<TData, TTarget> : DataEventArgs<TData>
        where TTarget : class
    {
        /// <summary>
        ///    Initializes a new instance of the <see cref="DataEventArgs{TData,TTarget}"/> class.
        /// </summary>
        /// <param name="data">
        ///    The data.
        /// </param>
        /// <param name="targetObject">
        ///    The target object.
        /// </param>
        public DataEventArgs([CanBeNull] TData data, [CanBeNull] TTarget targetObject)
            : base(data, targetObject)
        {
        }

        /// <summary>
        ///    The target object of the event.
        /// </summary>
        [CanBeNull]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        public new TTarget TargetObject
        {
            // The constructor accepts only TTarget, so this cast succeeds for instances built
            // here; a null target casts to null because TTarget is a reference type.
            get { return (TTarget)base.TargetObject; }
        }
    }
}

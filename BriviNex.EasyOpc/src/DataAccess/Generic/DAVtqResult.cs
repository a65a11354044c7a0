/*
 * Holds an operation result whose vtq must be a DAVtq<T>. It narrows the non-generic base result
 * to that type. The base Vtq setter calls the virtual CheckVtq, and this class overrides it to
 * reject a vtq of any other type. That check also runs when the base constructors and the
 * deserialization constructor assign Vtq. As a result, TypedVtq can cast the stored vtq without an
 * extra type test. A null vtq is allowed except in the success constructor.
 */
using System;

namespace BriviNex.EasyOpc.DataAccess.Generic
{
    /// <summary>
    /// Holds the result of an operation in form of an <see cref="DAVtq{T}"/> (value, timestamp, and quality).
    /// </summary>
    [Serializable]
    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    [System.Runtime.InteropServices.ComVisible(false)]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    public class DAVtqResult<T> : BriviNex.EasyOpc.DataAccess.OperationModel.DAVtqResult
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public DAVtqResult()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public DAVtqResult(object state, DAVtq<T> vtq) : base(state, vtq)
        {
            // The cast to object makes this a plain reference test, bypassing any equality
            // operator that DAVtq<T> may define.
            if ((object) vtq == null) throw new ArgumentNullException(nameof(vtq));
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public DAVtqResult(object state, System.Exception exception, int errorCode) : base(state, exception, errorCode)
        {
            // An exception must come with a zero or negative code, and no exception requires a
            // zero or positive code. For example, an exception with code 5 throws, null with code
            // -1 throws, and code 0 passes either way.
            if ((exception != null) && (errorCode > 0))
                throw new ArgumentException("(exception == null) || (errorCode <= 0)");
            if ((exception == null) && (errorCode < 0))
                throw new ArgumentException("(exception != null) || (errorCode >= 0)");
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public DAVtqResult(object state, System.Exception exception, int errorCode, DAVtq<T> vtq)
          : base(state, exception, errorCode, vtq)
        {
            if ((exception != null) && (errorCode > 0))
                throw new ArgumentException("(exception == null) || (errorCode <= 0)");
            if ((exception == null) && (errorCode < 0))
                throw new ArgumentException("(exception != null) || (errorCode >= 0)");
        }

        /// <summary>
        /// Copies state, exception and error code from a non-generic result and converts its vtq
        /// through DAVtq&lt;T&gt;.FromDAVtq. The chained constructor then applies the same
        /// exception/code consistency checks.
        /// </summary>
        internal DAVtqResult(OperationModel.DAVtqResult vtqResult)
          : this(vtqResult.State, vtqResult.Exception, vtqResult.ErrorCode, DAVtq<T>.FromDAVtq(vtqResult.Vtq))
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        protected DAVtqResult(System.Runtime.Serialization.SerializationInfo info,
                              System.Runtime.Serialization.StreamingContext context)
          : base(info, context)
        {
            if (info == null) throw new ArgumentNullException(nameof(info));
        }

        /// <summary>
        /// Gets or sets a <see cref="DAVtq{T}"/> (value, timestamp and quality) that is a successful result
        /// of the operation.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_DAVtq")]
        [System.ComponentModel.Description("Gets or sets a DAVtq{T} (value, timestamp and quality) that is a successful result of the operation.")]
        [BriviNex.BaseLib.Testing.PropertyBehavior(isPreserveValue: true)]
        [System.ComponentModel.DefaultValue(null)]
        [JetBrains.Annotations.CanBeNull]
        public DAVtq<T> TypedVtq
        {
            // The cast holds for any vtq assigned through the Vtq setter, because CheckVtq rejects
            // other types; a null vtq casts to null.
            get { return (DAVtq<T>) Vtq; }
            // Goes through the base Vtq setter, so CheckVtq validates the value before it is
            // stored.
            set { Vtq = value; }
        }

        /// <summary>
        /// Implements ISerializable.
        /// </summary>
        /// <exception cref="ArgumentNullException"><paramref name="info"/> is <see langword="null" />.</exception>
        [System.Security.SecurityCritical]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            if (info == null) throw new ArgumentNullException(nameof(info));

            // Nothing beyond the base data is written; the vtq is stored under the base's "Vtq"
            // entry.
            base.GetObjectData(info, context);
        }

        #region Private and Protected Methods

        /// <summary>
        /// Runs from the base Vtq setter on every assignment, including assignments made from base
        /// constructors.
        /// </summary>
        protected override void CheckVtq(DAVtq vtq)
        {
            base.CheckVtq(vtq);
            // Null stays allowed here; only a non-null vtq of another type is refused.
            if ((vtq != null) && !(vtq is DAVtq<T>)) throw new ArgumentException(Resource1.DAVtqResult_CheckVtq_IncompatibleType, nameof(vtq));
        }
        #endregion
    }
}

using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Utilities;

namespace BriviNex.BaseLib.OperationModel
{
    /// <summary>
    /// Holds arguments of an operation.
    /// </summary>
    [Serializable]
    [ComVisible(true)]
    [CLSCompliant(true)]
    [Description("Holds arguments of an operation.")]
    public abstract class OperationArguments : _OperationArguments, ISerializable
    {
        /// <summary>
        /// Initializes the arguments with the specified state.
        /// </summary>
        /// <param name="state">State to be associated with the operation.</param>
        protected OperationArguments([CanBeNull] object state)
        {
            State = state;
        }

        /// <summary>
        /// Deserialization constructor.
        /// </summary>
        /// <param name="info">Serialization information.</param>
        /// <param name="context">Streaming context.</param>
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters")]
        protected OperationArguments([NotNull] SerializationInfo info, StreamingContext context)
        {
            Contract.Requires<ArgumentNullException>(info != null, "info");

            // The key must match the one written in GetObjectData.
            State = info.GetObject("State");
        }

        /// <summary>
        /// Gets or sets an arbitrary object associated with the operation.
        /// </summary>
        [DefaultValue(null)]
        [Description("An arbitrary object associated with the operation.")]
        [CanBeNull]
        public object State { get; set; }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns>True if the specified object is equal to the current object.</returns>
        public override bool Equals([CanBeNull] object obj)
        {
            // Exact runtime types, as in the derived classes.
            if (obj == null || GetType() != obj.GetType())
                return false;
            return ObjectUtilities.ValueEquals(((OperationArguments)obj).State, State);
        }

        /// <summary>
        /// Serves as a hash function for this type.
        /// </summary>
        /// <returns>A hash code for the current object.</returns>
        public override int GetHashCode()
        {
            return ObjectUtilities.GetHashCode(State);
        }

        /// <summary>
        /// Populates a <see cref="SerializationInfo"/> with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The SerializationInfo to populate with data.</param>
        /// <param name="context">The destination for this serialization.</param>
        [SecurityCritical]
        public virtual void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            Contract.Requires<ArgumentNullException>(info != null, "info");

            info.AddValue("State", State);
        }

        string _OperationArguments.DisplayString
        {
            get { return ToString(); }
        }

        Type _OperationArguments.GetType()
        {
            return GetType();
        }
    }
}

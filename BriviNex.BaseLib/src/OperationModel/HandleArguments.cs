using System;
using System.ComponentModel;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.OperationModel
{
    /// <summary>
    /// Holds an integer handle as an argument to some operation.
    /// </summary>
    [Serializable]
    [ComVisible(true)]
    [CLSCompliant(true)]
    [Description("Holds an integer handle as an argument to some operation.")]
    public abstract class HandleArguments : OperationArguments, _HandleArguments
    {
        /// <summary>
        /// Initializes the arguments with the specified handle and state.
        /// </summary>
        /// <param name="handle">The integer handle that is an argument to the operation.</param>
        /// <param name="state">State to be associated with the operation.</param>
        protected HandleArguments(int handle, [CanBeNull] object state)
            : base(state)
        {
            Handle = handle;
        }

        /// <summary>
        /// Deserialization constructor.
        /// </summary>
        /// <param name="info">Serialization information.</param>
        /// <param name="context">Streaming context.</param>
        protected HandleArguments([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The key must match the one written in GetObjectData.
            Handle = info.GetInt32("Handle");
        }

        /// <summary>
        /// Gets or sets the integer handle that is an argument to the operation.
        /// </summary>
        [DefaultValue(0)]
        [Description("Gets or sets the integer handle that is an argument to the operation.")]
        public int Handle { get; set; }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns>True if the specified object is equal to the current object.</returns>
        public override bool Equals([CanBeNull] object obj)
        {
            return base.Equals(obj) && ((HandleArguments)obj).Handle == Handle;
        }

        /// <summary>
        /// Serves as a hash function for this type.
        /// </summary>
        /// <returns>A hash code for the current object.</returns>
        public override int GetHashCode()
        {
            return base.GetHashCode() ^ Handle;
        }

        /// <summary>
        /// Populates a <see cref="SerializationInfo"/> with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The SerializationInfo to populate with data.</param>
        /// <param name="context">The destination for this serialization.</param>
        [SecurityCritical]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            Contract.Requires<ArgumentNullException>(info != null, "info");

            base.GetObjectData(info, context);
            info.AddValue("Handle", Handle);
        }

        string _HandleArguments.DisplayString
        {
            get { return ToString(); }
        }

        Type _HandleArguments.GetType()
        {
            return GetType();
        }
    }
}

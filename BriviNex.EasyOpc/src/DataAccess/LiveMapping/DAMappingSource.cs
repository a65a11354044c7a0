using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.LiveMapping;
using BriviNex.BaseLib.OperationModel;
using BriviNex.EasyOpc.DataAccess.OperationModel;
using BriviNex.EasyOpc.LiveMapping;

namespace BriviNex.EasyOpc.DataAccess.LiveMapping
{
    /// <summary>
    /// DA mapping source.
    /// </summary>
    /// <remarks>
    /// <para>
    /// The class does not override the <c>Equals</c> and <c>GetHashCode</c> methods at this time.
    /// As they are specified by the <see cref="CommonMappingSource"/> base class,
    /// the decision not to override them is binding for all derived classes.
    /// </para>
    /// </remarks>

    [ComVisible(false)]
    public abstract class DAMappingSource : CommonMappingSource
    {
#region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="serverDescriptor">Server descriptor.</param>
        /// <param name="nodeDescriptor">Node descriptor.</param>

        protected DAMappingSource([NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor)
            : base(serverDescriptor)
        {
            if (serverDescriptor == null)
                throw new ArgumentNullException(nameof(serverDescriptor));
            if (nodeDescriptor == null)
                throw new ArgumentNullException(nameof(nodeDescriptor));
            Contract.EndContractBlock();

            // Set once at construction; it takes part in equality and hashing below, so it must
            // not change afterwards.
            this.NodeDescriptor = nodeDescriptor;
        }

#endregion

#region Comparison

        /// <summary>
        /// Returns <b>true</b> if the compared objects are equal, otherwise <b>false</b>.
        /// </summary>
        /// <param name="left">Left object.</param>
        /// <param name="right">Right object.</param>

        public static bool operator ==([CanBeNull] DAMappingSource left, [CanBeNull] DAMappingSource right)
        {
            return Equals(left, right);
        }

        /// <summary>
        /// Returns <b>false</b> if the compared objects are equal, otherwise <b>true</b>.
        /// </summary>
        /// <param name="left">Left object.</param>
        /// <param name="right">Right object.</param>

        public static bool operator !=([CanBeNull] DAMappingSource left, [CanBeNull] DAMappingSource right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">Object to test.</param>
        /// <returns>
        /// <b>true</b> if the specified object is equal to the current object; otherwise, <b>false</b>.
        /// </returns>
        
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != this.GetType())
                return false;
            return this.Equals((DAMappingSource)obj);
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="other">Object to test.</param>
        /// <returns>
        /// <b>true</b> if the specified object is equal to the current object; otherwise, <b>false</b>.
        /// </returns>

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] DAMappingSource other)
        {
            if (other == null)
                throw new ArgumentNullException(nameof(other));
            Contract.EndContractBlock();

            if (ReferenceEquals(this, other))
                return true;

            // The server descriptors must match first; the node descriptor only narrows equality
            // further.
            if (!base.Equals(other))
                return false;

            return Equals(other.NodeDescriptor, this.NodeDescriptor);
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// Specific hash code.
        /// </returns>

        public override int GetHashCode()
        {
            int result = base.GetHashCode();
            // Multiplying by the prime 397 before the XOR mixes the two hashes, so swapping server
            // and node values usually changes the result.
            result = result*397 ^ this.NodeDescriptor.GetHashCode();
            return result;
        }

#endregion

#region Properties

        /// <summary>
        /// OPC node to get the OPC item value from.
        /// </summary>
        [NotNull]
        [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        [Description("The descriptor of the OPC node involved in the operation.")]
        public DANodeDescriptor NodeDescriptor { get; private set; }

#endregion
    }
}

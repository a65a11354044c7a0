using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.LiveMapping;
using BriviNex.BaseLib.OperationModel;

namespace BriviNex.EasyOpc.LiveMapping
{
    /// <summary>
    /// Common mapping source.
    /// </summary>
    /// <remarks>
    /// <para>
    /// The class does not override the <c>Equals</c> and <c>GetHashCode</c> methods at this time.
    /// As they are specified by the <see cref="AbstractMappingSource"/> base class,
    /// the decision not to override them is binding for all derived classes.
    /// </para>
    /// </remarks>

    [ComVisible(false)]
    public abstract class CommonMappingSource : AbstractMappingSource
    {
#region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="serverDescriptor">Server descriptor.</param>

        protected CommonMappingSource([NotNull] ServerDescriptor serverDescriptor)
        {
            if (serverDescriptor == null)
                throw new ArgumentNullException(nameof(serverDescriptor));
            Contract.EndContractBlock();

            // The descriptor is fixed here and has a private setter, so equality and the hash code
            // stay stable for the lifetime of the instance.
            this.ServerDescriptor = serverDescriptor;
        }

#endregion

#region Comparison

        /// <summary>
        /// Returns <b>true</b> if the compared objects are equal, otherwise <b>false</b>.
        /// </summary>
        /// <param name="left">Left object.</param>
        /// <param name="right">Right object.</param>

        public static bool operator ==([CanBeNull] CommonMappingSource left, [CanBeNull] CommonMappingSource right)
        {
            return Equals(left, right);
        }

        /// <summary>
        /// Returns <b>false</b> if the compared objects are equal, otherwise <b>true</b>.
        /// </summary>
        /// <param name="left">Left object.</param>
        /// <param name="right">Right object.</param>

        public static bool operator !=([CanBeNull] CommonMappingSource left, [CanBeNull] CommonMappingSource right)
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
        
        public override bool Equals([CanBeNull] object obj)
        {
            // Equality requires the exact same runtime type, so sources of two different derived
            // classes never compare equal even when their descriptors match.
            if (ReferenceEquals(null, obj))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != this.GetType())
                return false;
            return this.Equals((CommonMappingSource)obj);
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="other">Object to test.</param>
        /// <returns>
        /// <b>true</b> if the specified object is equal to the current object; otherwise, <b>false</b>.
        /// </returns>

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] CommonMappingSource other)
        {
            if (other == null)
                throw new ArgumentNullException(nameof(other));
            Contract.EndContractBlock();

            if (ReferenceEquals(this, other))
                return true;

            // Two sources are equal when their server descriptors are equal; the static Equals
            // also handles either descriptor being null.
            return Equals(other.ServerDescriptor, this.ServerDescriptor);
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// Specific hash code.
        /// </returns>

        public override int GetHashCode()
        {
            // Uses only the server descriptor, matching Equals, so equal sources always produce
            // equal hash codes.
            int result = this.ServerDescriptor.GetHashCode();
            return result;
        }

#endregion

#region Properties

        /// <summary>
        /// OPC server to get the OPC item value from.
        /// </summary>
        [NotNull]
        [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        [Description("The OPC server involved in the operation.")]
        public ServerDescriptor ServerDescriptor { get; private set; }

#endregion
    }
}

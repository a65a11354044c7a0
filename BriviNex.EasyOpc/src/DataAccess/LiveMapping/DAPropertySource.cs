using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.LiveMapping;
using BriviNex.BaseLib.OperationModel;
using BriviNex.EasyOpc.LiveMapping;

namespace BriviNex.EasyOpc.DataAccess.LiveMapping
{
    /// <summary>
    /// DA mapping source from the outside to a DA OPC property.
    /// </summary>
    /// <remarks>
    /// <para>
    /// The class does not override the <c>Equals</c> and <c>GetHashCode</c> methods at this time.
    /// As they are specified by the <see cref="DAMappingSource"/> base class,
    /// the decision not to override them is binding for all derived classes.
    /// </para>
    /// </remarks>

    [ComVisible(false)]
    public abstract class DAPropertySource : DAMappingSource
    {
#region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="serverDescriptor">Server descriptor.</param>
        /// <param name="nodeDescriptor">Node descriptor.</param>
        /// <param name="propertyDescriptor">Property descriptor.</param>

        protected DAPropertySource(
            [NotNull] ServerDescriptor serverDescriptor,
            [NotNull] DANodeDescriptor nodeDescriptor,
            [NotNull] DAPropertyDescriptor propertyDescriptor)
            : base(serverDescriptor, nodeDescriptor)
        {
            // The property descriptor is checked here because the base constructor receives only
            // the server and node descriptors.
            if (serverDescriptor == null)
                throw new ArgumentNullException(nameof(serverDescriptor));
            if (nodeDescriptor == null)
                throw new ArgumentNullException(nameof(nodeDescriptor));
            if (propertyDescriptor == null)
                throw new ArgumentNullException(nameof(propertyDescriptor));
            Contract.EndContractBlock();

            // Set once with a private setter, because it takes part in equality and hashing.
            this.PropertyDescriptor = propertyDescriptor;
        }

#endregion

#region Comparison

        /// <summary>
        /// Returns <b>true</b> if the compared objects are equal, otherwise <b>false</b>.
        /// </summary>
        /// <param name="left">Left object.</param>
        /// <param name="right">Right object.</param>

        public static bool operator ==([CanBeNull] DAPropertySource left, [CanBeNull] DAPropertySource right)
        {
            return Equals(left, right);
        }

        /// <summary>
        /// Returns <b>false</b> if the compared objects are equal, otherwise <b>true</b>.
        /// </summary>
        /// <param name="left">Left object.</param>
        /// <param name="right">Right object.</param>

        public static bool operator !=([CanBeNull] DAPropertySource left, [CanBeNull] DAPropertySource right)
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
            return this.Equals((DAPropertySource) obj);
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="other">Object to test.</param>
        /// <returns>
        /// <b>true</b> if the specified object is equal to the current object; otherwise, <b>false</b>.
        /// </returns>

        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] DAPropertySource other)
        {
            if (other == null)
                throw new ArgumentNullException(nameof(other));
            Contract.EndContractBlock();

            if (ReferenceEquals(this, other))
                return true;

            // Equal only when server, node and property descriptors all match; Kind is not
            // compared, so two sources differing only in Kind are equal.
            return base.Equals(other) && Equals(other.PropertyDescriptor, this.PropertyDescriptor);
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
            // Combined the same way as the node hash; Kind stays out of the hash just as it stays
            // out of Equals.
            result = result*397 ^ this.PropertyDescriptor.GetHashCode();
            return result;
        }

#endregion

#region Properties

        /// <summary>
        /// Specifies how the OPC property will be mapped.
        /// </summary>
        [DefaultValue(DAPropertyMappingKind.Result)]
        [Description("Specifies how the OPC Data Access property will be mapped.")]
        [Category("Binding")]
        public DAPropertyMappingKind Kind { get; set; }

        /// <summary>
        /// OPC property to get the item value from.
        /// </summary>
        [NotNull]
        [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Description("The descriptor of the OPC property involved in the operation.")]
        [Category("Source")]
        public DAPropertyDescriptor PropertyDescriptor { get; private set; }

        /// <summary>
        /// Bindings attached to this source.
        /// </summary>
        [NotNull]
        protected IEnumerable<DAPropertyMapping> Mappings { get { return base.Mappings.Cast<DAPropertyMapping>(); } }

#endregion
    }
}

using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Facets;

namespace BriviNex.BaseLib.Browsing
{
    /// <summary>
    /// Represents an OPC-UA endpoint node (computer, protocol and endpoint URL).
    /// </summary>
    [ComVisible(false)]
    [CLSCompliant(true)]
    [Designable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Facet("BriviNex.BaseLib.Forms.Browsing.EndpointBrowseNodeContent, BriviNex.BaseLibForms, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
        typeof(IContent), "{A1DB0591-3E22-43A2-A072-2B76C04BE0C0}")]
    public class EndpointBrowseNode : IEndpointBrowseNode
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EndpointBrowseNode"/> class.
        /// </summary>
        /// <param name="endpointDescriptor">The endpoint descriptor.</param>
        public EndpointBrowseNode([NotNull] EndpointDescriptor endpointDescriptor)
            : this(endpointDescriptor, null)
        {
            Contract.Requires<ArgumentNullException>(endpointDescriptor != null, "endpointDescriptor");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EndpointBrowseNode"/> class.
        /// </summary>
        /// <param name="endpointDescriptor">The endpoint descriptor.</param>
        /// <param name="applicationName">Name of the application.</param>
        public EndpointBrowseNode([NotNull] EndpointDescriptor endpointDescriptor, [CanBeNull] string applicationName)
        {
            Contract.Requires<ArgumentNullException>(endpointDescriptor != null, "endpointDescriptor");
            this.EndpointDescriptor = endpointDescriptor;
            this.ApplicationName = applicationName;
        }

        /// <summary>
        /// Gets the OPC-UA endpoint descriptor.
        /// </summary>
        [Description("Gets the OPC-UA endpoint descriptor.")]
        [NotNull]
        public EndpointDescriptor EndpointDescriptor { get; protected set; }

        /// <summary>
        /// Gets the application name.
        /// </summary>
        [CanBeNull]
        [DefaultValue(null)]
        [Description("Gets the application name.")]
        public string ApplicationName { get; protected set; }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">The object to compare with the current object. </param>
        /// <returns>
        /// true if the specified object  is equal to the current object; otherwise, false.
        /// </returns>
        public override bool Equals([CanBeNull] object obj)
        {
            // Equality requires the exact same runtime type, so a derived node never equals a base
            // EndpointBrowseNode even when their fields match.
            if (object.ReferenceEquals(null, obj))
                return false;
            if (object.ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != GetType())
                return false;
            return Equals((EndpointBrowseNode)obj);
        }

        /// <summary>
        /// Serves as a hash function for a particular type. 
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object"/>.
        /// </returns>
        public override int GetHashCode()
        {
            // XOR combines the two hashes, and a null ApplicationName contributes 0, so it hashes
            // the same as the descriptor alone. This stays consistent with Equals, which compares
            // both fields.
            return (this.EndpointDescriptor.GetHashCode() ^ (this.ApplicationName == null ? 0 : this.ApplicationName.GetHashCode()));
        }

        /// <summary>
        /// Returns URL of the OPC-UA endpoint as a <see cref="System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// This is primarily used for debugging.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </returns>
        public override string ToString()
        {
            return this.EndpointDescriptor.ToString();
        }

        /// <summary>
        /// Compares two EndpointBrowseNode objects for equality.
        /// </summary>
        /// <param name="left">The left.</param>
        /// <param name="right">The right.</param>
        /// <returns></returns>
        public static bool operator ==([CanBeNull] EndpointBrowseNode left, [CanBeNull] EndpointBrowseNode right)
        {
            // object.Equals handles null on either side and then calls the virtual Equals, so ==
            // and != agree with Equals.
            return object.Equals(left, right);
        }

        /// <summary>
        /// Compares two EndpointBrowseNode objects for inequality.
        /// </summary>
        /// <param name="left">The left.</param>
        /// <param name="right">The right.</param>
        /// <returns></returns>
        public static bool operator !=([CanBeNull] EndpointBrowseNode left, [CanBeNull] EndpointBrowseNode right)
        {
            return !object.Equals(left, right);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        // ReSharper disable once UnusedParameter.Local
        protected bool Equals([NotNull] EndpointBrowseNode other)
        {
            Contract.Requires<ArgumentNullException>(other != null, "other");
            if (object.ReferenceEquals(this, other))
                return true;
            // object.Equals is used on each field, so a null ApplicationName on both nodes still
            // counts as equal.
            return object.Equals(other.EndpointDescriptor, this.EndpointDescriptor) && object.Equals(other.ApplicationName, this.ApplicationName);
        }

        /// <summary>
        /// The designer serializes EndpointDescriptor only when it is not the null descriptor.
        /// </summary>
        protected bool ShouldSerializeEndpointDescriptor()
        {
            return !this.EndpointDescriptor.IsNull;
        }
    }
}

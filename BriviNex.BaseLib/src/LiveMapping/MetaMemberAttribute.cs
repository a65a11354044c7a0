using System;
using JetBrains.Annotations;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.LiveMapping
{
    /// <summary>
    /// Specifies that the method or property is a meta-member, that is,
    /// publicly exposes its name irrespective of its actual identifier name.
    /// </summary>
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface"), AttributeUsage(AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field),
     CLSCompliant(true), ComVisible(false), MeansImplicitUse,
     SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType")]
    public sealed class MetaMemberAttribute : Attribute
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="name">
        /// Name of the meta-member that will be exposed.
        /// </param>
        public MetaMemberAttribute([NotNull] string name)
        {
            // Both null and empty are rejected, because the name is what the member is exposed
            // under in place of its identifier.
            Contract.Requires<ArgumentException>(!string.IsNullOrEmpty(name), "The meta-member name must not be null or an empty string.");

            this.Name = name;
        }

        /// <summary>
        /// Name of the meta-member.
        /// </summary>
        [NotNull]
        public string Name { get; private set; }
    }
}

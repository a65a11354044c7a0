using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.LiveMapping
{
    /// <summary>
    /// An attribute to be assigned to an <see cref="AbstractMapping">AbstractMapping</see>
    /// method, property, field or event.
    /// When the attribute is present, then the
    /// <see cref="AbstractMapping">AbstractMapping</see> is provided with a mapping tag.
    /// </summary>
    /// <seealso cref="AbstractMapping"/>
    [MeansImplicitUse]
    [CLSCompliant(true)]
    [AttributeUsage(
        AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Event,
        AllowMultiple = true)]
    [SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType")]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [ComVisible(false)]
    public sealed class MappingTagAttribute : Attribute
    {
        /// <summary>
        /// Creates an attribute with the given tag.
        /// </summary>
        /// <param name="tag">
        /// Tag of the attribute.
        /// </param>
        public MappingTagAttribute([NotNull] string tag)
        {
            // An empty tag is refused here too, so every tag on a member can also be looked up
            // with HasMappingTag.
            TraceContracts.NotNullOrEmpty(tag, "The mapping tag must not be null or an empty string.");

            Tag = tag;
        }

        /// <summary>
        /// Contains the tag of this attribute.
        /// </summary>
        [NotNull]
        public string Tag { get; private set; }
    }
}

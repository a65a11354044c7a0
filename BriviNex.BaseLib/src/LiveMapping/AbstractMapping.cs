/*
 * Base for mappings that tie a mapping source to a linking target, forming a tree through an
 * optional parent that is set once at construction. Reads and writes of the mapped value are
 * forwarded to the linking target along with the requested data type. A list of string tags lets
 * callers mark mappings and query them. The linking target may be null at construction and
 * assigned later, but it must be set before either value method is called.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.Linking;
using BriviNex.BaseLib.Reflection;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.LiveMapping
{
    [Designable]
    [CLSCompliant(true)]
    [ComVisible(false)]
    public abstract class AbstractMapping
    {
        #region Private fields

        /// <summary>
        /// Backing list for MappingTags; the constructor fills it through the property, so it holds
        /// a list from construction on.
        /// </summary>
        private List<string> _tags;

        #endregion


        #region Object construction and destruction

        protected AbstractMapping([CanBeNull] AbstractMapping parent)
            : this(parent, null)
        {
        }

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected AbstractMapping([CanBeNull] AbstractMapping parent, [CanBeNull] AbstractLinkingTarget linkingTarget)
        {
            // Parent has a private setter and is assigned only here, so a mapping's place in the
            // tree is fixed after construction.
            Parent = parent;
            LinkingTarget = linkingTarget;
            MappingTags = new List<string>();
        }

        #endregion


        #region Public properties

        [CanBeNull]
        [Description("Contains a mapping source of this mapping.")]
        [DefaultValue(null)]
        public AbstractMappingSource MappingSource { get; set; }

        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [Description("Contains mapping tags attached to this mapping.")]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        public List<string> MappingTags
        {
            get { return _tags; }
            set
            {
                TraceContracts.False(value == null);
                _tags = value;
            }
        }

        [CanBeNull]
        [DefaultValue(null)]
        [Description("Contains a linking target of this mapping.")]
        public AbstractLinkingTarget LinkingTarget { get; set; }

        [CanBeNull]
        [DefaultValue(null)]
        [Description("A parent mapping.")]
        public AbstractMapping Parent { get; private set; }

        #endregion


        #region Public methods

        [CanBeNull]
        public object GetTargetValue([NotNull] Type dataType)
        {
            TraceContracts.NotNull(dataType, "dataType");
            TraceContracts.IsValid(
                LinkingTarget != null,
                Resource1.AbstractMapping_GetTargetValue_NullLinkingTarget);

            // Called only after the contract check above, because LinkingTarget is a nullable,
            // freely settable property.
            object value = LinkingTarget.GetValue(dataType);
            return value;
        }

        public bool HasMappingTag([NotNull] string tag)
        {
            TraceContracts.NotNullOrEmpty(tag, "The mapping tag must not be null or an empty string.");

            // List.Contains uses the default string comparer, so the match is ordinal and
            // case-sensitive: a tag "Key" does not match "key".
            bool result = MappingTags.Contains(tag);
            return result;
        }

        public void SetTargetValue([NotNull] Type dataType, [CanBeNull] object value)
        {
            TraceContracts.NotNull(dataType, "dataType");
            TraceContracts.IsValid(
                LinkingTarget != null,
                Resource1.AbstractMapping_SetTargetValue_NullLinkingTarget);

            LinkingTarget.SetValue(dataType, value);
        }

        [NotNull]
        public override string ToString()
        {
            // Renders the target first and then the source; String.Format writes a null argument
            // as empty text, so a mapping without a source prints with nothing after the arrow.
            return String.Format(
                 CultureInfo.InvariantCulture,
                 "{0} <- {1}", LinkingTarget, MappingSource);
        }

        #endregion


        #region Private and protected methods

        /// <summary>
        /// ResetMappingTags and ShouldSerializeMappingTags follow the component-model
        /// Reset/ShouldSerialize naming pattern, so designers and serializers that honor it clear
        /// the list on reset and skip the property while the list is empty.
        /// </summary>
        protected void ResetMappingTags()
        {
            MappingTags.Clear();
        }

        protected bool ShouldSerializeMappingTags()
        {
            bool result = (MappingTags.Count != 0);
            return result;
        }

        #endregion
    }
}

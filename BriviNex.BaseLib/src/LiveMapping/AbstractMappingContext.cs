using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

namespace BriviNex.BaseLib.LiveMapping {
    /// <summary>
    /// Provides a base functionality for mapping context class.
    /// </summary>
    [SuppressMessage("Microsoft.Usage", "CA2234:PassSystemUriObjectsInsteadOfStrings")]
    [CLSCompliant(true), ComVisible(false)]
    public abstract class AbstractMappingContext {

        /// <summary>
        /// Parameterless constructor.
        /// </summary>
        protected AbstractMappingContext() {
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="template">Object to copy properties from.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected AbstractMappingContext([NotNull] AbstractMappingContext template) : this() {
            Contract.Requires<ArgumentNullException>(template != null, "template");

            // Only ParentMapping is copied, by reference, so the copy compares equal to the
            // template.
            ParentMapping = template.ParentMapping;
        }

        /// <summary>
        /// Determines whether the first <see cref="AbstractMappingContext"/> is equal to the second
        /// <see cref="AbstractMappingContext"/>.
        /// </summary>
        /// <param name="left">The first <see cref="AbstractMappingContext"/> to compare.</param>
        /// <param name="right">The second <see cref="AbstractMappingContext"/> to compare.</param>
        /// <returns>
        /// <b>true</b> if the first <see cref="AbstractMappingContext"/> is equal to
        /// the second <see cref="AbstractMappingContext"/>; otherwise, <b>false</b>.
        /// </returns>
        public static bool operator ==(
            [CanBeNull] AbstractMappingContext left, [CanBeNull] AbstractMappingContext right) {
            // Static object.Equals checks for null and reference identity first, then calls the
            // virtual Equals; two nulls compare equal.
            return Equals(left, right);
        }

        /// <summary>
        /// Determines whether the first <see cref="AbstractMappingContext"/> is not equal to
        /// the second <see cref="AbstractMappingContext"/>.
        /// </summary>
        /// <param name="left">The first <see cref="AbstractMappingContext"/> to compare.</param>
        /// <param name="right">The second <see cref="AbstractMappingContext"/> to compare.</param>
        /// <returns>
        /// <b>true</b> if the first <see cref="AbstractMappingContext"/> is not equal to
        /// the second <see cref="AbstractMappingContext"/>; otherwise, <b>false</b>.
        /// </returns>
        public static bool operator !=(
            [CanBeNull] AbstractMappingContext left, [CanBeNull] AbstractMappingContext right) {
            return !Equals(left, right);
        }

        #region Public Properties
        /// <summary>
        /// Internal setter: only this assembly attaches a context to a mapping.
        /// </summary>
        [CanBeNull]
        public AbstractMapping ParentMapping { get; internal set; }
        #endregion

        #region Public Methods
        /// <summary>
        /// Base implementations only validate their argument; overrides add the behavior.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2234:PassSystemUriObjectsInsteadOfStrings")]
        public virtual void ApplyMemberMappingDefinition([NotNull] AbstractMemberMappingDefinition memberMappingDefinition) {
            Contract.Requires<ArgumentNullException>(memberMappingDefinition != null, "memberMappingDefinition");
        }

        public virtual void ApplyTypeMappingDefinition([NotNull] AbstractTypeMappingDefinition typeMappingDefinition) {
            Contract.Requires<ArgumentNullException>(typeMappingDefinition != null, "typeMappingDefinition");
        }

        /// <summary>
        /// Requires the exact same runtime type, so a derived context never equals a base or
        /// sibling type, even with the same parent.
        /// </summary>
        public override bool Equals([CanBeNull] object obj) {
            if (ReferenceEquals(null, obj))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != GetType())
                return false;
            return Equals((AbstractMappingContext) obj);
        }

        /// <summary>
        /// Kept consistent with Equals, which compares ParentMapping alone; a null parent hashes to
        /// 0.
        /// </summary>
        public override int GetHashCode() {
            if (ParentMapping == null)
                return 0;

            return ParentMapping.GetHashCode();
        }
        #endregion

        #region Protected Methods
        /// <summary>
        /// Equality is reference identity of ParentMapping. Derived types that add state must
        /// override both Equals and GetHashCode.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] AbstractMappingContext other) {
            Contract.Requires<ArgumentNullException>(other != null, "other");

            // ParentMapping
            bool parentMappingEqual = ReferenceEquals(ParentMapping, other.ParentMapping);

            return parentMappingEqual;
        }
        #endregion
    }
}

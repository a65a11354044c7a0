using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.ComponentModel.Linking;

namespace BriviNex.BaseLib.LiveMapping.Extensions {
    /// <summary>
    /// Contains extension methods for <see cref="AbstractMapping"></see> class.
    /// </summary>
    [ComVisible(false)]
    public static class AbstractMappingExtension {

        /// <summary>
        /// Determines whether this mapping relates to a specified target object.
        /// </summary>
        /// <param name="abstractMapping">Mapping object to check whether it relates to the target object.</param>
        /// <param name="targetObject">Target object to be checked.</param>
        /// <param name="recurse">if set to <b>True</b>, super-ordinate mappings in the mapping hierarchy (parents
        /// of this mapping, parents of the parent, and so on) are checked, too.</param>
        /// <returns>
        /// <b>True</b> if this mapping belongs to the target object., otherwise <b>False</b>.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        public static bool BelongsTo(
            [NotNull] this AbstractMapping abstractMapping, [NotNull] object targetObject, bool recurse) {
            // The LinkingTarget precondition applies at every level of recursion, so each parent
            // must also have a linking target.
            Contract.Requires<ArgumentNullException>(abstractMapping != null, "abstractMapping");
            Contract.Requires<ArgumentNullException>(targetObject != null, "targetObject");
            Contract.Requires<ArgumentException>(abstractMapping.LinkingTarget != null,
                "Cannot determine whether the mapping belongs to a target object, because there is no linking target.");

            // Reference comparison on object, so user-defined equality on the target type is
            // ignored.
            if (targetObject == abstractMapping.GetTargetObject())
                return true;

            if (!recurse)
                return false;

            // Walks up the parent chain until the target matches or a mapping has no parent; each
            // level adds a stack frame.
            AbstractMapping parentMapping = abstractMapping.Parent;
            if (parentMapping == null)
                return false;

            return parentMapping.BelongsTo(targetObject, true);
        }

        /// <summary>
        /// Returns the target object of the mapping's linking target.
        /// </summary>
        /// <returns>Target object of the mapping's linking target.</returns>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static object GetTargetObject([NotNull] this AbstractMapping abstractMapping) {
            // The cast throws InvalidCastException when the linking target is not an
            // ObjectMemberLinkingTarget.
            Contract.Requires<ArgumentNullException>(abstractMapping != null, "abstractMapping");
            Contract.Requires<ArgumentException>(abstractMapping.LinkingTarget != null,
                "Cannot get a target object from the mapping when there is no linking target.");

            // Linking target for mappings can only be an ObjectMember
            object result = ((ObjectMemberLinkingTarget) abstractMapping.LinkingTarget).TargetObject;
            return result;
        }
    }
}

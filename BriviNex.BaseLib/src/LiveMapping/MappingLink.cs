/*
 * A concrete mapping whose linking target is an ObjectMemberLinkingTarget built from a target
 * type, an object and a member, so value reads and writes go to that member of that object.
 */
using System;
using System.Reflection;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComponentModel.Linking;

namespace BriviNex.BaseLib.LiveMapping
{
    [CLSCompliant(true)]
    internal class MappingLink : AbstractMapping
    {
        /// <summary>
        /// Creates a mapping link with <see cref="ObjectMemberLinkingTarget"/>.
        /// </summary>
        public MappingLink(
            [CanBeNull] AbstractMapping parent, [NotNull] Type targetType, [NotNull] object targetObject,
            [NotNull] MemberInfo memberInfo)
            : base(parent, new ObjectMemberLinkingTarget(targetType, targetObject, memberInfo))
        {
        }
    }
}

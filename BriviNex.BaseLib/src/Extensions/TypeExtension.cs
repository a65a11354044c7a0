using System;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Extensions
{
    /// <summary>
    /// Extension methods for finding members and static values of types.
    /// </summary>
    [ComVisible(false)]
    public static class TypeExtension
    {
        /// <summary>
        /// Finds the member with the given name that is declared lowest in the inheritance chain,
        /// i.e. on the type itself or on the nearest base type that declares it, so that a member
        /// hidden by a derived one is not found.
        /// </summary>
        /// <returns>The member, or <c>null</c> when none exists or several (overloads) are declared on that level.</returns>
        [CanBeNull]
        public static MemberInfo GetLowestSingleMember([NotNull] this Type type, [NotNull] string name,
            MemberTypes memberTypes, BindingFlags bindingAttr)
        {
            if (type == null)
                throw new ArgumentNullException(nameof(type));
            for (Type declaringType = type; declaringType != null; declaringType = declaringType.BaseType)
            {
                MemberInfo[] members = declaringType.GetMember(name, memberTypes,
                    (bindingAttr | BindingFlags.DeclaredOnly) & ~BindingFlags.FlattenHierarchy);
                if (members.Length != 0)
                    return (members.Length == 1) ? members[0] : null;
            }
            return null;
        }

        /// <summary>
        /// Finds the single default member (named by <see cref="DefaultMemberAttribute"/>) of the given member types.
        /// </summary>
        /// <returns>The member, or <c>null</c> when there is none or more than one.</returns>
        [CanBeNull]
        public static MemberInfo GetSingleDefaultMember([NotNull] this Type type, MemberTypes memberTypes)
        {
            if (type == null)
                throw new ArgumentNullException(nameof(type));
            MemberInfo[] members = type.GetDefaultMembers().Where(member => (member.MemberType & memberTypes) != 0).ToArray();
            return (members.Length == 1) ? members[0] : null;
        }

        /// <summary>
        /// Determines whether the type is the other type or derives from it.
        /// </summary>
        public static bool IsSameOrSubclassOf([NotNull] this Type type, [NotNull] Type other)
        {
            if (type == null)
                throw new ArgumentNullException(nameof(type));
            return (type == other) || type.IsSubclassOf(other);
        }

        /// <summary>
        /// Gets the value of the public static field with the given name.
        /// </summary>
        /// <returns><c>true</c> when the field exists.</returns>
        public static bool TryGetStaticFieldValue([NotNull] this Type type, [NotNull] string name, [CanBeNull] out object value)
        {
            if (type == null)
                throw new ArgumentNullException(nameof(type));
            FieldInfo fieldInfo = type.GetField(name, BindingFlags.Public | BindingFlags.Static);
            value = (fieldInfo == null) ? null : fieldInfo.GetValue(null);
            return fieldInfo != null;
        }

        /// <summary>
        /// Gets the value of the public static readable property (not indexed) with the given name.
        /// </summary>
        /// <returns><c>true</c> when the property exists.</returns>
        public static bool TryGetStaticPropertyValue([NotNull] this Type type, [NotNull] string name, [CanBeNull] out object value)
        {
            if (type == null)
                throw new ArgumentNullException(nameof(type));
            PropertyInfo propertyInfo = type.GetProperty(name, BindingFlags.Public | BindingFlags.Static);
            bool found = (propertyInfo != null) && propertyInfo.CanRead && (propertyInfo.GetIndexParameters().Length == 0);
            value = found ? propertyInfo.GetValue(null, null) : null;
            return found;
        }
    }
}

using System;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib
{
    /// <summary>
    /// Extension methods for reading custom attributes.
    /// </summary>
    [ComVisible(false)]
    public static class AttributeExtension
    {
        /// <summary>
        /// Gets the attributes of the given type that are applied to the member; an empty array when there are none.
        /// </summary>
        [NotNull]
        public static T[] GetCustomAttributesNotNull<T>([NotNull] this MemberInfo memberInfo, bool inherit) where T : Attribute
        {
            if (memberInfo == null)
                throw new ArgumentNullException(nameof(memberInfo));
            return Attribute.GetCustomAttributes(memberInfo, typeof(T), inherit).Cast<T>().ToArray();
        }
    }
}

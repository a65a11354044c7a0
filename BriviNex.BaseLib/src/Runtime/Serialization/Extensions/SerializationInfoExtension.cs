using System;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Runtime.Serialization.Extensions
{
    /// <summary>
    /// Extension methods that read typed values from a <see cref="SerializationInfo"/>.
    /// </summary>
    [ComVisible(false)]
    public static class SerializationInfoExtension
    {
        /// <summary>
        /// Reads the value stored under the name, which may be null.
        /// </summary>
        /// <exception cref="SerializationException">No value is stored under the name.</exception>
        [CanBeNull]
        public static object GetObject([NotNull] this SerializationInfo info, [NotNull] string name)
        {
            if (info == null)
                throw new ArgumentNullException(nameof(info));
            return info.GetValue(name, typeof(object));
        }

        /// <summary>
        /// Reads the value stored under the name as the given type; it may be null.
        /// </summary>
        /// <exception cref="SerializationException">No value is stored under the name.</exception>
        [CanBeNull]
        public static T GetObject<T>([NotNull] this SerializationInfo info, [NotNull] string name)
        {
            if (info == null)
                throw new ArgumentNullException(nameof(info));
            object value = info.GetValue(name, typeof(T));
            return (value == null) ? default(T) : (T)value;
        }

        /// <summary>
        /// Reads the value stored under the name as the given type.
        /// </summary>
        /// <exception cref="SerializationException">No value, or a null value, is stored under the name.</exception>
        [NotNull]
        public static T GetObjectNotNull<T>([NotNull] this SerializationInfo info, [NotNull] string name)
        {
            if (info == null)
                throw new ArgumentNullException(nameof(info));
            object value = info.GetValue(name, typeof(T));
            if (value == null)
                throw new SerializationException(string.Format(CultureInfo.CurrentCulture,
                    "The serialized value \"{0}\" is null.", name));
            return (T)value;
        }

        /// <summary>
        /// Reads the string stored under the name.
        /// </summary>
        /// <exception cref="SerializationException">No string, or a null string, is stored under the name.</exception>
        [NotNull]
        public static string GetStringNotNull([NotNull] this SerializationInfo info, [NotNull] string name)
        {
            return GetObjectNotNull<string>(info, name);
        }
    }
}

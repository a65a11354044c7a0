using System;
using System.ComponentModel;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Reflection;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.ComponentModel
{
    /// <summary>
    /// Operations on objects through their reflected properties.
    /// </summary>
    [CLSCompliant(true)]
    public static class Reflected
    {
        /// <summary>
        /// Assigns the values of the public read-write properties of the source object to the same properties of the
        /// target object.
        /// </summary>
        /// <param name="target">The object whose properties are set.</param>
        /// <param name="source">The object whose property values are taken.</param>
        /// <remarks>
        /// Indexed properties and properties hidden from designer serialization (views of other properties, such as a
        /// standard name) are not assigned.
        /// </remarks>
        public static void Assign([NotNull] object target, [NotNull] object source)
        {
            Contract.Requires<ArgumentNullException>(target != null, nameof(target));
            Contract.Requires<ArgumentNullException>(source != null, nameof(source));

            foreach (PropertyInfo property in source.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!property.CanRead || property.GetSetMethod() == null || property.GetIndexParameters().Length != 0)
                    continue;
                if (!property.DeclaringType.IsInstanceOfType(target))
                    continue;
                if (property.GetCustomAttributes(typeof(DesignerSerializationVisibilityAttribute), true)
                    .Cast<DesignerSerializationVisibilityAttribute>()
                    .Any(attribute => attribute.Visibility == DesignerSerializationVisibility.Hidden))
                    continue;
                property.SetValue(target, property.GetValue(source, null), null);
            }
        }
    }
}

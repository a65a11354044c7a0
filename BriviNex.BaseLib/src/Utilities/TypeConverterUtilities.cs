using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Reflection;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;


namespace BriviNex.BaseLib.Utilities {
    /// <summary>
    /// Internal. The <see cref="TypeConverterUtilities"/> class provides a set of
    /// static utilities supporting implementation of <see cref="TypeConverter"/> classes.
    /// </summary>
    /// <remarks>
    /// This class is not intended for direct use and is reserved for internal use by other BriviNex modules.
    /// </remarks>
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class TypeConverterUtilities {
        /// <summary>
        /// Attempts to expand the value in the <see cref="ITypeDescriptorContext"/>.
        /// </summary>
        /// <param name="context">
        /// The context object.
        /// </param>
        /// <param name="value">
        /// Value to expand.
        /// </param>
        /// <param name="autoExpandedObjects">
        /// A set of all objects already expanded automatically, to ensure that this method
        /// won't try to expand anything more than once.
        /// </param>
        /// <remarks>
        /// This helper method should be invoked from a <see cref="TypeConverter.ConvertTo(ITypeDescriptorContext, System.Globalization.CultureInfo, object, Type)" />
        /// method, which is not initially called in an automatic expanded context
        /// (which can be determined by <see cref="ITypeDescriptorContext.Instance"/> returning a <c>null</c> value, or it being
        /// a different property.)
        /// <para>
        /// This method will do nothing if the given <paramref name="value"/> is already in the set
        /// of <paramref name="autoExpandedObjects"/>. Otherwise, it will set the context's "Expanded" property, if there is one,
        /// and add the value to the set.
        /// </para>
        /// </remarks>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference")]
        public static void AutoExpand([CanBeNull] ITypeDescriptorContext context, [NotNull] object value, [NotNull] HashSet<object> autoExpandedObjects) {
            Contract.Requires<ArgumentNullException>(value != null);
            Contract.Requires<ArgumentNullException>(autoExpandedObjects != null);

            // Trick: the context may have an "Expanded" property, which is set through reflection.
            if ((context == null) || autoExpandedObjects.Contains(value)) {
                return;
            }
            // The property is looked up by name on the runtime type, because
            // ITypeDescriptorContext has no such member; contexts without it are still recorded in
            // the set.
            PropertyInfo expandedPropertyInfo = context.GetType().GetProperty("Expanded");
            if (expandedPropertyInfo != null) {
                expandedPropertyInfo.SetValue(context, true, null);
            }

            // The value is recorded even when no Expanded property exists, so that later calls
            // skip it.
            autoExpandedObjects.AddNew(value);
        }
    }
}

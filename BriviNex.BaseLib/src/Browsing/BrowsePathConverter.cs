using System;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Browsing
{
    /// <summary>
    /// <see cref="BrowsePath"/> converter class: converts between a browse path and its string form.
    /// </summary>
    [ComVisible(false)]
    public class BrowsePathConverter : TypeConverter
    {
        /// <summary>
        /// Determines whether an object of the given type can be converted to a browse path.
        /// </summary>
        public override bool CanConvertFrom([CanBeNull] ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        /// <summary>
        /// Converts the given string to a browse path; an empty string gives the root path.
        /// </summary>
        public override object ConvertFrom([CanBeNull] ITypeDescriptorContext context, [CanBeNull] CultureInfo culture, object value)
        {
            var valueAsString = value as string;
            if (valueAsString != null)
                return (valueAsString.Length == 0) ? BrowsePath.Root : new BrowsePath(valueAsString);
            return base.ConvertFrom(context, culture, value);
        }
    }
}

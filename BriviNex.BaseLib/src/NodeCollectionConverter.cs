using System;
using System.ComponentModel;
using System.Globalization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ObjectSpace;

namespace BriviNex.BaseLib
{
    #region Component Developer Stuff

    #region Converters

    /// <summary>
    /// NodeCollection converter class.
    /// </summary>
    internal class NodeCollectionConverter : ExpandableObjectConverter
    {
        #region Overrides

        /// <summary>
        /// Determines whether the value of the object can be converted to the specified type.
        /// </summary>
        /// <param name="context">
        /// An <see cref="ITypeDescriptorContext"/> object. May be null.
        /// </param>
        /// <param name="destinationType">
        /// A <see cref="Type"/> object that represents the specified type.
        /// </param>
        /// <returns>
        /// <c>true</c> if the object can be converted; otherwise, <c>false</c>.
        /// </returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override bool CanConvertTo([CanBeNull] ITypeDescriptorContext context, Type destinationType)
        {
            // String conversion is declared explicitly so property grids show the leaf and branch
            // counts from ToString.
            if (destinationType == typeof(string))
                return true;
            return base.CanConvertTo(context, destinationType);
        }

        /// <summary>
        /// Converts the given object to the specified type, using the arguments.
        /// </summary>
        /// <param name="context">
        /// An <see cref="ITypeDescriptorContext"/> that provides a format context. May be null.
        /// </param>
        /// <param name="culture">
        /// A <see cref="CultureInfo"/> value. If <c>null</c> is passed, the current culture is assumed.
        /// </param>
        /// <param name="value">
        /// The item value to convert. Can be null.
        /// </param>
        /// <param name="destinationType">
        /// The <see cref="Type"/> to convert the value parameter to.
        /// </param>
        /// <returns>
        /// An object that represents the converted value.
        /// </returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override object ConvertTo([CanBeNull] ITypeDescriptorContext context, [CanBeNull] CultureInfo culture,
            [CanBeNull] object value, Type destinationType)
        {
            NodeCollection typedValue = value as NodeCollection;
            // Null is allowed through, but any other object that is not a NodeCollection is
            // rejected before any conversion is attempted.
            if ((value != null) && (typedValue == null))
            {
                throw new ArgumentException(String.Format(CultureInfo.CurrentCulture,
                    Resource1.NodeCollectionConverter_ConvertTo_NotANodeCollection, value.GetType()), "value");
            }

            // A null collection displays as an empty string rather than "(0 leaves, 0 branches)".
            if (destinationType == typeof(string))
                return value != null ? typedValue.ToString() : String.Empty;
            return base.ConvertTo(context, culture, value, destinationType);
        }
        #endregion
    }
    #endregion
    #endregion
}

using System;
using System.Globalization;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Data
{
    /// <summary>
    /// Interface for data conversion. Allows two-way conversion between a source data type and target data type.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    [CLSCompliant(true)]
    public interface IDataConverter
    {
        /// <summary>
        /// Converts a value.
        /// </summary>
        /// <param name="value">The value produced by the binding target.</param>
        /// <param name="parameter">The copnverter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        [CanBeNull]
        object Convert([CanBeNull] object value, [CanBeNull] object parameter, [NotNull] CultureInfo culture);

        /// <summary>
        /// Converts a value back.
        /// </summary>
        /// <param name="value">The value that is produced by the binding target.</param>
        /// <param name="parameter">The copnverter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        [CanBeNull]
        object ConvertBack([CanBeNull] object value, [CanBeNull] object parameter, [NotNull] CultureInfo culture);
    }
}

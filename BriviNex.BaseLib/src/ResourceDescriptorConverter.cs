using System;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib
{
    #region Component Developer Stuff

    #region Converters

    /// <summary>
    /// <see cref="ResourceDescriptor"/> converter class.
    /// </summary>
    /// <remarks>
    /// This class is an extension of standard .NET converter classes. Described in online help of .NET SDK.
    /// </remarks>
    [ComVisible(false)] [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class ResourceDescriptorConverter : ExpandableObjectConverter
    {
        #region Overrides

        /// <summary>
        /// Converts the given object to the type of this converter.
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
        /// <returns>
        /// An object that represents the converted <paramref name="value"/>.
        /// </returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1820:TestForEmptyStringsUsingStringLength")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture,
            object value)
        {
            string valueAsString = value as string;
            // Only the exact empty string creates a new ResourceDescriptor. Whitespace and other
            // text fall through to the base converter, which may throw.
            if ((valueAsString != null) && (valueAsString == ""))
                return new ResourceDescriptor();
            return base.ConvertFrom(context, culture, value);
        }
        #endregion
    }
    #endregion
    #endregion
}

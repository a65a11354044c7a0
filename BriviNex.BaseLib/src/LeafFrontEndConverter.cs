using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Reflection;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ObjectSpace;

namespace BriviNex.BaseLib
{
    #region Component Developer Stuff

    #region Converters

    /// <summary>
    /// LeafFrontEnd converter class.
    /// </summary>
    internal class LeafFrontEndConverter : ExpandableObjectConverter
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
            // InstanceDescriptor support is what lets the designer write a constructor call for a
            // leaf into generated code.
            if (destinationType == typeof(InstanceDescriptor))
                return true;

            return base.CanConvertTo(context, destinationType);
        }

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
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture,
            object value)
        {
            string valueAsString = value as string;
            // An empty string is the text form of a leaf with no name. It becomes a new
            // LeafFrontEnd made with the parameterless constructor, which in turn calls the string
            // constructor with an empty name.
            if ((valueAsString != null) && (valueAsString == ""))
                return new LeafFrontEnd();
            return base.ConvertFrom(context, culture, value);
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
        [SecuritySafeCritical]
        public override object ConvertTo([CanBeNull] ITypeDescriptorContext context, [CanBeNull] CultureInfo culture,
            [CanBeNull] object value, Type destinationType)
        {
            LeafFrontEnd typedValue = value as LeafFrontEnd;
            // Null is allowed through, but any other object that is not a LeafFrontEnd is rejected
            // before any conversion is attempted.
            if ((value != null) && (typedValue == null))
            {
                throw new ArgumentException(String.Format(CultureInfo.CurrentCulture,
                    Resource1.LeafFrontEndConverter_ConvertTo_NotALeafFrontEnd, value.GetType()), "value");
            }

            if (destinationType == typeof(InstanceDescriptor))
            {
                // A null value is written as the empty string, which ConvertFrom turns back into a
                // new unnamed leaf.
                if (value == null)
                    return "";
                // Both constructors produce an equivalent leaf for an empty name; the
                // parameterless one is chosen so the generated code stays shorter.
                if (typedValue.Name == "")
                {
                    ConstructorInfo constructorInfo = typeof(LeafFrontEnd).GetConstructor(Type.EmptyTypes);
                    return new InstanceDescriptor(constructorInfo, new object[] { });
                }
                ConstructorInfo constructorInfo2 = typeof(LeafFrontEnd).GetConstructor(new Type[] {
                        typeof(string)});
                return new InstanceDescriptor(constructorInfo2, new object[] { typedValue.Name });
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
        #endregion
    }
    #endregion
    #endregion
}

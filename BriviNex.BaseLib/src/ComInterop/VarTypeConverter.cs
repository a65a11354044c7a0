using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Reflection;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.ComInterop
{
    #region Component Developer Stuff

    #region Converters

    /// <summary>
    /// VarType converter class.
    /// </summary>
    internal class VarTypeConverter : ExpandableObjectConverter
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
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1820:TestForEmptyStringsUsingStringLength")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture,
            object value)
        {
            string valueAsString = value as string;
            // Unlike the other converters, the marker text here is "Empty", not an empty string,
            // and the match is case-sensitive.
            if ((valueAsString != null) && (valueAsString == "Empty"))
                return new VarType();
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
            VarType typedValue = value as VarType;
            // Null is allowed through, but any other object that is not a VarType is rejected
            // before any conversion is attempted.
            if ((value != null) && (typedValue == null))
            {
                throw new ArgumentException(String.Format(CultureInfo.CurrentCulture,
                    Resource1.VarTypeConverter_ConvertTo_NotAVarType, value.GetType()), "value");
            }

            if (destinationType == typeof(InstanceDescriptor))
            {
                // A null value yields an empty string, which ConvertFrom does not map back to a
                // VarType, because it expects "Empty".
                if (value == null)
                    return "";
                // A zero internal value is emitted with the parameterless constructor. Every other
                // value goes through the int constructor, which is given NumericalValue rather
                // than InternalValue.
                if ((int)typedValue.InternalValue == 0)
                {
                    ConstructorInfo constructorInfo = typeof(VarType).GetConstructor(Type.EmptyTypes);
                    return new InstanceDescriptor(constructorInfo, new object[] { });
                }
                ConstructorInfo constructorInfo2 = typeof(VarType).GetConstructor(new Type[] {
                        typeof(int)});
                return new InstanceDescriptor(constructorInfo2, new object[] { typedValue.NumericalValue });
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
        #endregion
    }
    #endregion
    #endregion
}

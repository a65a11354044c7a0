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
    /// BranchFrontEnd converter class.
    /// </summary>
    internal class BranchFrontEndConverter : ExpandableObjectConverter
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
            // branch into generated code.
            if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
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
            // An empty string is the text form of a branch with no name. It becomes a new
            // BranchFrontEnd made with the parameterless constructor, and that new object is
            // handed to the caller rather than disposed here.
            if ((valueAsString != null) && (valueAsString == ""))
                return new BranchFrontEnd();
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
        [System.Security.SecuritySafeCritical]
        public override object ConvertTo([CanBeNull] ITypeDescriptorContext context, [CanBeNull] CultureInfo culture,
            [CanBeNull] object value, Type destinationType)
        {
            BranchFrontEnd typedValue = value as BranchFrontEnd;
            // Null is allowed through, but any other object that is not a BranchFrontEnd is
            // rejected before any conversion is attempted.
            if ((value != null) && (typedValue == null))
            {
                throw new ArgumentException(String.Format(CultureInfo.CurrentCulture,
                    Resource1.BranchFrontEndConverter_ConvertTo_NotABranchFrontEnd, value.GetType()), "value");
            }

            if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
            {
                // A null value is written as the empty string, which ConvertFrom turns back into a
                // new unnamed branch.
                if (value == null)
                    return "";
                // An unnamed branch is emitted with the parameterless constructor, which passes an
                // empty name. All other names go through the string constructor.
                if (typedValue.Name == "")
                {
                    System.Reflection.ConstructorInfo constructorInfo = typeof(BranchFrontEnd).GetConstructor(System.Type.EmptyTypes);
                    return new System.ComponentModel.Design.Serialization.InstanceDescriptor(constructorInfo, new object[] { });
                }
                System.Reflection.ConstructorInfo constructorInfo2 = typeof(BranchFrontEnd).GetConstructor(new System.Type[] {
                        typeof(string)});
                return new System.ComponentModel.Design.Serialization.InstanceDescriptor(constructorInfo2, new object[] { typedValue.Name });
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
        #endregion
    }
    #endregion
    #endregion
}

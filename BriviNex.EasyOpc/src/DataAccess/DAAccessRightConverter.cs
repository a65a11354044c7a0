/*
 * Converts DAAccessRight values into design-time form: besides the ExpandableObjectConverter
 * behaviour, it reports support for InstanceDescriptor and builds descriptors that name a
 * DAAccessRight constructor and its arguments. A value whose internal value is DAAccessRights.Both
 * maps to the parameterless constructor, and any other value maps to the constructor taking a
 * long. Other destination types, and every conversion from another type, go to the base converter.
 */
namespace BriviNex.EasyOpc.DataAccess
{
    #region Using directives

    using System;
    using System.ComponentModel;
    using System.ComponentModel.Design.Serialization;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Reflection;
    using System.Security;
    using JetBrains.Annotations;

    #endregion

    /// <summary>Type converter for <see cref="DAAccessRight"/>, capable of producing an <see cref="InstanceDescriptor"/>.</summary>
    internal class DAAccessRightConverter : ExpandableObjectConverter
    {
        /// <inheritdoc />
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override bool CanConvertTo([CanBeNull] ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(InstanceDescriptor))
                return true;
            return base.CanConvertTo(context, destinationType);
        }

        /// <inheritdoc />
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            return base.ConvertFrom(context, culture, value);
        }

        /// <inheritdoc />
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SecuritySafeCritical]
        public override object ConvertTo([CanBeNull] ITypeDescriptorContext context, [CanBeNull] CultureInfo culture, [CanBeNull] object value, Type destinationType)
        {
            var accessRight = value as DAAccessRight;
            // A non-null value of another type throws here, before the destination type is
            // checked, so the base conversion is never reached for it.
            if (value != null && accessRight == null)
                throw new ArgumentException(
                    string.Format(CultureInfo.CurrentCulture, Resource1.DAAccessRightConverter_ConvertTo_NotADAAccessRight, value.GetType()),
                    "value");

            if (destinationType == typeof(InstanceDescriptor))
            {
                // A null value yields an empty string rather than an InstanceDescriptor.
                if (value == null)
                    return string.Empty;

                // Both is described by the parameterless constructor with an empty argument array.
                if (accessRight.InternalValue == DAAccessRights.Both)
                {
                    ConstructorInfo defaultConstructor = typeof(DAAccessRight).GetConstructor(Type.EmptyTypes);
                    return new InstanceDescriptor(defaultConstructor, new object[0]);
                }

                // Every other access right is described by the long constructor, with
                // NumericalValue as its only argument.
                ConstructorInfo valueConstructor = typeof(DAAccessRight).GetConstructor(new[] { typeof(long) });
                return new InstanceDescriptor(valueConstructor, new object[] { accessRight.NumericalValue });
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}

/*
 * Serializes DAPropertyDescriptor values as InstanceDescriptors so designers can rebuild them from
 * a constructor call. ConvertFrom turns an empty string into a default descriptor. ConvertTo picks
 * one of four constructors by checking, in order, whether the descriptor is null, whether its
 * PropertyId is null and whether its QualifiedName is empty. Other conversions go to the
 * ExpandableObjectConverter base.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Reflection;
using System.Security;

using JetBrains.Annotations;

#pragma warning disable 1591

namespace BriviNex.EasyOpc.DataAccess
{
    // ReSharper disable RedundantNameQualifier

    /// <include file='API.xml' path='doc/class[@name="BriviNex.EasyOpc.DataAccess.DAPropertyDescriptorConverter"]/*' />
    class DAPropertyDescriptorConverter : ExpandableObjectConverter
    {
        /// <exclude/>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override bool CanConvertTo([CanBeNull] ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(InstanceDescriptor))
                return true;

            return base.CanConvertTo(context, destinationType);
        }

        /// <exclude/>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SuppressMessage("Microsoft.Performance", "CA1820:TestForEmptyStringsUsingStringLength")]
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string source = value as string;
            if (source != null)
            {
                // Only the empty string is parsed here; every other input goes to the base
                // converter.
                if (source == string.Empty)
                    return new DAPropertyDescriptor();
            }

            return base.ConvertFrom(context, culture, value);
        }

        /// <exclude/>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SecuritySafeCritical]
        public override object ConvertTo([CanBeNull] ITypeDescriptorContext context, [CanBeNull] CultureInfo culture, [CanBeNull] object value, Type destinationType)
        {
            DAPropertyDescriptor target = value as DAPropertyDescriptor;

            // A null value is allowed through; a non-null object of another type raises
            // ArgumentException naming that type.
            if ((value != null) && (target == null))
                throw new ArgumentException(String.Format(CultureInfo.CurrentCulture, Resource1.DAPropertyDescriptorConverter_ConvertTo_NotADAPropertyDescriptor, value.GetType()), "value");

            if (destinationType == typeof(InstanceDescriptor))
            {
                // Null yields an empty string instead of an InstanceDescriptor.
                if (value == null)
                    return string.Empty;

                if (target.IsNull)
                {
                    ConstructorInfo ci = typeof(DAPropertyDescriptor).GetConstructor(Type.EmptyTypes);
                    return new InstanceDescriptor(ci, new object[] {});
                }

                // Checked before QualifiedName, so a non-null descriptor with both parts unset
                // still takes this string overload and passes the name's ToString result.
                if (target.PropertyId.IsNull)
                {
                    ConstructorInfo ci = typeof(DAPropertyDescriptor).GetConstructor(new Type[] {typeof(string)});
                    return new InstanceDescriptor(ci, new object[] {target.QualifiedName.ToString()});
                }

                // Example: a PropertyId with an empty QualifiedName emits new
                // DAPropertyDescriptor(propertyId).
                if (target.QualifiedName.IsEmpty)
                {
                    ConstructorInfo ci = typeof(DAPropertyDescriptor).GetConstructor(new Type[] {typeof(DAPropertyId)});
                    return new InstanceDescriptor(ci, new object[] {target.PropertyId});
                }

                {
                    // When both parts are present, the two-argument overload carries the id first
                    // and the name as text.
                    ConstructorInfo ci = typeof(DAPropertyDescriptor).GetConstructor(new Type[] {typeof(DAPropertyId), typeof(string)});
                    return new InstanceDescriptor(ci, new object[] {target.PropertyId, target.QualifiedName.ToString()});
                }
            }

            // Non-InstanceDescriptor destinations fall back to the base implementation.
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}

/*
 * Lets designer serialization rebuild a DAPropertyId from an InstanceDescriptor. An empty string
 * converts to a default DAPropertyId. ConvertTo emits the parameterless constructor for the null
 * id and otherwise the Int64 constructor fed with NumericalValue, deferring any other destination
 * to the ExpandableObjectConverter base.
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

    /// <include file='API.xml' path='doc/class[@name="BriviNex.EasyOpc.DataAccess.DAPropertyIdConverter"]/*' />
    class DAPropertyIdConverter : ExpandableObjectConverter
    {
        /// <exclude/>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override bool CanConvertTo([CanBeNull] ITypeDescriptorContext context, Type destinationType)
        {
            // True without inspecting a value, because ConvertTo can describe every DAPropertyId,
            // null ones included.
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
                // Empty text means the default id; non-empty strings are handed to the base
                // converter.
                if (source == string.Empty)
                    return new DAPropertyId();
            }

            return base.ConvertFrom(context, culture, value);
        }

        /// <exclude/>
        [SecuritySafeCritical]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override object ConvertTo([CanBeNull] ITypeDescriptorContext context, [CanBeNull] CultureInfo culture, [CanBeNull] object value, Type destinationType)
        {
            DAPropertyId target = value as DAPropertyId;

            // Null slips past this guard; only a non-null object of the wrong type throws.
            if ((value != null) && (target == null))
                throw new ArgumentException(String.Format(CultureInfo.CurrentCulture, Resource1.DAPropertyIdConverter_ConvertTo_NotADAPropertyId, value.GetType()), "value");

            if (destinationType == typeof(InstanceDescriptor))
            {
                // A null value produces an empty string for this destination.
                if (value == null)
                    return string.Empty;

                // The null id is recognised by comparing InternalValue with DAPropertyIds.Null;
                // every other value falls through to the Int64 overload below.
                if (target.InternalValue == DAPropertyIds.Null)
                {
                    ConstructorInfo ci = typeof(DAPropertyId).GetConstructor(Type.EmptyTypes);
                    return new InstanceDescriptor(ci, new object[] {});
                }

                {
                    // NumericalValue is passed as the single argument, so the emitted call binds
                    // to the Int64 constructor looked up here.
                    ConstructorInfo ci = typeof(DAPropertyId).GetConstructor(new Type[] {typeof(Int64)});
                    return new InstanceDescriptor(ci, new object[] {target.NumericalValue});
                }
            }

            // Destinations other than InstanceDescriptor fall back to the base implementation.
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}

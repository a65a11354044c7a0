/*
 * Converts ServerDescriptor values for designers and property grids, which use it through the
 * TypeConverter attribute on that class. It shows the descriptor's properties as expandable, turns
 * an empty string into a default descriptor, and lets designer serialization rebuild a descriptor
 * as a constructor call. For InstanceDescriptor targets it picks the parameterless,
 * descriptor-string, or descriptor-string-plus-NetworkSecurity constructor. The choice depends on
 * IsNull and NetworkSecurity.IsNull. All other conversions fall through to
 * ExpandableObjectConverter.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security;
using BriviNex.BaseLib;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using BriviNex.BaseLib.Security;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc
{
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib")]
    public class ServerDescriptorConverter : ExpandableObjectConverter
    {
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override bool CanConvertTo([CanBeNull] ITypeDescriptorContext context, Type destinationType)
        {
            // Reporting InstanceDescriptor support lets designer code serialization emit a
            // constructor call for the descriptor.
            if (destinationType == typeof(InstanceDescriptor))
                return true;

            return base.CanConvertTo(context, destinationType);
        }

        [SuppressMessage("Microsoft.Performance", "CA1820:TestForEmptyStringsUsingStringLength")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture,
            object value)
        {
            string valueAsString = value as string;
            // Only the empty string is special-cased. Other strings and types go to the base
            // converter, which throws when it cannot convert them.
            if ((valueAsString != null) && (valueAsString == ""))
                return new ServerDescriptor();

            return base.ConvertFrom(context, culture, value);
        }

        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SecuritySafeCritical]
        public override object ConvertTo([CanBeNull] ITypeDescriptorContext context,
            [CanBeNull] System.Globalization.CultureInfo culture,
            [CanBeNull] object value, Type destinationType)
        {
            ServerDescriptor sourceServerDescriptor = value as ServerDescriptor;
            // Non-null values of any other type are rejected before the destination is checked, so
            // even a string conversion of a foreign object throws ArgumentException.
            if ((value != null) && (sourceServerDescriptor == null))
                throw new ArgumentException(
                    string.Format(
                        System.Globalization.CultureInfo.CurrentCulture,
                        Resource1.ServerDescriptorConverter_ConvertTo_NotAServerDescriptor,
                        value.GetType()),
                    "value");

            if (destinationType == typeof(InstanceDescriptor))
            {
                // A null value gives an empty string rather than an InstanceDescriptor.
                if (value == null)
                    return string.Empty;

                // A descriptor whose IsNull is true is rebuilt with the parameterless constructor,
                // and its URL string is not emitted.
                if (!sourceServerDescriptor.IsNull)
                {
                    // Network security is emitted only when it is not null, which selects the
                    // two-argument constructor; otherwise the URL string alone recreates the
                    // descriptor.
                    if (!sourceServerDescriptor.NetworkSecurity.IsNull)
                    {
                        ConstructorInfo constructor = typeof(ServerDescriptor).GetConstructor(new[]
                        {
                            typeof(string), typeof(NetworkSecurity)
                        });
                        return new InstanceDescriptor(constructor,
                            new object[]
                            {sourceServerDescriptor.UrlString, sourceServerDescriptor.NetworkSecurity});
                    }
                    else
                    {
                        ConstructorInfo constructor = typeof(ServerDescriptor).GetConstructor(new[] {typeof(string)});
                        return new InstanceDescriptor(constructor, new object[] {sourceServerDescriptor.UrlString});
                    }
                }
                else
                {
                    ConstructorInfo constructor = typeof(ServerDescriptor).GetConstructor(Type.EmptyTypes);
                    return new InstanceDescriptor(constructor, new object[] {});
                }
            }
            // Other destinations, such as string, are handled by ExpandableObjectConverter.
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}

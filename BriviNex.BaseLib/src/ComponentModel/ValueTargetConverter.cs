/*
 * Turns a ValueTarget into the display string a designer shows, naming the target component and
 * extender provider by their site names. Every other conversion, including a null value, goes to
 * the ExpandableObjectConverter base. Before building the string, it hands the value and a set
 * kept by this converter instance to TypeConverterUtilities.AutoExpand.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComponentModel.Extensions;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Utilities;

namespace BriviNex.BaseLib.ComponentModel
{
    /// <summary>
    /// Value target converter.
    /// </summary>
    internal class ValueTargetConverter: ExpandableObjectConverter
    {
        [CanBeNull]
        private static object ConvertToString([NotNull] ValueTarget valueTarget)
        {
            string targetString = null;
            if (valueTarget.TargetComponent != null)
                targetString = valueTarget.TargetComponent.GetSiteName();

            string result = "";
            // The component name gets no braces, unlike ValueTarget.ToString: a component sited as
            // "textBox1" with path "Text" gives "textBox1.Text", and with both parts empty the
            // result stays "".
            if ((!string.IsNullOrEmpty(targetString)) || (!string.IsNullOrEmpty(valueTarget.TargetPath)))
                result = String.Format(CultureInfo.CurrentCulture, "{0}.{1}", targetString, valueTarget.TargetPath);

            if (valueTarget.ExtenderProvider != null)
            {
                var extenderComponent = valueTarget.ExtenderProvider as IComponent;
                // When the provider is not an IComponent, "?" stands in for its name, so the
                // result reads "textBox1.Text on ?".
                result = String.Format(CultureInfo.CurrentCulture, "{0} on {1}", result,
                    extenderComponent == null ? "?" : extenderComponent.GetSiteName());
            }

            return result;
        }

        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
        public override object ConvertTo([CanBeNull] ITypeDescriptorContext context, [CanBeNull] CultureInfo culture,
            [CanBeNull] object value, Type destinationType)
        {
            PublicNoContract.RequiresNotNull(destinationType, "destinationType");

            if ((destinationType == typeof(string)) && (value is ValueTarget))
            {
                // The set outlives this call and is shared by every conversion this converter
                // instance makes.
                TypeConverterUtilities.AutoExpand(context, value, _autoExpandedObjects);
                var valueTarget = (ValueTarget) value;
                return ConvertToString(valueTarget);
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }

        // ReSharper disable once InconsistentNaming
        [NotNull]
        private readonly HashSet<object> _autoExpandedObjects = new HashSet<object>();
    }
}

/*
 * Turns a BindingBag into an InstanceDescriptor so that design-time serialization can rebuild it
 * as a constructor call. Every other destination type is handled by ExpandableObjectConverter.
 * CanConvertTo advertises InstanceDescriptor, and ConvertTo then picks the BindingBag constructor
 * that matches the bag's contents.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;


namespace BriviNex.BaseLib.LiveBinding {
    /// <summary>
    /// A <see cref="TypeConverter"/> for converting <see cref="BindingBag"/> objects from and to various other representations.
    /// Helps to serialize/deserialize a binding bag using the .NET serialization infrastructure.
    /// </summary>
    /// <seealso cref="BindingBag"/>
    [ComVisible(false)]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class BindingBagConverter : ExpandableObjectConverter {
        /// <override>
        ///   <see cref="ExpandableObjectConverter.CanConvertTo(ITypeDescriptorContext, Type)" />
        /// </override>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override bool CanConvertTo(
            [CanBeNull] ITypeDescriptorContext context,
            Type destinationType) {
            PublicNoContract.RequiresNotNull(destinationType, "destinationType");

            // Answering true here is what lets the designer request an InstanceDescriptor from
            // ConvertTo; other destination types fall through to the base check.
            if (destinationType == typeof(InstanceDescriptor))
                return true;

            return base.CanConvertTo(context, destinationType);
        }

        /// <override>
        ///   <see cref="ExpandableObjectConverter.ConvertTo(ITypeDescriptorContext, CultureInfo, object, Type)" />
        /// </override>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SecuritySafeCritical]
        public override object ConvertTo(
            [CanBeNull] ITypeDescriptorContext context,
            [CanBeNull] CultureInfo culture,
            [CanBeNull] object value,
            Type destinationType) {
            PublicNoContract.RequiresNotNull(destinationType, "destinationType");

            var bag = value as BindingBag;
            // A null value passes this check, but any non-null object that is not a BindingBag is
            // rejected, and the message names its runtime type.
            if ((value != null) && (bag == null)) {
                throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, Resource1.BindingBagConverter_ConvertTo_NotABindingBag, value.GetType()), "value");
            }

            if (destinationType == typeof(InstanceDescriptor)) {
                if (value == null)
                    return string.Empty;
                // An empty bag maps to the parameterless constructor, which builds its own empty
                // array; for example, 0 bindings gives new BindingBag().
                if (bag.Bindings.Length == 0) {
                    // GetConstructor matches the exact signature, so renaming or removing that
                    // BindingBag constructor would yield a null ConstructorInfo here.
                    ConstructorInfo ctorInfo = typeof(BindingBag).GetConstructor(Type.EmptyTypes);
                    return new InstanceDescriptor(ctorInfo, null);
                } else {
                    ConstructorInfo ctorInfo = typeof(BindingBag).GetConstructor(new Type[] { typeof(IAbstractBinding[]) });
                    // The array is wrapped in an object[] so the whole array is passed as the
                    // single constructor argument; for example, 3 bindings gives new
                    // BindingBag(bindings).
                    return new InstanceDescriptor(ctorInfo, new object[] { bag.Bindings });
                }
            }

            // Otherwise, let the ancestor class handle it
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}

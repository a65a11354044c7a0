/*
 * Lets designer and code serializers turn a DAItemDescriptor into an InstanceDescriptor, which is
 * a constructor plus the arguments that recreate the value. CanConvertTo advertises that target,
 * ConvertFrom handles only the empty string itself, and ConvertTo does the real work. ConvertTo
 * derives four flags from which optional members are set and walks a fixed cascade of constructor
 * overloads. It returns the first overload whose parameters cover every flagged member. Anything
 * not handled here falls through to the ExpandableObjectConverter base.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Reflection;
using System.Security;

using JetBrains.Annotations;

using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.ComInterop;

#pragma warning disable 1591

namespace BriviNex.EasyOpc.DataAccess
{
    // ReSharper disable RedundantNameQualifier

    /// <include file='API.xml' path='doc/class[@name="BriviNex.EasyOpc.DataAccess.DAItemDescriptorConverter"]/*' />
    class DAItemDescriptorConverter : ExpandableObjectConverter
    {
        /// <exclude/>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override bool CanConvertTo([CanBeNull] ITypeDescriptorContext context, Type destinationType)
        {
            // Matches ConvertTo, which can describe any DAItemDescriptor value, so the answer for
            // InstanceDescriptor is true without inspecting a value.
            if (destinationType == typeof(InstanceDescriptor))
                return true;

            return base.CanConvertTo(context, destinationType);
        }

        /// <exclude/>
        [SuppressMessage("Microsoft.Performance", "CA1820:TestForEmptyStringsUsingStringLength")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string source = value as string;
            if (source != null)
            {
                // An empty string maps to a default-constructed descriptor; any other string, and
                // any non-string, is left to the base converter.
                if (source == string.Empty)
                    return new DAItemDescriptor();
            }

            return base.ConvertFrom(context, culture, value);
        }

        /// <exclude/>
        [SecuritySafeCritical]
        [SuppressMessage("Microsoft.Performance", "CA1820:TestForEmptyStringsUsingStringLength")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override object ConvertTo([CanBeNull] ITypeDescriptorContext context, [CanBeNull] CultureInfo culture, [CanBeNull] object value, Type destinationType)
        {
            DAItemDescriptor target = value as DAItemDescriptor;

            // Null passes this check and is handled per destination below; a non-null value of
            // another type is rejected, with its type named in the message.
            if ((value != null) && (target == null))
                throw new ArgumentException(String.Format(CultureInfo.CurrentCulture, Resource1.DAItemDescriptorConverter_ConvertTo_NotADAItemDescriptor, value.GetType()), "value");

            if (destinationType == typeof(InstanceDescriptor))
            {
                // For a null value the InstanceDescriptor branch yields an empty string rather
                // than a descriptor.
                if (value == null)
                    return string.Empty;

                // A null descriptor round-trips through the parameterless constructor, so no
                // member values are emitted.
                if (target.IsNull)
                {
                    ConstructorInfo ci = typeof(DAItemDescriptor).GetConstructor(Type.EmptyTypes);
                    return new InstanceDescriptor(ci, new object[] {});
                }

                // Each flag marks a member with a non-default value that must appear in the
                // emitted constructor call; the order of the if blocks below decides which
                // overload wins when several would fit.
                bool emitNodePath = target.NodePath != null;
                bool emitBrowsePath = target.BrowsePath != null;
                bool emitRequestedDataType = target.RequestedDataType != VarTypes.Empty;
                bool emitAccessPath = target.AccessPath != string.Empty;

                // Emit as ItemId

                if ((!emitNodePath) && (!emitBrowsePath) && (!emitRequestedDataType) && (!emitAccessPath))
                {
                    // Example: ItemId "A" with no other member set emits new
                    // DAItemDescriptor("A").
                    ConstructorInfo ci = typeof(DAItemDescriptor).GetConstructor(new Type[] {typeof(string)});
                    return new InstanceDescriptor(ci, new object[] {target.ItemId});
                }

                // Emit as ItemId, RequestedDataType

                if ((!emitNodePath) && (!emitBrowsePath) && (!emitAccessPath))
                {
                    // Reached only when RequestedDataType is set beside ItemId and nothing else
                    // is, because the all-clear case has already returned.
                    ConstructorInfo ci = typeof(DAItemDescriptor).GetConstructor(new Type[] {typeof(string), typeof(VarType)});
                    return new InstanceDescriptor(ci, new object[] {target.ItemId, target.RequestedDataType});
                }

                // Emit as ItemId, BrowsePath

                if ((!emitNodePath) && (!emitRequestedDataType) && (!emitAccessPath))
                {
                    // Reached when BrowsePath is set and RequestedDataType is not; with both set,
                    // the cascade continues to the three-argument overload further down.
                    ConstructorInfo ci = typeof(DAItemDescriptor).GetConstructor(new Type[] {typeof(string), typeof(BrowsePath)});
                    return new InstanceDescriptor(ci, new object[] {target.ItemId, target.BrowsePath});
                }

                // Emit as ItemId, RequestedDataType, AccessPath

                if ((!emitNodePath) && (!emitBrowsePath))
                {
                    // Also covers AccessPath without RequestedDataType: RequestedDataType is then
                    // passed with its empty value, since no ItemId plus AccessPath overload is
                    // tried.
                    ConstructorInfo ci = typeof(DAItemDescriptor).GetConstructor(new Type[] {typeof(string), typeof(VarType), typeof(string)});
                    return new InstanceDescriptor(ci, new object[] {target.ItemId, target.RequestedDataType, target.AccessPath});
                }

                // Emit as ItemId, BrowsePath, RequestedDataType

                if ((!emitNodePath) && (!emitAccessPath))
                {
                    // Chosen when BrowsePath and RequestedDataType are set but AccessPath is not.
                    ConstructorInfo ci = typeof(DAItemDescriptor).GetConstructor(new Type[] {typeof(string), typeof(BrowsePath), typeof(VarType)});
                    return new InstanceDescriptor(ci, new object[] {target.ItemId, target.BrowsePath, target.RequestedDataType});
                }

                // Emit as ItemId, BrowsePath, RequestedDataType, AccessPath

                if (!emitNodePath)
                {
                    // Any remaining case without a NodePath, such as BrowsePath plus AccessPath,
                    // uses this overload and passes the unset members as they are.
                    ConstructorInfo ci = typeof(DAItemDescriptor).GetConstructor(new Type[] {typeof(string), typeof(BrowsePath), typeof(VarType), typeof(string)});
                    return new InstanceDescriptor(ci, new object[] {target.ItemId, target.BrowsePath, target.RequestedDataType, target.AccessPath});
                }

                // Emit as NodePath, ItemId, BrowsePath, RequestedDataType, AccessPath

                {
                    // A set NodePath always forces the full five-argument overload, with NodePath
                    // first, whatever the other flags are.
                    ConstructorInfo ci = typeof(DAItemDescriptor).GetConstructor(new Type[] {typeof(string), typeof(string), typeof(BrowsePath), typeof(VarType), typeof(string)});
                    return new InstanceDescriptor(ci, new object[] {target.NodePath, target.ItemId, target.BrowsePath, target.RequestedDataType, target.AccessPath});
                }
            }

            // Destinations other than InstanceDescriptor are handled by the base converter.
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}

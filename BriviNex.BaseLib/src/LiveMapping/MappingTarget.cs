using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Reflection;

using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.ComponentModel.Extensions;
using BriviNex.BaseLib.Data;
using BriviNex.BaseLib.Reflection.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Annotations;

using JetBrains.Annotations;

namespace BriviNex.BaseLib.LiveMapping
{
#region Public types

/// -------------------------------------------------------------------------------------------------------------------
/// <summary>
/// Abstract base class for target side data objects.
/// </summary>
/// <threadsafety static="true" instance="false"/>
/// -------------------------------------------------------------------------------------------------------------------
[ComVisible(false)]
[CLSCompliant(true)]
public abstract class MappingTarget : AbstractMappingTarget
{
    /// -------------------------------------------------------------------------------------------------------------------
    /// <summary>
    /// Constructor.
    /// </summary>
    /// -------------------------------------------------------------------------------------------------------------------
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    protected MappingTarget([CanBeNull] Type targetType)
    {
        TargetType = targetType;
        // The culture is captured when the target is built, not read at each conversion, so later
        // changes to the thread culture are not seen.
        Culture = CultureInfo.CurrentCulture;
    }

    /// -------------------------------------------------------------------------------------------------------------------
    /// <summary>
    /// The converter to be used when getting and setting the target values.
    /// </summary>
    /// <value>
    /// An instance of class implementing the <see cref="IDataConverter"/> interface.
    /// </value>
    /// -------------------------------------------------------------------------------------------------------------------
    [Description("Specifies the converter to be used when getting and setting the target values.")]
    [DefaultValue(null)]
    [CanBeNull]
    [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
    public IDataConverter Converter { get; set; }

    /// -------------------------------------------------------------------------------------------------------------------
    /// <summary>
    /// The parameter to pass to the IDataConverter
    /// The default is null.
    /// </summary>
    /// <value>
    /// The parameter to pass to the IDataConverter
    /// The default is null.
    /// </value>
    /// -------------------------------------------------------------------------------------------------------------------
    [Description("The parameter to pass to the IDataConverter The default is null.")]
    [DefaultValue(null)]
    [CanBeNull]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId="CheckSpelling_IDataConverter")]
    public object ConverterParameter { get; set; }

    /// -------------------------------------------------------------------------------------------------------------------
    /// <summary>
    /// The culture in which to evaluate the converter.
    /// </summary>
    /// <value>
    /// An implementation of the <see cref="CultureInfo"/> class. The default is <see cref="CultureInfo.CurrentCulture"/>.
    /// </value>
    /// -------------------------------------------------------------------------------------------------------------------
    [Description("The culture in which to evaluate the converter.")]
    [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
    [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
    [NotNull]
    [InvalidValue(null, typeof(ArgumentNullException))]
    public CultureInfo Culture
    {
        get { return m_Culture; }
        set
        {
            // Null is rejected because the culture is passed to every converter, string.Format and
            // Convert.ChangeType call.
            Contract.Requires(value != null);
            m_Culture = value;
        }
    }

    /// -------------------------------------------------------------------------------------------------------------------
    /// <summary>
    /// A string that specifies how to format the mapped value.
    /// A null reference means no formatting.
    /// </summary>
    /// <value>
    /// A string that specifies how to format the mapped value.
    /// A null reference means no formatting.
    /// </value>
    /// -------------------------------------------------------------------------------------------------------------------
    [Description("A string that specifies how to format the mapped value. A null reference means no formatting.")]
    [DefaultValue(null)]
    [CanBeNull]
    public string StringFormat { get; set; }

    /// -------------------------------------------------------------------------------------------------------------------
    /// <summary>
    /// The type of the target object.
    /// </summary>
    /// <value>
    /// An implementation of the <see cref="Type"/> class.
    /// </value>
    /// -------------------------------------------------------------------------------------------------------------------
    [Description("The type of the target object.")]
    [DefaultValue(null)]
    [CanBeNull]
    [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
    public Type TargetType { get; private set; }

    /// -------------------------------------------------------------------------------------------------------------------
    /// <summary>
    /// Constructs an instance of the <see cref="DataEventArgs"/> class.
    /// </summary>
    /// <param name="dataType">
    /// Type of the data.
    /// </param>
    /// <param name="targetType">
    /// Type of the target object.
    /// </param>
    /// <param name="data">
    /// Data.
    /// </param>
    /// <param name="targetObject">
    /// The target object.
    /// </param>
    /// -------------------------------------------------------------------------------------------------------------------
    [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
    [NotNull]
    protected static DataEventArgs CreateEventArgs([NotNull] Type dataType, [CanBeNull] Type targetType,
        [CanBeNull] object data, [CanBeNull] object targetObject)
    {
        Contract.Requires<ArgumentNullException>(dataType != null);

        // Without a target type the one-parameter generic is used, so the argument array length
        // must match the chosen generic's arity.
        Type preBoundType = targetType == null ? typeof(DataEventArgs<>) : typeof(DataEventArgs<,>);
        // ReSharper disable once AssignNullToNotNullAttribute
        Type[] typeParameters =
            targetType == null ? new[] { dataType } : new[] { dataType, targetType };
        Type boundType = preBoundType.MakeGenericType(typeParameters);
        // The bound type must have a constructor taking (data, targetObject); Activator resolves
        // it at run time and fails there if it is missing.
        DataEventArgs result = (DataEventArgs)Activator.CreateInstance(boundType, data, targetObject);
        return result;
    }

    /// -------------------------------------------------------------------------------------------------------------------
    /// <summary>
    /// Converts the specified value from the format used at the target (e.g. a OPC DA item) to the specified destination type.
    /// </summary>
    /// <param name="value">The value to convert</param>
    /// <param name="sourceType">Type of the data in the target.</param>
    /// <param name="destinationType">The destination data type.</param>
    /// <returns>
    /// The converted value.
    /// </returns>
    /// -------------------------------------------------------------------------------------------------------------------
    [CanBeNull]
    protected virtual object ConvertFromTarget([CanBeNull] object value, [NotNull] Type sourceType,
        [NotNull] Type destinationType)
    {
        Contract.Requires<ArgumentNullException>(sourceType != null);
        Contract.Requires<ArgumentNullException>(destinationType != null);

        if (Converter == null)
            return DefaultConvertFromTarget(value, sourceType, destinationType);

        // With a converter, the converter's ConvertBack result is returned as is when
        // ObjectUtilities cannot convert it, with no TypeConverter or ChangeType fallback.
        value = Converter.ConvertBack(value, ConverterParameter, Culture);
        // ReSharper disable once CSharpWarnings::CS0219
        // ReSharper disable once RedundantAssignment
        object otherValue;
        if (ObjectUtilities.ConvertTo(value, destinationType, out otherValue))
            return otherValue;
        return value;
    }

    /// -------------------------------------------------------------------------------------------------------------------
    /// <summary>
    /// Converts the specified value into the format the target (e.g. a OPC DA item) expects.
    /// </summary>
    /// <param name="value">The value to convert</param>
    /// <param name="sourceType">The source data type.</param>
    /// <param name="destinationType">Type of the data in the target.</param>
    /// <returns>
    /// The converted value.
    /// </returns>
    /// -------------------------------------------------------------------------------------------------------------------
    [CanBeNull]
    protected virtual object ConvertToTarget([CanBeNull] object value, [NotNull] Type sourceType,
        [NotNull] Type destinationType)
    {
        Contract.Requires<ArgumentNullException>(sourceType != null);
        Contract.Requires<ArgumentNullException>(destinationType != null);
        // The default path is used only when neither a converter nor a format is set.
        if (Converter == null && StringFormat == null)
            return DefaultConvertToTarget(value, sourceType, destinationType);

        if (Converter != null)
            value = Converter.Convert(value, ConverterParameter, Culture);

        // The format sees the value as {0} and its runtime type as {1}; after this the value is a
        // string, for example format "{0:F2}" and 3.14159 give "3.14" in an invariant-like
        // culture.
        if (StringFormat != null)
            value = string.Format(Culture, StringFormat, value, value == null ? null : value.GetType());

        // ReSharper disable once CSharpWarnings::CS0219
        // ReSharper disable once RedundantAssignment
        object otherValue;
        if (ObjectUtilities.ConvertTo(value, destinationType, out otherValue))
            return otherValue;

        // Unlike the from-target direction, this falls back to Convert.ChangeType, which throws
        // for values that are not IConvertible or cannot be converted.
        return Convert.ChangeType(value, destinationType, Culture);
    }

    // ----------------------------------------------------------------
    /// <summary>
    /// Returns the default result of converting a specified value from source into destination type.
    /// </summary>
    /// <param name="value">
    /// The value to convert.
    /// </param>
    /// <param name="sourceType">
    /// The type of the input value.
    /// </param>
    /// <param name="destinationType">
    /// The output type.
    /// </param>
    /// ----------------------------------------------------------------
    [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
    [CanBeNull]
    protected object DefaultConvertFromTarget([CanBeNull] object value, [NotNull] Type sourceType,
        [NotNull] Type destinationType)
    {
        Contract.Requires<ArgumentNullException>(sourceType != null);
        Contract.Requires<ArgumentNullException>(destinationType != null);
        // ReSharper disable once CSharpWarnings::CS0219
        // ReSharper disable once RedundantAssignment
        object resultValue;
        if (ObjectUtilities.ConvertTo(value, destinationType, out resultValue))
            return resultValue;

        // The converter comes from the destination type and is asked whether it can read the
        // source type; ConvertFrom runs in the converter's default culture, not Culture.
        TypeConverter converter = TypeDescriptor.GetConverter(destinationType);
        if (converter.CanConvertFrom(sourceType))
            return converter.ConvertFrom(value);

        return Convert.ChangeType(value, destinationType, Culture);
    }

    // ----------------------------------------------------------------
    /// <summary>
    /// Returns the default result of converting a specified value from source into destination type.
    /// </summary>
    /// <param name="value">
    /// The value to convert.
    /// </param>
    /// <param name="sourceType">
    /// The type of the input value.
    /// </param>
    /// <param name="destinationType">
    /// The output type.
    /// </param>
    /// ----------------------------------------------------------------
    [CanBeNull]
    protected static object DefaultConvertToTarget([CanBeNull] object value, [NotNull] Type sourceType,
        [NotNull] Type destinationType)
    {
        Contract.Requires<ArgumentNullException>(sourceType != null);
        Contract.Requires<ArgumentNullException>(destinationType != null);
        // ReSharper disable once CSharpWarnings::CS0219
        // ReSharper disable once RedundantAssignment
        object resultValue;
        if (ObjectUtilities.ConvertTo(value, destinationType, out resultValue))
            return resultValue;

        // The mirror of DefaultConvertFromTarget: the converter comes from the source type, and an
        // unconvertible value is returned unchanged instead of throwing.
        TypeConverter converter = TypeDescriptor.GetConverter(sourceType);
        if (converter.CanConvertTo(destinationType))
            return converter.ConvertTo(value, destinationType);
        return value;
    }

    private CultureInfo m_Culture;
}


// ====================================================================
[ComVisible(false)]
public class ExtenderPropertyMappingTarget : MappingTarget
{
    // ----------------------------------------------------------------
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="targetType">
    /// Type of the target object.
    /// </param>
    /// <param name="targetObject">
    /// Target object.
    /// </param>
    /// <param name="extenderProvider">
    /// The extender provider that implements the property.
    /// </param>
    /// <param name="extenderPropertyName">
    /// Name of extender property.
    /// </param>
    /// ----------------------------------------------------------------
    [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
    public ExtenderPropertyMappingTarget([NotNull] Type targetType, [NotNull] object targetObject,
        [NotNull] IExtenderProvider extenderProvider, [NotNull] string extenderPropertyName)
        : base(targetType)
    {
        Contract.Requires<ArgumentNullException>(targetType != null);
        Contract.Requires<ArgumentNullException>(targetObject != null);
        Contract.Requires<ArgumentNullException>(extenderProvider != null);
        Contract.Requires<ArgumentNullException>(extenderPropertyName != null);

        TargetObject = targetObject;
        ExtenderProvider = extenderProvider;
        ExtenderPropertyName = extenderPropertyName;
    }

    // ----------------------------------------------------------------
    /// <summary>
    /// The name of extender property.
    /// </summary>
    /// <value>
    /// The name of extender property.
    /// </value>
    /// ----------------------------------------------------------------
    [Description("The name of extender property.")]
    [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
    [NotNull]
    public string ExtenderPropertyName { get; private set; }

    // ----------------------------------------------------------------
    /// <summary>
    /// The extender provider that implements the property.
    /// </summary>
    /// <value>
    /// The extender provider that implements the property.
    /// </value>
    /// ----------------------------------------------------------------
    [Description("The extender provider that implements the property.")]
    [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
    [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
    [NotNull]
    public IExtenderProvider ExtenderProvider { get; private set; }

    // ----------------------------------------------------------------
    /// <summary>
    /// The target object.
    /// </summary>
    /// <value>
    /// The target object.
    /// </value>
    /// ----------------------------------------------------------------
    [Description("The object being targeted.")]
    [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
    [NotNull]
    public object TargetObject { get; private set; }

    // ----------------------------------------------------------------
    /// <summary>
    /// Returns the value of the actual binding.
    /// </summary>
    /// <seealso cref="AbstractMappingTarget.GetValue"/>.
    /// ----------------------------------------------------------------
    public override object GetValue(Type dataType)
    {
        Contract.Requires<ArgumentNullException>(dataType != null);

        MethodInfo getMethod;

        try
        {
            // The getter is looked up on every call so the receiver type reflects the current
            // target object; lookup failures are wrapped so callers see only
            // TargetAccessException.
            Type receiverType = ExtenderProvider.DetermineReceiverType(ExtenderPropertyName, TargetObject);
            getMethod = ExtenderProvider.DetermineGetMethod(ExtenderPropertyName, receiverType);
        }
        catch (ExtenderProviderException exception)
        {
            throw new TargetAccessException(
                string.Format(CultureInfo.CurrentCulture,
                "Cannot determine Get method for extender property '{0}' of target type '{1}'. The inner exception contains details about the problem.",
                ExtenderPropertyName, TargetObject.GetType()), exception, this);
        }

        // This can itself throw TargetAccessException, outside the try below, so it is not wrapped
        // a second time.
        Type memberDataType = DetermineMemberDataType(getMethod);

        object valueFromTarget;
        object result;
        try
        {
            // Extender getters are invoked on the provider with the target object as their single
            // argument.
            valueFromTarget = getMethod.Invoke(ExtenderProvider, new object[] { TargetObject });
            result = ConvertFromTarget(valueFromTarget, memberDataType, dataType);
        }
        catch (Exception exception)
        {
            // Any failure in invocation or conversion, including TargetInvocationException from
            // the getter, is wrapped with this target attached.
            throw new TargetAccessException(
                string.Format(CultureInfo.CurrentCulture, Resource1.ExtenderPropertyMappingTarget_GetValue_Failure, getMethod,
                TargetObject.GetType()), exception, this);
        }
        return result;
    }

    // ----------------------------------------------------------------
    /// <summary>
    /// Sets the value of the actual binding.
    /// </summary>
    /// <seealso cref="AbstractMappingTarget.SetValue"/>.
    /// ----------------------------------------------------------------
    public override void SetValue(Type dataType, object value)
    {
        Contract.Requires<ArgumentNullException>(dataType != null);


        MethodInfo getMethod;
        MethodInfo setMethod;

        try
        {
            Type receiverType = ExtenderProvider.DetermineReceiverType(ExtenderPropertyName, TargetObject);
            getMethod = ExtenderProvider.DetermineGetMethod(ExtenderPropertyName, receiverType);
            // The set method is resolved relative to the get method, so the getter must resolve
            // first even when only writing.
            setMethod = ExtenderProvider.DetermineSetMethod(ExtenderPropertyName, receiverType, getMethod);
        }
        catch (ExtenderProviderException exception)
        {
            throw new TargetAccessException(
                string.Format(CultureInfo.CurrentCulture,
                "Cannot determine Set method for extender property '{0}' of target type '{1}'. The inner exception contains details about the problem.",
                ExtenderPropertyName, TargetObject.GetType()), exception, this);
        }

        // The target's member type comes from the getter, and the incoming value is converted to
        // it before the setter is called.
        Type memberDataType = DetermineMemberDataType(getMethod);

        try
        {
            object valueToTarget = ConvertToTarget(value, dataType, memberDataType);
            // The setter takes the target object and the converted value, in that order.
            setMethod.Invoke(ExtenderProvider, new[] { TargetObject, valueToTarget });
        }
        catch (Exception exception)
        {
            throw new TargetAccessException(
                string.Format(CultureInfo.CurrentCulture, Resource1.ExtenderPropertyMappingTarget_SetValue_Failure, setMethod,
                TargetObject.GetType()), exception, this);
        }
    }

    /// <summary>
    /// Returns a string that represents the current object.
    /// </summary>
    /// <returns>
    /// A string that represents the current object.
    /// </returns>
    [NotNull]
    public override string ToString()
    {
        return ExtenderPropertyName;
    }

    // ----------------------------------------------------------------
    /// <summary>
    /// Returns the property member data type.
    /// </summary>
    /// <param name="getMethod">
    /// Get method of the extender property.
    /// </param>
    /// ----------------------------------------------------------------
    [NotNull]
    protected Type DetermineMemberDataType([NotNull] MethodInfo getMethod)
    {
        Contract.Requires<ArgumentNullException>(getMethod != null);

        Type result = getMethod.GetDataType();
        // A getter with no determinable data type cannot drive conversion, so it is reported here
        // rather than passing null on to the converters.
        if (result == null)
            throw new TargetAccessException(
                string.Format(CultureInfo.CurrentCulture, Resource1.ExtenderPropertyMappingTarget_DetermineMemberDataType_Failure,
                ExtenderPropertyName, TargetObject.GetType(), getMethod), this);
        return result;
    }
}

#endregion

}

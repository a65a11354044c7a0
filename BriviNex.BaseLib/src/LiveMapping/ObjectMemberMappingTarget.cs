namespace BriviNex.BaseLib.LiveMapping
{

#region Using directives

using System;
using System.Reflection;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Reflection.Extensions;
using BriviNex.BaseLib.Extensions;
#endregion

/// <summary>
/// Represents an object with a member.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
public class ObjectMemberMappingTarget : MappingTarget
{

/// <summary>
/// Initializes a new instance of the <see cref="ObjectMemberMappingTarget" /> class.
/// </summary>
/// <param name="targetType">Type of the target.</param>
/// <param name="targetObject">Target object.</param>
/// <param name="memberInfo">Reflection <see cref="MemberInfo"/>.</param>
[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
public ObjectMemberMappingTarget([NotNull] Type targetType, [NotNull] object targetObject, [NotNull] MemberInfo memberInfo)
    : base(targetType)
{
    // The explicit checks run even when contract rewriting is off, so a null argument always fails
    // here with ArgumentNullException.
    if (targetType == null)
        throw new ArgumentNullException("targetType");
    if (targetObject == null)
        throw new ArgumentNullException("targetObject");
    if (memberInfo == null)
        throw new ArgumentNullException("memberInfo");

    // These repeat the checks above for the contract tools; they add no runtime behaviour of their
    // own.
    Contract.Requires<ArgumentNullException>(targetType != null);
    Contract.Requires<ArgumentNullException>(targetObject != null);
    Contract.Requires<ArgumentNullException>(memberInfo != null);

    this.TargetObject = targetObject;
    this.MemberInfo = memberInfo;
}

/// <summary>
/// Gets the member being targeted.
/// </summary>
[NotNull]
[SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
[SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
[Description("The member being targeted.")]
public MemberInfo MemberInfo { get; private set; }

/// <summary>
/// Gets the object being targeted.
/// </summary>
[Description("The object being targeted.")]
[NotNull]
[SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
public object TargetObject { get; private set; }

/// <summary>
/// Gets target value converted to <paramref name="dataType"/>.
/// </summary>
/// <param name="dataType">Data type.</param>
/// <returns>
/// Target value converted to <paramref name="dataType"/>.
/// </returns>
[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
[CanBeNull]
public override object GetValue([NotNull] Type dataType)
{
    Contract.Requires<ArgumentNullException>(dataType != null);

    // The member type is resolved outside the try so that its own TargetAccessException is not
    // wrapped in a second one.
    Type memberDataType = this.DetermineMemberDataType();

    object targetValue;
    object convertedValue;
    // Reading and converting share one try, so a failing getter and a failing conversion both
    // surface as TargetAccessException with the original as inner exception.
    try
    {
        targetValue = this.MemberInfo.GetValue(this.TargetObject, null);
        convertedValue = this.ConvertFromTarget(targetValue, memberDataType, dataType);
    }
    catch (Exception exception)
    {
        // The message uses the runtime type of the target object, which can be more derived than
        // TargetType.
        throw new TargetAccessException(string.Format(CultureInfo.CurrentCulture, Resource1.ObjectMemberMappingTarget_GetValue_Failure, this.MemberInfo, this.TargetObject.GetType()), exception, this);
    }

    return convertedValue;
}

/// <summary>
/// Sets value as <paramref name="dataType"/>.
/// </summary>
/// <param name="dataType">Data type.</param>
/// <param name="value">Value to be set.</param>
public override void SetValue([NotNull] Type dataType, [CanBeNull] object value)
{
    Contract.Requires<ArgumentNullException>(dataType != null);

    // Events cannot be assigned, so writing to an event member means raising it with the value
    // packed into event arguments.
    if (this.MemberInfo.MemberType == MemberTypes.Event)
    {
        // Target is event
        try
        {
            // The flags include NonPublic and both Instance and Static, so the event's backing
            // delegate is found even though it is private to its declaring type.
            this.TargetType.FireEvent(this.MemberInfo.Name, this.TargetObject, MappingTarget.CreateEventArgs(dataType, this.TargetType, value, this.TargetObject), BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic);
        }
        catch (Exception exception)
        {
            throw new TargetAccessException(string.Format(CultureInfo.CurrentCulture, Resource1.ObjectMemberMappingTarget_FireEvent_Failure, this.MemberInfo, this.TargetObject.GetType()), exception, this);
        }
    }
    else
    {
        // Target is not event
        Type memberDataType = this.DetermineMemberDataType();

        try
        {
            // Conversion runs inside the try, so a value that cannot become the member type is
            // reported as TargetAccessException rather than a conversion error.
            object convertedValue = this.ConvertToTarget(value, dataType, memberDataType);
            this.MemberInfo.SetValue(this.TargetObject, convertedValue, null);
        }
        catch (Exception exception)
        {
            throw new TargetAccessException(string.Format(CultureInfo.CurrentCulture, "Cannot set the target value to the object member '{0}' of target type '{1}'. The inner exception contains details about the problem.", this.MemberInfo, this.TargetObject.GetType()), exception, this);
        }
    }
}

/// <summary>
/// Returns a <see cref="System.String" /> that represents this instance.
/// </summary>
/// <returns>
/// A <see cref="System.String" /> that represents this instance.
/// </returns>
[NotNull]
public override string ToString()
{
    // Only the member name is returned; two targets on different objects with the same member
    // print the same.
    return this.MemberInfo.Name;
}

/// <summary>
/// Determines the type of the member data.
/// </summary>
/// <returns>
/// The type of the member data.
/// </returns>
/// <exception cref="TargetAccessException">Data type cannot be determined for member.</exception>
[NotNull]
protected Type DetermineMemberDataType()
{
    // A null here means the member kind carries no data type, for example a method, and is turned
    // into a TargetAccessException.
    Type memberDataType = this.MemberInfo.GetDataType();
    if (memberDataType == null)
        throw new TargetAccessException(string.Format(CultureInfo.CurrentCulture, Resource1.ObjectMemberMappingTarget_DetermineMemberDataType_Failure, this.MemberInfo, this.TargetObject.GetType()), this);
    return memberDataType;
}

}

}

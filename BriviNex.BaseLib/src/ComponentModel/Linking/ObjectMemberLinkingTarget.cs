using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.MetaMemberCrawling;
using BriviNex.BaseLib.Reflection.Extensions;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.ComponentModel.Linking
{
    /// <summary>
    /// The linking target class that targets a member (property, method, etc.) of an object.
    /// </summary>
    [CLSCompliant(true), ComVisible(false)]
    public class ObjectMemberLinkingTarget : LinkingTarget
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="targetType">
        /// Specifies the type of the target object (for example, the component that the linking target targets).
        /// </param>
        /// <param name="targetObject">
        /// The object to be the target for the linking.
        /// </param>
        /// <param name="memberInfo">
        /// Information about the meta-member of the object.
        /// </param>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        public ObjectMemberLinkingTarget([NotNull] Type targetType, [NotNull] object targetObject, [NotNull] MemberInfo memberInfo)
            : base(targetType)
        {
            if (targetType == null) throw new ArgumentNullException("targetType");
            if (targetObject == null) throw new ArgumentNullException("targetObject");
            if (memberInfo == null) throw new ArgumentNullException("memberInfo");

            this.TargetObject = targetObject;
            this.MemberInfo = memberInfo;
        }

        /// <summary>
        /// The object being targeted.
        /// </summary>
        [Description("The object being targeted."), NotNull,
         SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        public object TargetObject { get; private set; }

        /// <summary>
        /// The member being targeted.
        /// </summary>
        [Description("The member being targeted."), NotNull,
         SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable"), SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
         public MemberInfo MemberInfo { get; private set; }

        #region Implementation of abstract members of AbstractLinkingTarget class

        /// <summary>
        /// Gets a value of the linking target. Coerced to the specified data type.
        /// </summary>
        [CanBeNull, SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        public override object GetValue([NotNull] Type dataType)
        {
            if (dataType == null) throw new ArgumentNullException("dataType");

            // The type is checked before the read, so a member without a data type fails before
            // any reflective access is attempted.
            Type memberDataType = DetermineMemberDataType(false);

            try
            {
                object value = this.MemberInfo.GetValue(this.TargetObject, null);
                object convertedValue = ConvertFromTarget(value, memberDataType, dataType);
                return convertedValue;
            }
            catch (Exception exception)
            {
                throw new TargetAccessException(
                    string.Format(System.Globalization.CultureInfo.CurrentCulture, Resource1.ObjectMemberLinkingTarget_GetValue_Failure,
                    this.MemberInfo, this.TargetObject.GetType()), exception, this);
            }
        }

        /// <summary>
        /// Sets a value of the linking target. Coerced from the specified data type.
        /// </summary>
        public override void SetValue([NotNull] Type dataType, [CanBeNull] object value)
        {
            if (dataType == null) throw new ArgumentNullException("dataType");

            // Setting a value on an event member raises that event with the value as its data
            // instead of assigning anything, and no conversion is applied on this path.
            if (this.MemberInfo.MemberType == MemberTypes.Event)
            {
                try
                {
                    var eventArgs = CreateEventArgs(dataType, this.TargetType, value, this.TargetObject);
                    // Non-public members are included because event backing delegates are normally
                    // private. TargetType is used here without a null check, while the base
                    // constructor allows null; this constructor, however, rejects a null
                    // targetType.
                    TargetType.FireEvent(this.MemberInfo.Name, this.TargetObject, eventArgs,
                        BindingFlags.Static | BindingFlags.Instance | BindingFlags.NonPublic);
                }
                catch (Exception exception)
                {
                    throw new TargetAccessException(
                        string.Format(System.Globalization.CultureInfo.CurrentCulture, Resource1.ObjectMemberLinkingTarget_FireEvent_Failure,
                        this.MemberInfo, this.TargetObject.GetType()), exception, this);
                }
            }
            else
            {
                // For a set, the input type is used, for example the parameter type of a method,
                // while a read uses the member's own data type.
                Type memberDataType = DetermineMemberDataType(true);

                try
                {
                    object convertedValue = ConvertToTarget(value, dataType, memberDataType);
                    this.MemberInfo.SetValue(this.TargetObject, convertedValue, null);
                }
                catch (Exception exception)
                {
                    throw new TargetAccessException(
                        string.Format(System.Globalization.CultureInfo.CurrentCulture,
                        "Cannot set the target value to the object member '{0}' of target type '{1}'. The inner exception contains details about the problem.",
                        this.MemberInfo, this.TargetObject.GetType()), exception, this);
                }
            }
        }

        /// <summary>
        /// Returns the name of the targeted member.
        /// </summary>
        [NotNull]
        public override string ToString()
        {
            return this.MemberInfo.Name;
        }
        #endregion

        #region Protected methods
        /// <summary>
        /// Determines the data type of the target member.
        /// </summary>
        [NotNull]
        protected Type DetermineMemberDataType(bool input)
        {
            Type memberDataType = input ? this.MemberInfo.GetInputDataType() : this.MemberInfo.GetDataType();
            if (memberDataType == null)
                throw new TargetAccessException(
                    string.Format(System.Globalization.CultureInfo.CurrentCulture, Resource1.ObjectMemberLinkingTarget_DetermineMemberDataType_Failure,
                    this.MemberInfo, this.TargetObject.GetType()), this);
            return memberDataType;
        }
        #endregion
    }
}

using System;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Reflection.Extensions
{
    /// <summary>
    /// Extension methods that treat fields, properties, methods and events alike as members that
    /// carry data.
    /// </summary>
    /// <remarks>
    /// A field or property carries its value; a method is read by calling it without arguments and
    /// written by calling it with the value as its single argument; an event carries its event
    /// arguments.
    /// </remarks>
    [ComVisible(false)]
    public static class MemberInfoExtension
    {
        /// <summary>
        /// Raises an event by invoking the delegate in its backing field, found on the type or its
        /// base types with the given binding flags. Nothing happens when no handler is attached.
        /// </summary>
        /// <exception cref="MissingFieldException">The type has no backing field for the event.</exception>
        public static void FireEvent([NotNull] this Type type, [NotNull] string eventName, [CanBeNull] object target,
            [CanBeNull] object eventArgs, BindingFlags bindingAttr)
        {
            if (type == null)
                throw new ArgumentNullException(nameof(type));
            // Private backing fields of base types are visible only on the type that declares them.
            FieldInfo fieldInfo = null;
            for (Type declaringType = type; (declaringType != null) && (fieldInfo == null); declaringType = declaringType.BaseType)
                fieldInfo = declaringType.GetField(eventName, bindingAttr | BindingFlags.DeclaredOnly);
            if (fieldInfo == null)
                throw new MissingFieldException(type.FullName, eventName);

            var handler = (Delegate)fieldInfo.GetValue(fieldInfo.IsStatic ? null : target);
            if (handler != null)
                handler.DynamicInvoke(target, eventArgs);
        }

        /// <summary>
        /// Gets the attribute of the given type applied to the type, or <c>null</c> when there is none.
        /// </summary>
        /// <exception cref="AmbiguousMatchException">More than one such attribute is applied.</exception>
        [CanBeNull]
        public static T GetCustomAttribute<T>([NotNull] this Type type, bool inherit) where T : Attribute
        {
            if (type == null)
                throw new ArgumentNullException(nameof(type));
            return (T)Attribute.GetCustomAttribute(type, typeof(T), inherit);
        }

        /// <summary>
        /// Gets the type of the data that the member gives.
        /// </summary>
        /// <returns>The field or property type, the method's return type, or the type of the event
        /// arguments; <c>null</c> for a method without a return value and for other members.</returns>
        [CanBeNull]
        public static Type GetDataType([NotNull] this MemberInfo memberInfo)
        {
            if (memberInfo == null)
                throw new ArgumentNullException(nameof(memberInfo));
            switch (memberInfo.MemberType)
            {
                case MemberTypes.Field:
                    return ((FieldInfo)memberInfo).FieldType;
                case MemberTypes.Property:
                    return ((PropertyInfo)memberInfo).PropertyType;
                case MemberTypes.Method:
                    Type returnType = ((MethodInfo)memberInfo).ReturnType;
                    return (returnType == typeof(void)) ? null : returnType;
                case MemberTypes.Event:
                    MethodInfo invokeMethod = ((EventInfo)memberInfo).EventHandlerType.GetMethod("Invoke");
                    ParameterInfo[] parameters = (invokeMethod == null) ? null : invokeMethod.GetParameters();
                    return ((parameters == null) || (parameters.Length == 0)) ? null : parameters[parameters.Length - 1].ParameterType;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Gets the type of the data that the member takes when it is written.
        /// </summary>
        /// <returns>The type of the single parameter of a method (<c>null</c> when it has another
        /// number of parameters); for other members, as <see cref="GetDataType"/>.</returns>
        [CanBeNull]
        public static Type GetInputDataType([NotNull] this MemberInfo memberInfo)
        {
            if (memberInfo == null)
                throw new ArgumentNullException(nameof(memberInfo));
            var methodInfo = memberInfo as MethodInfo;
            if (methodInfo == null)
                return memberInfo.GetDataType();
            ParameterInfo[] parameters = methodInfo.GetParameters();
            return (parameters.Length == 1) ? parameters[0].ParameterType : null;
        }

        /// <summary>
        /// Gets the value of a field or property, or the result of a method called without arguments.
        /// </summary>
        [CanBeNull]
        public static object GetValue([NotNull] this MemberInfo memberInfo, [CanBeNull] object target)
        {
            return GetValue(memberInfo, target, null);
        }

        /// <summary>
        /// Gets the value of a field or (indexed) property, or the result of a method called without arguments.
        /// </summary>
        /// <exception cref="NotSupportedException">The member is of another kind.</exception>
        [CanBeNull]
        public static object GetValue([NotNull] this MemberInfo memberInfo, [CanBeNull] object target, [CanBeNull] object[] index)
        {
            if (memberInfo == null)
                throw new ArgumentNullException(nameof(memberInfo));
            switch (memberInfo.MemberType)
            {
                case MemberTypes.Field:
                    return ((FieldInfo)memberInfo).GetValue(target);
                case MemberTypes.Property:
                    return ((PropertyInfo)memberInfo).GetValue(target, index);
                case MemberTypes.Method:
                    return ((MethodInfo)memberInfo).Invoke(target, null);
                default:
                    throw NotSupported(memberInfo);
            }
        }

        /// <summary>
        /// Determines whether an attribute of the given type is applied to the member.
        /// </summary>
        public static bool HasCustomAttribute([NotNull] this MemberInfo memberInfo, [NotNull] Type attributeType, bool inherit)
        {
            if (memberInfo == null)
                throw new ArgumentNullException(nameof(memberInfo));
            return Attribute.IsDefined(memberInfo, attributeType, inherit);
        }

        /// <summary>
        /// Sets the value of a field or property, or calls a method with the value as its argument.
        /// </summary>
        public static void SetValue([NotNull] this MemberInfo memberInfo, [CanBeNull] object target, [CanBeNull] object value)
        {
            SetValue(memberInfo, target, value, null);
        }

        /// <summary>
        /// Sets the value of a field or (indexed) property, or calls a method with the value as its argument.
        /// </summary>
        /// <exception cref="NotSupportedException">The member is of another kind.</exception>
        public static void SetValue([NotNull] this MemberInfo memberInfo, [CanBeNull] object target, [CanBeNull] object value,
            [CanBeNull] object[] index)
        {
            if (memberInfo == null)
                throw new ArgumentNullException(nameof(memberInfo));
            switch (memberInfo.MemberType)
            {
                case MemberTypes.Field:
                    ((FieldInfo)memberInfo).SetValue(target, value);
                    break;
                case MemberTypes.Property:
                    ((PropertyInfo)memberInfo).SetValue(target, value, index);
                    break;
                case MemberTypes.Method:
                    ((MethodInfo)memberInfo).Invoke(target, new[] { value });
                    break;
                default:
                    throw NotSupported(memberInfo);
            }
        }

        [NotNull]
        private static NotSupportedException NotSupported([NotNull] MemberInfo memberInfo)
        {
            return new NotSupportedException(string.Format(CultureInfo.CurrentCulture,
                "The member \"{0}\" of kind {1} does not carry a value.", memberInfo, memberInfo.MemberType));
        }
    }
}

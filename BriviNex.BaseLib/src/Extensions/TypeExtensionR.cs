using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Reflection;

namespace BriviNex.BaseLib.Extensions
{
    /// <summary>
    /// Class to extend types <see cref="System.Type"/>.
    /// </summary>
    /// <remarks>
    /// This is an extension class that extends the <b>Type</b> type with new methods.
    /// Although the methods look like being defined in the <b>Type</b> type, in the class metadata
    /// they are physically defined in this class.
    /// <para>
    /// To utilize the extended methods, you need to add a C# <c>using BriviNex.BaseLib.Extensions;</c> statement at the top of the source file.
    /// </para>
    /// </remarks>
    [ComVisible(false)]
    public static class TypeExtensionR
    {
        /// <summary>
        /// Gives nullTypeText for a null type. When withDelegateParameters is set, a delegate type
        /// gets its Invoke parameter list appended, for example "Action`1(String obj)".
        /// </summary>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [LocalizationRequired(false)]
        public static string TypeToString(
            [CanBeNull] this Type type,
            [NotNull][LocalizationRequired(true)] string nullTypeText,
            bool withDelegateParameters,
            [CanBeNull] TypeNameFormatInfo typeNameFormatInfo)
        {
            if (nullTypeText == null)
                throw new ArgumentNullException(nameof(nullTypeText));

            // Deal with delegate parameters
            string delegateParameters = "";
            if (withDelegateParameters && (type != null))
            {
                // Nested types are formatted without delegate parameters, so the recursion stops
                // after one level.
                delegateParameters = ParameterInfoExtensionR.GetParametersString(type.GetDelegateParameters(), false, typeNameFormatInfo, false);
            }

            // Calculate typeNameCore (type name without delegate parameters)
            string typeNameCore = null;
            if ((type != null) && (type.IsInterface))
            {
                // A closed IEnumerable<T> is rewritten in C# syntax, with the element type
                // formatted recursively. For example, IEnumerable<Int32> gives
                // "System.Collections.Generic.IEnumerable<Int32>".
                var elementType = type.GetEnumerableType();
                if (elementType != null)
                    typeNameCore = type.Namespace + Type.Delimiter + "IEnumerable<" +
                        TypeToString(elementType, "", false, typeNameFormatInfo) + ">";
            }
            // Value types in the System namespace use their short name, such as "Int32". All other
            // types use the full ToString form.
            if (typeNameCore == null)
                typeNameCore =
                  (type == null) ? nullTypeText :
                  (type.IsValueType && (type.Namespace == "System")) ? type.Name :
                  type.ToString();
            // The null text is returned as it is, and is not treated as a type name.
            if (type != null)
                typeNameCore = FormatTypeName(typeNameCore, typeNameFormatInfo);

            var result = typeNameCore + delegateParameters;
            return result;
        }

        /// <summary>
        /// Walks the name and applies FormatElementaryTypeName only to the segments that start the
        /// string or follow an opening bracket or a comma. Segments after a closing bracket are left
        /// as they are. For example, with Unqualified, "System.Collections.Generic.List`1[System.Int32]"
        /// gives "List`1[Int32]".
        /// </summary>
        [NotNull]
        public static string FormatTypeName([NotNull] string typeName, [CanBeNull] TypeNameFormatInfo typeNameFormatInfo)
        {
            if (typeName == null)
                throw new ArgumentNullException(nameof(typeName));

            var isElementary = true;
            var offset = 0;
            while (offset < typeName.Length)
            {
                // Both indexes are searched again from offset on every pass, so the nearest
                // bracket of either kind decides where the segment ends.
                var innerBeginIndex = typeName.IndexOfAny(new char[] { '[', '{', '<', '(', ',' }, offset);
                var innerEndIndex = typeName.IndexOfAny(new char[] { ']', '}', '>', ')' }, offset);
                // With no bracket left, the segment runs to the end of the string and the loop
                // stops.
                var index = typeName.Length;                        // In case that both indices are -1 (not found)
                var isNextToInner = false;
                if ((innerBeginIndex >= offset) || (innerEndIndex >= offset))       // At least one of the indices is >= 0
                {
                    if ((innerBeginIndex >= offset) && (innerEndIndex >= offset))   // Both indices are >= 0
                    {
                        if (innerBeginIndex <= innerEndIndex)
                        {
                            index = innerBeginIndex;
                            isNextToInner = true;
                        }
                        else
                        {
                            index = innerEndIndex;                  // && isNextToInner = false
                        }
                    }
                    else if (innerBeginIndex >= offset)             // innerEndIndex < offset
                    {
                        index = innerBeginIndex;
                        isNextToInner = true;

                    }
                    else                                            // innerBeginIndex < offset
                    {
                        index = innerEndIndex;                      // && isNextToInner = false
                    }
                }

                if (isElementary)
                {
                    var formattedSubString = FormatElementaryTypeName(typeName.Substring(offset, index - offset), typeNameFormatInfo);
                    // Replacing the segment changes the string's length, so index is moved to the
                    // position just after the replaced text.
                    typeName = typeName.Substring(0, offset) + formattedSubString + typeName.Substring(index);
                    index = offset + formattedSubString.Length;
                }
                offset = index + 1;
                // The next segment is formatted only when the current one ended at an opening
                // bracket.
                isElementary = isNextToInner;
            }
            return typeName;
        }

        /// <summary>
        /// Unqualified (and None) keeps the text after the last '.'. QualifiedAsNeeded removes the
        /// longest imported namespace prefix that matches. Any other value leaves the name
        /// unchanged.
        /// </summary>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static string FormatElementaryTypeName(
            [NotNull] string typeName,
            [CanBeNull] TypeNameFormatInfo typeNameFormatInfo)
        {
            if (typeName == null)
                throw new ArgumentNullException(nameof(typeName));

            // A null format info behaves as the defaults, which are QualifiedAsNeeded with no
            // imported namespaces, so the name is left unchanged.
            var effectiveTypeNameFormatInfo = typeNameFormatInfo ?? new TypeNameFormatInfo();

            string result;
            switch (effectiveTypeNameFormatInfo.TypeNameFormat)
            {
            // .ToUnqualifiedTypeName
            case TypeNameFormat.None:
            case TypeNameFormat.Unqualified:
                // Perform no specific actions if there is no namespace shortening to be done for the type name.
                var dotIndex = typeName.LastIndexOf(Type.Delimiter);
                result = (dotIndex < 0) ? typeName : typeName.Substring(dotIndex + 1);
                break;
            // .ToTypeName
            case TypeNameFormat.QualifiedAsNeeded:
                // Perform substitutions by imported namespaces.
                var namespacePartLength = 0;
                // The longest match is kept so that "A.B" wins over "A" for the name "A.B.C". The
                // dot is added so that "Sys" does not match "System.X".
                foreach (var item in effectiveTypeNameFormatInfo.ImportedNamespaces)
                {
                    var namespacePart = item + Type.Delimiter;
                    if (typeName.StartsWith(namespacePart, StringComparison.Ordinal) && (namespacePartLength < namespacePart.Length))
                        namespacePartLength = namespacePart.Length;
                }
                result = typeName.Substring(namespacePartLength);
                break;
            // .ToQualifiedTypeName
            default:
                result = typeName;
                break;
            }
            return result;
        }

        /// <summary>
        /// Returns T only when the type is exactly IEnumerable&lt;T&gt;. Types that only implement
        /// it give null.
        /// </summary>
        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static Type GetEnumerableType([NotNull] this Type type)
        {
            if (type == null)
                throw new ArgumentNullException(nameof(type));

            Type result;
            if (type.IsGenericType && (typeof(IEnumerable<>) == type.GetGenericTypeDefinition()))
                result = type.GetGenericArguments()[0];
            else
                result = null;
            return result;
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static bool IsStruct([NotNull] this Type type)
        {
            if (type == null)
                throw new ArgumentNullException(nameof(type));

            bool result;
            // Primitives such as int, and enums, are excluded. For example, DateTime gives true
            // and Int32 gives false.
            if (type.IsValueType && !type.IsPrimitive)
                result = (!type.IsEnum);
            else
                result = false;
            return result;
        }

        /// <summary>
        /// With createRefTypes false, gives default(T), which is null for reference types. With
        /// createRefTypes true, gives an empty array, an empty sequence or a new instance where
        /// possible. Any exception thrown gives null.
        /// </summary>
        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static object GetDefault([NotNull] this Type type, bool createRefTypes)
        {
            if (type == null)
                throw new ArgumentNullException(nameof(type));

            try
            {
                if (createRefTypes)
                {
                    // Deal with nullable types separately
                    Type nullableType = null;
                    // Nullable<T> is unwrapped so that new instances and defaults are made for T.
                    // For example, int? gives 0 and not null.
                    if (type.IsGenericType && (typeof(Nullable<>) == type.GetGenericTypeDefinition()))
                    {
                        nullableType = type.GetGenericArguments()[0];
                    }
                    if (nullableType != null)
                    {
                        type = nullableType;
                    }
                }

                if (type.IsArray)
                {
                    // The type is an array.
                    if (!createRefTypes)
                        return null;

                    if (type.HasElementType)
                    {
                        var elementType = type.GetElementType();
                        if (elementType != null)
                            return Array.CreateInstance(elementType, 0);
                    }
                }

                // This check is skipped for an array, because an array was already returned for
                // above.
                var enumerableType = type.GetEnumerableType();
                if (enumerableType != null)
                {
                    // The type is representing an IEnumerable<T> for some T.
                    if (!createRefTypes)
                        return null;

                    return GetEmptyIEnumerable(enumerableType);
                }

                if (createRefTypes)
                {
                    // Try to create an instance
                    object instance;
                    Exception catchException;
                    // This can fail, for example for types with no parameterless constructor. In
                    // that case the method falls back to the default value.
                    if (type.TryCreateInstance(out instance, out catchException))
                        return instance;
                }

                // For element types such as pointers or by-ref types, the default value of the
                // element is used.
                if (type.HasElementType)
                {
                    type = type.GetElementType() ?? type;
                }

                return GetDefaultGeneric(type);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Only the listed exception types are caught and reported through catchException. Any
        /// other exception is passed on to the caller.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1007:UseGenericsWhereAppropriate")]
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "1#")]
        public static bool TryCreateInstance(
            [NotNull] this Type type,
            [CanBeNull] out object instance,
            [CanBeNull] out Exception catchException)
        {
            if (type == null)
                throw new ArgumentNullException(nameof(type));

            catchException = null;
            try
            {
                instance = Activator.CreateInstance(type);
                return true;
            }
            catch (ArgumentException exception)
            {
                catchException = exception;
            }
            catch (NotSupportedException exception)
            {
                catchException = exception;
            }
            catch (TargetInvocationException exception)
            {
                catchException = exception;
            }
            catch (MethodAccessException exception)
            {
                catchException = exception;
            }
            catch (MemberAccessException exception)
            {
                catchException = exception;
            }
            catch (InvalidComObjectException exception)
            {
                catchException = exception;
            }
            catch (COMException exception)
            {
                catchException = exception;
            }
            catch (TypeLoadException exception)
            {
                catchException = exception;
            }
            instance = null;
            return false;
        }

        /// <summary>
        /// The default value is obtained through a generic method, so that value types come back
        /// boxed with their zero value.
        /// </summary>
        [CanBeNull]
        public static object GetDefaultGeneric([NotNull] this Type type)
        {
            if (type == null)
                throw new ArgumentNullException(nameof(type));

            // Get MethodInfo for the (closed) GetDefaultGeneric() method.
            var method2 = typeof(TypeExtensionR).GetMethod("GetDefaultGeneric", Type.EmptyTypes);
            if (method2 == null)
                return null;

            // Construct the GetDefaultGeneric<type> call.
            var method = method2.MakeGenericMethod(new[] { type });

            // Invoke the call; it will return the (default value of) typeName.
            var result = method.Invoke(null, null);
            return result;
        }

        [CanBeNull]
        public static T GetDefaultGeneric<T>()
        {
            // Note: This is never supposed to be executed directly; the typed calls will be
            // generated using MakeGenericMethod(), as shown in the GetDefaultGeneric() method.
            return default(T);
        }

        /// <summary>
        /// Gives Enumerable.Empty&lt;T&gt;() for the element type, as an object.
        /// </summary>
        [CanBeNull]
        public static object GetEmptyIEnumerable([NotNull] this Type type)
        {
            if (type == null)
                throw new ArgumentNullException(nameof(type));

            // Get MethodInfo for the Enumerable.Empty() method.
            var method2 = typeof(Enumerable).GetMethod("Empty", Type.EmptyTypes);
            if (method2 == null)
                return null;

            // Construct the Enumerable.Empty<type> call.
            var method = method2.MakeGenericMethod(new[] { type });

            // Invoke the call; it will return an empty sequence of the type.
            var result = method.Invoke(null, null);
            return result;
        }

        /// <summary>
        /// Strips a by-ref wrapper, so "Int32&amp;" gives Int32. All other types are returned
        /// unchanged.
        /// </summary>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public static Type WithoutRef([NotNull] this Type type)
        {
            if (type == null)
                throw new ArgumentNullException(nameof(type));

            Type result;
            if (!type.IsByRef)
                result = type;
            else if (!type.HasElementType)
                result = type;
            else
                result = type.GetElementType() ?? type;
            return result;
        }

        /// <summary>
        /// Only types whose direct base is MulticastDelegate count as delegates. The parameters of
        /// their Invoke method are returned. Any other type gives null.
        /// </summary>
        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public static ParameterInfo[] GetDelegateParameters([NotNull] this Type type)
        {
            if (type == null)
                throw new ArgumentNullException(nameof(type));

            ParameterInfo[] result;
            if (type.BaseType != typeof(MulticastDelegate))
                result = null;
            else
            {
                var methodInfo = type.GetMethod("Invoke");
                if (methodInfo != null)
                    result = methodInfo.GetParameters();
                else
                    result = null;
            }
            return result;
        }

        [CanBeNull]
        public static Type[] GetDelegateParameterTypes([NotNull] this Type type)
        {
            if (type == null)
                throw new ArgumentNullException(nameof(type));

            var result = ParameterInfoExtensionR.GetParameterTypes(GetDelegateParameters(type));
            return result;
        }

        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static Type GetDelegateReturnType([NotNull] this Type type)
        {
            if (type == null)
                throw new ArgumentNullException(nameof(type));

            Type result;
            if (type.BaseType != typeof(MulticastDelegate))
                result = null;
            else
            {
                var methodInfo = type.GetMethod("Invoke");
                if (methodInfo != null)
                    result = methodInfo.ReturnType;
                else
                    result = null;
            }
            return result;
        }

        /// <summary>
        /// Sending the value through a generic method with T set to its runtime type returns it
        /// boxed again as an object. A null value gives null.
        /// </summary>
        [CanBeNull]
        public static object GetValueTypeClone([CanBeNull] object value)
        {
            if (value == null)
                return null;

            var type = value.GetType();

            // Get MethodInfo for the (open) GetValueTypeCloneInternal() method.
            var method2 = typeof(TypeExtensionR).GetMethod("GetValueTypeCloneInternal");
            if (method2 == null)
                return null;

            // Construct the GetValueTypeCloneInternal<type> call.
            var method = method2.MakeGenericMethod(new[] { type });

            // Invoke the call; it will return a copy of the value.
            var result = method.Invoke(null, new object[] { value });
            return result;
        }

        [CanBeNull]
        public static T GetValueTypeCloneInternal<T>([CanBeNull] T value)
        {
            // Note: This is never supposed to be executed directly; the typed calls will be
            // generated using MakeGenericMethod(), as shown in the GetValueTypeClone() method.
            return value;
        }

        /// <summary>
        /// Calculates the number of levels that <paramref name="type"/> is derived from <paramref name="baseType"/>.
        /// </summary>
        /// <param name="type">The type to inspect.</param>
        /// <param name="baseType">The base type to look for.</param>
        /// <returns>
        /// 0 if <paramref name="type"/> and <paramref name="baseType"/> are the same;
        /// 1 if <paramref name="type"/> is directly derived from <paramref name="baseType"/>;
        /// 2 if <paramref name="type"/> is derived to second level from <paramref name="baseType"/>;
        /// etc. If <paramref name="type"/> is <b>not</b> derived from <paramref name="baseType"/>, the method
        /// returns <c>int.MaxValue</c>.
        /// </returns>
        public static int GetDerivedLevel([NotNull] this Type type, [NotNull] Type baseType)
        {
            if (type == null)
                throw new ArgumentNullException(nameof(type));
            if (baseType == null)
                throw new ArgumentNullException(nameof(baseType));

            int result = type.GetDerivedLevel(baseType, int.MaxValue);
            return result;
        }


        /// <summary>
        /// Calculates the number of levels that <paramref name="type"/> is derived from <paramref name="baseType"/>.
        /// Will not look over <paramref name="maxLevel"/> levels.
        /// </summary>
        /// <param name="type">The type to inspect.</param>
        /// <param name="baseType">The base type to look for.</param>
        /// <param name="maxLevel">The maximum number of levels to iterate.</param>
        /// <returns>
        /// 0 if <paramref name="type"/> and <paramref name="baseType"/> are the same;
        /// 1 if <paramref name="type"/> is directly derived from <paramref name="baseType"/>;
        /// 2 if <paramref name="type"/> is derived to second level from <paramref name="baseType"/>;
        /// etc. If <paramref name="type"/> is <b>not</b> derived from <paramref name="baseType"/>, or is
        /// derived deeper than <paramref name="maxLevel"/>, the method returns <c>int.MaxValue</c>.
        /// </returns>
        public static int GetDerivedLevel([NotNull] this Type type, [NotNull] Type baseType, int maxLevel)
        {
            if (type == null)
                throw new ArgumentNullException(nameof(type));
            if (baseType == null)
                throw new ArgumentNullException(nameof(baseType));

            // Iterate through base types
            var derivedLevel = 0;
            var currentType = type;
            do
            {
                // The check is made before the comparison, so with maxLevel 0 only the type itself
                // can match.
                if (derivedLevel > maxLevel)
                    return int.MaxValue;
                if (currentType == baseType)
                    return derivedLevel;
                // Walks up base classes only. Interfaces are never matched, so they give
                // int.MaxValue.
                currentType = currentType.BaseType;
                derivedLevel++;
            } while (currentType != null);

            // No match was found
            return int.MaxValue;
        }
    }
}

namespace BriviNex.BaseLib.Extensions
{
	#region Using directives

	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Linq;
	using System.Reflection;
	using System.Runtime.InteropServices;

	using System.Drawing;

	using JetBrains.Annotations;

	using BriviNex.BaseLib.Reflection.Extensions;
	using BriviNex.BaseLib.Reflection;
	#endregion

	/// <summary>
	/// Provides extension methods related to the <c>MemberInfo</c> .NET type.
	/// </summary>
	/// <exclude />
	[ComVisible(false)]
	public static class MemberInfoExtensionR
	{
		/// <summary>
		/// Determines whether a member has an attribute of the <see cref="System.ObsoleteAttribute"/> type.
		/// </summary>
		/// <exception cref="System.ArgumentNullException">
		/// <paramref name="memberInfo"/> is <c>null</c>.
		/// </exception>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		public static bool IsObsolete([NotNull] this MemberInfo memberInfo)
		{
			Contracts.Requires<ArgumentNullException>(memberInfo != null, "memberInfo");

			// The second argument is true, so an Obsolete attribute inherited from a base member
			// also counts.
			bool isObsolete = memberInfo.HasCustomAttribute(typeof(ObsoleteAttribute), true);
			return isObsolete;
		}

		/// <summary>
		/// Returns the <see cref="CategoryAttribute.Category"/> string of the member.
		/// </summary>
		/// <exception cref="System.ArgumentNullException">
		/// <paramref name="memberInfo"/> is <c>null</c>.
		/// </exception>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		[LocalizationRequired(true)]
		[CanBeNull]
		public static string GetCategory([NotNull] this MemberInfo memberInfo)
		{
			Contracts.Requires<ArgumentNullException>(memberInfo != null, "memberInfo");

			// Only one attribute at the nearest derivation level is used; see
			// GetCustomAttributeOnNearestLevel for how ties are broken.
			CategoryAttribute attribute = memberInfo.GetCustomAttributeOnNearestLevel<CategoryAttribute>(true);
			return (attribute == null) ? null : attribute.Category;
		}

		/// <summary>
		/// Returns the <see cref="DescriptionAttribute.Description"/> string of the member.
		/// </summary>
		/// <exception cref="System.ArgumentNullException">
		/// <paramref name="memberInfo"/> is <c>null</c>.
		/// </exception>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		[LocalizationRequired(false)]
		[CanBeNull]
		public static string GetDescription([NotNull] this MemberInfo memberInfo)
		{
			Contracts.Requires<ArgumentNullException>(memberInfo != null, "memberInfo");

			// Returns null both when there is no attribute and when the attribute holds a null
			// description.
			DescriptionAttribute attribute = memberInfo.GetCustomAttributeOnNearestLevel<DescriptionAttribute>(true);
			return (attribute != null) ? attribute.Description : null;
		}

		/// <summary>
		/// Returns the <see cref="DescriptionAttribute.Description"/> string of the member.
		/// </summary>
		/// <exception cref="System.ArgumentNullException">
		/// <paramref name="memberInfo"/> is <c>null</c>.
		/// </exception>
		[CanBeNull]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		[LocalizationRequired(false)]
		public static string GetDescriptions([NotNull] this MemberInfo memberInfo)
		{
			Contracts.Requires<ArgumentNullException>(memberInfo != null, "memberInfo");

			// Reads the same attribute the same way as GetDescription, so both methods always
			// return the same result.
			DescriptionAttribute attribute = memberInfo.GetCustomAttributeOnNearestLevel<DescriptionAttribute>(true);
			return (attribute != null) ? attribute.Description : null;
		}
		/// <summary>
		/// Returns the <c>MemberInfo.Name</c> string of the member.
		/// </summary>
		/// <exception cref="System.ArgumentNullException">
		/// <paramref name="memberInfo"/> is <c>null</c>.
		/// </exception>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		[NotNull]
		[LocalizationRequired(false)]
		public static string GetMemberName([NotNull] this MemberInfo memberInfo)
		{
			Contracts.Requires<ArgumentNullException>(memberInfo != null, "memberInfo");

			// Reflection names every instance constructor ".ctor", so the declaring type's name is
			// shown instead. Static constructors are named ".cctor" and keep their reflection
			// name.
			if (memberInfo.MemberType == MemberTypes.Constructor && String.Equals(memberInfo.Name, ".ctor",
				StringComparison.Ordinal)
				&& memberInfo.DeclaringType != null)
			{
				return memberInfo.DeclaringType.Name;
			}
			return memberInfo.Name;
		}

		/// <summary>
		/// Returns a string representation of the parameters of a method.
		/// </summary>
		[NotNull]
		[LocalizationRequired(false)]
		public static string GetParametersString([NotNull] this MemberInfo memberInfo, bool withDelegateParameters,
			[CanBeNull] TypeNameFormatInfo typeNameFormatInfo, bool asExtension)
		{
			Contracts.Requires<ArgumentNullException>(memberInfo != null, "memberInfo");

			// Members that are not methods or constructors pass null on, so the parameter-string
			// formatter has to accept a null array.
			ParameterInfo[] parameterInfos = null;
			MethodBase methodBase = memberInfo as MethodBase;
			if (methodBase != null)
			{
				parameterInfos = methodBase.GetParameters();
			}
			return parameterInfos.GetParametersString(withDelegateParameters, typeNameFormatInfo, asExtension);
		}

		/// <summary>
		/// Returns a string representation of a method parameter.
		/// </summary>
		/// <exclude />
		[CanBeNull]
		public static string GetParameterString([NotNull] this MemberInfo memberInfo, int index,
			bool withDelegateParameters,
			[NotNull] [LocalizationRequired(true)]
			string parameterFormat, [CanBeNull] TypeNameFormatInfo typeNameFormatInfo)
		{
			Contracts.Requires<ArgumentNullException>(memberInfo != null, "memberInfo");
			Contracts.Requires<ArgumentNullException>(parameterFormat != null, "parameterFormat");

			MethodInfo methodInfo = memberInfo as MethodInfo;
			if (methodInfo != null)
			{
				var parameterInfos = methodInfo.GetParameters();
				// A negative index passes this check and makes the array access throw; an index
				// that is too large returns null.
				if (parameterInfos.Length > index)
				{
					// The out values are required by the call signature but are not used here.
					bool isReference;
					bool isOut;
					return parameterInfos[index].GetParameterString(withDelegateParameters,
						parameterFormat, out isReference, out isOut, typeNameFormatInfo);
				}
			}
			return null;
		}

		/// <summary>
		/// Returns the <see cref="Type"/> of a method parameter.
		/// </summary>
		/// <exclude />
		[CanBeNull]
		public static Type GetParameterType([NotNull] this MemberInfo memberInfo, int index)
		{
			Contracts.Requires<ArgumentNullException>(memberInfo != null, "memberInfo");

			MethodInfo methodInfo = memberInfo as MethodInfo;
			if (methodInfo != null)
			{
				var parameterInfos = methodInfo.GetParameters();
				// The same index rule as GetParameterString applies: too large gives null,
				// negative throws.
				if (parameterInfos.Length > index)
				{
					return parameterInfos[index].ParameterType;
				}
			}
			return null;
		}

		/// <summary>
		/// Returns the <see cref="Type"/> of the type returned by the method.
		/// For members of other types, returns <c>null</c>.
		/// </summary>
		[CanBeNull]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		public static Type GetReturnedType([NotNull] this MemberInfo memberInfo)
		{
			Contracts.Requires<ArgumentNullException>(memberInfo != null, "memberInfo");

			Type returnedType = null;

			switch (memberInfo.MemberType) 
			{
				case MemberTypes.Method:
					// The as-casts cannot normally fail once MemberType matches, but the null
					// checks keep a mismatched MemberInfo from throwing.
					MethodInfo methodInfo = memberInfo as MethodInfo;
					if (methodInfo != null)
					{
						returnedType = methodInfo.ReturnType;
					}
					break;
				
				case MemberTypes.Event:
					EventInfo eventInfo = memberInfo as EventInfo;
					if (eventInfo != null)
					{
						// For events, the delegate type stands in for the returned type.
						returnedType = eventInfo.EventHandlerType;
					}
					break;

				case MemberTypes.Property:
					PropertyInfo propertyInfo = memberInfo as PropertyInfo;
					if (propertyInfo != null)
					{
						returnedType = propertyInfo.PropertyType;
					}
					break;

				case MemberTypes.Field:
					FieldInfo fieldInfo = memberInfo as FieldInfo;
					if (fieldInfo != null)
					{
						returnedType = fieldInfo.FieldType;
					}
					break;
			}
			return returnedType;
		}

		/// <summary>
		/// Returns the number of parameters of a method.
		/// </summary>
		/// <returns>
		/// For methods, returns the number of member parameters. For other members, returns -1.
		/// </returns>
		public static int GetMethodParameterCount([NotNull] this MemberInfo memberInfo)
		{
			Contracts.Requires<ArgumentNullException>(memberInfo != null, "memberInfo");

			// Constructors are MethodBase, not MethodInfo, so they also get -1 here.
			MethodInfo methodInfo = memberInfo as MethodInfo;
			if (methodInfo != null)
			{
				return methodInfo.GetParameters().Length;
			}
			return -1;
		}

		/// <summary>
		/// Returns a string representation of the <see cref="MemberInfo"/> object passed.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		[NotNull]
		[LocalizationRequired(false)]
		public static string GetMemberInfoString([NotNull] this MemberInfo memberInfo, bool memberTypeToEnd,
			bool withDelegateParameters, [CanBeNull] TypeNameFormatInfo typeNameFormatInfo, bool asExtension)
		{
			Contracts.Requires<ArgumentNullException>(memberInfo != null, "memberInfo");

			switch (memberInfo.MemberType)
			{
				case MemberTypes.Constructor:
				case MemberTypes.Event:
				case MemberTypes.Method:
					// Properties and fields are not in this case list, so they fall through to
					// MemberInfo.ToString even though GetReturnedType knows their types.
					string returnType = memberInfo.GetReturnedTypeString(withDelegateParameters, typeNameFormatInfo);
					string memberString = memberInfo.GetMemberName() + memberInfo.GetParametersString(withDelegateParameters, typeNameFormatInfo, asExtension);
					// An empty return-type string leaves just the name and parameters. For
					// example, with memberTypeToEnd "Foo(int):Bar" becomes "Foo(int)".
					if (!String.IsNullOrEmpty(returnType))
					{
						if (memberTypeToEnd)
						{
							memberString = memberString + ":" + returnType;
						}
						else
						{
							memberString = returnType + " " + memberString;
						}
					}
					return memberString;
			}
			return memberInfo.ToString();
		}

		/// <summary>
		/// Returns the <c>ToString</c> representation of the <see cref="Type"/> of the type returned by the method.
		/// For members of other types, returns empty string.
		/// </summary>
		/// <exception cref="System.ArgumentNullException">
		/// <paramref name="memberInfo"/> is <c>null</c>.
		/// </exception>
		[NotNull]
		[LocalizationRequired(false)]
		public static string GetReturnedTypeString([NotNull] this MemberInfo memberInfo, bool withDelegateParameters,
			[CanBeNull] TypeNameFormatInfo typeNameFormatInfo)
		{
			Contracts.Requires<ArgumentNullException>(memberInfo != null, "memberInfo");

			// GetReturnedType returns null for constructors and other members, so TypeToString
			// must accept a null receiver; it is given an empty default.
			return GetReturnedType(memberInfo).TypeToString("", withDelegateParameters, typeNameFormatInfo);
		}

		/// <summary>
		/// Returns a Windows Forms image representing the component of a member.
		/// </summary>
		/// <exception cref="System.ArgumentNullException">
		/// <paramref name="memberInfo"/> is <c>null</c>.
		/// </exception>
		[CanBeNull]
		public static Image GetImageOf([NotNull] this MemberInfo memberInfo)
		{
			Contracts.Requires<ArgumentNullException>(memberInfo != null, "memberInfo");

			var type = memberInfo as Type;
			// Only types can carry a toolbox bitmap image, so any other member gives null.
			if (type == null)
			{
				return null;
			}

			ToolboxBitmapAttribute attribute =
				memberInfo.GetCustomAttributeOnNearestLevel<ToolboxBitmapAttribute>(true);
			return (attribute != null) ? attribute.GetImage(type) : null;
		}

		/// <summary>
		/// Gets a value that indicates whether the <see cref="MemberInfo"/> instance represents a static member.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		public static bool GetIsStaticMember([NotNull] this MemberInfo memberInfo)
		{
			Contracts.Requires<ArgumentNullException>(memberInfo != null, "memberInfo");

			var fieldInfo = memberInfo as FieldInfo;
			if (fieldInfo != null)
				return fieldInfo.IsStatic;
			var propertyInfo = memberInfo as PropertyInfo;
			if (propertyInfo != null)
			{
				// The getter is checked first and the setter only when there is no getter. A
				// property with neither accessor falls through and is reported as not static.
				MethodInfo methodInfo = propertyInfo.GetGetMethod();
				if (methodInfo == null)
					methodInfo = propertyInfo.GetSetMethod();
				if (methodInfo != null)
					return GetIsStaticMember(methodInfo);
			}
			var methodInfo2 = memberInfo as MethodInfo;
			if (methodInfo2 != null)
				return methodInfo2.IsStatic;
			var eventInfo = memberInfo as EventInfo;
			if (eventInfo != null)
			{
				try
				{
					// EventInfo has no public IsStatic, so the non-public "BindingFlags" member of
					// the runtime's EventInfo is read through reflection. If it is missing or
					// reading it throws, the method falls through to false.
					MemberInfo[] members = eventInfo.GetType().GetMember("BindingFlags", BindingFlags.Instance 
						| BindingFlags.NonPublic | BindingFlags.FlattenHierarchy);
					if (members.Length > 0)
					{
						object value = members[0].GetValue(eventInfo, null);
						if (value is BindingFlags)
						{
							var bindingFlags = (BindingFlags) value;
							return (bindingFlags & BindingFlags.Static) == BindingFlags.Static;
						}
					}

				}
				catch
				{
				}
			}
			return false;
		}

		/// <summary>
		/// Gets a value that indicates whether the <see cref="MemberInfo"/> instance represents a constant member.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		public static bool GetIsConstant([NotNull] this MemberInfo memberInfo)
		{
			Contracts.Requires<ArgumentNullException>(memberInfo != null, "memberInfo");

			var fieldInfo = memberInfo as FieldInfo;
			if (fieldInfo != null)
			{
				// A const field is literal and not init-only; readonly fields are init-only, so
				// they are excluded.
				return (fieldInfo.IsLiteral && (!fieldInfo.IsInitOnly));
			}
			return false;
		}

		/// <summary>
		/// Returns a string containing the modifiers (in C# notation) for the member, if applicable.
		/// </summary>
		/// <exception cref="System.ArgumentNullException">
		/// <paramref name="memberInfo"/> is <c>null</c>.
		/// </exception>
		[LocalizationRequired(false)]
		[NotNull]
		public static string GetModifiers([NotNull] this MemberInfo memberInfo) {
			Contracts.Requires<ArgumentNullException>(memberInfo != null, "memberInfo");

			// The trailing space is kept after each word so that callers can put a name directly
			// after the modifiers.
			string modifiers = "";
			MethodBase methodBase = memberInfo as MethodBase;
			if (methodBase != null)
			{
				if (methodBase.IsStatic)
				{
					modifiers += "static ";
				}
				if (methodBase.IsPublic)
				{
					modifiers += "public ";
				}
				// Protected internal members set neither IsFamily nor IsAssembly, so they get no
				// access modifier here.
				if (methodBase.IsFamily)
				{
					modifiers += "protected ";
				}
				if (methodBase.IsAssembly)
				{
					modifiers += "internal ";
				}
				if (methodBase.IsPrivate)
				{
					modifiers += "private ";
				}
			}
			else
			{
				FieldInfo fieldInfo = memberInfo as FieldInfo;
				if (fieldInfo != null)
				{
					if (fieldInfo.IsStatic)
					{
						modifiers += "static ";
					}
					if (fieldInfo.IsPublic)
					{
						modifiers += "public ";
					}
					if (fieldInfo.IsFamily)
					{
						modifiers += "protected ";
					}
					if (fieldInfo.IsAssembly)
					{
						modifiers += "internal ";
					}
					if (fieldInfo.IsPrivate)
					{
						modifiers += "private ";
					}
				}
				else
				{
					// Properties get no modifiers, because they are neither MethodBase nor
					// FieldInfo.
					EventInfo eventInfo = memberInfo as EventInfo;
					if (eventInfo != null && GetIsStaticMember(eventInfo))
					{
						modifiers += "static ";
					}
				}
			}
			return modifiers;
		}

		/// <summary>
		/// Returns all custom attributes that are on the nearest level of all attributes of the given type, if any.
		/// </summary>
        /// <typeparam name="T">
        /// Attribute type.
        /// </typeparam>
		/// <exception cref="System.ArgumentNullException">
		/// <paramref name="memberInfo"/> is <c>null</c>.
		/// </exception>
		[NotNull]
		public static IEnumerable<T> GetCustomAttributesOnNearestLevel<T>([NotNull] this MemberInfo memberInfo,
			bool inherit)
			where T : Attribute
		{
			Contracts.Requires<ArgumentNullException>(memberInfo != null, "memberInfo");

			// The cast works because GetCustomAttributes with an attribute type returns an array
			// of that type.
			IEnumerable<T> attributes = (IEnumerable<T>) CustomAttributeExtensions.GetCustomAttributes(memberInfo, typeof(T), inherit);
			if (attributes == null)
				return Enumerable.Empty<T>();

			// Distance means how many derivation steps lie between the attribute's type and T.
			// int.MaxValue stands for "no distance found yet"; it is also passed as the search
			// limit, so deeper types are not examined.
			int minworstdistance = int.MaxValue;
			var array = new List<T>();

			foreach (T attribute in attributes)
			{
				int distance = attribute.GetType().GetDerivedLevel(typeof(T), minworstdistance);
				if (distance < minworstdistance)
				{
					minworstdistance = distance;
					// A nearer level discards everything collected before it, so only attributes
					// at the single closest level remain.
					array = new List<T>();
					array.Add(attribute);
				}
				else if ((distance == minworstdistance) && (distance < int.MaxValue))
				{
					array.Add(attribute);
				}
			}
			return array;
		}

		/// <summary>
		/// Returns one custom attribute on the nearest level of the given attribute type, if any.
		/// </summary>
		/// <typeparam name="T">
		/// Attribute type.
		/// </typeparam>
		/// <exception cref="System.ArgumentNullException">
		/// <paramref name="memberInfo"/> is <c>null</c>.
		/// </exception>
		[CanBeNull]
		public static T GetCustomAttributeOnNearestLevel<T>([NotNull] this MemberInfo memberInfo, bool inherit)
			where T: Attribute
		{
			Contracts.Requires<ArgumentNullException>(memberInfo != null, "memberInfo");

			IEnumerable<T> attributes = memberInfo.GetCustomAttributesOnNearestLevel<T>(inherit);
			T result = default(T);
			foreach (var attribute in attributes)
			{
				// Among equally near attributes, the one whose type has the ordinal-smallest full
				// name wins, so the result does not depend on reflection order.
				if (result == null)
				{
					result = attribute;
				}
				else
				{
					if (String.CompareOrdinal(attribute.GetType().FullName, result.GetType().FullName) < 0)
					{
						result = attribute;
					}
				}
			}
			return result;
		}
	}
}

using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComponentModel.Extensions;
using BriviNex.BaseLib.ComponentModel.Linking;
using BriviNex.BaseLib.Reflection.Extensions;

namespace BriviNex.BaseLib.ComponentModel
{
    /// <summary>
    /// Paths to members of objects, such as "Parent.Text": the elements are separated by dots, each element names a
    /// member (a field, property, method or event) of the value of the element before it, the first one a member of
    /// the object the path starts from.
    /// </summary>
    /// <remarks>
    /// An element may carry a type specifier after a plus sign, such as "KeyDown+KeyEventHandler": of the members
    /// with that name, the one whose type (field or property type, method return type, event handler type) has
    /// that name is taken.
    /// </remarks>
    [ComVisible(false)]
    public static class ElementPath
    {
        /// <summary>
        /// Separates the elements of a path.
        /// </summary>
        public const char ElementSeparator = '.';

        /// <summary>
        /// Separates the member name of an element from its type specifier.
        /// </summary>
        public const char TypeSeparator = '+';

        /// <summary>
        /// Splits a path into its elements; an empty path has none.
        /// </summary>
        [NotNull]
        public static IEnumerable<string> ElementsFromPath([NotNull] string path)
        {
            if (path == null)
                throw new ArgumentNullException(nameof(path));
            return (path.Length == 0) ? new string[0] : path.Split(ElementSeparator);
        }

        /// <summary>
        /// Gives the last element of the path, or an empty string when the path has no elements.
        /// </summary>
        [NotNull]
        public static string GetElement([NotNull] string[] elements)
        {
            if (elements == null)
                throw new ArgumentNullException(nameof(elements));
            return (elements.Length == 0) ? "" : elements[elements.Length - 1];
        }

        /// <summary>
        /// Gives the member name of the single element of the path, or an empty string when the path has another
        /// number of elements.
        /// </summary>
        [NotNull]
        public static string GetMember([NotNull] string[] elements)
        {
            if (elements == null)
                throw new ArgumentNullException(nameof(elements));
            return (elements.Length == 1) ? GetMemberName(elements[0]) : "";
        }

        /// <summary>
        /// Gives the type specifier of the element, or null when it has none.
        /// </summary>
        [CanBeNull]
        public static string GetTypeName([NotNull] string element)
        {
            if (element == null)
                throw new ArgumentNullException(nameof(element));
            int index = element.IndexOf(TypeSeparator);
            return (index < 0) ? null : element.Substring(index + 1);
        }

        /// <summary>
        /// Determines whether the name can be the name of a member.
        /// </summary>
        public static bool IsValidMemberName([CanBeNull] string name)
        {
            return !string.IsNullOrEmpty(name) && CodeGenerator.IsValidLanguageIndependentIdentifier(name);
        }

        /// <summary>
        /// Gives the path with its last element replaced (or, in a path with no elements, set); an empty element
        /// removes the last element.
        /// </summary>
        [NotNull]
        public static string PathSetElement([NotNull] string[] elements, [NotNull] string element)
        {
            if (elements == null)
                throw new ArgumentNullException(nameof(elements));
            if (element == null)
                throw new ArgumentNullException(nameof(element));
            IEnumerable<string> newElements = elements.Take(Math.Max(elements.Length - 1, 0));
            if (element.Length != 0)
                newElements = newElements.Concat(new[] { element });
            return string.Join(ElementSeparator.ToString(), newElements);
        }

        /// <summary>
        /// Gives the path with the type specifier of its last element replaced; a null or empty type name removes it.
        /// </summary>
        [NotNull]
        public static string PathSetTypeName([NotNull] string[] elements, [CanBeNull] string typeName)
        {
            if (elements == null)
                throw new ArgumentNullException(nameof(elements));
            string memberName = GetMemberName(GetElement(elements));
            return PathSetElement(elements, string.IsNullOrEmpty(typeName) ? memberName : memberName + TypeSeparator + typeName);
        }

        /// <summary>
        /// Finds the members that the elements of a path name, starting on the given type.
        /// </summary>
        /// <seealso cref="MakeSegments(Type, string[], MemberTypes, IExtenderProvider, IExtenderEventProvider)"/>
        [NotNull]
        public static IEnumerable<ElementPathSegment> MakeSegments([NotNull] Type objectType, [NotNull] string[] elements,
            MemberTypes memberTypes)
        {
            return MakeSegments(objectType, elements, memberTypes, null, null);
        }

        /// <summary>
        /// Finds the members that the elements of a path name, starting on the given type.
        /// </summary>
        /// <param name="objectType">The type of the object the path starts from.</param>
        /// <param name="elements">The elements of the path.</param>
        /// <param name="memberTypes">The kinds of member the last element may name. The elements before it name
        /// fields, properties or methods, whose values the path goes through.</param>
        /// <param name="extenderProvider">When not null, the last element names a property that this provider
        /// extends the object with.</param>
        /// <param name="extenderEventProvider">When not null, the last element names an event of this provider that
        /// it extends the object with.</param>
        /// <returns>One segment for each element.</returns>
        /// <exception cref="MemberLinkingException">An element names no member, or more than one.</exception>
        [NotNull]
        public static IEnumerable<ElementPathSegment> MakeSegments([NotNull] Type objectType, [NotNull] string[] elements,
            MemberTypes memberTypes, [CanBeNull] IExtenderProvider extenderProvider,
            [CanBeNull] IExtenderEventProvider extenderEventProvider)
        {
            if (objectType == null)
                throw new ArgumentNullException(nameof(objectType));
            if (elements == null)
                throw new ArgumentNullException(nameof(elements));

            var segments = new List<ElementPathSegment>();
            Type type = objectType;
            for (int i = 0; i < elements.Length; i++)
            {
                string memberName = GetMemberName(elements[i]);
                string typeName = GetTypeName(elements[i]);
                if (!IsValidMemberName(memberName))
                    throw new MemberLinkingException(string.Format(CultureInfo.CurrentCulture,
                        "The path element '{0}' does not name a member.", elements[i]));

                bool last = (i == elements.Length - 1);
                ElementPathSegment segment;
                if (last && (extenderProvider != null))
                {
                    MethodInfo getMethod;
                    try
                    {
                        getMethod = extenderProvider.DetermineGetMethod(memberName,
                            extenderProvider.DetermineReceiverType(memberName, type));
                    }
                    catch (ExtenderProviderException exception)
                    {
                        throw new MemberLinkingException(string.Format(CultureInfo.CurrentCulture,
                            "The extender provider gives no property '{0}' to the type '{1}'.", memberName, type), exception);
                    }
                    segment = new ElementPathSegment(type, memberName, getMethod, extenderProvider, null);
                }
                else if (last && (extenderEventProvider != null))
                {
                    MemberInfo memberInfo = FindMember(extenderEventProvider.GetType(), memberName, typeName, memberTypes);
                    segment = new ElementPathSegment(type, memberName, memberInfo, null, extenderEventProvider);
                }
                else
                {
                    MemberInfo memberInfo = FindMember(type, memberName, typeName,
                        last ? memberTypes : (MemberTypes.Field | MemberTypes.Property | MemberTypes.Method));
                    segment = new ElementPathSegment(type, memberName, memberInfo, null, null);
                    if (!last)
                    {
                        type = memberInfo.GetDataType();
                        if (type == null)
                            throw new MemberLinkingException(string.Format(CultureInfo.CurrentCulture,
                                "The member '{0}' gives no value that the path could go on from.", memberInfo));
                    }
                }
                segments.Add(segment);
            }
            return segments;
        }

        /// <summary>
        /// Follows the path segments from the root object to the object that holds the member of the last segment.
        /// </summary>
        /// <param name="rootObject">The object the path starts from.</param>
        /// <param name="segments">The segments of the path; at least one.</param>
        /// <param name="parentObject">The object that holds the member of the last segment.</param>
        /// <param name="lastSegment">The last segment.</param>
        /// <exception cref="MemberLinkingException">The path is empty, or a value on the path is null.</exception>
        public static void Evaluate([NotNull] object rootObject, [NotNull] ElementPathSegment[] segments,
            [NotNull] out object parentObject, [NotNull] out ElementPathSegment lastSegment)
        {
            if (rootObject == null)
                throw new ArgumentNullException(nameof(rootObject));
            if (segments == null)
                throw new ArgumentNullException(nameof(segments));
            if (segments.Length == 0)
                throw new MemberLinkingException("The member path is empty.");

            object value = rootObject;
            for (int i = 0; i < segments.Length - 1; i++)
            {
                value = segments[i].GetValue(value);
                if (value == null)
                    throw new MemberLinkingException(string.Format(CultureInfo.CurrentCulture,
                        "The value of '{0}' is null, so the member path cannot be followed.", segments[i]));
            }
            parentObject = value;
            lastSegment = segments[segments.Length - 1];
        }

        [NotNull]
        private static string GetMemberName([NotNull] string element)
        {
            int index = element.IndexOf(TypeSeparator);
            return (index < 0) ? element : element.Substring(0, index);
        }

        /// <summary>
        /// Finds the member declared lowest in the inheritance chain (then in the interfaces of an interface type)
        /// with the given name and, if specified, type name.
        /// </summary>
        [NotNull]
        private static MemberInfo FindMember([NotNull] Type type, [NotNull] string memberName, [CanBeNull] string typeName,
            MemberTypes memberTypes)
        {
            const BindingFlags bindingAttr = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            IEnumerable<Type> declaringTypes = type.IsInterface ? new[] { type }.Concat(type.GetInterfaces()) : BaseTypes(type);
            foreach (Type declaringType in declaringTypes)
            {
                MemberInfo[] members = declaringType.GetMember(memberName, memberTypes, bindingAttr)
                    .Where(member => (typeName == null) || HasTypeName(member, typeName)).ToArray();
                if (members.Length == 1)
                    return members[0];
                if (members.Length > 1)
                    throw new MemberLinkingException(string.Format(CultureInfo.CurrentCulture,
                        "The type '{0}' has more than one member '{1}'; a type specifier tells which is meant.", declaringType, memberName));
            }
            throw new MemberLinkingException(string.Format(CultureInfo.CurrentCulture,
                "The type '{0}' has no member '{1}'{2}.", type, memberName,
                (typeName == null) ? "" : string.Format(CultureInfo.CurrentCulture, " of type '{0}'", typeName)));
        }

        [NotNull]
        private static IEnumerable<Type> BaseTypes([NotNull] Type type)
        {
            for (Type baseType = type; baseType != null; baseType = baseType.BaseType)
                yield return baseType;
        }

        private static bool HasTypeName([NotNull] MemberInfo member, [NotNull] string typeName)
        {
            var eventInfo = member as EventInfo;
            Type memberType = (eventInfo != null) ? eventInfo.EventHandlerType : member.GetDataType();
            return (memberType != null) && (memberType.Name == typeName);
        }
    }
}

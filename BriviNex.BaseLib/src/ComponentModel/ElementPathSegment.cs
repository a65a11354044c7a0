using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

using BriviNex.BaseLib.Reflection.Extensions;

namespace BriviNex.BaseLib.ComponentModel
{
    /// <summary>
    /// A particular member item reached through the levels of indirection.
    /// </summary>
    [ComVisible(false)]
    public class ElementPathSegment
    {
        /// <summary>
        /// Initializes a new instance of the ElementPathSegment class.
        /// </summary>
        public ElementPathSegment([NotNull] Type objectType, [NotNull] string memberName,
            [NotNull] MemberInfo memberInfo, [CanBeNull] IExtenderProvider extenderProvider,
            [CanBeNull] IExtenderEventProvider extenderEventProvider)
        {
            // Extender providers may be null; the other three values are required for ToString and
            // GetValue.
            if (objectType == null) throw new ArgumentNullException("objectType");
            if (memberName == null) throw new ArgumentNullException("memberName");
            if (memberInfo == null) throw new ArgumentNullException("memberInfo");

            this.ObjectType = objectType;
            this.MemberName = memberName;
            this.MemberInfo = memberInfo;
            this.ExtenderProvider = extenderProvider;
            this.ExtenderEventProvider = extenderEventProvider;
        }

        /// <summary>
        /// Retrieves value returned by the path. The root object of the path must be provided.
        /// </summary>
        [CanBeNull]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "object")]
        public object GetValue([NotNull] object targetObject)
        {
            if (targetObject == null) throw new ArgumentNullException("targetObject");

            // For an extender-provided member, MemberInfo must be a MethodInfo (the provider's
            // getter), invoked on the provider with the target as its single argument; any other
            // member type makes this cast throw.
            if (this.ExtenderProvider != null)
            {
                MethodInfo methodInfo = (MethodInfo)this.MemberInfo;
                // The getter receives the target object as its argument instead of being called on
                // it.
                return methodInfo.Invoke(this.ExtenderProvider, new[] {targetObject});
            }

            // Plain members are read on the target object directly, with a null index argument.
            return this.MemberInfo.GetValue(targetObject, null);
        }

        /// <summary>
        /// Returns string representation of the object.
        /// </summary>
        /// <returns>
        /// String representation of the object.
        /// </returns>
        public override string ToString()
        {
            // Extender-provided members are marked with a trailing asterisk, e.g. "Foo.Bar*".
            return string.Format(CultureInfo.InvariantCulture, "{0}.{1}{2}",
                this.ObjectType,
                this.MemberName,
                this.ExtenderProvider == null ? "" : "*");
        }

        [CanBeNull]
        public IExtenderProvider ExtenderProvider { get; private set; }

        [CanBeNull]
        public IExtenderEventProvider ExtenderEventProvider { get; private set; }

        [NotNull]
        public MemberInfo MemberInfo { get; private set; }

        [NotNull]
        public string MemberName { get; private set; }

        [NotNull]
        public Type ObjectType { get; private set; }
    }
}

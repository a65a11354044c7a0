using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComponentModel.Extensions;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Reflection.Extensions;

namespace BriviNex.BaseLib.ComponentModel.Linking
{
    /// <summary>
    /// The linking target class that targets an extender property
    /// which is one of the constituents of the IExtenderProvider
    /// concept.
    /// </summary>
    [ComVisible(false)]
    public class ExtenderPropertyLinkingTarget : LinkingTarget
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="targetType">Specifies the type of the target object (for example, the component that the linking target targets).</param>
        /// <param name="targetObject">The object to be the target for the linking.</param>
        /// <param name="extenderProvider">Extender provider.</param>
        /// <param name="extenderPropertyName">The name of extender property.</param>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        public ExtenderPropertyLinkingTarget([NotNull] Type targetType, [NotNull] object targetObject, [NotNull] IExtenderProvider extenderProvider,
             [NotNull] string extenderPropertyName)
            : base(targetType)
        {
            if (targetType == null) throw new ArgumentNullException("targetType");
            if (targetObject == null) throw new ArgumentNullException("targetObject");
            if (extenderProvider == null) throw new ArgumentNullException("extenderProvider");
            if (extenderPropertyName == null) throw new ArgumentNullException("extenderPropertyName");

            this.TargetObject = targetObject;
            this.ExtenderProvider = extenderProvider;
            this.ExtenderPropertyName = extenderPropertyName;
        }

        /// <summary>
        /// Provider of the extender property.
        /// </summary>
        [Description("The extender provider that implements the property."),
         SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable"),
         SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport"), NotNull]
        public IExtenderProvider ExtenderProvider { get; private set; }

        /// <summary>
        /// The object being targeted.
        /// </summary>
        [Description("The object being targeted."), SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport"), NotNull]
        public object TargetObject { get; private set; }

        /// <summary>
        /// The name of extender property.
        /// </summary>
        [Description("The name of extender property."), SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport"), NotNull]
        public string ExtenderPropertyName { get; private set; }

        #region Implementation of abstract members of AbstractLinkingTarget class

        /// <summary>
        /// Gets a value of the linking target. Coerced to the specified data type.
        /// </summary>
        /// <remarks>
        /// This method implements a member of AbstractLinkingTarget.
        /// </remarks>
        public override object GetValue(Type dataType)
        {
            if (dataType == null) throw new ArgumentNullException("dataType");

            Type extendeeReceiverType;
            System.Reflection.MethodInfo getMethod;
            try
            {
                // The receiver type and accessor are resolved again on every read, so a provider
                // or target that changes after construction is always picked up.
                extendeeReceiverType = ExtenderProvider.DetermineExtendeeReceiverType(this.ExtenderPropertyName, this.TargetObject);
                getMethod = ExtenderProvider.DetermineGetMethod(this.ExtenderPropertyName, extendeeReceiverType);
            }
            catch (ExtenderProviderException exception)
            {
                // Only ExtenderProviderException is wrapped here; any other failure while
                // resolving the accessor propagates unchanged.
                throw new TargetAccessException(
                    string.Format(System.Globalization.CultureInfo.CurrentCulture,
                    "Cannot determine Get method for extender property '{0}' of target type '{1}'. The inner exception contains details about the problem.",
                    this.ExtenderPropertyName, this.TargetObject.GetType()), exception, this);
            }

            // The member type is taken from the Get method's signature and is used as the source
            // type for the conversion.
            Type memberDataType = DetermineMemberDataType(getMethod);

            try
            {
                // Extender getters are invoked on the provider with the extended object as their
                // only argument, following the GetX(target) pattern of IExtenderProvider.
                var value = getMethod.Invoke(this.ExtenderProvider, new object[] { this.TargetObject });
                object convertedValue = ConvertFromTarget(value, memberDataType, dataType);
                return convertedValue;
            }
            catch (Exception exception)
            {
                throw new TargetAccessException(
                    string.Format(System.Globalization.CultureInfo.CurrentCulture, Resource1.ExtenderPropertyLinkingTarget_GetValue_Failure,
                    getMethod, this.TargetObject.GetType()), exception, this);
            }
        }

        /// <summary>
        /// Sets a value of the linking target. Coerced from the specified data type.
        /// </summary>
        /// <remarks>
        /// This method implements a member of AbstractLinkingTarget.
        /// </remarks>
        public override void SetValue(Type dataType, object value)
        {
            if (dataType == null) throw new ArgumentNullException("dataType");

            Type extendeeReceiverType;
            System.Reflection.MethodInfo getMethod, setMethod;
            try
            {
                extendeeReceiverType = ExtenderProvider.DetermineExtendeeReceiverType(this.ExtenderPropertyName, this.TargetObject);
                getMethod = ExtenderProvider.DetermineGetMethod(this.ExtenderPropertyName, extendeeReceiverType);
                // Resolving the Set method needs the Get method as well, so a property without a
                // resolvable getter cannot be written either.
                setMethod = ExtenderProvider.DetermineSetMethod(this.ExtenderPropertyName, extendeeReceiverType, getMethod);
            }
            catch (ExtenderProviderException exception)
            {
                throw new TargetAccessException(
                    string.Format(System.Globalization.CultureInfo.CurrentCulture,
                    "Cannot determine Set method for extender property '{0}' of target type '{1}'. The inner exception contains details about the problem.",
                    this.ExtenderPropertyName, this.TargetObject.GetType()), exception, this);
            }

            // The type the setter accepts is taken from the getter's return type, so the converted
            // value must match what the getter returns.
            Type memberDataType = DetermineMemberDataType(getMethod);

            try
            {
                object convertedValue = ConvertToTarget(value, dataType, memberDataType);
                // Setters take the extended object first and the new value second, following the
                // SetX(target, value) pattern.
                setMethod.Invoke(this.ExtenderProvider, new[] { this.TargetObject, convertedValue });
            }
            catch (Exception exception)
            {
                throw new TargetAccessException(
                    string.Format(System.Globalization.CultureInfo.CurrentCulture, Resource1.ExtenderPropertyLinkingTarget_SetValue_Failure,
                    setMethod, this.TargetObject.GetType()), exception, this);
            }
        }

        /// <summary>
        /// Returns the name of the extender property.
        /// </summary>
        [NotNull]
        public override string ToString()
        {
            return this.ExtenderPropertyName;
        }
        #endregion

        #region Protected methods
        /// <summary>
        /// Determines the data type of the target member.
        /// </summary>
        [NotNull]
        protected Type DetermineMemberDataType([NotNull] System.Reflection.MethodInfo getMethod)
        {
            if (getMethod == null) throw new ArgumentNullException("getMethod");

            // A null data type means the getter has no usable return type, so it is reported as an
            // access failure instead of being passed on to conversion.
            Type memberDataType = getMethod.GetDataType();
            if (memberDataType == null)
                throw new TargetAccessException(
                    string.Format(System.Globalization.CultureInfo.CurrentCulture, Resource1.ExtenderPropertyLinkingTarget_DetermineMemberDataType_Failure,
                    this.ExtenderPropertyName, this.TargetObject.GetType(), getMethod), this);

            return memberDataType;
        }
        #endregion
    }
}

using System;
using System.Globalization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Data;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;

namespace BriviNex.BaseLib.ComponentModel.Linking
{
    /// <summary>
    /// A base class for classes that provide a target for linking a value to.
    /// </summary>
    [CLSCompliant(true)]
    [ComVisible(false)]
    public abstract class LinkingTarget : AbstractLinkingTarget
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="targetType">
        /// Specifies the type of the target object (for example, the component that the linking target targets).
        /// Use null if the information is not available.
        /// </param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected LinkingTarget([CanBeNull] Type targetType)
        {
            this.TargetType = targetType;
            // The culture starts as the current culture so that Culture is never null, as its
            // NotNull contract on the setter requires.
            this.Culture = CultureInfo.CurrentCulture;
        }

        /// <summary>
        /// A static factory method that creates a linking target according to the target object and a path to a
        /// member of the target object.
        /// </summary>
        /// <param name="targetObject">
        /// The component or object that will be the target of crawling the path.
        /// </param>
        /// <param name="targetPathSegments">
        /// A collection of target path segments.
        /// </param>
        /// <remarks>
        /// <para><strong>Examples:</strong></para>
        /// <para>To target a property 'P' of the object 'O', use a path 'new ElementPathSegment("P")'.</para>
        /// </remarks>
        [NotNull, SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods"),
         SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "object")]
        public static LinkingTarget Create([NotNull] object targetObject, [NotNull] IEnumerable<ElementPathSegment> targetPathSegments)
        {
            if (targetObject == null) throw new ArgumentNullException("targetObject");
            if (targetPathSegments == null) throw new ArgumentNullException("targetPathSegments");

            // The segments are materialised once so that ElementPath.Evaluate walks a fixed array
            // even when the caller passes a lazy or single-pass sequence.
            ElementPathSegment[] targetPathSegmentArray = targetPathSegments.ToArray();

            object tagretParentObject;
            ElementPathSegment targetPathSegment;
            // Evaluate walks every segment but the last and returns the object that owns the final
            // member together with that last segment; the linking target is built on the owner,
            // not on the original target object.
            ElementPath.Evaluate(targetObject, targetPathSegmentArray, out tagretParentObject, out targetPathSegment);

            var extenderProvider = targetPathSegment.ExtenderProvider;
            LinkingTarget linkingTarget;
            // A last segment that carries an extender provider names a property supplied by that
            // provider rather than a real member of the owner, so it needs the provider-based
            // target; every other segment is served through its MemberInfo.
            if (extenderProvider != null)
            {
                linkingTarget = new ExtenderPropertyLinkingTarget(targetPathSegment.ObjectType, tagretParentObject, extenderProvider,
                    targetPathSegment.MemberName);
            }
            else
            {
                linkingTarget = new ObjectMemberLinkingTarget(targetPathSegment.ObjectType, tagretParentObject, targetPathSegment.MemberInfo);
            }
            return linkingTarget;
        }

        /// <summary>
        /// A static factory method that creates a linking target according to the target object and a path to a
        /// member of the target object.
        /// </summary>
        /// <param name="objectType">
        /// The type of the object that is sought by evaluating the path elements.
        /// </param>
        /// <param name="targetObject">
        /// The component or object that will be the target of crawling the path.
        /// </param>
        /// <param name="targetPathElements">
        /// A collection of target path elements.
        /// </param>
        /// <param name="extenderProvider">
        /// An extender provider, if the evaluated member is an extender property,
        /// or null otherwise.
        /// </param>
        /// <remarks>
        /// <para><strong>Examples:</strong></para>
        /// <para>To target a property 'P' of the object 'O', use a path { 'P' }.</para>
        /// <para>To target a field 'F' of an extender provider 'E' extending the object 'O', use a path { 'E', 'F' }.</para>
        /// <para>To target a property 'P' of an array 'A' being a property of the object 'O', use a path { 'A', 'P' }.</para>
        /// <para>To target a method 'F' with one argument 1 of the object 'O', use a path { 'MF', '(1)' }.</para>
        /// </remarks>
        /// <seealso cref="ElementPath.MakeSegments(Type,IEnumerable{string})"/>
        [NotNull, SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods"),
         SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "object")]
        public static LinkingTarget Create([NotNull] Type objectType, [NotNull] object targetObject,
            [NotNull] string[] targetPathElements, [CanBeNull] IExtenderProvider extenderProvider)
        {
            if (objectType == null) throw new ArgumentNullException("objectType");
            if (targetObject == null) throw new ArgumentNullException("targetObject");
            if (targetPathElements == null) throw new ArgumentNullException("targetPathElements");

            // Only fields, methods and properties are offered as path members here, so an event
            // cannot be reached through this overload even though ObjectMemberLinkingTarget can
            // raise events.
            IEnumerable<ElementPathSegment> targetPathSegments = ElementPath.MakeSegments(objectType, targetPathElements,
                MemberTypes.Field | MemberTypes.Method | MemberTypes.Property, extenderProvider, null);

            LinkingTarget linkingTarget = Create(targetObject, targetPathSegments);
            return linkingTarget;
        }

        /// <summary>
        /// A static factory method that creates a linking target according a value target.
        /// </summary>
        /// <param name="valueTarget">
        /// Value target.
        /// </param>
        /// <remarks>
        /// <para><strong>Examples:</strong></para>
        /// <para>To create a linking target for a value target element that represents a property 'P' of the object 'O', use
        /// the value target with the 'TargetComponent' set to the object 'O' and 'TargetPath' set to 'P'.</para>
        /// <para>To create a linking target for a value target element that represents a field 'F' of an extender provider 'E'
        /// extending the object 'O', use the value target with the 'TargetComponent' set to the object 'O' and 'TargetPath'
        /// set to 'E_F'.</para>
        /// <para>To create a linking target for a value target element that represents a property 'P' of an array 'A' being
        /// a property of the object 'O', use the value target with the 'TargetComponent' set to the object 'O' and 'TargetPath'
        /// set to 'A_P'.</para>
        /// <para>To create a linking target for a value target element that represents a method 'F' with one argument 1 of the
        /// object 'O', use the value target with the 'TargetComponent' set to the object 'O' and 'TargetPath' set to 'MF_(1)'.</para>
        /// </remarks>
        [NotNull, SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static LinkingTarget Create([NotNull] ValueTarget valueTarget)
        {
            Contract.Requires<ArgumentNullException>(valueTarget != null);
            // TargetComponent is the object the path is walked from; without it there is nothing
            // to evaluate the segments against.
            Contract.Requires<ArgumentException>(valueTarget.TargetComponent != null);

            object targetObject = valueTarget.TargetComponent;
            IEnumerable<ElementPathSegment> targetPathSegments = valueTarget.MakeElementPathSegments();

            LinkingTarget linkingTarget = Create(targetObject, targetPathSegments);

            return linkingTarget;
        }

        /// <summary>
        /// Creates event arguments that carry the data, and the target object if its type is known.
        /// </summary>
        [NotNull, SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        protected static DataEventArgs CreateEventArgs([NotNull] Type dataType, [CanBeNull] Type targetType,
            [CanBeNull] object data, [CanBeNull] object targetObject)
        {
            if (dataType == null) throw new ArgumentNullException("dataType");

            // With no known target type the single-argument DataEventArgs is used; otherwise the
            // two-argument form also types the target object. For example, dataType int and
            // targetType Form give DataEventArgs<int, Form>.
            Type genericTypeDefinition = (targetType == null) ? typeof(DataEventArgs<>) : typeof(DataEventArgs<,>);
            Type[] typeArguments = (targetType == null) ? new[] { dataType } : new[] { dataType, targetType };
            Type eventArgsType = genericTypeDefinition.MakeGenericType(typeArguments);

            // Both data and targetObject are passed in each case, so each closed generic type must
            // have a constructor that accepts these two arguments.
            var eventArgs = (DataEventArgs)Activator.CreateInstance(eventArgsType, new[] { data, targetObject });
            return eventArgs;
        }

        /// <summary>
        /// Specifies the converter to be used when getting and setting the target values.
        /// </summary>
        [Description("Specifies the converter to be used when getting and setting the target values."),
         DefaultValue(null), SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [CanBeNull]
        public IDataConverter Converter { get; set; }

        /// <summary>
        /// The parameter to pass to the IDataConverter
        /// The default is null.
        /// </summary>
        [Description("The parameter to pass to the IDataConverter The default is null."),
         DefaultValue(null), SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_IDataConverter")]
        [CanBeNull]
        public object ConverterParameter { get; set; }

        /// <summary>
        /// The culture in which to evaluate the converter.
        /// </summary>
        [Description("The culture in which to evaluate the converter."),
         SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport"),
         SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable"),
         InvalidValue(null, typeof (ArgumentNullException))]
        [NotNull]
        public CultureInfo Culture
        {
            get { return this.culture; }
            set
            {
                Contract.Requires(value != null);
                this.culture = value;
            }
        } private CultureInfo culture;

        /// <summary>
        /// A string that specifies how to format the linked value.
        /// A null reference means no formatting.
        /// </summary>
        [Description("A string that specifies how to format the linked value. A null reference means no formatting."),
         DefaultValue(null)]
        [CanBeNull]
        public string StringFormat { get; set; }

        /// <summary>
        /// The type of the target object.
        /// </summary>
        [Description("The type of the target object."),
         DefaultValue(null), SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [CanBeNull]
        public Type TargetType { get; private set; }


        /// <summary>
        /// Protected core implementation of the ConversionFromTarget method.
        /// </summary>
        [CanBeNull]
        protected virtual object ConvertFromTarget([CanBeNull] object value, [NotNull] Type sourceType, [NotNull] Type destinationType)
        {
            Contract.Requires<ArgumentNullException>(sourceType != null);
            Contract.Requires<ArgumentNullException>(destinationType != null);

            object convertedValue;

            // Without a converter the value passes through the default chain; with one, the
            // converter's ConvertBack result is coerced to the destination type where possible and
            // otherwise returned as the converter produced it.
            if (this.Converter == null)
            {
                convertedValue = DefaultConvertFromTarget(value, sourceType, destinationType);
            }
            else
            {
                value = Converter.ConvertBack(value, this.ConverterParameter, this.Culture);
                if (!ObjectUtilities.ConvertTo(value, destinationType, out convertedValue))
                    convertedValue = value;
            }

            return convertedValue;
        }

        /// <summary>
        /// Protected core implementation of the ConversionToTarget method.
        /// </summary>
        [CanBeNull]
        protected virtual object ConvertToTarget([CanBeNull] object value, [NotNull] Type sourceType, [NotNull] Type destinationType)
        {
            Contract.Requires<ArgumentNullException>(sourceType != null);
            Contract.Requires<ArgumentNullException>(destinationType != null);

            object convertedValue;

            // The default chain is used only when neither a converter nor a format string is set;
            // either one alone moves the value onto the explicit path below.
            if (this.Converter == null && this.StringFormat == null)
            {
                convertedValue = DefaultConvertToTarget(value, sourceType, destinationType);
            }
            else
            {
                if (this.Converter != null)
                {
                    // The converter runs before formatting, so StringFormat is applied to the
                    // converted value, not to the raw source value.
                    value = Converter.Convert(value, this.ConverterParameter, this.Culture);
                }

                if (this.StringFormat != null)
                {
                    // The value is passed as format argument {0} and its runtime type as {1}; a
                    // null value gives a null type. For example, the format "{0:N2}" with 3.5 in
                    // an en-US culture gives "3.50".
                    value = string.Format(this.Culture, this.StringFormat, value, value == null ? null : value.GetType());
                }

                if (!ObjectUtilities.ConvertTo(value, destinationType, out convertedValue))
                    convertedValue = Convert.ChangeType(value, destinationType, this.Culture);
            }

            return convertedValue;
        }

        /// <summary>
        /// Default implementation of conversion of the source value to target data type.
        /// </summary>
        [CanBeNull, SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        protected object DefaultConvertFromTarget([CanBeNull] object value, [NotNull] Type sourceType, [NotNull] Type destinationType)
        {
            Contract.Requires<ArgumentNullException>(sourceType != null);
            Contract.Requires<ArgumentNullException>(destinationType != null);

            object convertedValue;

            // If System.Convert supports the conversion, use it.
            if (ObjectUtilities.ConvertTo(value, destinationType, out convertedValue))
                return convertedValue;

            // If a type converter is provided that supports the conversion, use it.
            var destinationConverter = TypeDescriptor.GetConverter(destinationType);
            // The converter is looked up for the destination type, so it is asked whether it can
            // build itself from the source type.
            if (destinationConverter.CanConvertFrom(sourceType))
                return destinationConverter.ConvertFrom(value);

            // As a last resort, try the plain ChangeType method
            return Convert.ChangeType(value, destinationType, Culture);
        }

        /// <summary>
        /// Default implementation of conversion of the source value to target data type.
        /// </summary>
        [CanBeNull]
        protected static object DefaultConvertToTarget([CanBeNull] object value, [NotNull] Type sourceType, [NotNull] Type destinationType)
        {
            Contract.Requires<ArgumentNullException>(sourceType != null);
            Contract.Requires<ArgumentNullException>(destinationType != null);

            object convertedValue;

            // If System.Convert supports the conversion, use it.
            if (ObjectUtilities.ConvertTo(value, destinationType, out convertedValue))
                return convertedValue;

            // If a type converter is provided that supports the conversion, use it.
            var sourceConverter = TypeDescriptor.GetConverter(sourceType);
            // The lookup is reversed here: the source type's converter is asked whether it can
            // produce the destination type.
            if (sourceConverter.CanConvertTo(destinationType))
                return sourceConverter.ConvertTo(value, destinationType);

            // When nothing can convert the value it is returned unchanged, and the reflective set
            // that follows decides whether it fits.
            return value;
        }
    }
}

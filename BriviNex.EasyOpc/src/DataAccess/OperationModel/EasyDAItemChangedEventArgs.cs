using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Data;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;

namespace BriviNex.EasyOpc.DataAccess.OperationModel
{
    #region +EasyDAItemChangedEventArgs
    /// <summary>
    /// Provides data for the <see cref="EasyDAClient.ItemChanged"/> event.
    /// </summary>
    [Serializable]
    [ComVisible(true)]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_EasyDAClient")]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_ItemChanged")]
    [Guid("B93B886F-19E6-4049-9731-2E1DEEC5E0CD")]
    [System.CLSCompliant(true)]
    [ComDefaultInterface(typeof(_EasyDAItemChangedEventArgs))]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Description("Provides data for the EasyDAClient.ItemChanged event.")]
    [Designable]
    [MembersFrom(typeof(_OperationEventArgs))]
    [Instances("BriviNex.EasyOpcClassicFactory.DataAccess.OperationModel.EasyDAItemChangedEventArgsInstances, BriviNex.EasyOpcClassicFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ClassInterface(ClassInterfaceType.None)]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")] // Reason: Default constructor is required.
    public class EasyDAItemChangedEventArgs : OperationEventArgs, _EasyDAItemChangedEventArgs
    {
        #region Construction

        /// <summary>
        /// Initializes a new instance of this type.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyDAItemChangedEventArgs()
            : this(DefaultArguments, 0)
        {
        }

        /// <summary>
        /// Initializes a new instance of this type as a copy of an existing one.
        /// </summary>
        /// <param name="eventArgs">The existing instance to initialize new instance with.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public EasyDAItemChangedEventArgs([NotNull] EasyDAItemChangedEventArgs eventArgs)
            : base(eventArgs)
        {
            // The base copy runs first, so Exception and ErrorCode come from it; only the members
            // declared here are copied below.
            Contract.Requires<ArgumentNullException>(eventArgs != null, "eventArgs");

            // The subscription arguments are copied into a new object, so a change to the source's
            // arguments does not reach this instance. Handle and Vtq are assigned as they are.
            Arguments = new EasyDAItemSubscriptionArguments(eventArgs.Arguments);
            Handle = eventArgs.Handle;
            // Assigning through the property runs CheckVtq, so a derived type's check also applies
            // to the copied value.
            Vtq = eventArgs.Vtq;
        }

        /// <summary>
        /// Initializes a new instance of this type with specified predetermined contents.
        /// </summary>
        /// <param name="arguments">Arguments that were used to subscribe to an item in an OPC-DA server.</param>
        /// <param name="handle">Item handle returned by the EasyDAClient.SubscribeItem method.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public EasyDAItemChangedEventArgs([NotNull] EasyDAItemSubscriptionArguments arguments, int handle)
        {
            // Vtq is not set here and stays null until a change arrives or it is assigned.
            Contract.Requires<ArgumentNullException>(arguments != null, "arguments");

            // The argument object is kept as given, not copied, so the caller and this instance
            // share it.
            Arguments = arguments;
            Handle = handle;
        }

        #endregion

        #region Comparison

        /// <summary>
        /// Indicates whether the values of two specified EasyDAItemChangedEventArgs objects are equal.
        /// </summary>
        /// <param name="eventArgs1">The first object to compare.</param>
        /// <param name="eventArgs2">The second object to compare.</param>
        /// <returns></returns>
        public static bool operator ==([CanBeNull] EasyDAItemChangedEventArgs eventArgs1, [CanBeNull] EasyDAItemChangedEventArgs eventArgs2)
        {
            // The same reference, or both null, counts as equal. This test must come before the
            // null test below.
            if (ReferenceEquals(eventArgs1, eventArgs2))
                return true;
            // Exactly one side is null here, so the instances cannot be equal and Equals is never
            // called on null.
            if (ReferenceEquals(eventArgs1, null) || ReferenceEquals(eventArgs2, null))
                return false;
            return eventArgs1.Equals(eventArgs2);
        }

        /// <summary>
        /// Indicates whether the values of two specified EasyDAItemChangedEventArgs objects are not equal.
        /// </summary>
        /// <param name="eventArgs1">The first object to compare.</param>
        /// <param name="eventArgs2">The second object to compare.</param>
        /// <returns></returns>
        public static bool operator !=([CanBeNull] EasyDAItemChangedEventArgs eventArgs1, [CanBeNull] EasyDAItemChangedEventArgs eventArgs2)
        {
            // Defined through == so the two operators cannot disagree.
            return !(eventArgs1 == eventArgs2);
        }

        /// <summary>
        /// Explicitly converts an EasyDAItemChangedEventArgs object to a DAVtqResult object.
        /// </summary>
        /// <param name="eventArgs">The event arguments to convert from.</param>
        /// <returns></returns>
        [ContractAnnotation("null => null; notnull => notnull")]
        [CanBeNull]
        public static explicit operator DAVtqResult([CanBeNull] EasyDAItemChangedEventArgs eventArgs)
        {
            // These conditions repeat those of ToDAVtqResult, so an invalid input fails here and
            // not inside the conversion.
            Contract.Requires<ArgumentException>(eventArgs == null || eventArgs.Exception == null || eventArgs.ErrorCode <= 0, "When the event arguments are not a null reference, and their Exception is not a null reference either, the error code must be negative or zero.");
            Contract.Requires<ArgumentException>(eventArgs == null || eventArgs.Exception != null || eventArgs.Vtq != null, "When the event arguments are not a null reference, and their Exception is a null reference, the VTQ must not be null.");

            var result = ToDAVtqResult(eventArgs);
            return result;
        }

        /// <summary>
        /// Returns a DAVtqResult object corresponding to the EasyDAItemChangedEventArgs object.
        /// </summary>
        /// <param name="eventArgs">The event arguments to convert from.</param>
        /// <returns></returns>
        [ContractAnnotation("null => null; notnull => notnull")]
        // ReSharper disable RedundantNameQualifier
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        // ReSharper restore RedundantNameQualifier
        [CanBeNull]
        public static DAVtqResult ToDAVtqResult([CanBeNull] EasyDAItemChangedEventArgs eventArgs)
        {
            Contract.Requires<ArgumentException>(eventArgs == null || eventArgs.Exception == null || eventArgs.ErrorCode <= 0, "When the event arguments are not a null reference, and their Exception is not a null reference either, the error code must be negative or zero.");
            Contract.Requires<ArgumentException>(eventArgs == null || eventArgs.Exception != null || eventArgs.Vtq != null, "When the event arguments are not a null reference, and their Exception is a null reference, the VTQ must not be null.");

            // A null input gives a null result, as the contract annotation states.
            if (eventArgs == null)
                return null;
            // Exception takes priority: the result carries the error and ErrorCode, and Vtq is
            // ignored even if it is set.
            if (eventArgs.Exception != null)
                return new DAVtqResult(eventArgs.Arguments.State, eventArgs.Exception, eventArgs.ErrorCode);
            // Reached only when Exception is null, and the preconditions then require a non-null
            // Vtq.
            return new DAVtqResult(eventArgs.Arguments.State, eventArgs.Vtq);
        }

        #endregion

        #region Other static members

        /// <summary>
        /// Gets the arguments with default values.
        /// </summary>
        /// <value></value>
        [NotNull]
        protected static EasyDAItemSubscriptionArguments DefaultArguments => new EasyDAItemSubscriptionArguments();

        #endregion

        #region Public instance properties

        /// <summary>
        /// Arguments that were used to subscribe to an item in an OPC-DA server.
        /// </summary>
        [Description("Holds arguments that were used to subscribe to an item in an OPC-DA server.")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [ValidValues(typeof(EasyDAItemSubscriptionArguments))]
        [ValidValues("BriviNex.EasyOpcClassicFactory.DataAccess.OperationModel.EasyDAItemSubscriptionArgumentsInstances, BriviNex.EasyOpcClassicFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [PropertyBehavior(true)]
        public EasyDAItemSubscriptionArguments Arguments
        {
            get { return _arguments; }
            set
            {
                // Arguments is never null after a set, so Equals, GetHashCode and the conversion
                // to DAVtqResult can read it without a check.
                Contract.Requires<ArgumentNullException>(value != null, "value");
                _arguments = value;
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private EasyDAItemSubscriptionArguments _arguments;

        /// <summary>
        /// Item handle returned by the EasyDAClient.SubscribeItem method.
        /// </summary>
        /// <seealso cref="EasyDAClient.SubscribeItem"/>
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_EasyDAClient")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_SubscribeItem")]
        [Description("Gets the item handle returned by the EasyDAClient.SubscribeItem method.")]
        [DefaultValue(0)]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("There should be no need to use the handle from within the event handler.")]
        [PropertyBehavior(true)]
        public int Handle { get; set; }

        /// <summary>
        /// Gets the status info corresponding to the contents of the event arguments.
        /// </summary>
        [XmlIgnore]
        [Description("Status information corresponding to the contents of the event arguments.")]
        [DefaultValue(StatusInfo.Undetermined)]
        [ValidValue(StatusInfo.Undetermined)]
        [ValidValue(StatusInfo.Bad)]
        [ValidValue(StatusInfo.Uncertain)]
        [ValidValue(StatusInfo.Good)]
        public StatusInfo StatusInfo
        {
            get
            {
                // An error makes the status Undetermined even if a Vtq is also present.
                if (Exception != null)
                    return StatusInfo.Undetermined;
                // With no error and no Vtq, for example just after construction, nothing is known
                // about the status.
                if (Vtq == null)
                    return StatusInfo.Undetermined;
                return Vtq.Quality.StatusInfo;
            }
        }

        /// <summary>
        /// Gets the current (new) DAVtq (value, timestamp and quality) of the OPC item. Null reference when <see cref="OperationEventArgs.Exception"/> property is not null.
        /// </summary>
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_DAVtq")]
        [Description("Gets the current (new) DAVtq (value, timestamp and quality) of the OPC item. Null reference when Exception is not null.")]
        [DefaultValue(null)]
        [ValidValues("BriviNex.EasyOpcClassicFactory.DataAccess.DAVtqInstances, BriviNex.EasyOpcClassicFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [PropertyBehavior(true)]
        public DAVtq Vtq
        {
            get => _vtq;
            set
            {
                // The check runs before the field is written, so a value that CheckVtq rejects by
                // throwing never gets stored.
                CheckVtq(value);
                _vtq = value;
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [CanBeNull]
        private DAVtq _vtq;

        #endregion

        #region Public instance methods

        /// <summary>
        /// Compares two instances and returns an indication of their equality.
        /// </summary>
        /// <param name="obj">The instance to compare this instance to.</param>
        /// <returns>True if the instances are equal by value; false otherwise. Null references are never equal to anything.</returns>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            // The exact runtime types must match, so a base instance and a derived instance are
            // never equal, in either order.
            if (GetType() != obj.GetType())
                return false;

            var otherInstance = (EasyDAItemChangedEventArgs) obj;
            // Arguments and Vtq are compared with ==, so equality depends on the operators of
            // those types. If those operators compare references, two equal-looking instances will
            // differ.
            var areEqual =
                base.Equals(otherInstance)
                && (otherInstance.Arguments == Arguments)
                && (otherInstance.Vtq == Vtq)
                ;
            return areEqual;
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A 32-bit signed integer hash code.
        /// </returns>
        public override int GetHashCode()
        {
            // Arguments cannot be null here. Vtq can be null, which is why it goes through
            // ObjectUtilities.
            return base.GetHashCode()
                ^ Arguments.GetHashCode()
                ^ ObjectUtilities.GetHashCode(Vtq);
        }

        /// <summary>
        /// Returns a textual representation of the object.
        /// </summary>
        public override string ToString()
        {
            var result =
                string.Format(CultureInfo.CurrentCulture, "[{0}] ", Handle);
            // When there is an error, the text shows only the exception, without the "[handle] "
            // prefix built above. For example: "*** " followed by the exception text.
            if (Exception != null)
            {
                return string.Format(CultureInfo.CurrentCulture, "*** {0}", Exception);
            }
            if (Vtq != null)
            {
                // For example, handle 5 gives "[5] " followed by the Vtq text.
                return result + string.Format(CultureInfo.CurrentCulture, "{0}", Vtq);
            }
            return result + base.ToString();
        }

        #endregion

        #region Explicitly implemented members

        /// <summary>
        /// COM clients read the text form through this property, so it always matches ToString.
        /// </summary>
        string _EasyDAItemChangedEventArgs.DisplayString => ToString();

        #endregion

        #region Protected virtual methods

        /// <summary>
        /// Checks the specified VTQ and raises an exception if it is not considered valid.
        /// </summary>
        /// <param name="vtq">The VTQ to check.</param>
        protected virtual void CheckVtq([CanBeNull] DAVtq vtq)
        {
        }

        #endregion

        #region Other instance methods

        /// <summary>
        /// Hides the base member of the same name, so the designer's reset targets this class's
        /// Arguments.
        /// </summary>
        protected new void ResetArguments()
        {
            Arguments = DefaultArguments;
        }

        protected new bool ShouldSerializeArguments()
        {
            // DefaultArguments is a fresh instance each time, so this returns false only if ==
            // treats the two as equal by value.
            return Arguments != DefaultArguments;
        }

        // Declare explicit interface implementation, because it is required for COM visibility purposes.
        Type _EasyDAItemChangedEventArgs.GetType()
        {
            // Returns the runtime type, the same as object.GetType, for COM callers.
            return base.GetType();
        }

        #endregion

    }
    #endregion +EasyDAItemChangedEventArgs
}

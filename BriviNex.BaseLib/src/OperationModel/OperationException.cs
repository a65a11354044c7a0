using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.OperationModel
{
    /// <summary>
    /// Exceptions arising from performing operations.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_OperationException))]
    [CLSCompliant(true)]
    [Description("Exceptions arising from performing operations.")]
    [Guid("82ADE793-CBA7-4859-98F6-FC846DF49ACA")]
    [ComVisible(true)]
    [Serializable]
	[Designable]
    [Tester("BriviNex.UnitTestLib.Testers.ValidDataMemberTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances("BriviNex.BaseLibFactory.OperationModel.OperationExceptionInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
#pragma warning disable 618
    [TypeConverter(typeof(ExpandableObjectConverter))]
#pragma warning restore 618
    [MembersFrom(typeof(_Exception))]
    [SuppressMessage("BriviNex.Interoperability", "CX1429:ComInheritanceMembersFromAttribute", MessageId = "ManyInterfacesB")]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    public partial class OperationException : Exception
        , _OperationException
    {
        /// <summary>
        /// The default value for the code.
        /// </summary>
        public const int DefaultErrorCode = -1;

        /// <summary>
        /// Constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
        public OperationException()
            : this(DefaultErrorCode)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="errorCode">
        /// <see cref="ErrorCode"/>
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
        public OperationException(int errorCode)
            : this(GetDefaultMessage(errorCode), errorCode, null)
        {
            // Error codes here must be negative; the default message is built from the code before
            // this check runs.
            Contract.Requires<ArgumentOutOfRangeException>(errorCode < 0, "errorCode");
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="message">
        /// <see cref="P:System.Runtime.InteropServices._Exception.Message"/>
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public OperationException([NotNull][LocalizationRequired(true)] string message)
            : this(message, null)
        {
            // A message alone gets DefaultErrorCode, which is -1.
            Contract.Requires<ArgumentNullException>(message != null, "message");
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="message">
        /// <see cref="P:System.Runtime.InteropServices._Exception.Message"/>
        /// </param>
        /// <param name="innerException">
        /// <see cref="P:System.Runtime.InteropServices._Exception.InnerException"/>
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
        public OperationException([NotNull][LocalizationRequired(true)]string message, [CanBeNull] Exception innerException)
            : this(message, DefaultErrorCode, innerException)
        {
            // DefaultErrorCode of -1 satisfies the negative-code rule of the full constructor.
            Contract.Requires<ArgumentNullException>(message != null, "message");
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="message">
        /// <see cref="P:System.Runtime.InteropServices._Exception.Message"/>
        /// </param>
        /// <param name="errorCode">
        /// <see cref="ErrorCode"/>
        /// </param>
        public OperationException([NotNull] [LocalizationRequired(true)]string message, int errorCode)
            : this(message, errorCode, null)
        {
            Contract.Requires<ArgumentNullException>(message != null, "message");
            Contract.Requires<ArgumentOutOfRangeException>(errorCode < 0, "errorCode");
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="message">
        /// <see cref="P:System.Runtime.InteropServices._Exception.Message"/>
        /// </param>
        /// <param name="errorCode">
        /// <see cref="ErrorCode"/>
        /// </param>
        /// <param name="innerException">
        /// <see cref="P:System.Runtime.InteropServices._Exception.InnerException"/>
        /// </param>
        public OperationException([NotNull] [LocalizationRequired(true)]string message, int errorCode, [CanBeNull] Exception innerException)
            : base(message, innerException)
        {
            Contract.Requires<ArgumentNullException>(message != null, "message");
            // ErrorCode can only be set inside this class, so the negative range is fixed when the
            // object is built.
            Contract.Requires<ArgumentOutOfRangeException>(errorCode < 0, "errorCode");
            // This is the single place where a code reaches the property outside deserialization.
            ErrorCode = errorCode;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="info">
        /// <see cref="P:System.Exception.GetObjectData"/>
        /// </param>
        /// <param name="context">
        /// <see cref="P:System.Exception.GetObjectData"/>
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
        public OperationException([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            Contract.Requires<ArgumentNullException>(info != null, "info");
            // The key must match the one written in GetObjectData. The sign check above is not
            // repeated here, so a deserialized code is taken as stored.
            ErrorCode = info.GetInt32("ErrorCode");
        }

        /// <summary>
        /// Gets the default message.
        /// </summary>
        /// <param name="errorCode">Error code with which to correspond.</param>
        [NotNull]
        private static string GetDefaultMessage(int errorCode)
        {
            // The resource text is formatted with the current culture, so the message follows the
            // caller's locale at construction time.
            return String.Format(CultureInfo.CurrentCulture, Resource1.OperationException_GetDefaultMessage, errorCode);
        }

        /// <summary>
        /// The code of the error, if available.
        /// </summary>
        [Description("The code of the error, if available.")]
        [DefaultValue(DefaultErrorCode)]
        [ValidValue(DefaultErrorCode)]
        [ValidValue(-2)]
        [ValidValue(Int32.MinValue)]
        public int ErrorCode
        {
            // The private setter means only constructors assign the code. The value never changes
            // after construction.
            get;
            private set;
        }

        /// <summary>
        /// When overridden in a derived class, sets the <see cref="SerializationInfo"/> with information about the exception.
        /// </summary>
        /// <param name="info">
        /// The <see cref="T:System.Runtime.Serialization.SerializationInfo"/> that holds the serialized object data about the exception being thrown.
        /// </param>
        /// <param name="context">
        /// The <see cref="T:System.Runtime.Serialization.StreamingContext"/> that contains contextual information about the source or destination.
        /// </param>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SecurityCritical]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            // GetObjectData may be called with a null info, so it is checked before anything is
            // written.
            Contract.Requires(info != null);

            // The base exception data is written first. "ErrorCode" is then added under the exact
            // key that the serialization constructor reads back.
            base.GetObjectData(info, context);
            info.AddValue("ErrorCode", ErrorCode);
        }
        #region _OperationException interface implementation
        /// <summary>
        /// <see cref="P:System.Exception.ToString"/>
        /// </summary>
        string _OperationException.DisplayString
        {
            // COM clients get the full Exception.ToString text, which includes the type name,
            // message and stack trace.
            get { return this.ToString(); }
        }
        #endregion // _OperationException interface implementation
    }
}

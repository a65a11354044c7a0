/*
 * An exception for failed OPC operations, built on OperationException and exposed to COM through
 * _OpcException. Error codes are always negative: the two Create overloads check this with
 * explicit throws, and the constructors that take a code check it with contracts.
 * Create(Exception) supplies -1 and delegates to Create(int, Exception), which formats a localized
 * message from the code and the Source of the innermost exception. A private serialization
 * constructor lets instances be rebuilt from SerializationInfo, and COM clients read the full text
 * through DisplayString.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.OperationModel
{
    /// <summary>
    /// Exceptions arising from OPC operations.
    /// </summary>
    [Serializable]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_OpcException))]
    [Guid("852E50A5-46D1-46F6-8F03-361925E491CE")]
    [DesignableAttribute]
    [System.ComponentModel.Description("Exceptions arising from OPC operations.")]
    [Instances("BriviNex.EasyOpcClassicFactory.OperationModel.OpcExceptionInstances, " + AssemblyNames.EasyOpcClassicFactory)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, " + BriviNex.BaseLib.AssemblyNames.UnitTestLib)]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, " + BriviNex.BaseLib.AssemblyNames.UnitTestLib)]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, " + BriviNex.BaseLib.AssemblyNames.UnitTestLib)]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, " + BriviNex.BaseLib.AssemblyNames.UnitTestLib)]
    [Tester("BriviNex.UnitTestLib.Testers.ValidDataMemberTester, " + BriviNex.BaseLib.AssemblyNames.UnitTestLib)]
    [SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
    [SuppressMessage("Microsoft.Interoperability", "CA1409:ComVisibleTypesShouldBeCreatable")]
    [CLSCompliant(true)]
    public sealed class OpcException : OperationException, _OpcException
    {
        // ----------------------------------------
        // Factory methods
        // ----------------------------------------

        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        [NotNull]
        public static OpcException Create([NotNull] Exception innerException)
        {
            if (innerException == null)
                throw new ArgumentNullException("innerException");

            // -1 is the default code and meets the negative-code rule of the two-argument
            // overload.
            OpcException result = Create(-1, innerException);
            return result;
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        [NotNull]
        public static OpcException Create(int errorCode, [NotNull] Exception innerException)
        {
            // Zero and positive codes are rejected: for example, 0 throws here and -1 passes.
            if (errorCode >= 0)
                throw new ArgumentOutOfRangeException("errorCode");

            if (innerException == null)
                throw new ArgumentNullException("innerException");

            // GetBaseException follows the InnerException chain to the innermost exception, and
            // that exception's Source names where the failure started. The code and that Source
            // fill the resource format in the current culture, and a null Source is formatted as
            // empty text.
            string message = string.Format(CultureInfo.CurrentCulture, Resource1.opcOperationFailureFormat,
                errorCode, innerException.GetBaseException().Source);

            var result = new OpcException(message, errorCode, innerException);
            return result;
        }


        // ----------------------------------------
        // CLI constructors
        // ----------------------------------------

        [SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
        public OpcException()
        { }


        /// <summary>
        /// Message-only constructor; the error code is left to the base class.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
        public OpcException([LocalizationRequired(true)] [NotNull] string message)
            : base(message)
        {
            // Contract.Requires<TException> throws ArgumentNullException when the message is null.
            Contract.Requires<ArgumentNullException>(message != null);
        }


        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
        public OpcException([NotNull] [LocalizationRequired(true)] string message, [CanBeNull] Exception innerException)
            : base(message, innerException)
        {
            Contract.Requires<ArgumentNullException>(message != null);
            // An OpcException may not wrap another OpcException, so this type is never nested
            // inside itself.
            Contract.Requires(!(innerException is OpcException));
        }


        public OpcException([NotNull] [LocalizationRequired(true)] string message, int errorCode)
            : base(message, errorCode)
        {
            Contract.Requires<ArgumentNullException>(message != null);
            // Same negative-code rule as Create, enforced by contract and not by an explicit
            // throw.
            Contract.Requires<ArgumentOutOfRangeException>(errorCode < 0);
        }


        public OpcException([NotNull] [LocalizationRequired(true)] string message, int errorCode, [CanBeNull] Exception innerException)
            : base(message, errorCode, innerException)
        {
            Contract.Requires<ArgumentNullException>(message != null);
            // A zero or positive code fails this contract even when an inner exception is given.
            Contract.Requires<ArgumentOutOfRangeException>(errorCode < 0);
        }


        // ----------------------------------------
        // Serialization support
        // ----------------------------------------

        // ReSharper disable once UnusedMember.Local
        private OpcException([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }


        // ----------------------------------------
        // _OpcException implementation
        // ----------------------------------------
        string _OpcException.DisplayString
        {
            // Exception.ToString includes the type, message, inner exceptions and stack trace, so
            // COM clients get more than Message.
            get { return this.ToString(); }
        }
    }
}

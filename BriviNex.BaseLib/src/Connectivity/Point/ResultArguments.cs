using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using System.Diagnostics.Contracts;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;


namespace BriviNex.BaseLib.Connectivity.Point
{

/// <summary>
/// Generic exception input and output arguments.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
[Designable(true)]
[Tester("BriviNex.UnitTestLib.Testers.ValidDataMemberTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
public class ResultArguments
{
    #region Construction

    /// <summary>
    /// Default constructor.
    /// </summary>
    public ResultArguments()
    {
        // The field starts as an empty string, not null, so ErrorMessage never returns null, even
        // before anything has been assigned.
        _errorMessage = "";
    }

    #endregion


    #region Public Properties

    /// <summary>
    /// Gets or sets the value of the <see cref="P:ErrorCode" /> property.
    /// </summary>
    /// <returns>
    /// The number that is used by a server, when reporting an error condition. In instances where no error has occurred, this property is typically set to 0.
    /// </returns>
    [DefaultValue(0)]
    [ArgumentDirections(ArgumentDirections.Result)]
    [PropertyBehavior(true)]
    [Category("Result")]
    [Description("Gets or sets the numerical error code of the error.")]
    public int ErrorCode
    {
        // Zero is the default and is normally read as no error, so success cases need not set
        // this.
        get;

        set;
    }

    /// <summary>
    /// Gets or sets the value of the <see cref="P:ErrorMessage" /> property.
    /// </summary>
    /// <returns>
    /// The message that describes the error that has occurred.
    /// The default is an empty string ("").
    /// </returns>
    /// <exception cref="T:System.ArgumentNullException">
    /// <paramref name="value" /> is null.
    /// </exception>
    [Category("Result")]
    [Description("Gets or sets a message that describes the current exception.")]
    [ArgumentDirections(ArgumentDirections.Result)]
    [NotNull]
    [DefaultValue("")]
    [PropertyBehavior(true)]
    [InvalidValue(null, typeof(ArgumentNullException))]
    public string ErrorMessage
    {
        get
        {
            return _errorMessage;
        }

        set
        {
            // Null is rejected here so the empty-string default holds. Clearing a message means
            // assigning "", not null.
            Contract.Requires<ArgumentNullException>(value != null, "value");

            _errorMessage = value;
        }
    }

    /// <summary>
    /// Gets or sets the information about an exception.
    /// The default is null.
    /// </summary>
    [Description("Gets or sets the information about the reason of the failure of the operation.")]
    [Category("Result")]
    [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable",
        Justification = "Nothing relevant can be done in the Property Grid with the exception.")]
    [CanBeNull]
    [ArgumentDirections(ArgumentDirections.Result)]
    [DefaultValue(null)]
    [PropertyBehavior(true)]
    public Exception Exception
    {
        // Null means no exception was captured. A nonzero ErrorCode or a nonempty message may
        // still report a failure without one.
        get;

        set;
    }

    #endregion


    #region Public Methods

    /// <summary>
    /// Assigns the properties from another instance.
    /// </summary>
    /// <param name="eventArgs">The event argument that provides the values.</param>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public void Assign([NotNull] OperationEventArgs eventArgs)
    {
        // Only the argument itself must be non-null. Its ErrorMessage may be null and is replaced
        // with "" below.
        Contract.Requires<ArgumentNullException>(eventArgs != null, "eventArgs");

        Exception = eventArgs.Exception;
        ErrorCode = eventArgs.ErrorCode;
        // The fallback to "" is needed because the ErrorMessage setter throws on null.
        ErrorMessage = eventArgs.ErrorMessage ?? "";
    }

    /// <summary>
    /// Assigns the properties from another instance.
    /// </summary>
    /// <param name="operationResult">The operation result that provides the values.</param>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public void Assign([NotNull] OperationResult operationResult)
    {
        Contract.Requires<ArgumentNullException>(operationResult != null, "operationResult");

        Exception = operationResult.Exception;
        ErrorCode = operationResult.ErrorCode;
        // Same fallback as in the OperationEventArgs overload, to keep ErrorMessage non-null.
        ErrorMessage = operationResult.ErrorMessage ?? "";
    }

    #endregion


    #region Private Fields

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string _errorMessage;

    #endregion
}

}

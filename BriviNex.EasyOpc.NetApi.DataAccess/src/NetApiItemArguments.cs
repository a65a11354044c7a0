namespace BriviNex.EasyOpc.NetApi.DataAccess
{
using System;
using System.Security;
using JetBrains.Annotations;
using Opc;
using Opc.Da;
using BriviNex.BaseLib;
using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.OperationModel;
using BriviNex.EasyOpc.DataAccess;
using BriviNex.EasyOpc.DataAccess.OperationModel;

/// <summary>
/// Defines an item to be read or written within the operation and its associated <see cref="State"/>.
/// </summary>
[SecuritySafeCritical]
internal class NetApiItemArguments
{
    [CanBeNull]
    private OperationResult _result;

    /// <summary>
    /// Initializes a new instance of the <see cref="NetApiItemArguments"/> class,
    /// where the actual type of __requestedDataType__ or sending value is not known at compile time.
    /// </summary>
    /// <param name="nodeDescriptor">
    /// The descriptor that specifies the item to be read or written.
    /// </param>
    /// <param name="state">
    /// The user-defined state to be associated with this read or write operation.
    /// </param>
    public NetApiItemArguments([NotNull] DANodeDescriptor nodeDescriptor, [CanBeNull] object state)
    {
        // The identifier gets this instance, tying it back to these arguments.
        ItemValue = new ItemValue(NetApiEasyToOpcNetApi.ToItemIdentifier(nodeDescriptor, this));

        var itemDescriptor = nodeDescriptor as DAItemDescriptor;
        // An empty requested type, or one mapping to object, leaves ReqType null so the server
        // picks the type.
        if (itemDescriptor != null && itemDescriptor.RequestedDataType != VarTypes.Empty)
        {
            Type type = VarTypeUtilities.TypeFromVarType(itemDescriptor.RequestedDataType);
            if (type != typeof(object))
                ReqType = type;
        }

        State = state;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="NetApiItemArguments"/> class to read a value.
    /// The actual type of __requestedDataType__ is not known at compile time.
    /// </summary>
    /// <param name="nodeDescriptor">
    /// The descriptor that specifies the item to be read or written.
    /// </param>
    /// <param name="readParameters">
    /// The parameters for the _read_ operation.
    /// </param>
    /// <param name="state">
    /// The user-defined state to be associated with this read or write operation.
    /// </param>
    public NetApiItemArguments([NotNull] DANodeDescriptor nodeDescriptor, [NotNull] DAReadParameters readParameters, [CanBeNull] object state)
        : this(nodeDescriptor, state)
    {
        // Device is sent as a maximum age of 0, Cache as no age at all, and ByValueAge as the
        // caller's age; any other source leaves the age unspecified.
        switch (readParameters.DataSource)
        {
            case DADataSource.ByValueAge:
                ValueAge = readParameters.ValueAge;
                ValueAgeSpecified = true;
                break;
            case DADataSource.Cache:
                ValueAgeSpecified = false;
                break;
            case DADataSource.Device:
                ValueAge = 0;
                ValueAgeSpecified = true;
                break;
        }
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="NetApiItemArguments"/> class to write a value.
    /// The actual type of __requestedDataType__ or sending value is not known at compile time.
    /// </summary>
    /// <param name="nodeDescriptor">
    /// The descriptor that specifies the item to be read or written.
    /// </param>
    /// <param name="state">
    /// The user-defined state to be associated with this read or write operation.
    /// </param>
    /// <param name="value">
    /// The binary data value of the item to be written.
    /// </param>
    public NetApiItemArguments([NotNull] DANodeDescriptor nodeDescriptor, [CanBeNull] object state, [NotNull] DAVtq value)
        : this(nodeDescriptor, state)
    {
        NetApiEasyToOpcNetApi.SetItemValueByDAVtq(ItemValue, value);
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="NetApiItemArguments"/> class to write a value.
    /// The actual type of __requestedDataType__ or sending value is known at compile time.
    /// </summary>
    /// <param name="nodeDescriptor">
    /// The descriptor that specifies the item to be read or written.
    /// </param>
    /// <param name="state">
    /// The user-defined state to be associated with this read or write operation.
    /// </param>
    /// <param name="DAValue">
    /// The DA value of the item to be written.
    /// </param>
    public NetApiItemArguments([NotNull] DANodeDescriptor nodeDescriptor, [CanBeNull] object state, [CanBeNull] object DAValue)
        : this(nodeDescriptor, state)
    {
        NetApiEasyToOpcNetApi.SetItemValueByValue(ItemValue, NetApiEasyToOpcNetApi.ToNetApiValue(DAValue));
    }

    /// <summary>
    /// Gets the result of the operation.
    /// </summary>
    /// <param name="noResultErrorCode">
    /// The error code of the exception which added to the __result__ when there is no exception resulted during operation.
    /// </param>
    /// <returns>
    /// A <see cref="OperationResult"/> instance.
    /// </returns>
    [NotNull]
    public OperationResult Result(int noResultErrorCode)
    {
        // With no result set yet, the item counts as not returned and the given error code is
        // used.
        return _result ?? NetApiEasyToOpcNetApi.ToOperationResult(null, State,
            null, noResultErrorCode, true);
    }

    /// <summary>
    /// Gets the <see cref="ItemValue"/> instance representing the item and its value.
    /// </summary>
    [NotNull]
    public ItemValue ItemValue { get; private set; }

    /// <summary>
    /// Gets requested data type of the item value.
    /// </summary>
    [CanBeNull]
    public Type ReqType { get; private set; }

    /// <summary>
    /// Gets the maximum age of the value to be read.
    /// Used only when __ValueAgeSpecified__ is true.
    /// </summary>
    public int ValueAge { get; private set; }

    /// <summary>
    /// Whether the __ValueAge__ property is specified.
    /// </summary>
    public bool ValueAgeSpecified { get; private set; }

    /// <summary>
    /// Gets a state object specified by the user.
    /// </summary>
    [CanBeNull]
    public object State { get; private set; }

    /// <summary>
    /// Determines whether the instance is done.
    /// </summary>
    public bool Done { get; private set; }

    /// <summary>
    /// Sets the reference to result of the unsuccessful operation.
    /// </summary>
    /// <param name="e">
    /// The <see cref="System.Exception"/> instance describing the reason of the unsuccessful operation.
    /// </param>
    /// <param name="operationErrorCode">
    /// The value of operation error code.
    /// </param>
    public void SetResult([NotNull] System.Exception e, int operationErrorCode)
    {
        _result = NetApiEasyToOpcNetApi.ToOperationResult(null, State, e, operationErrorCode,
            false);
        // Unlike the other overloads, this marks the argument Done even though it failed, so it is
        // never retried.
        Done = true;
    }

    /// <summary>
    /// Sets the reference to result of the operation.
    /// </summary>
    /// <param name="result">
    /// The result which contains the success code represents the operation result.
    /// </param>
    /// <param name="e">
    /// The <see cref="System.Exception"/> instance describing the reason of the unsuccessful operation, or a null.
    /// </param>
    /// <param name="operationErrorCode">
    /// The error code of the exception which added to the __result__ when an exception is caught during operation.
    /// </param>
    public void SetResult([CanBeNull] Opc.IResult result, [CanBeNull] System.Exception e, int operationErrorCode)
    {
        _result = NetApiEasyToOpcNetApi.ToOperationResult(result, State, e, operationErrorCode,
            false);
        // A failed result leaves Done false, so the argument is sent again if it is retried.
        if (Succeeded)
            Done = true;
    }

    /// <summary>
    /// Sets the reference to result of the operation with an item value parameter.
    /// </summary>
    /// <param name="result">
    /// The result which contains the success code represents the operation result.
    /// </param>
    /// <param name="e">
    /// The <see cref="System.Exception"/> instance describing the reason of the unsuccessful operation, or a null.
    /// </param>
    /// <param name="operationErrorCode">
    /// The error code of the exception which added to the __result__ when an exception is caught during operation.
    /// </param>
    /// <param name="itemNotReturned">
    /// Whether the item value is not returned</param>
    public void SetResult([CanBeNull] Opc.IResult result, [CanBeNull] System.Exception e, int operationErrorCode, bool itemNotReturned)
    {
        _result = NetApiEasyToOpcNetApi.ToOperationResult(result, State, e, operationErrorCode,
            itemNotReturned);
        if (Succeeded)
            Done = true;
    }

    /// <summary>
    /// Sets the reference to result of the operation with the value parameter.
    /// </summary>
    /// <param name="value">
    /// The value which the operation read, even it was not successful.
    /// </param>
    /// <param name="result">
    /// The <see cref="Opc.IResult"/> instance representing the result of the operation.
    /// </param>
    /// <param name="e">
    /// The <see cref="System.Exception"/> instance describing the reason of the unsuccessful operation, or a null.
    /// </param>
    /// <param name="operationErrorCode">
    /// The error code of the exception which added to the __result__ when an exception is caught during operation.
    /// </param>
    public void SetValueResult([CanBeNull] object value, [NotNull] Opc.IResult result, [CanBeNull] System.Exception e, int operationErrorCode)
    {
        _result = NetApiEasyToOpcNetApi.ToOperationResult(result, State, e, operationErrorCode,
            false);
        // The value is stored even when the result failed.
        NetApiEasyToOpcNetApi.SetItemValueByValue(ItemValue, value);
        if (Succeeded)
            Done = true;
    }

    /// <summary>
    /// Sets the reference to result of the operation with the valueResult parameter.
    /// </summary>
    /// <param name="itemValueResult">
    /// The <see cref="Opc.Da.ItemValueResult"/> which contains the value read by the operation,
    /// even it was not successful.
    /// </param>
    /// <param name="setDoneOnlyIfGood">
    /// true, if the __Done__ property to be set only if the tuple __itemValueResult__ and
    /// __e__ has both a good result and a good quality; In other words, when this parameter
    /// is true, the __Done__ property is set on success, but when this parameter is false,
    /// the __Done__ property is set regardless of __e__ and __itemValueResult__.
    /// </param>
    /// <param name="setExceptionIfNoGoodQuality">
    /// true, if the exception to be set when a result is good but has no good quality.
    /// </param>
    /// <param name="e">
    /// The <see cref="System.Exception"/> instance describing the reason of the unsuccessful operation, or a null.
    /// </param>
    /// <param name="operationErrorCode">
    /// The error code of the exception which added to the __result__ when an exception is caught during operation.
    /// </param>
    public void SetValueResult([CanBeNull] ItemValueResult itemValueResult, bool setDoneOnlyIfGood, bool setExceptionIfNoGoodQuality,
        [CanBeNull] System.Exception e, int operationErrorCode)
    {
        _result = NetApiEasyToOpcNetApi.ToOperationResult(itemValueResult, State, e, operationErrorCode, false);
        // A null result leaves the previous ItemValue, keeping the identifier for the next read
        // pass.
        if (itemValueResult != null)
            ItemValue = itemValueResult;

        // Done is set only when a result came back; an exception alone keeps the argument open for
        // retry.
        if (Succeeded && (itemValueResult != null))
        {
            if (setDoneOnlyIfGood)
            {
                // An unspecified quality counts as not good.
                if (itemValueResult.QualitySpecified && NetApiEasyToOpcNetApi.IsGoodQuality(itemValueResult.Quality))
                    Done = true;
            }
            else
            {
                Done = true;
            }

            if (setExceptionIfNoGoodQuality)
            {
                if (!itemValueResult.QualitySpecified || !NetApiEasyToOpcNetApi.IsGoodQuality(itemValueResult.Quality))
                {
                    // Replaces a good result with a failure while Done may already be true, so a
                    // not-done item waiting for good quality also carries this error until a later
                    // pass clears it.
                    _result = NetApiEasyToOpcNetApi.ToOperationResult(null, State, new NetApiException(
                        Resource1.NetApiItemArgument_NotReturnedGoodQuality_Text), operationErrorCode, false);
                }
            }
        }
    }

    /// <summary>
    /// Returns whether the operation on the item is successful or not.
    /// </summary>
    public bool Succeeded
    {
        get
        {
            return (_result != null) && _result.Succeeded;
        }
    }
}
}

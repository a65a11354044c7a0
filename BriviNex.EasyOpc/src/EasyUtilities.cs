using System;
using System.Diagnostics.CodeAnalysis;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.OperationModel;
using BriviNex.EasyOpc.OperationModel;

namespace BriviNex.EasyOpc
{
    #region +EasyUtilities
    /// <summary>
    /// Provides a set of utilities for the BriviNex EasyOPC Library.
    /// </summary>
    internal static class EasyUtilities
    {
        public static void CheckSuccess([NotNull] OperationResult operationResult)
        {
            // A result without an Exception is treated as success whatever its ErrorCode is. The
            // operationResult itself is assumed non-null.
            Exception exception = operationResult.Exception;
            if (exception != null)
            {
                // The error code and the original exception are passed on together, so the caller
                // gets both.
                throw OpcException.Create(operationResult.ErrorCode, exception);
            }
        }
    }
    #endregion +EasyUtilities
}  // namespace BriviNex.EasyOpc

/*
 * Runs batched OPC DA reads, writes and property queries against one server for the argument
 * objects that are not yet Done, and compares item identifiers by path and name. Each batch method
 * picks out the unresolved arguments and builds target API arrays whose positions match them. It
 * then calls the server once per pass and passes each argument its result at the same index, or
 * one shared exception. A null or wrongly sized result array from the server becomes an
 * OperationException, so results are never matched to the wrong argument.
 */
namespace BriviNex.EasyOpc.NetApi.DataAccess
{
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Security;
using JetBrains.Annotations;
using Opc;
using Opc.Da;
using BriviNex.BaseLib;
using BriviNex.BaseLib.OperationModel;

[SecuritySafeCritical]
internal static class OpcNetApiHelper
{
    /// <summary>
    /// When waitForGoodQuality is true, Done is set only for good-quality values, and the outer
    /// loop rereads the rest. When it is false, one pass is made and Done follows success alone.
    /// </summary>
    public static void ReadMultipleItemsFromOneServer(
        [NotNull] NetApiOpcDaServer server, [NotNull] NetApiItemArguments[] itemArguments,
        bool waitForGoodQuality, bool setExceptionIfNoGoodQuality, int operationErrorCode)
    {
        for (;;)
        {
            // Null entries are skipped here, and arguments already Done from an earlier pass are
            // left alone, so each pass shrinks the request to the items still pending.
            NetApiItemArguments[] unresolvedArguments = itemArguments.Where(itemArgument => (itemArgument != null) && !itemArgument.Done).ToArray();

            int argumentCount = unresolvedArguments.Length;
            if (argumentCount <= 0)
                return;

            // Type adaptation to the target API - do it once.
            var items = new Item[argumentCount];
            for (int i = 0; i < argumentCount; i++)
            {
                NetApiItemArguments argument = unresolvedArguments[i];
                // The ClientHandle is the index as an invariant-culture string, for example "0",
                // "1", "2" for three pending items, so it matches the position in the result
                // array.
                items[i] = new Item(argument.ItemValue)
                {
                    ClientHandle = i.ToString(CultureInfo.InvariantCulture),
                    ReqType = argument.ReqType,
                    MaxAge = argument.ValueAge,
                    MaxAgeSpecified = argument.ValueAgeSpecified,
                };
            }

            // Perform the operation
            System.Exception exception;
            ItemValueResult[] itemValueResults = server.Read(items.ToArray(), out exception);
            // Get/unify exception state
            if (exception == null)
            {
                // A missing or wrongly sized result array is turned into an exception so every
                // argument gets a failed result; with an exception the array is not indexed.
                if (itemValueResults == null)
                    exception = new OperationException(Resource1.OpcNetApiHelper_ReadMultipleItemsFromOneServer_NoResultsReturns_Text);
                else if (itemValueResults.Length != argumentCount) // Some server does this
                    exception = new OperationException(Resource1.OpcNetApiHelper_ReadMultipleItemsFromOneServer_ReturnsBadCountOfItems_Text);
            }

            // Set the results
            for (int i = 0; i < argumentCount; i++)
                unresolvedArguments[i].SetValueResult(
                    exception != null ? null : itemValueResults[i],
                    waitForGoodQuality, setExceptionIfNoGoodQuality, exception, operationErrorCode);

            // Without the good-quality wait, one read is enough; otherwise the loop goes on until
            // the filter above finds no argument left that is not Done.
            if (!waitForGoodQuality)
                return;
        }
    }

    /// <summary>
    /// Makes a single pass with no retry; each argument becomes Done only if SetResult sees a
    /// successful result.
    /// </summary>
    public static void WriteMultipleItemsFromOneServer(
        [NotNull] NetApiOpcDaServer server, [NotNull] NetApiItemArguments[] itemArguments,
        int operationErrorCode)
    {
        NetApiItemArguments[] unresolvedArguments = itemArguments.Where(itemArgument => (itemArgument != null) && !itemArgument.Done).ToArray();

        int argumentCount = unresolvedArguments.Length;
        if (argumentCount <= 0)
            return;

        // Type adaptation to the target API - do it once.
        var items = new ItemValue[argumentCount];
        for (int i = 0; i < argumentCount; i++)
        {
            // The argument's own ItemValue is put in the array, not a copy, so the ClientHandle
            // below is written onto the argument's object itself.
            items[i] = unresolvedArguments[i].ItemValue;
            items[i].ClientHandle = i.ToString(CultureInfo.InvariantCulture);
        }

        // Perform the operation
        System.Exception exception;
        IdentifiedResult[] identifiedResults = server.Write(items.ToArray(), out exception);
        // Get/unify exception state
        if (exception == null)
        {
            if (identifiedResults == null)
                exception = new OperationException(Resource1.OpcNetApiHelper_WriteMultipleItemsFromOneServer_NoResultsReturns_Text);
            else if (identifiedResults.Length != argumentCount) // Some server does this
                exception = new OperationException(Resource1.OpcNetApiHelper_WriteMultipleItemsFromOneServer_ReturnsBadCountOfItems_Text);
        }

        // Set the results
        for (int i = 0; i < argumentCount; i++)
            unresolvedArguments[i].SetResult(exception != null ? null : identifiedResults[i], exception, operationErrorCode);
    }

    // ReSharper disable once UnusedParameter.Global
    public static void GetMultiplePropertyValuesFromOneServer(
        [NotNull] NetApiOpcDaServer server, [NotNull] NetApiPropertyArguments[] propertyArguments,
        int operationErrorCode)
    {
        // Groups arguments by item identifier using the item comparer, so several property
        // requests for the same item share one entry in the server request.
        var argumentsDictionary = new DictionaryWithMultipleItemsForOneKey<ItemIdentifier, NetApiPropertyArguments>(
            new OpcDaItemEqualityComparer());
        // Every queried item is asked for the union of all distinct property IDs. For example,
        // requests (A, p1), (A, p2) and (B, p1) give items [A, B] and IDs [p1, p2].
        var resultPropertyIDs = new List<PropertyID>();

        foreach (NetApiPropertyArguments propertyArgument in propertyArguments)
        {
            if (!propertyArgument.Done)
            {
                // Unlike the read and write methods, entries here are not checked for null before
                // use.
                argumentsDictionary.Add(propertyArgument.ItemValue, propertyArgument);

                PropertyID propertyID = propertyArgument.PropertyID;
                if (!resultPropertyIDs.Contains(propertyID))
                    resultPropertyIDs.Add(propertyID);
            }
        }

        int count = argumentsDictionary.Count;
        var itemIdentifiers = new List<ItemIdentifier>();
        for (int i = 0; i < count; i++)
        {
            // Identifiers are taken in the dictionary's enumeration order, and the result loop
            // below reads them with the same ElementAt index. That index is what pairs
            // itemPropertyCollections[i] with its group of arguments.
            KeyValuePair<ItemIdentifier, List<NetApiPropertyArguments>> keyValuePair = argumentsDictionary.ElementAt(i);
            itemIdentifiers.Add(keyValuePair.Key);
        }
        // Returns without calling the server when every argument is already Done.
        if (itemIdentifiers.Count <= 0)
            return;

        // Perform the operation
        System.Exception exception;
        ItemPropertyCollection[] itemPropertyCollections = server.GetProperties(
            itemIdentifiers.ToArray(), resultPropertyIDs.ToArray(), returnPropertyValues: true, exception: out exception);

        // Get/unify exception state
        if ((exception == null) && (itemPropertyCollections != null) && (itemPropertyCollections.Length != count)) // Some server does this
            exception = new OperationException(Resource1.OpcNetApiHelper_GetProperties_ReturnsBadCountOfItems_Text);

        // Set the results
        if ((exception != null) || (itemPropertyCollections == null))
        {
            // Set exception for all yet unresolved arguments
            foreach (NetApiPropertyArguments propertyArgument in propertyArguments)
            {
                // Every pending argument gets the same failed result, because no per-item
                // collection can be trusted.
                if (!propertyArgument.Done)
                    propertyArgument.SetResult(null, exception, operationErrorCode);
            }
            return;
        }

        for (int i = 0; i < count; i++)
        {
            KeyValuePair<ItemIdentifier, List<NetApiPropertyArguments>> keyValuePair =
                argumentsDictionary.ElementAt(i);
            List<NetApiPropertyArguments> arguments = keyValuePair.Value;
            // Get properties collection for all requested properties of the items
            ItemPropertyCollection itemPropertyCollection = itemPropertyCollections[i];
            // All arguments for one item search the same collection, each for its own property ID.
            // In the example above, both A requests look in collection 0.
            foreach (NetApiPropertyArguments arg in arguments)
            {
                if (!arg.Done)
                {
                    if (itemPropertyCollection != null)
                    {
                        bool foundPropertyID = false;

                        // Search for the requested property in property collection
                        // ReSharper disable once LoopCanBeConvertedToQuery
                        foreach (ItemProperty prop in itemPropertyCollection)
                        {
                            // Compare the requested propertyID with each of our requested propertyID
                            if (prop.ID.Equals(arg.PropertyID))
                            {
                                // Set results
                                arg.SetValueResult(prop, null, operationErrorCode);
                                foundPropertyID = true;
                                break;
                            }
                        }

                        // When the requested ID is absent from the collection, the result is built
                        // from the collection itself, together with whether the item's own
                        // ResultID succeeded.
                        if (!foundPropertyID)
                            arg.SetResult(itemPropertyCollection, null, operationErrorCode, itemPropertyCollection.ResultID.Succeeded());
                    }
                    else
                    {
                        // A null collection for an item gives each of its pending arguments a
                        // result with no error object, and true as the last flag.
                        arg.SetResult(null, null, operationErrorCode, true);
                    }
                }
            }
        }
    }

    // ReSharper disable InconsistentNaming
    // ReSharper disable UnusedParameter.Global
    public static bool AreSameByPathName(
        [CanBeNull] ItemIdentifier itemIdentifier,
        [CanBeNull, LocalizationRequired(false)] string itemPath,
        [CanBeNull, LocalizationRequired(false)] string itemName)
    {
        // A null identifier matches only when both the path and the name are null or empty.
        if (itemIdentifier == null)
            return string.IsNullOrEmpty(itemPath) && string.IsNullOrEmpty(itemName);

        // Once an identifier exists, the comparison is ordinal and exact, so null and "" differ.
        // For example, an identifier with ItemPath null does not match an itemPath of "".
        return string.Equals(itemIdentifier.ItemPath, itemPath) && string.Equals(itemIdentifier.ItemName, itemName);
    }

    public static bool AreSameByPathName([CanBeNull] ItemIdentifier itemIdentifierA, [CanBeNull] ItemIdentifier itemIdentifierB)
    {
        // The two null checks are not symmetric. A null B matches only a null A, but a null A is
        // compared with B's path and name, so it matches a B whose path and name are both empty.
        if (itemIdentifierB == null)
            return itemIdentifierA == null;

        return AreSameByPathName(itemIdentifierA, itemIdentifierB.ItemPath, itemIdentifierB.ItemName);
    }

    // ReSharper restore UnusedParameter.Global
    // ReSharper restore InconsistentNaming
}
}

/*
 * Static extension methods on IEasyDAClient that turn single-item and shortcut calls into the
 * client's array-based operations for reading, writing, property access, address-space browsing
 * and subscriptions. Overloads form chains. A form taking machine name, server class and item ID
 * builds a ServerDescriptor and an item or node argument, fills in defaults such as
 * VarTypes.Empty, DAReadParameters.Default, a 0.0F deadband, a null callback or empty filters, and
 * calls the next, more complete form. The most complete single-item forms wrap their arguments in
 * a one-element array, call a multiple-item method on the client and take element 0. For reads,
 * writes and property values that element goes through EasyUtilities.CheckSuccess, and only the
 * bare value is returned. The class has no fields, and the subscribe methods return integer
 * handles that ChangeItemSubscription and UnsubscribeItem take back.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.OperationModel;
using BriviNex.EasyOpc.DataAccess.AddressSpace;
using BriviNex.EasyOpc.DataAccess.OperationModel;

namespace BriviNex.EasyOpc.DataAccess
{
    /// <summary>
    /// Because the class is static and every method's first parameter is marked with this, each
    /// member can be called as if it were an instance method of any IEasyDAClient.
    /// ComVisible(false) keeps the type out of the assembly's COM exposure. The preconditions in
    /// each method use Code Contracts Requires with an exception type, so a failed check names the
    /// exception and the offending parameter.
    /// </summary>
    [ComVisible(false)]
    public static class IEasyDAClientExtension
    {
        #region Single Item Methods

        #region ReadItem

        /// <summary>
        /// Reads one item as a DAVtq, meaning value, timestamp and quality together, as the DAVtq
        /// constructor used by WriteItem further down shows. This form only adds
        /// DAReadParameters.Default and calls the ReadItem form that takes read parameters.
        /// </summary>
        [NotNull]
        public static DAVtq ReadItem(
            [NotNull] this IEasyDAClient easyDAClient,
            [NotNull] ServerDescriptor serverDescriptor,
            [NotNull] DAItemDescriptor itemDescriptor
            )
        {
            Contract.Requires<ArgumentNullException>(easyDAClient != null, "easyDAClient");
            Contract.Requires<ArgumentNullException>(easyDAClient != null, "easyDAClient");
            Contract.Requires<ArgumentNullException>(serverDescriptor != null, "serverDescriptor");
            Contract.Requires<ArgumentNullException>(itemDescriptor != null, "itemDescriptor");

            // Callers of this overload get whatever the shared DAReadParameters.Default specifies.
            // To read with a chosen value age, use the string overload that takes valueAge, which
            // builds its own DAReadParameters.
            DAVtq result = easyDAClient.ReadItem(serverDescriptor, itemDescriptor, DAReadParameters.Default);
            return result;
        }


        /// <summary>
        /// Core single-item read. Server, item and read parameters are packed into one
        /// DAReadItemArguments inside a one-element array and sent through the client's
        /// ReadMultipleItems, so single and multiple reads share the client's multiple-item path.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods",
            MessageId = "0")]
        [NotNull]
        public static DAVtq ReadItem(
            [NotNull] this IEasyDAClient easyDAClient,
            [NotNull] ServerDescriptor serverDescriptor,
            [NotNull] DAItemDescriptor itemDescriptor,
            [NotNull] DAReadParameters readParameters
            )
        {
            Contract.Requires<ArgumentNullException>(easyDAClient != null, "easyDAClient");
            Contract.Requires<ArgumentNullException>(serverDescriptor != null, "serverDescriptor");
            Contract.Requires<ArgumentNullException>(itemDescriptor != null, "itemDescriptor");
            Contract.Requires<ArgumentNullException>(readParameters != null, "readParameters");

            // With exactly one argument object, results[0] is the result for this item. This
            // relies on the client returning at least one result for the one argument; an empty
            // result array would make the index below throw IndexOutOfRangeException.
            DAReadItemArguments[] itemArgumentsArray = new[]
                {new DAReadItemArguments(serverDescriptor, itemDescriptor, readParameters)};
            DAVtqResult[] results = easyDAClient.ReadMultipleItems(itemArgumentsArray);
            DAVtqResult result = results[0];
            // CheckSuccess is called on the DAVtqResult before Vtq is read. The caller therefore
            // never sees the DAVtqResult wrapper, only the DAVtq taken from it once CheckSuccess
            // has returned.
            EasyUtilities.CheckSuccess(result);
            DAVtq vtq = result.Vtq;
            return vtq;
        }

        /// <summary>
        /// Builds a ServerDescriptor from machine name and server class, and a DAItemDescriptor
        /// from item ID and data type. It then calls the two-descriptor ReadItem, which adds
        /// DAReadParameters.Default before the actual read.
        /// </summary>
        [NotNull]
        public static DAVtq ReadItem(
            [NotNull] this IEasyDAClient easyDAClient,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId,
             [NotNull] VarType dataType
            )
        {
            Contract.Requires<ArgumentNullException>(easyDAClient != null, "easyDAClient");
            Contract.Requires<ArgumentNullException>(machineName != null, "machineName");
            Contract.Requires<ArgumentNullException>(serverClass != null, "serverClass");
            Contract.Requires<ArgumentNullException>(itemId != null, "itemId");
            Contract.Requires<ArgumentNullException>(dataType != null, "dataType");
            // dataType is checked twice, first for null and then with DAUtilities.IsValidDataType.
            // A non-null type that the helper rejects is reported as ArgumentOutOfRangeException
            // against dataType, before any descriptor is constructed.
            Contract.Requires<ArgumentOutOfRangeException>(DAUtilities.IsValidDataType(dataType), "dataType");

            DAVtq result = easyDAClient.ReadItem(
                new ServerDescriptor(machineName, serverClass),
                new DAItemDescriptor(itemId, dataType)
                );
            return result;
        }

        /// <summary>
        /// Same as the typed string overload, except that it builds DAReadParameters from valueAge
        /// instead of using DAReadParameters.Default. The descriptor form that takes read
        /// parameters then does the read and the success check.
        /// </summary>
        [NotNull]
        public static DAVtq ReadItem(
            [NotNull] this IEasyDAClient easyDAClient,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId,
             [NotNull] VarType dataType,
            int valueAge
            )
        {
            Contract.Requires<ArgumentNullException>(easyDAClient != null, "easyDAClient");
            Contract.Requires<ArgumentNullException>(machineName != null, "machineName");
            Contract.Requires<ArgumentNullException>(serverClass != null, "serverClass");
            Contract.Requires<ArgumentNullException>(itemId != null, "itemId");
            Contract.Requires<ArgumentNullException>(dataType != null, "dataType");
            Contract.Requires<ArgumentOutOfRangeException>(DAUtilities.IsValidDataType(dataType), "dataType");
            // valueAge is validated here, before new DAReadParameters(valueAge) runs. An age that
            // DAUtilities.IsValidValueAge rejects is therefore reported against this method's
            // valueAge parameter and not from inside the parameters object.
            Contract.Requires<ArgumentOutOfRangeException>(DAUtilities.IsValidValueAge(valueAge), "valueAge");

            DAVtq result = easyDAClient.ReadItem(
                new ServerDescriptor(machineName, serverClass),
                new DAItemDescriptor(itemId, dataType),
                new DAReadParameters(valueAge)
                );
            return result;
        }


        /// <summary>
        /// Shortest read form. ReadItem(m, s, i) becomes ReadItem(m, s, i, VarTypes.Empty), then
        /// ReadItem(new ServerDescriptor(m, s), new DAItemDescriptor(i, VarTypes.Empty)), then the
        /// read-parameters form with DAReadParameters.Default.
        /// </summary>
        [NotNull]
        public static DAVtq ReadItem(
            [NotNull] this IEasyDAClient easyDAClient,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId
            )
        {
            Contract.Requires<ArgumentNullException>(easyDAClient != null, "easyDAClient");
            Contract.Requires<ArgumentNullException>(machineName != null, "machineName");
            Contract.Requires<ArgumentNullException>(serverClass != null, "serverClass");
            Contract.Requires<ArgumentNullException>(itemId != null, "itemId");

            // VarTypes.Empty has to satisfy DAUtilities.IsValidDataType, because the typed
            // overload called here checks its dataType with that helper before doing anything
            // else.
            DAVtq result = easyDAClient.ReadItem(machineName, serverClass, itemId, VarTypes.Empty);
            return result;
        }
        #endregion

        #region ReadItemValue

        /// <summary>
        /// Returns only the value part of a read, which may be null as the CanBeNull return states.
        /// It adds DAReadParameters.Default and calls the ReadItemValue form that takes read
        /// parameters.
        /// </summary>
        [CanBeNull]
        public static object ReadItemValue(
            [NotNull] this IEasyDAClient easyDAClient,
            [NotNull] ServerDescriptor serverDescriptor,
            [NotNull] DAItemDescriptor itemDescriptor
            )
        {
            Contract.Requires<ArgumentNullException>(easyDAClient != null, "easyDAClient");
            Contract.Requires<ArgumentNullException>(serverDescriptor != null, "serverDescriptor");
            Contract.Requires<ArgumentNullException>(itemDescriptor != null, "itemDescriptor");

            object result = easyDAClient.ReadItemValue(serverDescriptor, itemDescriptor, DAReadParameters.Default);
            return result;
        }


        /// <summary>
        /// Core single-value read, parallel to the core ReadItem. It uses the same
        /// DAReadItemArguments but goes through the client's ReadMultipleItemValues, whose
        /// ValueResult carries a value without timestamp and quality.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods",
            MessageId = "0")]
        [CanBeNull]
        public static object ReadItemValue(
            [NotNull] this IEasyDAClient easyDAClient,
            [NotNull] ServerDescriptor serverDescriptor,
            [NotNull] DAItemDescriptor itemDescriptor,
            [NotNull] DAReadParameters readParameters
            )
        {
            Contract.Requires<ArgumentNullException>(easyDAClient != null, "easyDAClient");
            Contract.Requires<ArgumentNullException>(serverDescriptor != null, "serverDescriptor");
            Contract.Requires<ArgumentNullException>(itemDescriptor != null, "itemDescriptor");
            Contract.Requires<ArgumentNullException>(readParameters != null, "readParameters");

            DAReadItemArguments[] itemArgumentsArray = new[]
                {new DAReadItemArguments(serverDescriptor, itemDescriptor, readParameters)};
            // The one-element argument array means results[0] belongs to this item. As with
            // ReadItem, this relies on the client returning one result per argument.
            ValueResult[] results = easyDAClient.ReadMultipleItemValues(itemArgumentsArray);
            ValueResult result = results[0];
            // CheckSuccess runs before Value is taken. A null Value that passes the check is
            // returned to the caller as is, which the CanBeNull annotation on the method allows.
            EasyUtilities.CheckSuccess(result);
            object value = result.Value;
            return value;
        }

        /// <summary>
        /// String form of the value read. It builds ServerDescriptor and DAItemDescriptor from the
        /// strings and data type, then calls the two-descriptor ReadItemValue, which supplies
        /// DAReadParameters.Default.
        /// </summary>
        [CanBeNull]
        public static object ReadItemValue(
            [NotNull] this IEasyDAClient easyDAClient,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId,
             [NotNull] VarType dataType
            )
        {
            Contract.Requires<ArgumentNullException>(easyDAClient != null, "easyDAClient");
            Contract.Requires<ArgumentNullException>(machineName != null, "machineName");
            Contract.Requires<ArgumentNullException>(serverClass != null, "serverClass");
            Contract.Requires<ArgumentNullException>(itemId != null, "itemId");
            Contract.Requires<ArgumentNullException>(dataType != null, "dataType");
            // Rejects a data type that DAUtilities.IsValidDataType does not accept, before new
            // DAItemDescriptor(itemId, dataType) is created. The failure surfaces as
            // ArgumentOutOfRangeException for dataType.
            Contract.Requires<ArgumentOutOfRangeException>(DAUtilities.IsValidDataType(dataType), "dataType");

            object result = easyDAClient.ReadItemValue(
                new ServerDescriptor(machineName, serverClass),
                new DAItemDescriptor(itemId, dataType)
                );
            return result;
        }

        /// <summary>
        /// Value read with an explicit value age. valueAge becomes a DAReadParameters passed to the
        /// three-descriptor form, which does the multiple-item call and the success check.
        /// </summary>
        [CanBeNull]
        public static object ReadItemValue(
            [NotNull] this IEasyDAClient easyDAClient,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId,
             [NotNull] VarType dataType,
            int valueAge
            )
        {
            Contract.Requires<ArgumentNullException>(easyDAClient != null, "easyDAClient");
            Contract.Requires<ArgumentNullException>(machineName != null, "machineName");
            Contract.Requires<ArgumentNullException>(serverClass != null, "serverClass");
            Contract.Requires<ArgumentNullException>(itemId != null, "itemId");
            Contract.Requires<ArgumentNullException>(dataType != null, "dataType");
            Contract.Requires<ArgumentOutOfRangeException>(DAUtilities.IsValidDataType(dataType), "dataType");
            // Validation order here matches the ReadItem overload with valueAge. When several
            // arguments are invalid, the first failing precondition in this sequence is the one
            // reported.
            Contract.Requires<ArgumentOutOfRangeException>(DAUtilities.IsValidValueAge(valueAge), "valueAge");

            object result = easyDAClient.ReadItemValue(
                new ServerDescriptor(machineName, serverClass),
                new DAItemDescriptor(itemId, dataType),
                new DAReadParameters(valueAge)
                );
            return result;
        }


        /// <summary>
        /// Shortest value read. It supplies VarTypes.Empty as the data type, so the chain runs
        /// through the typed overload, then the two-descriptor form, then the read-parameters form
        /// with DAReadParameters.Default.
        /// </summary>
        [CanBeNull]
        public static object ReadItemValue(
            [NotNull] this IEasyDAClient easyDAClient,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId
            )
        {
            Contract.Requires<ArgumentNullException>(easyDAClient != null, "easyDAClient");
            Contract.Requires<ArgumentNullException>(machineName != null, "machineName");
            Contract.Requires<ArgumentNullException>(serverClass != null, "serverClass");
            Contract.Requires<ArgumentNullException>(itemId != null, "itemId");

            object result = easyDAClient.ReadItemValue(machineName, serverClass, itemId, VarTypes.Empty);
            return result;
        }
        #endregion
        #endregion

        #region Multiple Item Methods

        #region ReadMultipleItems

        /// <summary>
        /// Reads several items on one server with DAReadParameters.Default by calling the
        /// ReadMultipleItems form that also takes read parameters. Neither this form nor the one
        /// below calls CheckSuccess, so each DAVtqResult comes back for the caller to inspect.
        /// </summary>
        [NotNull]
        public static DAVtqResult[] ReadMultipleItems(
            [NotNull] this IEasyDAClient easyDAClient,
            [NotNull] ServerDescriptor serverDescriptor,
            [NotNull] DAItemDescriptor[] itemDescriptorArray
            )
        {
            Contract.Requires<ArgumentNullException>(easyDAClient != null, "easyDAClient");
            Contract.Requires<ArgumentNullException>(serverDescriptor != null, "serverDescriptor");
            Contract.Requires<ArgumentNullException>(itemDescriptorArray != null, "itemDescriptorArray");
            // Contract.ForAll requires every element to be non-null, and it holds for an empty
            // array, so a zero-length descriptor array is accepted. The leading null test stops
            // this check from dereferencing a null array by itself; the precondition above reports
            // that case.
            Contract.Requires<ArgumentException>((itemDescriptorArray == null) ||
                                                 Contract.ForAll(itemDescriptorArray, elem => elem != null),
                "Null element in itemDescriptorArray.");

            DAVtqResult[] results = easyDAClient.ReadMultipleItems(serverDescriptor, itemDescriptorArray,
                DAReadParameters.Default);
            return results;
        }


        /// <summary>
        /// Spreads one server and one set of read parameters across every descriptor. Element i of
        /// the arguments array pairs itemDescriptorArray[i] with the same serverDescriptor and
        /// readParameters instances, which are passed to each constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [NotNull]
        public static DAVtqResult[] ReadMultipleItems(
            [NotNull] this IEasyDAClient easyDAClient,
            [NotNull] ServerDescriptor serverDescriptor,
            [NotNull] DAItemDescriptor[] itemDescriptorArray,
            [NotNull] DAReadParameters readParameters
            )
        {
            Contract.Requires<ArgumentNullException>(easyDAClient != null, "easyDAClient");
            Contract.Requires<ArgumentNullException>(serverDescriptor != null, "serverDescriptor");
            Contract.Requires<ArgumentNullException>(itemDescriptorArray != null, "itemDescriptorArray");
            Contract.Requires<ArgumentException>((itemDescriptorArray == null) ||
                                                 Contract.ForAll(itemDescriptorArray, elem => elem != null),
                "Null element in itemDescriptorArray.");
            Contract.Requires<ArgumentNullException>(readParameters != null, "readParameters");

            // count comes from the validated array. For three descriptors d0, d1 and d2 the loop
            // fills three slots in that order. For an empty array the loop does not run, and a
            // zero-length arguments array goes to the client.
            int count = itemDescriptorArray.Length;
            DAReadItemArguments[] itemArgumentsArray = new DAReadItemArguments[count];
            for (int i = 0; i < count; i++)
            {
                DAItemDescriptor itemDescriptor = itemDescriptorArray[i];
                itemArgumentsArray[i] = new DAReadItemArguments(serverDescriptor, itemDescriptor, readParameters);
            }
            // The client's DAVtqResult array is returned without a success check, so any per-item
            // status stays in the individual entries for the caller to examine.
            DAVtqResult[] results = easyDAClient.ReadMultipleItems(itemArgumentsArray);
            return results;
        }
        #endregion

        #region ReadMultipleItemValues

        /// <summary>
        /// Value-only counterpart of the default-parameter ReadMultipleItems. It adds
        /// DAReadParameters.Default and calls the ReadMultipleItemValues form that takes read
        /// parameters, returning ValueResult entries unchecked.
        /// </summary>
        [NotNull]
        public static ValueResult[] ReadMultipleItemValues(
            [NotNull] this IEasyDAClient easyDAClient,
            [NotNull] ServerDescriptor serverDescriptor,
            [NotNull] DAItemDescriptor[] itemDescriptorArray
            )
        {
            Contract.Requires<ArgumentNullException>(easyDAClient != null, "easyDAClient");
            Contract.Requires<ArgumentNullException>(serverDescriptor != null, "serverDescriptor");
            Contract.Requires<ArgumentNullException>(itemDescriptorArray != null, "itemDescriptorArray");
            // Every element must be non-null. The precondition is satisfied by an empty array,
            // which then passes through to the client as a zero-length request.
            Contract.Requires<ArgumentException>((itemDescriptorArray == null) ||
                                                 Contract.ForAll(itemDescriptorArray, elem => elem != null),
                "Null element in itemDescriptorArray.");

            ValueResult[] results = easyDAClient.ReadMultipleItemValues(serverDescriptor, itemDescriptorArray,
                DAReadParameters.Default);
            return results;
        }


        /// <summary>
        /// Builds one DAReadItemArguments per descriptor, with the shared server and read
        /// parameters, exactly as the full ReadMultipleItems does. It then calls
        /// ReadMultipleItemValues, so the results carry values only.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [NotNull]
        public static ValueResult[] ReadMultipleItemValues(
            [NotNull] this IEasyDAClient easyDAClient,
            [NotNull] ServerDescriptor serverDescriptor,
            [NotNull] DAItemDescriptor[] itemDescriptorArray,
            [NotNull] DAReadParameters readParameters
            )
        {
            Contract.Requires<ArgumentNullException>(easyDAClient != null, "easyDAClient");
            Contract.Requires<ArgumentNullException>(serverDescriptor != null, "serverDescriptor");
            Contract.Requires<ArgumentNullException>(itemDescriptorArray != null, "itemDescriptorArray");
            Contract.Requires<ArgumentException>((itemDescriptorArray == null) ||
                                                 Contract.ForAll(itemDescriptorArray, elem => elem != null),
                "Null element in itemDescriptorArray.");
            Contract.Requires<ArgumentNullException>(readParameters != null, "readParameters");

            // Slot i of the arguments array is filled from itemDescriptorArray[i]. Two descriptors
            // a and b therefore give [(server, a, params), (server, b, params)]; zero descriptors
            // give an empty array.
            int count = itemDescriptorArray.Length;
            DAReadItemArguments[] itemArgumentsArray = new DAReadItemArguments[count];
            for (int i = 0; i < count; i++)
            {
                DAItemDescriptor itemDescriptor = itemDescriptorArray[i];
                itemArgumentsArray[i] = new DAReadItemArguments(serverDescriptor, itemDescriptor, readParameters);
            }
            // No CheckSuccess is applied. Callers examine each ValueResult themselves, unlike
            // ReadItemValue, which checks its single result.
            ValueResult[] results = easyDAClient.ReadMultipleItemValues(itemArgumentsArray);
            return results;
        }
        #endregion
        #endregion

        #region Property Value Methods

        /// <summary>
        ///   Returns the property value.
        /// </summary>
        /// <param name="easyDAClient">Configuration component instance.</param>
        /// <param name="serverDescriptor">OPC server descriptor.</param>
        /// <param name="nodeDescriptor">Node descriptor.</param>
        /// <param name="propertyDescriptor">Property descriptor.</param>
        /// <returns>
        ///   The property value.
        /// </returns>
        [CanBeNull]
        public static object GetPropertyValue(
            [NotNull] this IEasyDAClient easyDAClient,
            [NotNull] ServerDescriptor serverDescriptor,
            [NotNull] DANodeDescriptor nodeDescriptor,
            [NotNull] DAPropertyDescriptor propertyDescriptor
            )
        {
            Contract.Requires<ArgumentNullException>(easyDAClient != null, "easyDAClient");
            Contract.Requires<ArgumentNullException>(serverDescriptor != null, "serverDescriptor");
            Contract.Requires<ArgumentNullException>(nodeDescriptor != null, "nodeDescriptor");
            Contract.Requires<ArgumentNullException>(propertyDescriptor != null, "propertyDescriptor");

            // The single property descriptor is put in a one-element array so the
            // multiple-property path below is reused. The call expands it into one
            // DAPropertyArguments, and results[0] is then the only entry.
            DAPropertyDescriptor[] propertyArray = new DAPropertyDescriptor[1];
            propertyArray[0] = propertyDescriptor;
            ValueResult[] propertyValueResults = easyDAClient.GetMultiplePropertyValues(serverDescriptor,
                nodeDescriptor, propertyArray);
            ValueResult propertyValueResult = propertyValueResults[0];
            // CheckSuccess runs before Value is read, matching the single-item reads. The
            // GetMultiplePropertyValues forms in this region return their ValueResult entries
            // unchecked.
            EasyUtilities.CheckSuccess(propertyValueResult);
            object value = propertyValueResult.Value;
            return value;
        }

        /// <summary>
        ///   Returns the property value.
        /// </summary>
        /// <param name="easyDAClient">Configuration component instance.</param>
        /// <param name="machineName">Name of the server machine.</param>
        /// <param name="serverClass">ProgID of the OPC server.</param>
        /// <param name="itemId">Item ID.</param>
        /// <param name="propertyId">Property ID.</param>
        /// <returns>
        ///   The property value.
        /// </returns>
        [CanBeNull]
        public static object GetPropertyValue(
            [NotNull] this IEasyDAClient easyDAClient,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId,
            [NotNull] DAPropertyId propertyId
            )
        {
            Contract.Requires<ArgumentNullException>(easyDAClient != null, "easyDAClient");
            Contract.Requires<ArgumentNullException>(machineName != null, "machineName");
            Contract.Requires<ArgumentNullException>(serverClass != null, "serverClass");
            Contract.Requires<ArgumentNullException>(itemId != null, "itemId");
            Contract.Requires<ArgumentNullException>(propertyId != null, "propertyId");

            // The item ID becomes a DANodeDescriptor and the property ID a DAPropertyDescriptor.
            // The descriptor overload above is then called as a plain static method, so its
            // one-element wrapping and success check apply to this form too.
            object result = GetPropertyValue(easyDAClient, new ServerDescriptor(machineName, serverClass),
                new DANodeDescriptor(itemId), new DAPropertyDescriptor(propertyId));
            return result;
        }


        /// <summary>
        ///   Returns property values.
        /// </summary>
        /// <param name="easyDAClient">Configuration component instance.</param>
        /// <param name="serverDescriptor">OPC server description.</param>
        /// <param name="nodeDescriptor">Node desciptor.</param>
        /// <param name="propertyDescriptorArray">Property descriptors.</param>
        /// <returns>
        ///   Array of property value results. </returns>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods",
            MessageId = "0")]
        public static ValueResult[] GetMultiplePropertyValues(
            [NotNull] this IEasyDAClient easyDAClient,
            [NotNull] ServerDescriptor serverDescriptor,
            [NotNull] DANodeDescriptor nodeDescriptor,
            [NotNull] DAPropertyDescriptor[] propertyDescriptorArray
            )
        {
            Contract.Requires<ArgumentNullException>(easyDAClient != null, "easyDAClient");
            Contract.Requires<ArgumentNullException>(serverDescriptor != null, "serverDescriptor");
            Contract.Requires<ArgumentNullException>(nodeDescriptor != null, "nodeDescriptor");
            Contract.Requires<ArgumentNullException>(propertyDescriptorArray != null, "propertyDescriptorArray");
            // Elements must be non-null before the conversion below calls the DAPropertyArguments
            // constructor for each one. An empty array passes and produces an empty request.
            Contract.Requires<ArgumentException>((propertyDescriptorArray == null) ||
                                                 Contract.ForAll(propertyDescriptorArray, elem => elem != null),
                "Null element in propertyDescriptorArray.");

            // One DAPropertyArguments is built per property descriptor, each combining the same
            // serverDescriptor and nodeDescriptor with that descriptor. For properties p0 and p1
            // this gives (server, node, p0) and (server, node, p1).
            DAPropertyArguments[] propertyArguments =
                propertyDescriptorArray.ConvertAllWithContract(
                    propertyDescriptor =>
                        new DAPropertyArguments(serverDescriptor, nodeDescriptor, propertyDescriptor));
            // The client's results are returned as they come, without CheckSuccess, so each
            // ValueResult carries its own outcome for the corresponding property.
            ValueResult[] results = easyDAClient.GetMultiplePropertyValues(propertyArguments);
            return results;
        }

        /// <summary>
        ///   Returns property values.
        /// </summary>
        /// <param name="easyDAClient">Configuration component instance.</param>
        /// <param name="serverDescriptor">OPC server description.</param>
        /// <param name="nodeDescriptorArray">Node desciptors.</param>
        /// <param name="propertyDescriptor">Property descriptor.</param>
        /// <returns>
        ///   Array of property value results. </returns>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods",
            MessageId = "0")]
        public static ValueResult[] GetMultiplePropertyValues(
            [NotNull] this IEasyDAClient easyDAClient,
            [NotNull] ServerDescriptor serverDescriptor,
            [NotNull] DANodeDescriptor[] nodeDescriptorArray,
            [NotNull] DAPropertyDescriptor propertyDescriptor
            )
        {
            Contract.Requires<ArgumentNullException>(easyDAClient != null, "easyDAClient");
            Contract.Requires<ArgumentNullException>(serverDescriptor != null, "serverDescriptor");
            Contract.Requires<ArgumentNullException>(nodeDescriptorArray != null, "nodeDescriptorArray");
            // The node array gets the same element check as the property array in the previous
            // overload. A single null node is rejected before any DAPropertyArguments is created.
            Contract.Requires<ArgumentException>((nodeDescriptorArray == null) ||
                                                 Contract.ForAll(nodeDescriptorArray, elem => elem != null),
                "Null element in nodeDescriptorArray.");
            Contract.Requires<ArgumentNullException>(propertyDescriptor != null, "propertyDescriptor");

            // Mirror of the previous overload: the property is fixed and the nodes vary. Nodes n0
            // and n1 with property p give arguments (server, n0, p) and (server, n1, p).
            DAPropertyArguments[] propertyArguments =
                nodeDescriptorArray.ConvertAllWithContract(
                    nodeDescriptor =>
                        new DAPropertyArguments(serverDescriptor, nodeDescriptor, propertyDescriptor));
            // Results are returned unchecked, one ValueResult per node-property pair as produced
            // by the client.
            ValueResult[] results = easyDAClient.GetMultiplePropertyValues(propertyArguments);
            return results;
        }


        /// <summary>
        ///   Returns property values.
        /// </summary>
        /// <param name="easyDAClient">Configuration component instance.</param>
        /// <param name="serverDescriptor">OPC server description.</param>
        /// <param name="nodeDescriptor">Node desciptor.</param>
        /// <param name="propertyIdArray">Property IDs.</param>
        /// <returns>
        ///   Array of property value results. </returns>
        [NotNull]
        public static ValueResult[] GetMultiplePropertyValues(
            [NotNull] this IEasyDAClient easyDAClient,
            [NotNull] ServerDescriptor serverDescriptor,
            [NotNull] DANodeDescriptor nodeDescriptor,
            [NotNull] DAPropertyId[] propertyIdArray
            )
        {
            Contract.Requires<ArgumentNullException>(easyDAClient != null, "easyDAClient");
            Contract.Requires<ArgumentNullException>(serverDescriptor != null, "serverDescriptor");
            Contract.Requires<ArgumentNullException>(nodeDescriptor != null, "nodeDescriptor");
            Contract.Requires<ArgumentNullException>(propertyIdArray != null, "propertyIdArray");
            Contract.Requires<ArgumentException>((propertyIdArray == null) ||
                                                 Contract.ForAll(propertyIdArray, elem => elem != null),
                "Null element in propertyIdArray.");

            // Property IDs are first turned into DAPropertyDescriptor objects. The
            // node-and-descriptors overload then converts those into DAPropertyArguments, so each
            // ID passes through two conversions before reaching the client.
            DAPropertyDescriptor[] descriptors =
                propertyIdArray.ConvertAllWithContract(propertyId => new DAPropertyDescriptor(propertyId));
            ValueResult[] results = easyDAClient.GetMultiplePropertyValues(serverDescriptor, nodeDescriptor,
                descriptors);
            return results;
        }

        /// <summary>
        ///   Returns property values.
        /// </summary>
        /// <param name="easyDAClient">Configuration component instance.</param>
        /// <param name="machineName">Name of the server machine.</param>
        /// <param name="serverClass">ProgID of the OPC server.</param>
        /// <param name="itemId">Item ID.</param>
        /// <param name="propertyIdArray">Property IDs.</param>
        /// <returns>
        ///   Array of property value results. </returns>
        [NotNull]
        public static ValueResult[] GetMultiplePropertyValues(
            [NotNull] this IEasyDAClient easyDAClient,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId,
            [NotNull] DAPropertyId[] propertyIdArray
            )
        {
            Contract.Requires<ArgumentNullException>(easyDAClient != null, "easyDAClient");
            Contract.Requires<ArgumentNullException>(machineName != null, "machineName");
            Contract.Requires<ArgumentNullException>(serverClass != null, "serverClass");
            Contract.Requires<ArgumentNullException>(itemId != null, "itemId");
            Contract.Requires<ArgumentNullException>(propertyIdArray != null, "propertyIdArray");
            Contract.Requires<ArgumentException>((propertyIdArray == null) ||
                                                 Contract.ForAll(propertyIdArray, elem => elem != null),
                "Null element in propertyIdArray.");

            // A ServerDescriptor is built from the machine and class strings. The item ID string
            // is passed in the node position together with the ID array, continuing the chain into
            // the property-ID overload.
            ValueResult[] results = easyDAClient.GetMultiplePropertyValues(
                new ServerDescriptor(machineName, serverClass), itemId, propertyIdArray);
            return results;
        }
        #endregion

        #region Single Item Write

        /// <summary>
        /// Core single-item write. The server, item and DAVtq are packed into one
        /// DAItemVtqArguments in a one-element array for the client's WriteMultipleItems.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods",
            MessageId = "0")]
        public static void WriteItem(
            [NotNull] this IEasyDAClient easyDAClient,
            [NotNull] ServerDescriptor serverDescriptor,
            [NotNull] DAItemDescriptor itemDescriptor,
            [NotNull] DAVtq vtq
            )
        {
            Contract.Requires<ArgumentNullException>(easyDAClient != null, "easyDAClient");
            Contract.Requires<ArgumentNullException>(serverDescriptor != null, "serverDescriptor");
            Contract.Requires<ArgumentNullException>(itemDescriptor != null, "itemDescriptor");
            Contract.Requires<ArgumentNullException>(vtq != null, "vtq");

            DAItemVtqArguments[] itemArgumentsArray = new[]
                {new DAItemVtqArguments(serverDescriptor, itemDescriptor, vtq)};
            // Only the first OperationResult is examined, since the request held one argument
            // object. This relies on the client returning one result per argument.
            OperationResult[] results = easyDAClient.WriteMultipleItems(itemArgumentsArray);
            OperationResult result = results[0];
            // The method returns nothing, so CheckSuccess is the only place in this method where
            // the write's OperationResult is examined.
            EasyUtilities.CheckSuccess(result);
        }

        /// <summary>
        /// Builds ServerDescriptor and DAItemDescriptor from the strings and data type, then calls
        /// the descriptor WriteItem above. The data type is part of the item descriptor here, not
        /// of the DAVtq.
        /// </summary>
        public static void WriteItem(
            [NotNull] this IEasyDAClient easyDAClient,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId,
            [NotNull] DAVtq vtq, [NotNull] VarType dataType
            )
        {
            Contract.Requires<ArgumentNullException>(easyDAClient != null, "easyDAClient");
            Contract.Requires<ArgumentNullException>(machineName != null, "machineName");
            Contract.Requires<ArgumentNullException>(serverClass != null, "serverClass");
            Contract.Requires<ArgumentNullException>(itemId != null, "itemId");
            Contract.Requires<ArgumentNullException>(vtq != null, "vtq");
            Contract.Requires<ArgumentNullException>(dataType != null, "dataType");
            // The data type is validated with DAUtilities.IsValidDataType before the item
            // descriptor is created. VarTypes.Empty, which the shorter overload supplies, has to
            // pass this check.
            Contract.Requires<ArgumentOutOfRangeException>(DAUtilities.IsValidDataType(dataType), "dataType");

            easyDAClient.WriteItem(new ServerDescriptor(machineName, serverClass),
                new DAItemDescriptor(itemId, dataType), vtq);
        }

        /// <summary>
        /// Untyped write: it forwards with VarTypes.Empty as the data type to the typed string
        /// overload, which builds the descriptors and calls the core write.
        /// </summary>
        public static void WriteItem(
            [NotNull] this IEasyDAClient easyDAClient,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId,
            [NotNull] DAVtq vtq
            )
        {
            Contract.Requires<ArgumentNullException>(easyDAClient != null, "easyDAClient");
            Contract.Requires<ArgumentNullException>(machineName != null, "machineName");
            Contract.Requires<ArgumentNullException>(serverClass != null, "serverClass");
            Contract.Requires<ArgumentNullException>(itemId != null, "itemId");
            Contract.Requires<ArgumentNullException>(vtq != null, "vtq");

            easyDAClient.WriteItem(machineName, serverClass, itemId, vtq, VarTypes.Empty);
        }

        /// <summary>
        /// Accepts the three parts of a DAVtq separately and builds the DAVtq itself. value may be
        /// null, since no precondition checks it; quality must be non-null and timestamp must pass
        /// DAUtilities.IsValidTime.
        /// </summary>
        public static void WriteItem(
            [NotNull] this IEasyDAClient easyDAClient,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId,
            [CanBeNull] object value, DateTime timestamp, [NotNull] DAQuality quality, [NotNull] VarType dataType
            )
        {
            Contract.Requires<ArgumentNullException>(easyDAClient != null, "easyDAClient");
            Contract.Requires<ArgumentNullException>(machineName != null, "machineName");
            Contract.Requires<ArgumentNullException>(serverClass != null, "serverClass");
            Contract.Requires<ArgumentNullException>(itemId != null, "itemId");
            Contract.Requires<ArgumentNullException>(quality != null, "quality");
            // The timestamp check comes after the quality null check. With both invalid, the
            // quality precondition is the one reported.
            Contract.Requires<ArgumentException>(DAUtilities.IsValidTime(timestamp), "timestamp");
            Contract.Requires<ArgumentNullException>(dataType != null, "dataType");
            Contract.Requires<ArgumentOutOfRangeException>(DAUtilities.IsValidDataType(dataType), "dataType");

            // The new DAVtq is handed to the typed string WriteItem, so the write then goes
            // through descriptor construction and the one-element WriteMultipleItems call.
            easyDAClient.WriteItem(machineName, serverClass, itemId, new DAVtq(value, timestamp, quality), dataType);
        }

        /// <summary>
        /// Same as the previous overload without a data type. It supplies VarTypes.Empty and calls
        /// that overload, which builds the DAVtq and continues the chain.
        /// </summary>
        public static void WriteItem(
            [NotNull] this IEasyDAClient easyDAClient,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId,
            [CanBeNull] object value, DateTime timestamp, [NotNull] DAQuality quality
            )
        {
            Contract.Requires<ArgumentNullException>(easyDAClient != null, "easyDAClient");
            Contract.Requires<ArgumentNullException>(machineName != null, "machineName");
            Contract.Requires<ArgumentNullException>(serverClass != null, "serverClass");
            Contract.Requires<ArgumentNullException>(itemId != null, "itemId");
            Contract.Requires<ArgumentException>(DAUtilities.IsValidTime(timestamp), "timestamp");
            Contract.Requires<ArgumentNullException>(quality != null, "quality");

            easyDAClient.WriteItem(machineName, serverClass, itemId, value, timestamp, quality, VarTypes.Empty);
        }
        #endregion

        #region Single Item Value Write

        /// <summary>
        /// Core single-value write. The value, which may be null, is wrapped with server and item
        /// descriptors into one DAItemValueArguments and sent through the client's
        /// WriteMultipleItemValues. No timestamp or quality is supplied.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods",
            MessageId = "0")]
        public static void WriteItemValue(
            [NotNull] this IEasyDAClient easyDAClient,
            [NotNull] ServerDescriptor serverDescriptor,
            [NotNull] DAItemDescriptor itemDescriptor,
            [CanBeNull] object value
            )
        {
            Contract.Requires<ArgumentNullException>(easyDAClient != null, "easyDAClient");
            Contract.Requires<ArgumentNullException>(serverDescriptor != null, "serverDescriptor");
            Contract.Requires<ArgumentNullException>(itemDescriptor != null, "itemDescriptor");

            DAItemValueArguments[] itemArgumentsArray = new[]
                {new DAItemValueArguments(serverDescriptor, itemDescriptor, value)};
            // One argument in, so results[0] is the outcome for this write. This relies on the
            // client returning one result per argument.
            OperationResult[] results = easyDAClient.WriteMultipleItemValues(itemArgumentsArray);
            OperationResult result = results[0];
            // As in the core WriteItem, CheckSuccess is the only place the outcome is examined,
            // because nothing is returned to the caller.
            EasyUtilities.CheckSuccess(result);
        }

        /// <summary>
        /// Builds the descriptors from strings and data type and calls the descriptor
        /// WriteItemValue. value is forwarded unchanged, including null.
        /// </summary>
        public static void WriteItemValue(
            [NotNull] this IEasyDAClient easyDAClient,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId,
            [CanBeNull] object value, [NotNull] VarType dataType
            )
        {
            Contract.Requires<ArgumentNullException>(easyDAClient != null, "easyDAClient");
            Contract.Requires<ArgumentNullException>(machineName != null, "machineName");
            Contract.Requires<ArgumentNullException>(serverClass != null, "serverClass");
            Contract.Requires<ArgumentNullException>(itemId != null, "itemId");
            Contract.Requires<ArgumentNullException>(dataType != null, "dataType");
            Contract.Requires<ArgumentOutOfRangeException>(DAUtilities.IsValidDataType(dataType), "dataType");

            easyDAClient.WriteItemValue(new ServerDescriptor(machineName, serverClass),
                new DAItemDescriptor(itemId, dataType), value);
        }

        /// <summary>
        /// Untyped value write. It supplies VarTypes.Empty, which the typed overload then validates
        /// with DAUtilities.IsValidDataType before building the item descriptor.
        /// </summary>
        public static void WriteItemValue(
            [NotNull] this IEasyDAClient easyDAClient,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId,
            [CanBeNull] object value
            )
        {
            Contract.Requires<ArgumentNullException>(easyDAClient != null, "easyDAClient");
            Contract.Requires<ArgumentNullException>(machineName != null, "machineName");
            Contract.Requires<ArgumentNullException>(serverClass != null, "serverClass");
            Contract.Requires<ArgumentNullException>(itemId != null, "itemId");

            easyDAClient.WriteItemValue(machineName, serverClass, itemId, value, VarTypes.Empty);
        }
        #endregion

        #region Address Space

        #region Browse Servers

        /// <summary>
        ///   Enumerates OPC data access servers on a specified machine.
        /// </summary>
        /// <param name="easyDAClient">Component instance.</param>
        /// <param name="location">Machine name.</param>
        /// <returns>
        ///   Collection containing elements describing each OPC server. </returns>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods",
            MessageId = "0")]
        public static ServerElementCollection BrowseServers(
            [NotNull] this IEasyDAClient easyDAClient,
            [NotNull] string location
            )
        {
            Contract.Requires<ArgumentNullException>(easyDAClient != null, "easyDAClient");
            Contract.Requires<ArgumentNullException>(location != null, "location");

            // The technology selection is read from the client's SupportedTechnologies property on
            // every call. Changing that property on the client changes what this overload passes
            // to the two-argument BrowseServers.
            ServerElementCollection serverElements = easyDAClient.BrowseServers(location,
                easyDAClient.SupportedTechnologies);
            return serverElements;
        }
        #endregion

        #region Browse Nodes

        /// <summary>
        ///   Browses a hierarchical node on a server, displaying only branches, and filtering the results by element name and vendor.
        /// </summary>
        /// <param name="easyDAClient">Configuration component instance.</param>
        /// <param name="serverDescriptor">OPC server description.</param>
        /// <param name="parentNodeDescriptor">Node descriptor of the parent object to browse.</param>
        /// <param name="elementNameFilter">Element name filter.</param>
        /// <param name="vendorFilter">Vendor-specific filter.</param>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods",
            MessageId = "0")]
        public static DANodeElementCollection BrowseBranches(
            [NotNull] this IEasyDAClient easyDAClient,
            [NotNull] ServerDescriptor serverDescriptor,
            [NotNull] DANodeDescriptor parentNodeDescriptor,
            [NotNull] string elementNameFilter,
            [NotNull] string vendorFilter
            )
        {
            Contract.Requires<ArgumentNullException>(easyDAClient != null, "easyDAClient");
            Contract.Requires<ArgumentNullException>(serverDescriptor != null, "serverDescriptor");
            Contract.Requires<ArgumentNullException>(parentNodeDescriptor != null, "parentNodeDescriptor");
            Contract.Requires<ArgumentNullException>(elementNameFilter != null, "elementNameFilter");
            Contract.Requires<ArgumentNullException>(vendorFilter != null, "vendorFilter");

            // The only overload in this group that builds browse parameters itself.
            // DABrowseFilter.Branches is combined with both filters into a DABrowseParameters and
            // passed to the client's BrowseNodes. Every shorter BrowseBranches form ends up here.
            DANodeElementCollection nodeElements =
                easyDAClient.BrowseNodes(serverDescriptor, parentNodeDescriptor,
                    new DABrowseParameters(DABrowseFilter.Branches, elementNameFilter, vendorFilter));
            return nodeElements;
        }

        /// <summary>
        ///   Browses a hierarchical node on a server, displaying only branches, and filtering the results by element name.
        /// </summary>
        /// <param name="easyDAClient">Configuration component instance.</param>
        /// <param name="serverDescriptor">OPC server description.</param>
        /// <param name="parentNodeDescriptor">Node descriptor of the parent object to browse.</param>
        /// <param name="elementNameFilter">Element name filter.</param>
        [NotNull]
        public static DANodeElementCollection BrowseBranches(
            [NotNull] this IEasyDAClient easyDAClient,
            [NotNull] ServerDescriptor serverDescriptor,
            [NotNull] DANodeDescriptor parentNodeDescriptor,
            [NotNull] string elementNameFilter
            )
        {
            Contract.Requires<ArgumentNullException>(easyDAClient != null, "easyDAClient");
            Contract.Requires<ArgumentNullException>(serverDescriptor != null, "serverDescriptor");
            Contract.Requires<ArgumentNullException>(parentNodeDescriptor != null, "parentNodeDescriptor");
            Contract.Requires<ArgumentNullException>(elementNameFilter != null, "elementNameFilter");

            // Supplies "" as the vendor filter and calls the four-argument descriptor form, which
            // builds DABrowseParameters with DABrowseFilter.Branches.
            DANodeElementCollection nodeElements =
                easyDAClient.BrowseBranches(serverDescriptor, parentNodeDescriptor, elementNameFilter, "");
            return nodeElements;
        }

        /// <summary>
        ///   Browses a hierarchical node on a server, displaying only branches.
        /// </summary>
        /// <param name="easyDAClient">Configuration component instance.</param>
        /// <param name="serverDescriptor">OPC server description.</param>
        /// <param name="parentNodeDescriptor">Node descriptor of the parent object to browse.</param>
        [NotNull]
        public static DANodeElementCollection BrowseBranches(
            [NotNull] this IEasyDAClient easyDAClient,
            [NotNull] ServerDescriptor serverDescriptor,
            [NotNull] DANodeDescriptor parentNodeDescriptor
            )
        {
            Contract.Requires<ArgumentNullException>(easyDAClient != null, "easyDAClient");
            Contract.Requires<ArgumentNullException>(serverDescriptor != null, "serverDescriptor");
            Contract.Requires<ArgumentNullException>(parentNodeDescriptor != null, "parentNodeDescriptor");

            // Supplies "" as the element name filter. The three-argument form above then also
            // supplies "" for the vendor filter, so both filters passed to DABrowseParameters are
            // empty strings.
            DANodeElementCollection nodeElements = easyDAClient.BrowseBranches(serverDescriptor, parentNodeDescriptor,
                "");
            return nodeElements;
        }

        /// <summary>
        ///   Browses a hierarchical node on a server, displaying only branches.
        /// </summary>
        /// <param name="easyDAClient">Configuration component instance.</param>
        /// <param name="serverDescriptor">OPC server description.</param>
        [NotNull]
        public static DANodeElementCollection BrowseBranches(
            [NotNull] this IEasyDAClient easyDAClient,
            [NotNull] ServerDescriptor serverDescriptor
            )
        {
            Contract.Requires<ArgumentNullException>(easyDAClient != null, "easyDAClient");
            Contract.Requires<ArgumentNullException>(serverDescriptor != null, "serverDescriptor");

            // With only a server, "" is passed in the parent-node position. The chain then
            // continues through the overloads that add empty element name and vendor filters.
            DANodeElementCollection nodeElements = easyDAClient.BrowseBranches(serverDescriptor, "");
            return nodeElements;
        }

        /// <summary>
        ///   Browses a hierarchical node on a server, displaying only branches, and filtering the results by element name and vendor.
        /// </summary>
        /// <param name="easyDAClient">Configuration component instance.</param>
        /// <param name="machineName">Name of the server machine.</param>
        /// <param name="serverClass">ProgID of the OPC server.</param>
        /// <param name="parentItemId">Item ID of the parent object to browse.</param>
        /// <param name="elementNameFilter">Element name filter.</param>
        /// <param name="vendorFilter">Vendor-specific filter.</param>
        [NotNull]
        public static DANodeElementCollection BrowseBranches(
            [NotNull] this IEasyDAClient easyDAClient,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string parentItemId,
            [NotNull] string elementNameFilter, [NotNull] string vendorFilter
            )
        {
            Contract.Requires<ArgumentNullException>(easyDAClient != null, "easyDAClient");
            Contract.Requires<ArgumentNullException>(machineName != null, "machineName");
            Contract.Requires<ArgumentNullException>(serverClass != null, "serverClass");
            Contract.Requires<ArgumentNullException>(parentItemId != null, "parentItemId");
            Contract.Requires<ArgumentNullException>(elementNameFilter != null, "elementNameFilter");
            Contract.Requires<ArgumentNullException>(vendorFilter != null, "vendorFilter");

            // String form with both filters. It builds a ServerDescriptor from machine name and
            // server class and passes parentItemId as the parent argument, along with the filters,
            // to the BrowseBranches form that takes a server descriptor.
            DANodeElementCollection nodeElements = easyDAClient.BrowseBranches(
                new ServerDescriptor(machineName, serverClass),
                parentItemId, elementNameFilter, vendorFilter);
            return nodeElements;
        }

        /// <summary>
        ///   Browses a hierarchical node on a server, displaying only branches, and filtering the results by element name.
        /// </summary>
        /// <param name="easyDAClient">Configuration component instance.</param>
        /// <param name="machineName">Name of the server machine.</param>
        /// <param name="serverClass">ProgID of the OPC server.</param>
        /// <param name="parentItemId">Item ID of the parent object to browse.</param>
        /// <param name="elementNameFilter">Element name filter.</param>
        [NotNull]
        public static DANodeElementCollection BrowseBranches(
            [NotNull] this IEasyDAClient easyDAClient,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string parentItemId,
            [NotNull] string elementNameFilter
            )
        {
            Contract.Requires<ArgumentNullException>(easyDAClient != null, "easyDAClient");
            Contract.Requires<ArgumentNullException>(machineName != null, "machineName");
            Contract.Requires<ArgumentNullException>(serverClass != null, "serverClass");
            Contract.Requires<ArgumentNullException>(parentItemId != null, "parentItemId");
            Contract.Requires<ArgumentNullException>(elementNameFilter != null, "elementNameFilter");

            // Adds "" as the vendor filter and calls the five-string form, which creates the
            // ServerDescriptor.
            DANodeElementCollection nodeElements = easyDAClient.BrowseBranches(machineName, serverClass, parentItemId,
                elementNameFilter, "");
            return nodeElements;
        }

        /// <summary>
        ///   Browses a hierarchical node on a server, displaying only branches.
        /// </summary>
        /// <param name="easyDAClient">Configuration component instance.</param>
        /// <param name="machineName">Name of the server machine.</param>
        /// <param name="serverClass">ProgID of the OPC server.</param>
        /// <param name="parentItemId">Item ID of the parent object to browse.</param>
        [NotNull]
        public static DANodeElementCollection BrowseBranches(
            [NotNull] this IEasyDAClient easyDAClient,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string parentItemId
            )
        {
            Contract.Requires<ArgumentNullException>(easyDAClient != null, "easyDAClient");
            Contract.Requires<ArgumentNullException>(machineName != null, "machineName");
            Contract.Requires<ArgumentNullException>(serverClass != null, "serverClass");
            Contract.Requires<ArgumentNullException>(parentItemId != null, "parentItemId");

            // Adds "" as the element name filter. The trace is BrowseBranches(m, s, p) to
            // BrowseBranches(m, s, p, "") to BrowseBranches(m, s, p, "", ""), then the
            // ServerDescriptor form.
            DANodeElementCollection nodeElements = easyDAClient.BrowseBranches(machineName, serverClass, parentItemId,
                "");
            return nodeElements;
        }

        /// <summary>
        ///   Browses a hierarchical node on a server, displaying only branches.
        /// </summary>
        /// <param name="easyDAClient">Configuration component instance.</param>
        /// <param name="machineName">Name of the server machine.</param>
        /// <param name="serverClass">ProgID of the OPC server.</param>
        [NotNull]
        public static DANodeElementCollection BrowseBranches(
            [NotNull] this IEasyDAClient easyDAClient,
            [NotNull] string machineName, [NotNull] string serverClass
            )
        {
            Contract.Requires<ArgumentNullException>(easyDAClient != null, "easyDAClient");
            Contract.Requires<ArgumentNullException>(machineName != null, "machineName");
            Contract.Requires<ArgumentNullException>(serverClass != null, "serverClass");

            // Uses "" as the parent item ID, so the whole chain of string overloads runs with
            // three empty strings: parent, name filter and vendor filter.
            DANodeElementCollection nodeElements =
                easyDAClient.BrowseBranches(machineName, serverClass, "");
            return nodeElements;
        }

        /// <summary>
        ///   Browses a hierarchical node on a server, displaying only leaves, and filtering the results by element name and vendor.
        /// </summary>
        /// <param name="easyDAClient">Configuration component instance.</param>
        /// <param name="serverDescriptor">OPC server description.</param>
        /// <param name="parentNodeDescriptor">Node descriptor of the parent object to browse.</param>
        /// <param name="elementNameFilter">Element name filter.</param>
        /// <param name="vendorFilter">Vendor-specific filter.</param>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods",
            MessageId = "0")]
        public static DANodeElementCollection BrowseLeaves(
            [NotNull] this IEasyDAClient easyDAClient,
            [NotNull] ServerDescriptor serverDescriptor,
            [NotNull] DANodeDescriptor parentNodeDescriptor,
            [NotNull] string elementNameFilter,
            [NotNull] string vendorFilter
            )
        {
            Contract.Requires<ArgumentNullException>(easyDAClient != null, "easyDAClient");
            Contract.Requires<ArgumentNullException>(serverDescriptor != null, "serverDescriptor");
            Contract.Requires<ArgumentNullException>(parentNodeDescriptor != null, "parentNodeDescriptor");
            Contract.Requires<ArgumentNullException>(elementNameFilter != null, "elementNameFilter");
            Contract.Requires<ArgumentNullException>(vendorFilter != null, "vendorFilter");

            // Same as the core BrowseBranches except that DABrowseFilter.Leaves goes into the
            // DABrowseParameters. Every BrowseLeaves overload in this group funnels into this call
            // to the client's BrowseNodes.
            DANodeElementCollection nodeElements =
                easyDAClient.BrowseNodes(serverDescriptor, parentNodeDescriptor,
                    new DABrowseParameters(DABrowseFilter.Leaves, elementNameFilter, vendorFilter));
            return nodeElements;
        }

        /// <summary>
        ///   Browses a hierarchical node on a server, displaying only leaves, and filtering the results by element name.
        /// </summary>
        /// <param name="easyDAClient">Configuration component instance.</param>
        /// <param name="serverDescriptor">OPC server description.</param>
        /// <param name="parentNodeDescriptor">Node descriptor of the parent object to browse.</param>
        /// <param name="elementNameFilter">Element name filter.</param>
        [NotNull]
        public static DANodeElementCollection BrowseLeaves(
            [NotNull] this IEasyDAClient easyDAClient,
            [NotNull] ServerDescriptor serverDescriptor,
            [NotNull] DANodeDescriptor parentNodeDescriptor,
            [NotNull] string elementNameFilter
            )
        {
            Contract.Requires<ArgumentNullException>(easyDAClient != null, "easyDAClient");
            Contract.Requires<ArgumentNullException>(serverDescriptor != null, "serverDescriptor");
            Contract.Requires<ArgumentNullException>(parentNodeDescriptor != null, "parentNodeDescriptor");
            Contract.Requires<ArgumentNullException>(elementNameFilter != null, "elementNameFilter");

            // Adds "" as the vendor filter and calls the four-argument descriptor form, which
            // builds DABrowseParameters with DABrowseFilter.Leaves.
            DANodeElementCollection nodeElements =
                easyDAClient.BrowseLeaves(serverDescriptor, parentNodeDescriptor, elementNameFilter, "");
            return nodeElements;
        }

        /// <summary>
        ///   Browses a hierarchical node on a server, displaying only leaves.
        /// </summary>
        /// <param name="easyDAClient">Configuration component instance.</param>
        /// <param name="serverDescriptor">OPC server description.</param>
        /// <param name="parentNodeDescriptor">Node descriptor of the parent object to browse.</param>
        [NotNull]
        public static DANodeElementCollection BrowseLeaves(
            [NotNull] this IEasyDAClient easyDAClient,
            [NotNull] ServerDescriptor serverDescriptor,
            [NotNull] DANodeDescriptor parentNodeDescriptor
            )
        {
            Contract.Requires<ArgumentNullException>(easyDAClient != null, "easyDAClient");
            Contract.Requires<ArgumentNullException>(serverDescriptor != null, "serverDescriptor");
            Contract.Requires<ArgumentNullException>(parentNodeDescriptor != null, "parentNodeDescriptor");

            // Adds "" as the element name filter. The chain then adds "" for the vendor filter as
            // well before the browse parameters are built.
            DANodeElementCollection nodeElements = easyDAClient.BrowseLeaves(serverDescriptor, parentNodeDescriptor,
                "");
            return nodeElements;
        }

        /// <summary>
        ///   Browses a hierarchical node on a server, displaying only leaves.
        /// </summary>
        /// <param name="easyDAClient">Configuration component instance.</param>
        /// <param name="serverDescriptor">OPC server description.</param>
        [NotNull]
        public static DANodeElementCollection BrowseLeaves(
            [NotNull] this IEasyDAClient easyDAClient,
            [NotNull] ServerDescriptor serverDescriptor
            )
        {
            Contract.Requires<ArgumentNullException>(easyDAClient != null, "easyDAClient");
            Contract.Requires<ArgumentNullException>(serverDescriptor != null, "serverDescriptor");

            // Passes "" in the parent-node position and continues through the filter-adding
            // overloads, as the server-only BrowseBranches does.
            DANodeElementCollection nodeElements = easyDAClient.BrowseLeaves(serverDescriptor, "");
            return nodeElements;
        }

        /// <summary>
        ///   Browses a hierarchical node on a server, displaying only leaves, and filtering the results by element name and vendor.
        /// </summary>
        /// <param name="easyDAClient">Configuration component instance.</param>
        /// <param name="machineName">Name of the server machine.</param>
        /// <param name="serverClass">ProgID of the OPC server.</param>
        /// <param name="parentItemId">Item ID of the parent object to browse.</param>
        /// <param name="elementNameFilter">Element name filter.</param>
        /// <param name="vendorFilter">Vendor-specific filter.</param>
        [NotNull]
        public static DANodeElementCollection BrowseLeaves(
            [NotNull] this IEasyDAClient easyDAClient,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string parentItemId,
            [NotNull] string elementNameFilter, [NotNull] string vendorFilter
            )
        {
            Contract.Requires<ArgumentNullException>(easyDAClient != null, "easyDAClient");
            Contract.Requires<ArgumentNullException>(machineName != null, "machineName");
            Contract.Requires<ArgumentNullException>(serverClass != null, "serverClass");
            Contract.Requires<ArgumentNullException>(parentItemId != null, "parentItemId");
            Contract.Requires<ArgumentNullException>(elementNameFilter != null, "elementNameFilter");
            Contract.Requires<ArgumentNullException>(vendorFilter != null, "vendorFilter");

            // Builds the ServerDescriptor from machine name and server class. It passes
            // parentItemId and both filters on to the descriptor-based BrowseLeaves form.
            DANodeElementCollection nodeElements = easyDAClient.BrowseLeaves(
                new ServerDescriptor(machineName, serverClass),
                parentItemId, elementNameFilter, vendorFilter);
            return nodeElements;
        }

        /// <summary>
        ///   Browses a hierarchical node on a server, displaying only leaves, and filtering the results by element name.
        /// </summary>
        /// <param name="easyDAClient">Configuration component instance.</param>
        /// <param name="machineName">Name of the server machine.</param>
        /// <param name="serverClass">ProgID of the OPC server.</param>
        /// <param name="parentItemId">Item ID of the parent object to browse.</param>
        /// <param name="elementNameFilter">Element name filter.</param>
        [NotNull]
        public static DANodeElementCollection BrowseLeaves(
            [NotNull] this IEasyDAClient easyDAClient,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string parentItemId,
            [NotNull] string elementNameFilter
            )
        {
            Contract.Requires<ArgumentNullException>(easyDAClient != null, "easyDAClient");
            Contract.Requires<ArgumentNullException>(machineName != null, "machineName");
            Contract.Requires<ArgumentNullException>(serverClass != null, "serverClass");
            Contract.Requires<ArgumentNullException>(parentItemId != null, "parentItemId");
            Contract.Requires<ArgumentNullException>(elementNameFilter != null, "elementNameFilter");

            // Adds "" as the vendor filter and calls the five-string BrowseLeaves.
            DANodeElementCollection nodeElements = easyDAClient.BrowseLeaves(machineName, serverClass, parentItemId,
                elementNameFilter, "");
            return nodeElements;
        }

        /// <summary>
        ///   Browses a hierarchical node on a server, displaying only leaves.
        /// </summary>
        /// <param name="easyDAClient">Configuration component instance.</param>
        /// <param name="machineName">Name of the server machine.</param>
        /// <param name="serverClass">ProgID of the OPC server.</param>
        /// <param name="parentItemId">Item ID of the parent object to browse.</param>
        [NotNull]
        public static DANodeElementCollection BrowseLeaves(
            [NotNull] this IEasyDAClient easyDAClient,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string parentItemId
            )
        {
            Contract.Requires<ArgumentNullException>(easyDAClient != null, "easyDAClient");
            Contract.Requires<ArgumentNullException>(machineName != null, "machineName");
            Contract.Requires<ArgumentNullException>(serverClass != null, "serverClass");
            Contract.Requires<ArgumentNullException>(parentItemId != null, "parentItemId");

            // Adds "" as the element name filter. BrowseLeaves(m, s, p) becomes BrowseLeaves(m, s,
            // p, ""), then BrowseLeaves(m, s, p, "", "").
            DANodeElementCollection nodeElements = easyDAClient.BrowseLeaves(machineName, serverClass, parentItemId,
                "");
            return nodeElements;
        }

        /// <summary>
        ///   Browses a hierarchical node on a server, displaying only leaves.
        /// </summary>
        /// <param name="easyDAClient">Configuration component instance.</param>
        /// <param name="machineName">Name of the server machine.</param>
        /// <param name="serverClass">ProgID of the OPC server.</param>
        [NotNull]
        public static DANodeElementCollection BrowseLeaves(
            [NotNull] this IEasyDAClient easyDAClient,
            [NotNull] string machineName, [NotNull] string serverClass
            )
        {
            Contract.Requires<ArgumentNullException>(easyDAClient != null, "easyDAClient");
            Contract.Requires<ArgumentNullException>(machineName != null, "machineName");
            Contract.Requires<ArgumentNullException>(serverClass != null, "serverClass");

            // Uses "" as the parent item ID, then follows the same string chain down to the
            // ServerDescriptor form.
            DANodeElementCollection nodeElements =
                easyDAClient.BrowseLeaves(machineName, serverClass, "");
            return nodeElements;
        }

        /// <summary>
        ///   Browses a hierarchical node on a server.
        /// </summary>
        /// <param name="easyDAClient">Configuration component instance.</param>
        /// <param name="machineName">Name of the server machine.</param>
        /// <param name="serverClass">ProgID of the OPC server.</param>
        /// <param name="parentItemId">Item ID of the parent object to browse.</param>
        /// <param name="browseParameters">Browse parameters.</param>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods",
            MessageId = "0")]
        public static DANodeElementCollection BrowseNodes(
            [NotNull] this IEasyDAClient easyDAClient,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string parentItemId,
            [NotNull] DABrowseParameters browseParameters
            )
        {
            Contract.Requires<ArgumentNullException>(easyDAClient != null, "easyDAClient");
            Contract.Requires<ArgumentNullException>(machineName != null, "machineName");
            Contract.Requires<ArgumentNullException>(serverClass != null, "serverClass");
            Contract.Requires<ArgumentNullException>(parentItemId != null, "parentItemId");
            Contract.Requires<ArgumentNullException>(browseParameters != null, "browseParameters");

            // Unlike the BrowseBranches and BrowseLeaves forms, this one takes caller-built
            // DABrowseParameters. The browse filter and both name filters are therefore whatever
            // that object holds, and only the server descriptor is built here.
            DANodeElementCollection nodeElements = easyDAClient.BrowseNodes(
                new ServerDescriptor(machineName, serverClass),
                parentItemId, browseParameters);
            return nodeElements;
        }
        #endregion

        #region Browse Access Paths

        /// <summary>
        /// Enumerates access paths of the specified OPC item.
        /// </summary>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods",
            MessageId = "0")]
        public static string[] BrowseAccessPaths(
            [NotNull] this IEasyDAClient easyDAClient,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId)
        {
            Contract.Requires<ArgumentNullException>(easyDAClient != null, "easyDAClient");
            Contract.Requires<ArgumentNullException>(machineName != null, "machineName");
            Contract.Requires<ArgumentNullException>(serverClass != null, "serverClass");
            Contract.Requires<ArgumentNullException>(itemId != null, "itemId");

            // Builds the ServerDescriptor from the two strings and passes itemId through. The
            // access-path array comes back from the client without any filtering or check here.
            string[] accessPaths = easyDAClient.BrowseAccessPaths(new ServerDescriptor(machineName, serverClass),
                itemId);
            return accessPaths;
        }
        #endregion

        #region Browse Properties

        /// <summary>
        ///   Enumerates properties of the specified OPC node.
        /// </summary>
        /// <param name="easyDAClient">Component instance.</param>
        /// <param name="machineName">Name of the server machine.</param>
        /// <param name="serverClass">ProgID of the OPC server.</param>
        /// <param name="itemId">Item ID.</param>
        /// <returns>
        ///   Collection of <see cref="DAPropertyElement" />s.
        /// </returns>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods",
            MessageId = "0")]
        public static DAPropertyElementCollection BrowseProperties(
            [NotNull] this IEasyDAClient easyDAClient,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId)
        {
            Contract.Requires<ArgumentNullException>(easyDAClient != null, "easyDAClient");
            Contract.Requires<ArgumentNullException>(machineName != null, "machineName");
            Contract.Requires<ArgumentNullException>(serverClass != null, "serverClass");
            Contract.Requires<ArgumentNullException>(itemId != null, "itemId");

            // Builds the ServerDescriptor and passes the item ID string to the client's
            // BrowseProperties. The returned collection is handed back unchanged.
            DAPropertyElementCollection propertyElements = easyDAClient.BrowseProperties(
                new ServerDescriptor(machineName, serverClass), itemId);
            return propertyElements;
        }
        #endregion
        #endregion

        #region Subscription

        #region Single Item Subscription

        /// <summary>
        /// Core single-item subscribe. Server, item, group parameters, callback and state are
        /// packed into one EasyDAItemSubscriptionArguments and sent through the client's
        /// SubscribeMultipleItems. Callback and state may both be null; there is no precondition on
        /// either.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods",
            MessageId = "0")]
        public static int SubscribeItem(
            [NotNull] this IEasyDAClient easyDAClient,
            [NotNull] ServerDescriptor serverDescriptor,
            [NotNull] DAItemDescriptor itemDescriptor,
            [NotNull] DAGroupParameters groupParameters,
            [CanBeNull] EasyDAItemChangedEventHandler callback,
            [CanBeNull] object state
            )
        {
            Contract.Requires<ArgumentNullException>(easyDAClient != null, "easyDAClient");
            Contract.Requires<ArgumentNullException>(serverDescriptor != null, "serverDescriptor");
            Contract.Requires<ArgumentNullException>(itemDescriptor != null, "itemDescriptor");
            Contract.Requires<ArgumentNullException>(groupParameters != null, "groupParameters");

            // A one-element array, so the handle array returned by the client holds this item's
            // handle at index 0.
            EasyDAItemSubscriptionArguments[] itemGroupArgumentsArray =
            {
                new EasyDAItemSubscriptionArguments(serverDescriptor, itemDescriptor, groupParameters, callback, state)
            };
            int[] handleArray = easyDAClient.SubscribeMultipleItems(itemGroupArgumentsArray);
            // The handle is returned without inspection. It is the value ChangeItemSubscription
            // and UnsubscribeItem take to refer to this subscription later.
            int handle = handleArray[0];
            return handle;
        }

        /// <summary>
        /// Subscribe without a callback. It passes null in the callback position and forwards state
        /// to the core overload, which still builds one subscription argument.
        /// </summary>
        public static int SubscribeItem(
            [NotNull] this IEasyDAClient easyDAClient,
            [NotNull] ServerDescriptor serverDescriptor,
            [NotNull] DAItemDescriptor itemDescriptor,
            [NotNull] DAGroupParameters groupParameters,
            [CanBeNull] object state
            )
        {
            Contract.Requires<ArgumentNullException>(easyDAClient != null, "easyDAClient");
            Contract.Requires<ArgumentNullException>(serverDescriptor != null, "serverDescriptor");
            Contract.Requires<ArgumentNullException>(itemDescriptor != null, "itemDescriptor");
            Contract.Requires<ArgumentNullException>(groupParameters != null, "groupParameters");

            int handle = easyDAClient.SubscribeItem(serverDescriptor, itemDescriptor, groupParameters, null, state);
            return handle;
        }


        /// <summary>
        /// Builds all three descriptors from scalars. ServerDescriptor comes from machine and
        /// class, DAItemDescriptor from item ID and data type, and DAGroupParameters from
        /// requestedUpdateRate and percentDeadband. It then calls the core SubscribeItem with
        /// callback and state.
        /// </summary>
        public static int SubscribeItem(
            [NotNull] this IEasyDAClient easyDAClient,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId,
            [NotNull] VarType dataType, int requestedUpdateRate, float percentDeadband,
            [CanBeNull] EasyDAItemChangedEventHandler callback,
            [CanBeNull] object state
            )
        {
            Contract.Requires<ArgumentNullException>(easyDAClient != null, "easyDAClient");
            Contract.Requires<ArgumentNullException>(machineName != null, "machineName");
            Contract.Requires<ArgumentNullException>(serverClass != null, "serverClass");
            Contract.Requires<ArgumentNullException>(itemId != null, "itemId");
            Contract.Requires<ArgumentNullException>(dataType != null, "dataType");
            Contract.Requires<ArgumentOutOfRangeException>(DAUtilities.IsValidDataType(dataType), "dataType");
            // requestedUpdateRate and percentDeadband are both validated, by
            // DAUtilities.IsValidUpdateRate and DAUtilities.IsValidPercentDeadband, before the
            // DAGroupParameters that holds them is constructed. A bad value is reported against
            // this method's parameter.
            Contract.Requires<ArgumentOutOfRangeException>(DAUtilities.IsValidUpdateRate(requestedUpdateRate),
                "requestedUpdateRate");
            Contract.Requires<ArgumentOutOfRangeException>(DAUtilities.IsValidPercentDeadband(percentDeadband),
                "percentDeadband");

            int handle = easyDAClient.SubscribeItem(
                new ServerDescriptor(machineName, serverClass),
                new DAItemDescriptor(itemId, dataType),
                new DAGroupParameters(requestedUpdateRate, percentDeadband),
                callback,
                state);
            return handle;
        }

        /// <summary>
        /// State-only variant of the previous overload. It forwards null as the callback, so the
        /// subscription is created with no handler and only the state object.
        /// </summary>
        public static int SubscribeItem(
            [NotNull] this IEasyDAClient easyDAClient,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId,
            [NotNull] VarType dataType, int requestedUpdateRate, float percentDeadband,
            [CanBeNull] object state
            )
        {
            Contract.Requires<ArgumentNullException>(easyDAClient != null, "easyDAClient");
            Contract.Requires<ArgumentNullException>(machineName != null, "machineName");
            Contract.Requires<ArgumentNullException>(serverClass != null, "serverClass");
            Contract.Requires<ArgumentNullException>(itemId != null, "itemId");
            Contract.Requires<ArgumentNullException>(dataType != null, "dataType");
            Contract.Requires<ArgumentOutOfRangeException>(DAUtilities.IsValidDataType(dataType), "dataType");
            Contract.Requires<ArgumentOutOfRangeException>(DAUtilities.IsValidUpdateRate(requestedUpdateRate),
                "requestedUpdateRate");
            Contract.Requires<ArgumentOutOfRangeException>(DAUtilities.IsValidPercentDeadband(percentDeadband),
                "percentDeadband");

            // The null sits in the callback slot after the deadband, matching the overload that
            // takes callback and state. state moves to the last position unchanged.
            int handle = easyDAClient.SubscribeItem(machineName, serverClass, itemId, dataType, requestedUpdateRate,
                percentDeadband, null, state);
            return handle;
        }

        /// <summary>
        /// Variant without a deadband. It supplies 0.0F as percentDeadband and calls the full
        /// scalar overload with the same callback and state.
        /// </summary>
        public static int SubscribeItem(
            [NotNull] this IEasyDAClient easyDAClient,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId,
            [NotNull] VarType dataType, int requestedUpdateRate,
            [CanBeNull] EasyDAItemChangedEventHandler callback,
            [CanBeNull] object state
            )
        {
            Contract.Requires<ArgumentNullException>(easyDAClient != null, "easyDAClient");
            Contract.Requires<ArgumentNullException>(machineName != null, "machineName");
            Contract.Requires<ArgumentNullException>(serverClass != null, "serverClass");
            Contract.Requires<ArgumentNullException>(itemId != null, "itemId");
            Contract.Requires<ArgumentNullException>(dataType != null, "dataType");
            Contract.Requires<ArgumentOutOfRangeException>(DAUtilities.IsValidDataType(dataType), "dataType");
            Contract.Requires<ArgumentOutOfRangeException>(DAUtilities.IsValidUpdateRate(requestedUpdateRate),
                "requestedUpdateRate");

            // The literal 0.0F has to pass DAUtilities.IsValidPercentDeadband, because the called
            // overload checks its percentDeadband argument.
            int handle = easyDAClient.SubscribeItem(machineName, serverClass, itemId, dataType, requestedUpdateRate,
                0.0F, callback, state);
            return handle;
        }

        /// <summary>
        /// State-only variant without a deadband. It passes 0.0F and state to the state-only
        /// overload that takes a deadband, which then adds a null callback.
        /// </summary>
        public static int SubscribeItem(
            [NotNull] this IEasyDAClient easyDAClient,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId,
            [NotNull] VarType dataType, int requestedUpdateRate,
            [CanBeNull] object state
            )
        {
            Contract.Requires<ArgumentNullException>(easyDAClient != null, "easyDAClient");
            Contract.Requires<ArgumentNullException>(machineName != null, "machineName");
            Contract.Requires<ArgumentNullException>(serverClass != null, "serverClass");
            Contract.Requires<ArgumentNullException>(itemId != null, "itemId");
            Contract.Requires<ArgumentNullException>(dataType != null, "dataType");
            Contract.Requires<ArgumentOutOfRangeException>(DAUtilities.IsValidDataType(dataType), "dataType");
            Contract.Requires<ArgumentOutOfRangeException>(DAUtilities.IsValidUpdateRate(requestedUpdateRate),
                "requestedUpdateRate");

            // Seven arguments ending in a float then an object, which matches the state-only
            // overload with a deadband and not the one with a callback. The chain is: 0.0F
            // deadband, then a null callback, then the descriptor-building overload.
            int handle =
                easyDAClient.SubscribeItem(machineName, serverClass, itemId, dataType, requestedUpdateRate, 0.0F,
                    state);
            return handle;
        }

        /// <summary>
        /// Untyped subscription with callback and state. It supplies VarTypes.Empty as the data
        /// type and calls the typed overload without a deadband, which then supplies 0.0F.
        /// </summary>
        public static int SubscribeItem(
            [NotNull] this IEasyDAClient easyDAClient,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId,
            int requestedUpdateRate,
            [CanBeNull] EasyDAItemChangedEventHandler callback,
            [CanBeNull] object state
            )
        {
            Contract.Requires<ArgumentNullException>(easyDAClient != null, "easyDAClient");
            Contract.Requires<ArgumentNullException>(machineName != null, "machineName");
            Contract.Requires<ArgumentNullException>(serverClass != null, "serverClass");
            Contract.Requires<ArgumentNullException>(itemId != null, "itemId");
            Contract.Requires<ArgumentOutOfRangeException>(DAUtilities.IsValidUpdateRate(requestedUpdateRate),
                "requestedUpdateRate");

            // VarTypes.Empty must pass DAUtilities.IsValidDataType in the called overload, which
            // checks dataType before delegating further.
            int handle = easyDAClient.SubscribeItem(machineName, serverClass, itemId, VarTypes.Empty,
                requestedUpdateRate, callback, state);
            return handle;
        }

        /// <summary>
        /// Callback only, with no state and no type. It uses VarTypes.Empty and a null state, so
        /// the subscription is made with the callback as its only custom input.
        /// </summary>
        public static int SubscribeItem(
            [NotNull] this IEasyDAClient easyDAClient,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId,
            int requestedUpdateRate,
            [CanBeNull] EasyDAItemChangedEventHandler callback
            )
        {
            Contract.Requires<ArgumentNullException>(easyDAClient != null, "easyDAClient");
            Contract.Requires<ArgumentNullException>(machineName != null, "machineName");
            Contract.Requires<ArgumentNullException>(serverClass != null, "serverClass");
            Contract.Requires<ArgumentNullException>(itemId != null, "itemId");
            Contract.Requires<ArgumentOutOfRangeException>(DAUtilities.IsValidUpdateRate(requestedUpdateRate),
                "requestedUpdateRate");

            // The cast makes the trailing null the state argument of the overload that takes a
            // callback and a state, alongside the given callback.
            int handle = easyDAClient.SubscribeItem(machineName, serverClass, itemId, VarTypes.Empty,
                requestedUpdateRate, callback, (object)null);
            return handle;
        }

        /// <summary>
        /// State only, with no callback and no type. It forwards VarTypes.Empty and state to the
        /// typed state-only overload, which adds the 0.0F deadband and a null callback.
        /// </summary>
        public static int SubscribeItem(
            [NotNull] this IEasyDAClient easyDAClient,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId,
            int requestedUpdateRate,
            [CanBeNull] object state
            )
        {
            Contract.Requires<ArgumentNullException>(easyDAClient != null, "easyDAClient");
            Contract.Requires<ArgumentNullException>(machineName != null, "machineName");
            Contract.Requires<ArgumentNullException>(serverClass != null, "serverClass");
            Contract.Requires<ArgumentNullException>(itemId != null, "itemId");
            Contract.Requires<ArgumentOutOfRangeException>(DAUtilities.IsValidUpdateRate(requestedUpdateRate),
                "requestedUpdateRate");

            int handle = easyDAClient.SubscribeItem(machineName, serverClass, itemId, VarTypes.Empty,
                requestedUpdateRate, state);
            return handle;
        }

        /// <summary>
        /// Fewest arguments: just the item and an update rate. Both callback and state end up null
        /// as the call passes through the callback-only overload.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods",
            MessageId = "0")]
        public static int SubscribeItem(
            [NotNull] this IEasyDAClient easyDAClient,
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId,
            int requestedUpdateRate)
        {
            Contract.Requires<ArgumentNullException>(easyDAClient != null, "easyDAClient");
            Contract.Requires<ArgumentNullException>(machineName != null, "machineName");
            Contract.Requires<ArgumentNullException>(serverClass != null, "serverClass");
            Contract.Requires<ArgumentNullException>(itemId != null, "itemId");
            Contract.Requires<ArgumentOutOfRangeException>(DAUtilities.IsValidUpdateRate(requestedUpdateRate),
                "requestedUpdateRate");

            // The cast sends the null to the overload whose last parameter is a callback, not the
            // one whose last parameter is a state object. From there the callback-only chain adds
            // VarTypes.Empty and a null state.
            int handle = easyDAClient.SubscribeItem(machineName, serverClass, itemId,
                requestedUpdateRate, (EasyDAItemChangedEventHandler)null);
            return handle;
        }
        #endregion

        #region Multiple Item Subscribe

        /// <summary>
        /// Subscribes a batch of items described by DAItemGroupArguments without any callback, by
        /// passing null to the overload below that attaches a callback to every item.
        /// </summary>
        [NotNull]
        public static int[] SubscribeMultipleItems(
            [NotNull] this IEasyDAClient easyDAClient,
            [NotNull] DAItemGroupArguments[] itemGroupArgumentsArray
            )
        {
            Contract.Requires<ArgumentNullException>(easyDAClient != null, "easyDAClient");
            Contract.Requires<ArgumentNullException>(itemGroupArgumentsArray != null, "itemGroupArgumentsArray");
            // Every element must be non-null, because each one is wrapped in an
            // EasyDAItemSubscriptionArguments below. An empty array passes and results in an empty
            // subscription request.
            Contract.Requires<ArgumentException>((itemGroupArgumentsArray == null) ||
                                                 Contract.ForAll(itemGroupArgumentsArray, elem => elem != null),
                "Null element in itemGroupArgumentsArray.");

            // The null is the callback for every item in the batch. The overload below accepts a
            // CanBeNull callback, so it is passed through as is.
            int[] handleArray = easyDAClient.SubscribeMultipleItems(itemGroupArgumentsArray, null);
            return handleArray;
        }


        /// <summary>
        /// Attaches one callback, possibly null, to every item in the batch. The client receives an
        /// EasyDAItemSubscriptionArguments array and returns one handle array for the whole call.
        /// </summary>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods",
            MessageId = "0")]
        public static int[] SubscribeMultipleItems(
            [NotNull] this IEasyDAClient easyDAClient,
            [NotNull] DAItemGroupArguments[] itemGroupArgumentsArray,
            [CanBeNull] EasyDAItemChangedEventHandler callback
            )
        {
            Contract.Requires<ArgumentNullException>(easyDAClient != null, "easyDAClient");
            Contract.Requires<ArgumentNullException>(itemGroupArgumentsArray != null, "itemGroupArgumentsArray");
            Contract.Requires<ArgumentException>((itemGroupArgumentsArray == null) ||
                                                 Contract.ForAll(itemGroupArgumentsArray, elem => elem != null),
                "Null element in itemGroupArgumentsArray.");

            // Each DAItemGroupArguments is combined with the same callback instance, so all items
            // subscribed by this call share one handler. Items a and b give (a, callback) and (b,
            // callback).
            EasyDAItemSubscriptionArguments[] itemSubscriptionArgumentsArray =
                itemGroupArgumentsArray.ConvertAllWithContract(
                    itemGroupArguments =>
                        new EasyDAItemSubscriptionArguments(itemGroupArguments, callback));
            // The handle array is returned as the client produced it. Callers keep these handles
            // to change or remove individual subscriptions later.
            int[] handles = easyDAClient.SubscribeMultipleItems(itemSubscriptionArgumentsArray);
            return handles;
        }
        #endregion

        #region True Change

        /// <summary>
        /// Changes the group parameters of one existing subscription identified by handle, for
        /// example a handle returned by SubscribeItem. handle itself has no precondition here.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods",
            MessageId = "0")]
        public static void ChangeItemSubscription(
            [NotNull] this IEasyDAClient easyDAClient,
            int handle,
            [NotNull] DAGroupParameters groupParameters
            )
        {
            Contract.Requires<ArgumentNullException>(easyDAClient != null, "easyDAClient");
            Contract.Requires<ArgumentNullException>(groupParameters != null, "groupParameters");

            // Wraps the handle and new DAGroupParameters in a one-element DAHandleGroupArguments
            // array for the client's multiple-subscription change. Nothing is returned or checked
            // afterwards in this method.
            DAHandleGroupArguments[] handleGroupArgumentsArray =
                {new DAHandleGroupArguments(handle, groupParameters)};
            easyDAClient.ChangeMultipleItemSubscriptions(handleGroupArgumentsArray);
        }
        #endregion

        #region True Unsubscribe

        /// <summary>
        /// Removes one subscription by handle, typically one returned by SubscribeItem or
        /// SubscribeMultipleItems. The handle is not validated here.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods",
            MessageId = "0")]
        public static void UnsubscribeItem(
            [NotNull] this IEasyDAClient easyDAClient,
            int handle
            )
        {
            Contract.Requires<ArgumentNullException>(easyDAClient != null, "easyDAClient");

            // The single handle goes into a one-element array so the client's
            // UnsubscribeMultipleItems can be reused. No result is examined in this method.
            int[] handleArray = { handle };
            easyDAClient.UnsubscribeMultipleItems(handleArray);
        }
        #endregion
        #endregion
    }
}

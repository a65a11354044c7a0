using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Collections.ObjectModel.Extensions;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;
using BriviNex.EasyOpc.AlarmsAndEvents.OperationModel;

using Resource = BriviNex.EasyOpc.AlarmsAndEvents.Resource1;

#pragma warning disable 0618 // 'BriviNex.EasyOpc.AlarmsAndEvents.AEAttributeSetDictionary' is obsolete

namespace BriviNex.EasyOpc.AlarmsAndEvents
{

/// <summary>
/// Helper extensions for interface <see cref="IEasyAEClient"/>.
/// </summary>
[ComVisible(false)]
public static class IEasyAEClientExtension
{

#region GetConditionState

/// <summary>
/// Retrieves the item properties of an alarm or event condition from the OPC server.
/// </summary>
/// <param name="easyAEClient">The interface instance this method is invoked upon.</param>
/// <param name="serverDescriptor">
/// The <see cref="ServerDescriptor"/> specifying the OPC server to connect to.
/// </param>
/// <param name="sourceDescriptor">
/// The <see cref="AENodeDescriptor"/> specifying the source.
/// </param>
/// <param name="conditionName">
/// Name of the object.
/// </param>
/// <returns>
/// An instance of class <see cref="AEConditionState"/> that contains
/// the item metadata.
/// </returns>
[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
[NotNull]
public static AEConditionState GetConditionState(
    [NotNull] this IEasyAEClient easyAEClient,
    [NotNull] ServerDescriptor serverDescriptor,
    [NotNull] AENodeDescriptor sourceDescriptor,
    [NotNull] string conditionName
)
{
    Contract.Requires<ArgumentNullException>(easyAEClient != null, "easyAEClient");
    Contract.Requires<ArgumentNullException>(serverDescriptor != null, "serverDescriptor");
    Contract.Requires<ArgumentNullException>(sourceDescriptor != null, "sourceDescriptor");
    Contract.Requires<ArgumentNullException>(conditionName != null, "conditionName");

    // An empty attribute array asks for the condition state without any extra category attributes.
    // The array must not be null, because the full overload requires a non-null array.
    AEConditionState getConditionState = easyAEClient.GetConditionState(serverDescriptor, sourceDescriptor,
        conditionName, new long[] { });

    return getConditionState;
}

/// <summary>
/// Retrieves the item properties of an alarm or event condition from the OPC server.
/// </summary>
/// <param name="easyAEClient">The interface instance this method is invoked upon.</param>
/// <param name="machineName">
/// DNS name of the machine where the OPC server exists, or <b>null</b>
/// to indicate local machine.
/// </param>
/// <param name="serverClass">
/// Class (ProgID or URL) of the server.
/// </param>
/// <param name="qualifiedSourceName">
/// Fully qualified name of the source.
/// </param>
/// <param name="conditionName">
/// Name of the object.
/// </param>
/// <param name="attributes">
/// Array of requested attributes (categories) for the condition.
/// </param>
/// <returns>
/// An instance of class <see cref="AEConditionState"/> that contains
/// the item metadata.
/// </returns>
[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
[NotNull]
public static AEConditionState GetConditionState(
    [NotNull] this IEasyAEClient easyAEClient,
    [NotNull] string machineName,
    [NotNull] string serverClass,
    [NotNull] string qualifiedSourceName,
    [NotNull] string conditionName,
    [NotNull] long[] attributes
)
{
    Contract.Requires<ArgumentNullException>(easyAEClient != null, "easyAEClient");
    Contract.Requires<ArgumentNullException>(machineName != null, "machineName");
    Contract.Requires<ArgumentNullException>(serverClass != null, "serverClass");
    Contract.Requires<ArgumentNullException>(qualifiedSourceName != null, "qualifiedSourceName");
    Contract.Requires<ArgumentNullException>(conditionName != null, "conditionName");
    Contract.Requires<ArgumentNullException>(attributes != null, "attributes");

    // A new ServerDescriptor and AENodeDescriptor are built on every call from the plain strings.
    AEConditionState getConditionState = easyAEClient.GetConditionState(new ServerDescriptor(machineName, serverClass),
        new AENodeDescriptor(qualifiedSourceName), conditionName, attributes);

    return getConditionState;
}

/// <summary>
/// Retrieves the item properties of an alarm or event condition from the OPC server.
/// </summary>
/// <param name="easyAEClient">The interface instance this method is invoked upon.</param>
/// <param name="machineName">
/// DNS name of the machine where the OPC server exists, or <b>null</b>
/// to indicate local machine.
/// </param>
/// <param name="serverClass">
/// Class (ProgID or URL) of the server.
/// </param>
/// <param name="qualifiedSourceName">
/// Fully qualified name of the source.
/// </param>
/// <param name="conditionName">
/// Name of the object.
/// </param>
/// <returns>
/// An instance of class <see cref="AEConditionState"/> that contains
/// the item metadata.
/// </returns>
[NotNull]
public static AEConditionState GetConditionState(
    [NotNull] this IEasyAEClient easyAEClient,
    [NotNull] string machineName,
    [NotNull] string serverClass,
    [NotNull] string qualifiedSourceName,
    [NotNull] string conditionName
)
{
    Contract.Requires<ArgumentNullException>(easyAEClient != null, "easyAEClient");
    Contract.Requires<ArgumentNullException>(machineName != null, "machineName");
    Contract.Requires<ArgumentNullException>(serverClass != null, "serverClass");
    Contract.Requires<ArgumentNullException>(qualifiedSourceName != null, "qualifiedSourceName");
    Contract.Requires<ArgumentNullException>(conditionName != null, "conditionName");

    // This delegates to the string-based overload with an empty attribute array, so both overloads
    // share the same descriptor construction.
    AEConditionState getConditionState = GetConditionState(easyAEClient, machineName, serverClass,
        qualifiedSourceName, conditionName, new long[] { });

    return getConditionState;
}

#endregion


#region AcknowledgeCondition

/// <summary>
/// Acknowledges one or more conditions.
/// </summary>
/// <param name="easyAEClient">The interface instance this method is invoked upon.</param>
/// <param name="serverDescriptor">
/// The <see cref="ServerDescriptor"/> specifying the OPC server to connect to.
/// </param>
/// <param name="sourceDescriptor">
/// The <see cref="AENodeDescriptor"/> specifying the source.
/// </param>
/// <param name="conditionName">
/// Name of the object.
/// </param>
/// <param name="activeTime">
/// Information passed back from active condition event.
/// </param>
/// <param name="cookie">
/// Information passed back from active condition event.
/// </param>
/// <param name="acknowledgerId">
/// User identification that is acknowledging the condition.
/// </param>
[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
public static void AcknowledgeCondition(
    [NotNull] this IEasyAEClient easyAEClient,
    [NotNull] ServerDescriptor serverDescriptor,
    [NotNull] AENodeDescriptor sourceDescriptor,
    [NotNull] string conditionName,
    DateTime activeTime,
    long cookie,
    [NotNull] string acknowledgerId
)
{
    Contract.Requires<ArgumentNullException>(easyAEClient != null, "easyAEClient");
    Contract.Requires<ArgumentNullException>(serverDescriptor != null, "serverDescriptor");
    Contract.Requires<ArgumentNullException>(sourceDescriptor != null, "sourceDescriptor");
    Contract.Requires<ArgumentNullException>(conditionName != null, "conditionName");
    // activeTime must pass AEUtilities.IsValidTime, otherwise the call fails with
    // ArgumentException before the server is contacted.
    Contract.Requires<ArgumentException>(AEUtilities.IsValidTime(activeTime), "activeTime");
    Contract.Requires(AEUtilities.IsValidTime(activeTime));
    Contract.Requires<ArgumentNullException>(acknowledgerId != null, "acknowledgerId");

    // An empty comment is sent when the caller supplies none.
    easyAEClient.AcknowledgeCondition(serverDescriptor, sourceDescriptor, conditionName,
        activeTime, cookie, acknowledgerId, "");
}

/// <summary>
/// Acknowledges one or more conditions.
/// </summary>
/// <param name="easyAEClient">The interface instance this method is invoked upon.</param>
/// <param name="machineName">
/// DNS name of the machine where the OPC server exists, or <b>null</b>
/// to indicate local machine.
/// </param>
/// <param name="serverClass">
/// Class (ProgID or URL) of the server.
/// </param>
/// <param name="qualifiedSourceName">
/// Fully qualified name of the source.
/// </param>
/// <param name="conditionName">
/// Name of the object.
/// </param>
/// <param name="activeTime">
/// Information passed back from active condition event.
/// </param>
/// <param name="cookie">
/// Information passed back from active condition event.
/// </param>
/// <param name="acknowledgerId">
/// User identification that is acknowledging the condition.
/// </param>
/// <param name="comment">
/// Acknowledger's comment.
/// </param>
[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
public static void AcknowledgeCondition(
    [NotNull] this IEasyAEClient easyAEClient,
    [NotNull] string machineName,
    [NotNull] string serverClass,
    [NotNull] string qualifiedSourceName,
    [NotNull] string conditionName,
    DateTime activeTime,
    long cookie,
    [NotNull] string acknowledgerId,
    [NotNull] string comment
)
{
    Contract.Requires<ArgumentNullException>(easyAEClient != null, "easyAEClient");
    Contract.Requires<ArgumentNullException>(machineName != null, "machineName");
    Contract.Requires<ArgumentNullException>(serverClass != null, "serverClass");
    Contract.Requires<ArgumentNullException>(qualifiedSourceName != null, "qualifiedSourceName");
    Contract.Requires<ArgumentNullException>(conditionName != null, "conditionName");
    Contract.Requires<ArgumentNullException>(acknowledgerId != null, "acknowledgerId");
    Contract.Requires<ArgumentNullException>(comment != null, "comment");

    easyAEClient.AcknowledgeCondition(new ServerDescriptor(machineName, serverClass), new AENodeDescriptor(qualifiedSourceName),
        conditionName, activeTime, cookie, acknowledgerId, comment);
}

/// <summary>
/// Acknowledges one or more conditions.
/// </summary>
/// <param name="easyAEClient">The interface instance this method is invoked upon.</param>
/// <param name="machineName">
/// DNS name of the machine where the OPC server exists, or <b>null</b>
/// to indicate local machine.
/// </param>
/// <param name="serverClass">
/// Class (ProgID or URL) of the server.
/// </param>
/// <param name="qualifiedSourceName">
/// Fully qualified name of the source.
/// </param>
/// <param name="conditionName">
/// Name of the object.
/// </param>
/// <param name="activeTime">
/// Information passed back from active condition event.
/// </param>
/// <param name="cookie">
/// Information passed back from active condition event.
/// </param>
/// <param name="acknowledgerId">
/// User identification that is acknowledging the condition.
/// </param>
public static void AcknowledgeCondition(
    [NotNull] this IEasyAEClient easyAEClient,
    [NotNull] string machineName,
    [NotNull] string serverClass,
    [NotNull] string qualifiedSourceName,
    [NotNull] string conditionName,
    DateTime activeTime,
    long cookie,
    [NotNull] string acknowledgerId
)
{
    Contract.Requires<ArgumentNullException>(easyAEClient != null, "easyAEClient");
    Contract.Requires<ArgumentNullException>(machineName != null, "machineName");
    Contract.Requires<ArgumentNullException>(serverClass != null, "serverClass");
    Contract.Requires<ArgumentNullException>(qualifiedSourceName != null, "qualifiedSourceName");
    Contract.Requires<ArgumentNullException>(conditionName != null, "conditionName");
    Contract.Requires<ArgumentNullException>(acknowledgerId != null, "acknowledgerId");

    // The comment defaults to the empty string. The call then goes through the overload that
    // builds the descriptors.
    AcknowledgeCondition(easyAEClient, machineName, serverClass, qualifiedSourceName, conditionName,
        activeTime, cookie, acknowledgerId, "");
}

#endregion


#region BrowseAreas

/// <param name="easyAEClient">The interface instance this method is invoked upon.</param>
/// <param name="serverDescriptor">
/// The <see cref="ServerDescriptor"/> specifying the OPC server to connect to.
/// </param>
/// <param name="parentNodeDescriptor">
/// The <see cref="AENodeDescriptor"/> specifying the parent node.
/// </param>
/// <param name="vendorFilter">
/// Vendor specific filter. If you don't want to use a vendor filter, pass an empty string here.
/// </param>
/// <returns>
/// An <see cref="AENodeElementCollection"/> of <see cref="AENodeElement"/> objects containing
/// all the found elements (AE nodes and subnodes) and their data.
/// </returns>
[NotNull]
public static AENodeElementCollection BrowseAreas(
    [NotNull] this IEasyAEClient easyAEClient,
    [NotNull] ServerDescriptor serverDescriptor,
    [NotNull] AENodeDescriptor parentNodeDescriptor,
    [NotNull] string vendorFilter)
{
    Contract.Requires<ArgumentNullException>(easyAEClient != null, "easyAEClient");
    Contract.Requires<ArgumentNullException>(serverDescriptor != null, "serverDescriptor");
    Contract.Requires<ArgumentNullException>(parentNodeDescriptor != null, "parentNodeDescriptor");
    Contract.Requires<ArgumentNullException>(vendorFilter != null, "vendorFilter");

    // The browse is restricted to areas. BrowseSources makes the same call with
    // AEBrowseFilter.Sources.
    AENodeElementCollection browseAreas = BrowseNodes(easyAEClient, serverDescriptor, parentNodeDescriptor, vendorFilter,
        AEBrowseFilter.Areas);

    return browseAreas;
}

/// <param name="easyAEClient">The interface instance this method is invoked upon.</param>
/// <param name="serverDescriptor">
/// The <see cref="ServerDescriptor"/> specifying the OPC server to connect to.
/// </param>
/// <param name="parentNodeDescriptor">
/// The <see cref="AENodeDescriptor"/> specifying the parent node.
/// </param>
/// <returns>
/// An <see cref="AENodeElementCollection"/> of <see cref="AENodeElement"/> objects containing
/// all the found elements (AE nodes and subnodes) and their data.
/// </returns>
[NotNull]
public static AENodeElementCollection BrowseAreas(
    [NotNull] this IEasyAEClient easyAEClient,
    [NotNull] ServerDescriptor serverDescriptor,
    [NotNull] AENodeDescriptor parentNodeDescriptor)
{
    Contract.Requires<ArgumentNullException>(easyAEClient != null, "easyAEClient");
    Contract.Requires<ArgumentNullException>(serverDescriptor != null, "serverDescriptor");
    Contract.Requires<ArgumentNullException>(parentNodeDescriptor != null, "parentNodeDescriptor");

    // An empty vendor filter means no vendor-specific filtering, as the vendorFilter parameter
    // documentation says.
    AENodeElementCollection browseAreas = BrowseAreas(easyAEClient, serverDescriptor, parentNodeDescriptor, "");

    return browseAreas;
}

/// <param name="easyAEClient">The interface instance this method is invoked upon.</param>
/// <param name="serverDescriptor">
/// The <see cref="ServerDescriptor"/> specifying the OPC server to connect to.
/// </param>
/// <returns>
/// An <see cref="AENodeElementCollection"/> of <see cref="AENodeElement"/> objects containing
/// all the found elements (AE nodes and subnodes) and their data.
/// </returns>
[NotNull]
public static AENodeElementCollection BrowseAreas(
    [NotNull] this IEasyAEClient easyAEClient,
    [NotNull] ServerDescriptor serverDescriptor)
{
    Contract.Requires<ArgumentNullException>(easyAEClient != null, "easyAEClient");
    Contract.Requires<ArgumentNullException>(serverDescriptor != null, "serverDescriptor");

    // With a ServerDescriptor first, the empty string binds to the parentNodeDescriptor overload,
    // not to the string vendorFilter.
    AENodeElementCollection browseAreas = BrowseAreas(easyAEClient, serverDescriptor, "");

    return browseAreas;
}

/// <param name="easyAEClient">The interface instance this method is invoked upon.</param>
/// <param name="machineName">
/// DNS name of the machine where the OPC server exists, or <b>null</b>
/// to indicate local machine.
/// </param>
/// <param name="serverClass">
/// Class (ProgID or URL) of the server.
/// </param>
/// <param name="parentQualifiedName">
/// Parent node's qualified name.
/// </param>
/// <param name="vendorFilter">
/// Vendor specific filter. If you don't want to use a vendor filter, pass an empty string here.
/// </param>
/// <returns>
/// An <see cref="AENodeElementCollection"/> of <see cref="AENodeElement"/> objects containing
/// all the found elements (AE nodes and subnodes) and their data.
/// </returns>
[NotNull]
public static AENodeElementCollection BrowseAreas(
    [NotNull] this IEasyAEClient easyAEClient,
    [NotNull] string machineName,
    [NotNull] string serverClass,
    [NotNull] string parentQualifiedName,
    [NotNull] string vendorFilter)
{
    Contract.Requires<ArgumentNullException>(easyAEClient != null, "easyAEClient");
    Contract.Requires<ArgumentNullException>(machineName != null, "machineName");
    Contract.Requires<ArgumentNullException>(serverClass != null, "serverClass");
    Contract.Requires<ArgumentNullException>(parentQualifiedName != null, "parentQualifiedName");
    Contract.Requires<ArgumentNullException>(vendorFilter != null, "vendorFilter");

    AENodeElementCollection browseAreas = BrowseAreas(easyAEClient, new ServerDescriptor(machineName, serverClass),
        new AENodeDescriptor(parentQualifiedName), vendorFilter);

    return browseAreas;
}

/// <param name="easyAEClient">The interface instance this method is invoked upon.</param>
/// <param name="machineName">
/// DNS name of the machine where the OPC server exists, or <b>null</b>
/// to indicate local machine.
/// </param>
/// <param name="serverClass">
/// Class (ProgID or URL) of the server.
/// </param>
/// <param name="parentQualifiedName">
/// The parent node's qualified name.
/// </param>
/// <returns>
/// An <see cref="AENodeElementCollection"/> of <see cref="AENodeElement"/> objects containing
/// all the found elements (AE nodes and subnodes) and their data.
/// </returns>
[NotNull]
public static AENodeElementCollection BrowseAreas(
    [NotNull] this IEasyAEClient easyAEClient,
    [NotNull] string machineName,
    [NotNull] string serverClass,
    [NotNull] string parentQualifiedName)
{
    Contract.Requires<ArgumentNullException>(easyAEClient != null, "easyAEClient");
    Contract.Requires<ArgumentNullException>(machineName != null, "machineName");
    Contract.Requires<ArgumentNullException>(serverClass != null, "serverClass");
    Contract.Requires<ArgumentNullException>(parentQualifiedName != null, "parentQualifiedName");

    AENodeElementCollection browseAreas = BrowseAreas(easyAEClient, machineName, serverClass, parentQualifiedName, "");

    return browseAreas;
}

/// <param name="easyAEClient">The interface instance this method is invoked upon.</param>
/// <param name="machineName">
/// DNS name of the machine where the OPC server exists, or <b>null</b>
/// to indicate local machine.
/// </param>
/// <param name="serverClass">
/// Class (ProgID or URL) of the server.
/// </param>
/// <returns>
/// An <see cref="AENodeElementCollection"/> of <see cref="AENodeElement"/> objects containing
/// all the found elements (AE nodes and subnodes) and their data.
/// </returns>
[NotNull]
public static AENodeElementCollection BrowseAreas(
    [NotNull] this IEasyAEClient easyAEClient,
    [NotNull] string machineName,
    [NotNull] string serverClass)
{
    Contract.Requires<ArgumentNullException>(easyAEClient != null, "easyAEClient");
    Contract.Requires<ArgumentNullException>(machineName != null, "machineName");
    Contract.Requires<ArgumentNullException>(serverClass != null, "serverClass");

    // The empty string fills parentQualifiedName. The vendor filter then defaults to empty in the
    // next overload.
    AENodeElementCollection browseAreas = BrowseAreas(easyAEClient, machineName, serverClass, "");

    return browseAreas;
}

#endregion


#region BrowseNodes

/// <param name="easyAEClient">The interface instance this method is invoked upon.</param>
/// <param name="serverDescriptor">
/// The <see cref="ServerDescriptor"/> specifying the OPC server to connect to.
///
/// </param>
/// <param name="parentNodeDescriptor">
/// The <see cref="AENodeDescriptor"/> specifying the node to be browsed.
///
/// </param>
/// <param name="vendorFilter">
/// Vendor specific filter. If you don't want to use a vendor filter, pass an empty string here.
/// </param>
/// <param name="browseFilter">
/// Filter of Browse operation.
/// </param>
/// <returns>
/// An <see cref="AENodeElementCollection"/> of <see cref="AENodeElement"/> objects containing
/// all the found elements (AE nodes and subnodes) and their data.
/// </returns>
[NotNull]
[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
public static AENodeElementCollection BrowseNodes(
    [NotNull] this IEasyAEClient easyAEClient,
    [NotNull] ServerDescriptor serverDescriptor,
    [NotNull] AENodeDescriptor parentNodeDescriptor,
    [NotNull] string vendorFilter,
    AEBrowseFilter browseFilter)
{
    Contract.Requires<ArgumentNullException>(easyAEClient != null, "easyAEClient");
    Contract.Requires<ArgumentNullException>(serverDescriptor != null, "serverDescriptor");
    Contract.Requires<ArgumentNullException>(parentNodeDescriptor != null, "parentNodeDescriptor");
    Contract.Requires<ArgumentNullException>(vendorFilter != null, "vendorFilter");

    // The browse filter comes first and the vendor filter second, which is the reverse of this
    // method's parameter order.
    var browseParameters = new AEBrowseParameters(browseFilter, vendorFilter);

    AENodeElementCollection browseNodes = easyAEClient.BrowseNodes(serverDescriptor, parentNodeDescriptor,
        browseParameters);

    return browseNodes;
}

/// <param name="easyAEClient">The interface instance this method is invoked upon.</param>
/// <param name="machineName">
/// DNS name of the machine where the OPC server exists, or <b>null</b>
/// to indicate local machine.
/// </param>
/// <param name="serverClass">
/// Class (ProgID or URL) of the server.
/// </param>
/// <param name="parentQualifiedName">
/// Parent nodeName's qualified name.
/// </param>
/// <param name="browseParameters">
/// Specifies the search scope, Vendor filter and exact search options.
/// </param>
/// <returns>
/// An <see cref="AENodeElementCollection"/> of <see cref="AENodeElement"/> objects containing
/// all the found elements (AE nodes and subnodes) and their data.
///
/// </returns>
[NotNull]
[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
public static AENodeElementCollection BrowseNodes(
    [NotNull] this IEasyAEClient easyAEClient,
    [NotNull] string machineName,
    [NotNull] string serverClass,
    [NotNull] string parentQualifiedName,
    [NotNull] AEBrowseParameters browseParameters)
{
    Contract.Requires<ArgumentNullException>(easyAEClient != null, "easyAEClient");
    Contract.Requires<ArgumentNullException>(machineName != null, "machineName");
    Contract.Requires<ArgumentNullException>(serverClass != null, "serverClass");
    Contract.Requires<ArgumentNullException>(parentQualifiedName != null, "parentQualifiedName");
    Contract.Requires<ArgumentNullException>(browseParameters != null, "browseParameters");

    AENodeElementCollection browseNodes = easyAEClient.BrowseNodes(
        new ServerDescriptor(machineName, serverClass), new AENodeDescriptor(parentQualifiedName), browseParameters);

    return browseNodes;
}

#endregion


#region BrowseSources

/// <param name="easyAEClient">The interface instance this method is invoked upon.</param>
/// <param name="serverDescriptor">
/// The <see cref="ServerDescriptor"/> specifying the OPC server to connect to.
/// </param>
/// <param name="parentNodeDescriptor">
/// The <see cref="AENodeDescriptor"/> specifying the parent node.
/// </param>
/// <param name="vendorFilter">
/// Vendor specific filter. If you don't want to use a vendor filter, pass an empty string here.
/// </param>
/// <returns>
/// An <see cref="AENodeElementCollection"/> of <see cref="AENodeElement"/> objects containing
/// all the found elements (AE nodes and subnodes) and their data.
/// </returns>
[NotNull]
public static AENodeElementCollection BrowseSources(
    [NotNull] this IEasyAEClient easyAEClient,
    [NotNull] ServerDescriptor serverDescriptor,
    [NotNull] AENodeDescriptor parentNodeDescriptor,
    [NotNull] string vendorFilter)
{
    Contract.Requires<ArgumentNullException>(easyAEClient != null, "easyAEClient");
    Contract.Requires<ArgumentNullException>(serverDescriptor != null, "serverDescriptor");
    Contract.Requires<ArgumentNullException>(parentNodeDescriptor != null, "parentNodeDescriptor");
    Contract.Requires<ArgumentNullException>(vendorFilter != null, "vendorFilter");

    // The browse is restricted to sources. Everything else matches BrowseAreas.
    AENodeElementCollection browseSources = BrowseNodes(easyAEClient, serverDescriptor, parentNodeDescriptor, vendorFilter,
        AEBrowseFilter.Sources);

    return browseSources;
}

/// <param name="easyAEClient">The interface instance this method is invoked upon.</param>
/// <param name="serverDescriptor">
/// The <see cref="ServerDescriptor"/> specifying the OPC server to connect to.
/// </param>
/// <param name="parentNodeDescriptor">
/// The <see cref="AENodeDescriptor"/> specifying the parent node.
/// </param>
/// <returns>
/// An <see cref="AENodeElementCollection"/> of <see cref="AENodeElement"/> objects containing
/// all the found elements (AE nodes and subnodes) and their data.
/// </returns>
[NotNull]
public static AENodeElementCollection BrowseSources(
    [NotNull] this IEasyAEClient easyAEClient,
    [NotNull] ServerDescriptor serverDescriptor,
    [NotNull] AENodeDescriptor parentNodeDescriptor)
{
    Contract.Requires<ArgumentNullException>(easyAEClient != null, "easyAEClient");
    Contract.Requires<ArgumentNullException>(serverDescriptor != null, "serverDescriptor");
    Contract.Requires<ArgumentNullException>(parentNodeDescriptor != null, "parentNodeDescriptor");

    // An empty vendor filter means no vendor-specific filtering.
    AENodeElementCollection browseSources = BrowseSources(easyAEClient, serverDescriptor, parentNodeDescriptor, "");

    return browseSources;
}

/// <param name="easyAEClient">The interface instance this method is invoked upon.</param>
/// <param name="serverDescriptor">
/// The <see cref="ServerDescriptor"/> specifying the OPC server to connect to.
/// </param>
/// <returns>
/// An <see cref="AENodeElementCollection"/> of <see cref="AENodeElement"/> objects containing
/// all the found elements (AE nodes and subnodes) and their data.
/// </returns>
[NotNull]
public static AENodeElementCollection BrowseSources(
    [NotNull] this IEasyAEClient easyAEClient,
    [NotNull] ServerDescriptor serverDescriptor)
{
    Contract.Requires<ArgumentNullException>(easyAEClient != null, "easyAEClient");
    Contract.Requires<ArgumentNullException>(serverDescriptor != null, "serverDescriptor");

    // As in BrowseAreas, the empty string binds to the parentNodeDescriptor overload.
    AENodeElementCollection browseSources = BrowseSources(easyAEClient, serverDescriptor, "");

    return browseSources;
}

/// <param name="easyAEClient">The interface instance this method is invoked upon.</param>
/// <param name="machineName">
/// DNS name of the machine where the OPC server exists, or <b>null</b>
/// to indicate local machine.
/// </param>
/// <param name="serverClass">
/// Class (ProgID or URL) of the server.
/// </param>
/// <param name="parentQualifiedName">
/// Parent node's qualified name.
/// </param>
/// <param name="vendorFilter">
/// Vendor specific filter. If you don't want to use a vendor filter, pass an empty string here.
/// </param>
/// <returns>
/// An <see cref="AENodeElementCollection"/> of <see cref="AENodeElement"/> objects containing
/// all the found elements (AE nodes and subnodes) and their data.
/// </returns>
[NotNull]
public static AENodeElementCollection BrowseSources(
    [NotNull] this IEasyAEClient easyAEClient,
    [NotNull] string machineName,
    [NotNull] string serverClass,
    [NotNull] string parentQualifiedName,
    [NotNull] string vendorFilter)
{
    Contract.Requires<ArgumentNullException>(easyAEClient != null, "easyAEClient");
    Contract.Requires<ArgumentNullException>(machineName != null, "machineName");
    Contract.Requires<ArgumentNullException>(serverClass != null, "serverClass");
    Contract.Requires<ArgumentNullException>(parentQualifiedName != null, "parentQualifiedName");
    Contract.Requires<ArgumentNullException>(vendorFilter != null, "vendorFilter");

    AENodeElementCollection browseSources = BrowseSources(easyAEClient, new ServerDescriptor(machineName, serverClass),
        new AENodeDescriptor(parentQualifiedName), vendorFilter);

    return browseSources;
}

/// <param name="easyAEClient">The interface instance this method is invoked upon.</param>
/// <param name="machineName">
/// DNS name of the machine where the OPC server exists, or <b>null</b>
/// to indicate local machine.
/// </param>
/// <param name="serverClass">
/// Class (ProgID or URL) of the server.
/// </param>
/// <param name="parentQualifiedName">
/// The parent node's qualified name.
/// </param>
/// <returns>
/// An <see cref="AENodeElementCollection"/> of <see cref="AENodeElement"/> objects containing
/// all the found elements (AE nodes and subnodes) and their data.
/// </returns>
[NotNull]
public static AENodeElementCollection BrowseSources(
    [NotNull] this IEasyAEClient easyAEClient,
    [NotNull] string machineName,
    [NotNull] string serverClass,
    [NotNull] string parentQualifiedName)
{
    Contract.Requires<ArgumentNullException>(easyAEClient != null, "easyAEClient");
    Contract.Requires<ArgumentNullException>(machineName != null, "machineName");
    Contract.Requires<ArgumentNullException>(serverClass != null, "serverClass");
    Contract.Requires<ArgumentNullException>(parentQualifiedName != null, "parentQualifiedName");

    AENodeElementCollection browseSources = BrowseSources(easyAEClient, machineName, serverClass, parentQualifiedName, "");

    return browseSources;
}

/// <param name="easyAEClient">The interface instance this method is invoked upon.</param>
/// <param name="machineName">
/// DNS name of the machine where the OPC server exists, or <b>null</b>
/// to indicate local machine.
/// </param>
/// <param name="serverClass">
/// Class (ProgID or URL) of the server.
/// </param>
/// <returns>
/// An <see cref="AENodeElementCollection"/> of <see cref="AENodeElement"/> objects containing
/// all the found elements (AE nodes and subnodes) and their data.
/// </returns>
[NotNull]
public static AENodeElementCollection BrowseSources(
    [NotNull] this IEasyAEClient easyAEClient,
    [NotNull] string machineName,
    [NotNull] string serverClass)
{
    Contract.Requires<ArgumentNullException>(easyAEClient != null, "easyAEClient");
    Contract.Requires<ArgumentNullException>(machineName != null, "machineName");
    Contract.Requires<ArgumentNullException>(serverClass != null, "serverClass");

    // The empty string fills parentQualifiedName. The vendor filter then defaults to empty in the
    // next overload.
    AENodeElementCollection browseSources = BrowseSources(easyAEClient, machineName, serverClass, "");

    return browseSources;
}

#endregion


#region QueryCategoryConditions

/// <param name="easyAEClient">The interface instance this method is invoked upon.</param>
/// <param name="serverDescriptor">
/// The <see cref="ServerDescriptor"/> specifying the OPC server to connect to.
///
/// </param>
/// <param name="categoryId">
/// Event category code.
/// </param>
/// <returns>
/// An instance of class <see cref="AEConditionElementCollection"/> that contains
/// condition name and its description.
/// </returns>
[NotNull]
public static AEConditionElementCollection QueryCategoryConditions(
    [NotNull] this IEasyAEClient easyAEClient,
    [NotNull] ServerDescriptor serverDescriptor,
    long categoryId)
{
    Contract.Requires<ArgumentNullException>(easyAEClient != null, "easyAEClient");
    Contract.Requires<ArgumentNullException>(serverDescriptor != null, "serverDescriptor");

    // The serverDescriptor overload of QueryEventCategories is used, so all event types are
    // included in the lookup.
    AECategoryElementCollection eventCategories = QueryEventCategories(easyAEClient, serverDescriptor);

    AECategoryElement categoryElement;
    // Every category for every event type is fetched from the server on each call, and the
    // requested id is then looked up locally. An unknown id throws an OpcException with code -1
    // rather than returning an empty collection.
    if (!eventCategories.TryGetValue(categoryId, out categoryElement))
    {
        throw new EasyOpc.OperationModel.OpcException(Resource.ExceptionMessage_UnknownEventCategoryId, -1);
    }

    AEConditionElementCollection conditionElements = categoryElement.ConditionElements;

    return conditionElements;
}

/// <param name="easyAEClient">The interface instance this method is invoked upon.</param>
/// <param name="machineName">
/// DNS name of the machine where the OPC server exists, or <b>null</b>
/// to indicate local machine.
/// </param>
/// <param name="serverClass">
/// Class (ProgID or URL) of the server.
/// </param>
/// <param name="categoryId">
/// Event category code.
/// </param>
/// <returns>
/// An instance of class <see cref="AEConditionElementCollection"/> that contains
/// condition name and its description.
/// </returns>
[NotNull]
public static AEConditionElementCollection QueryCategoryConditions(
    [NotNull] this IEasyAEClient easyAEClient,
    [NotNull] string machineName,
    [NotNull] string serverClass,
    long categoryId)
{
    Contract.Requires<ArgumentNullException>(easyAEClient != null, "easyAEClient");
    Contract.Requires<ArgumentNullException>(machineName != null, "machineName");
    Contract.Requires<ArgumentNullException>(serverClass != null, "serverClass");

    AEConditionElementCollection conditionElements = QueryCategoryConditions(easyAEClient,
        new ServerDescriptor(machineName, serverClass), categoryId);

    return conditionElements;
}

#endregion


#region QueryEventCategories

/// <summary>
/// Returns the available event categories. Calling this method defaults the
/// <c>eventTypes</c> argument to <see cref="AEEventTypes.All"/>.
/// </summary>
/// <param name="easyAEClient">The interface instance this method is invoked upon.</param>
/// <param name="serverDescriptor">
/// The <see cref="ServerDescriptor"/> specifying the OPC server to connect to.
/// </param>
/// <returns>
/// An instance of class <see cref="AECategoryElementCollection"/> that contains the query results.
/// </returns>
[NotNull]
[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
public static AECategoryElementCollection QueryEventCategories(
    [NotNull] this IEasyAEClient easyAEClient,
    [NotNull] ServerDescriptor serverDescriptor)
{
    Contract.Requires<ArgumentNullException>(easyAEClient != null, "easyAEClient");
    Contract.Requires<ArgumentNullException>(serverDescriptor != null, "serverDescriptor");

    // This overload always asks for AEEventTypes.All. Use the overload with eventTypes to narrow
    // the query.
    AECategoryElementCollection eventCategories = easyAEClient.QueryEventCategories(serverDescriptor,
        AEEventTypes.All);

    return eventCategories;
}

/// <summary>
/// Returns the available event categories. Calling this method defaults the
/// <c>eventTypes</c> argument to <see cref="AEEventTypes.All"/>.
/// </summary>
/// <param name="easyAEClient">The interface instance this method is invoked upon.</param>
/// <param name="machineName">
/// DNS name of the machine where the OPC server exists, or <b>null</b>
/// to indicate local machine.
/// </param>
/// <param name="serverClass">
/// Class (ProgID or URL) of the server.
/// </param>
/// <returns>
/// An instance of class <see cref="AECategoryElementCollection"/> that contains the query results.
/// </returns>
[NotNull]
[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
public static AECategoryElementCollection QueryEventCategories(
    [NotNull] this IEasyAEClient easyAEClient,
    [NotNull] string machineName,
    [NotNull] string serverClass)
{
    Contract.Requires<ArgumentNullException>(easyAEClient != null, "easyAEClient");
    Contract.Requires<ArgumentNullException>(machineName != null, "machineName");
    Contract.Requires<ArgumentNullException>(serverClass != null, "serverClass");

    // This overload also always asks for AEEventTypes.All.
    AECategoryElementCollection eventCategories = easyAEClient.QueryEventCategories(
        new ServerDescriptor(machineName, serverClass), AEEventTypes.All);

    return eventCategories;
}

/// <param name="easyAEClient">The interface instance this method is invoked upon.</param>
/// <param name="machineName">
/// DNS name of the machine where the OPC server exists, or <b>null</b>
/// to indicate local machine.
/// </param>
/// <param name="serverClass">
/// Class (ProgID or URL) of the server.
/// </param>
/// <param name="eventTypes">
/// Specify the event type that you are interested in
/// (e.g. simple,tracking,condition).
/// </param>
/// <returns>
/// An instance of class <see cref="AECategoryElementCollection"/> that contains
/// the query results.
/// </returns>
[NotNull]
[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
public static AECategoryElementCollection QueryEventCategories(
    [NotNull] this IEasyAEClient easyAEClient,
    [NotNull] string machineName,
    [NotNull] string serverClass,
    [NotNull] AEEventType eventTypes)
{
    Contract.Requires<ArgumentNullException>(easyAEClient != null, "easyAEClient");
    Contract.Requires<ArgumentNullException>(machineName != null, "machineName");
    Contract.Requires<ArgumentNullException>(serverClass != null, "serverClass");
    Contract.Requires<ArgumentNullException>(eventTypes != null, "eventTypes");

    AECategoryElementCollection eventCategories = easyAEClient.QueryEventCategories(
        new ServerDescriptor(machineName, serverClass), eventTypes);

    return eventCategories;
}

#endregion


#region QuerySourceConditions

/// <param name="easyAEClient">The interface instance this method is invoked upon.</param>
/// <param name="machineName">
/// DNS name of the machine where the OPC server exists, or <b>null</b>
/// to indicate local machine.
/// </param>
/// <param name="serverClass">
/// Class (ProgID or URL) of the server.
/// </param>
/// <param name="sourceNodeDescriptor">
/// The <see cref="AETrackingEvent.SourceDescriptor"/> specifying the source.
/// </param>
/// <returns>
/// An instance of class <see cref="AEConditionElementCollection"/> that contains
/// condition name and its description.
/// </returns>
[NotNull]
[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
public static AEConditionElementCollection QuerySourceConditions(
    [NotNull] this IEasyAEClient easyAEClient,
    [NotNull] string machineName,
    [NotNull] string serverClass,
    [NotNull] AENodeDescriptor sourceNodeDescriptor)
{
    Contract.Requires<ArgumentNullException>(easyAEClient != null, "easyAEClient");
    Contract.Requires<ArgumentNullException>(machineName != null, "machineName");
    Contract.Requires<ArgumentNullException>(serverClass != null, "serverClass");
    Contract.Requires<ArgumentNullException>(sourceNodeDescriptor != null, "sourceNodeDescriptor");
    // This check only requires QualifiedName to be non-null. It names no exception type, so a
    // failure is reported as a contract failure rather than an ArgumentException.
    Contract.Requires(sourceNodeDescriptor.QualifiedName != null);

    AEConditionElementCollection querySourceConditions = easyAEClient.QuerySourceConditions(
        new ServerDescriptor(machineName, serverClass), sourceNodeDescriptor);

    return querySourceConditions;
}

#endregion


#region QueryCategoryAttributes

/// <param name="easyAEClient">The interface instance this method is invoked upon.</param>
/// <param name="serverDescriptor">
/// The <see cref="ServerDescriptor"/> specifying the OPC server to connect to.
///
/// </param>
/// <param name="categoryId">
/// Event category code.
/// </param>
/// <returns>
/// An instance of class <see cref="AEAttributeElementCollection"/> that contains name and datatype
/// of each available attribute.
/// </returns>
[NotNull]
public static AEAttributeElementCollection QueryCategoryAttributes(
    [NotNull] this IEasyAEClient easyAEClient,
    [NotNull] ServerDescriptor serverDescriptor,
    long categoryId)
{
    Contract.Requires<ArgumentNullException>(easyAEClient != null, "easyAEClient");
    Contract.Requires<ArgumentNullException>(serverDescriptor != null, "serverDescriptor");

    // The serverDescriptor overload of QueryEventCategories is used, so all event types are
    // included in the lookup.
    AECategoryElementCollection eventCategories = QueryEventCategories(easyAEClient, serverDescriptor);

    AECategoryElement categoryElement;
    // The lookup is the same as in QueryCategoryConditions, and an unknown categoryId also throws
    // an OpcException with code -1. Each call makes one full category query to the server.
    if (!eventCategories.TryGetValue(categoryId, out categoryElement))
    {
        throw new EasyOpc.OperationModel.OpcException(Resource.ExceptionMessage_UnknownEventCategoryId, -1);
    }

    AEAttributeElementCollection attributeElements = categoryElement.AttributeElements;

    return attributeElements;
}

/// <param name="easyAEClient">The interface instance this method is invoked upon.</param>
/// <param name="machineName">
/// DNS name of the machine where the OPC server exists, or <b>null</b>
/// to indicate local machine.
/// </param>
/// <param name="serverClass">
/// Class (ProgID or URL) of the server.
/// </param>
/// <param name="categoryId">
/// Event category code.
/// </param>
/// <returns>
/// An instance of class <see cref="AEAttributeElementCollection"/> that contains name and datatype
/// of each available attribute.
/// </returns>
[NotNull]
public static AEAttributeElementCollection QueryCategoryAttributes(
    [NotNull] this IEasyAEClient easyAEClient,
    [NotNull] string machineName,
    [NotNull] string serverClass,
    long categoryId)
{
    Contract.Requires<ArgumentNullException>(easyAEClient != null, "easyAEClient");
    Contract.Requires<ArgumentNullException>(machineName != null, "machineName");
    Contract.Requires<ArgumentNullException>(serverClass != null, "serverClass");

    AEAttributeElementCollection attributeElements = QueryCategoryAttributes(easyAEClient,
        new ServerDescriptor(machineName, serverClass), categoryId);

    return attributeElements;
}

#endregion


#region SubscribeEvents

/// <summary>
/// Create a new AE subscription.
/// </summary>
/// <param name="easyAEClient">The interface instance this method is invoked upon.</param>
/// <param name="arguments">
/// An instance of <see cref="EasyAEEventsSubscriptionArguments"/> specifying the arguments of the operation.
/// </param>
/// <returns>
/// An integer representing the subscription handle.
/// </returns>
[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
public static int SubscribeEvents(
    [NotNull] this IEasyAEClient easyAEClient, [NotNull] EasyAEEventsSubscriptionArguments arguments)
{
    Contract.Requires<ArgumentNullException>(easyAEClient != null, "easyAEClient");
    Contract.Requires<ArgumentNullException>(arguments != null, "arguments");

    // The arguments object is unpacked as it stands. Its individual properties are not checked
    // here, so any null among them reaches the client call unchanged.
    int handle = easyAEClient.SubscribeEvents(arguments.ServerDescriptor, arguments.SubscriptionParameters,
        arguments.RefreshWhenActive, arguments.Callback, arguments.State);

    return handle;
}

/// <summary>
/// Create a new AE subscription.
/// </summary>
/// <param name="easyAEClient">The interface instance this method is invoked upon.</param>
/// <param name="serverDescriptor">
/// The <see cref="ServerDescriptor"/> specifying the OPC server to connect to.
/// </param>
/// <param name="subscriptionParameters">
/// Events subscription parameters.
/// </param>
/// <param name="refreshWhenActive">
/// If true, perform a Refresh operation once the subscription is activated.
/// </param>
/// <param name="state">
/// State object.
/// </param>
/// <returns>
/// An integer representing the subscription handle.
/// </returns>
[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
public static int SubscribeEvents(
    [NotNull] this IEasyAEClient easyAEClient,
    [NotNull] ServerDescriptor serverDescriptor, [NotNull] AESubscriptionParameters subscriptionParameters,
    bool refreshWhenActive, [CanBeNull] object state)
{
    Contract.Requires<ArgumentNullException>(easyAEClient != null, "easyAEClient");
    Contract.Requires<ArgumentNullException>(serverDescriptor != null, "serverDescriptor");
    Contract.Requires<ArgumentNullException>(subscriptionParameters != null, "subscriptionParameters");

    // (There is no problem in passing null to "callback" parameter. This is different from other extensions in this
    // class, which would need to call a different method for callback==null. Our SubscribeEvents can take it as it is.)
    int handle = easyAEClient.SubscribeEvents(serverDescriptor, subscriptionParameters, refreshWhenActive, null,
        state);

    return handle;
}

/// <summary>
/// Subscribes for AE events.
/// </summary>
/// <param name="easyAEClient">The interface instance this method is invoked upon.</param>
/// <param name="machineName">
/// DNS name of the machine where the OPC server exists, or <b>null</b>
/// to indicate local machine.
/// </param>
/// <param name="serverClass">
/// Class (ProgID or URL) of the server.
/// </param>
/// <param name="notificationRate">
/// Requested notification interval, in milliseconds.
/// </param>
/// <param name="callback">A method to handle the events, if not <c>null</c>.</param>
/// <param name="state">User-defined value, to be passed to the event handler in argument
/// <see cref="EasyAENotificationEventArgs.State"/>. May be used to discriminate between various uses
/// of the same event callback method. If you have only one subscription here, you can pass empty string
/// here, although this is not recommended as a general practice.
/// </param>
/// <param name="filter">
/// An instance of class <see cref="AESubscriptionFilter"/>. It will allow you to customize the event subscription,
/// for example to select the source of the event that you are interested in.
/// </param>
/// <param name="returnedAttributesByCategory">
/// The attributes to be returned with the events, by event category.
/// </param>
/// <param name="active">
/// Indicates whether the event subscription is to be active at the start.
/// </param>
/// <param name="refreshWhenActive">
/// If true, perform a Refresh operation once the subscription is activated.
/// </param>
/// <returns>
/// An integer representing the subscription handle.
/// </returns>
[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
public static int SubscribeEvents(
    [NotNull] this IEasyAEClient easyAEClient,
    [NotNull] string machineName,
    [NotNull] string serverClass,
    int notificationRate,
    [CanBeNull] EasyAENotificationEventHandler callback,
    [CanBeNull] object state,
    [NotNull] AESubscriptionFilter filter,
    [NotNull] AEAttributeSetDictionary returnedAttributesByCategory,
    bool active,
    bool refreshWhenActive)
{
    Contract.Requires<ArgumentNullException>(easyAEClient != null, "easyAEClient");
    Contract.Requires<ArgumentNullException>(machineName != null, "machineName");
    Contract.Requires<ArgumentNullException>(serverClass != null, "serverClass");
    Contract.Requires<ArgumentOutOfRangeException>(AEUtilities.IsValidNotificationRate(notificationRate), "notificationRate");
    Contract.Requires<ArgumentNullException>(filter != null, "filter");
    Contract.Requires<ArgumentNullException>(returnedAttributesByCategory != null, "returnedAttributesByCategory");

    // The constructor takes its values in the order active, rate, filter, attributes, which
    // differs from this method's parameter order. Keep this in mind when editing either side.
    var subscriptionParameters = new AESubscriptionParameters(active, notificationRate, filter, returnedAttributesByCategory);
    int handle = easyAEClient.SubscribeEvents(new ServerDescriptor(machineName, serverClass), subscriptionParameters,
        refreshWhenActive,  callback, state);

    return handle;
}

/// <summary>
/// Subscribes for AE events.
/// </summary>
/// <param name="easyAEClient">The interface instance this method is invoked upon.</param>
/// <param name="machineName">
/// DNS name of the machine where the OPC server exists, or <b>null</b>
/// to indicate local machine.
/// </param>
/// <param name="serverClass">
/// Class (ProgID or URL) of the server.
/// </param>
/// <param name="notificationRate">
/// Requested notification interval, in milliseconds.
/// </param>
/// <param name="state">User-defined value, to be passed to the event handler in argument
/// <see cref="EasyAENotificationEventArgs.State"/>. May be used to discriminate between various uses
/// of the same event callback method. If you have only one subscription here, you can pass empty string
/// here, although this is not recommended as a general practice.
/// </param>
/// <param name="filter">
/// An instance of class <see cref="AESubscriptionFilter"/>. It will allow you to customize the event subscription,
/// for example to select the source of the event that you are interested in.
/// </param>
/// <param name="returnedAttributesByCategory">
/// The attributes to be returned with the events, by event category.
/// </param>
/// <param name="active">
/// Indicates whether the event subscription is to be active at the start.
/// </param>
/// <param name="refreshWhenActive">
/// If true, perform a Refresh operation once the subscription is activated.
/// </param>
/// <returns>
/// An integer representing the subscription handle.
/// </returns>
public static int SubscribeEvents(
    [NotNull] this IEasyAEClient easyAEClient,
    [NotNull] string machineName,
    [NotNull] string serverClass,
    int notificationRate,
    [CanBeNull] object state,
    [NotNull] AESubscriptionFilter filter,
    [NotNull] AEAttributeSetDictionary returnedAttributesByCategory,
    bool active,
    bool refreshWhenActive)
{
    Contract.Requires<ArgumentNullException>(easyAEClient != null, "easyAEClient");
    Contract.Requires<ArgumentNullException>(machineName != null, "machineName");
    Contract.Requires<ArgumentNullException>(serverClass != null, "serverClass");
    Contract.Requires<ArgumentOutOfRangeException>(AEUtilities.IsValidNotificationRate(notificationRate), "notificationRate");
    Contract.Requires<ArgumentNullException>(filter != null, "filter");
    Contract.Requires<ArgumentNullException>(returnedAttributesByCategory != null, "returnedAttributesByCategory");

    // The cast pins the call to the ten-parameter overload that takes a callback, which builds the
    // subscription parameters. Dropping the cast or reordering the arguments could make overload
    // resolution choose a different SubscribeEvents.
    int handle = SubscribeEvents(easyAEClient, machineName, serverClass, notificationRate,
        (EasyAENotificationEventHandler)null, state, filter, returnedAttributesByCategory, active, refreshWhenActive);

    return handle;
}

/// <summary>
/// Subscribes for AE events.
/// </summary>
/// <param name="easyAEClient">The interface instance this method is invoked upon.</param>
/// <param name="machineName">
/// DNS name of the machine where the OPC server exists, or <b>null</b>
/// to indicate local machine.
/// </param>
/// <param name="serverClass">
/// Class (ProgID or URL) of the server.
/// </param>
/// <param name="notificationRate">
/// Requested notification interval, in milliseconds.
/// </param>
/// <param name="state">User-defined value, to be passed to the event handler in argument
/// <see cref="EasyAENotificationEventArgs.State"/>. May be used to discriminate between various uses
/// of the same event callback method. If you have only one subscription here, you can pass empty string
/// here, although this is not recommended as a general practice.
/// </param>
/// <param name="filter">
/// An instance of class <see cref="AESubscriptionFilter"/>. It will allow you to customize the event subscription,
/// for example to select the source of the event that you are interested in.
/// </param>
/// <param name="returnedAttributesByCategory">
/// The attributes to be returned with the events, by event category.
/// </param>
/// <param name="active">
/// Defines if a subscription is active at the start.
/// </param>
/// <returns>
/// An integer representing the subscription handle.
/// </returns>
public static int SubscribeEvents(
    [NotNull] this IEasyAEClient easyAEClient,
    [NotNull] string machineName,
    [NotNull] string serverClass,
    int notificationRate,
    [CanBeNull] object state,
    [NotNull] AESubscriptionFilter filter,
    [NotNull] AEAttributeSetDictionary returnedAttributesByCategory,
    bool active)
{
    Contract.Requires<ArgumentNullException>(easyAEClient != null, "easyAEClient");
    Contract.Requires<ArgumentNullException>(machineName != null, "machineName");
    Contract.Requires<ArgumentNullException>(serverClass != null, "serverClass");
    Contract.Requires<ArgumentOutOfRangeException>(AEUtilities.IsValidNotificationRate(notificationRate), "notificationRate");
    Contract.Requires<ArgumentNullException>(filter != null, "filter");
    Contract.Requires<ArgumentNullException>(returnedAttributesByCategory != null, "returnedAttributesByCategory");

    // refreshWhenActive defaults to true. The callback stays null through the overload that casts
    // it.
    int handle = SubscribeEvents(easyAEClient, machineName, serverClass, notificationRate, state, filter,
        returnedAttributesByCategory, active, true);

    return handle;
}

/// <summary>
/// Subscribes for AE events.
/// </summary>
/// <param name="easyAEClient">The interface instance this method is invoked upon.</param>
/// <param name="machineName">
/// DNS name of the machine where the OPC server exists, or <b>null</b>
/// to indicate local machine.
/// </param>
/// <param name="serverClass">
/// Class (ProgID or URL) of the server.
/// </param>
/// <param name="notificationRate">
/// Requested notification interval, in milliseconds.
/// </param>
/// <param name="state">User-defined value, to be passed to the event handler in argument
/// <see cref="EasyAENotificationEventArgs.State"/>. May be used to discriminate between various uses
/// of the same event callback method. If you have only one subscription here, you can pass empty string
/// here, although this is not recommended as a general practice.
/// </param>
/// <param name="filter">
/// An instance of class <see cref="AESubscriptionFilter"/>. It will allow you to customize the event subscription,
/// for example to select the source of the event that you are interested in.
/// </param>
/// <param name="returnedAttributesByCategory">
/// The attributes to be returned with the events, by event category.
/// </param>
/// <returns>
/// An integer representing the subscription handle.
/// </returns>
public static int SubscribeEvents(
    [NotNull] this IEasyAEClient easyAEClient,
    [NotNull] string machineName,
    [NotNull] string serverClass,
    int notificationRate,
    [CanBeNull] object state,
    [NotNull] AESubscriptionFilter filter,
    [NotNull] AEAttributeSetDictionary returnedAttributesByCategory)
{
    Contract.Requires<ArgumentNullException>(easyAEClient != null, "easyAEClient");
    Contract.Requires<ArgumentNullException>(machineName != null, "machineName");
    Contract.Requires<ArgumentNullException>(serverClass != null, "serverClass");
    Contract.Requires<ArgumentOutOfRangeException>(AEUtilities.IsValidNotificationRate(notificationRate), "notificationRate");
    Contract.Requires<ArgumentNullException>(filter != null, "filter");
    Contract.Requires<ArgumentNullException>(returnedAttributesByCategory != null, "returnedAttributesByCategory");

    // The subscription starts active by default.
    int handle = SubscribeEvents(easyAEClient, machineName, serverClass, notificationRate, state, filter,
        returnedAttributesByCategory, true);

    return handle;
}

/// <summary>
/// Subscribes for AE events.
/// </summary>
/// <param name="easyAEClient">The interface instance this method is invoked upon.</param>
/// <param name="machineName">
/// DNS name of the machine where the OPC server exists, or <b>null</b>
/// to indicate local machine.
/// </param>
/// <param name="serverClass">
/// Class (ProgID or URL) of the server.
/// </param>
/// <param name="notificationRate">
/// Requested notification interval, in milliseconds.
/// </param>
/// <param name="state">User-defined value, to be passed to the event handler in argument
/// <see cref="EasyAENotificationEventArgs.State"/>. May be used to discriminate between various uses
/// of the same event callback method. If you have only one subscription here, you can pass empty string
/// here, although this is not recommended as a general practice.
/// </param>
/// <param name="filter">
/// An instance of class <see cref="AESubscriptionFilter"/>. It will allow you to customize the event subscription,
/// for example to select the source of the event that you are interested in.
/// </param>
/// <returns>
/// An integer representing the subscription handle.
/// </returns>
public static int SubscribeEvents(
    [NotNull] this IEasyAEClient easyAEClient,
    [NotNull] string machineName,
    [NotNull] string serverClass,
    int notificationRate,
    [CanBeNull] object state,
    [NotNull] AESubscriptionFilter filter)
{
    Contract.Requires<ArgumentNullException>(easyAEClient != null, "easyAEClient");
    Contract.Requires<ArgumentNullException>(machineName != null, "machineName");
    Contract.Requires<ArgumentNullException>(serverClass != null, "serverClass");
    Contract.Requires<ArgumentOutOfRangeException>(AEUtilities.IsValidNotificationRate(notificationRate), "notificationRate");
    Contract.Requires<ArgumentNullException>(filter != null, "filter");

    // By default no attributes are returned with events in any category.
    int handle = SubscribeEvents(easyAEClient, machineName, serverClass, notificationRate, state, filter,
        AEAttributeSetDictionary.Empty);

    return handle;
}

/// <summary>
/// Subscribes for AE events.
/// </summary>
/// <param name="easyAEClient">The interface instance this method is invoked upon.</param>
/// <param name="machineName">
/// DNS name of the machine where the OPC server exists, or <b>null</b>
/// to indicate local machine.
/// </param>
/// <param name="serverClass">
/// Class (ProgID or URL) of the server.
/// </param>
/// <param name="notificationRate">
/// Requested notification interval, in milliseconds.
/// </param>
/// <param name="state">User-defined value, to be passed to the event handler in argument
/// <see cref="EasyAENotificationEventArgs.State"/>. May be used to discriminate between various uses
/// of the same event callback method. If you have only one subscription here, you can pass empty string
/// here, although this is not recommended as a general practice.
/// </param>
/// <returns>
/// An integer representing the subscription handle.
/// </returns>
public static int SubscribeEvents(
    [NotNull] this IEasyAEClient easyAEClient,
    [NotNull] string machineName,
    [NotNull] string serverClass,
    int notificationRate,
    [CanBeNull] object state)
{
    Contract.Requires<ArgumentNullException>(easyAEClient != null, "easyAEClient");
    Contract.Requires<ArgumentNullException>(machineName != null, "machineName");
    Contract.Requires<ArgumentNullException>(serverClass != null, "serverClass");
    Contract.Requires<ArgumentOutOfRangeException>(AEUtilities.IsValidNotificationRate(notificationRate), "notificationRate");

    // The Empty filter is supplied when the caller gives none.
    int handle = SubscribeEvents(easyAEClient, machineName, serverClass, notificationRate, state, AESubscriptionFilter.Empty);

    return handle;
}

/// <summary>
/// Subscribes for AE events.
/// </summary>
/// <param name="easyAEClient">The interface instance this method is invoked upon.</param>
/// <param name="machineName">
/// DNS name of the machine where the OPC server exists, or <b>null</b>
/// to indicate local machine.
/// </param>
/// <param name="serverClass">
/// Class (ProgID or URL) of the server.
/// </param>
/// <param name="notificationRate">
/// Requested notification interval, in milliseconds.
/// </param>
/// <returns>
/// An integer representing the subscription handle.
/// </returns>
public static int SubscribeEvents(
    [NotNull] this IEasyAEClient easyAEClient,
    [NotNull] string machineName,
    [NotNull] string serverClass,
    int notificationRate)
{
    Contract.Requires<ArgumentNullException>(easyAEClient != null, "easyAEClient");
    Contract.Requires<ArgumentNullException>(machineName != null, "machineName");
    Contract.Requires<ArgumentNullException>(serverClass != null, "serverClass");
    Contract.Requires<ArgumentOutOfRangeException>(AEUtilities.IsValidNotificationRate(notificationRate), "notificationRate");

    // Passing a bare null here binds to the overload whose fifth parameter is an
    // EasyAENotificationEventHandler, not the one taking object state. C# picks the delegate
    // overload because it is more specific than object. That overload passes a null state and a
    // new AESubscriptionFilter, so the result is the same as a null callback with a null state.
    int handle = SubscribeEvents(easyAEClient, machineName, serverClass, notificationRate, null);

    return handle;
}

/// <summary>
/// Subscribes for AE events.
/// </summary>
/// <param name="easyAEClient">The interface instance this method is invoked upon.</param>
/// <param name="machineName">
/// DNS name of the machine where the OPC server exists, or <b>null</b>
/// to indicate local machine.
/// </param>
/// <param name="serverClass">
/// Class (ProgID or URL) of the server.
/// </param>
/// <param name="notificationRate">
/// Requested notification interval, in milliseconds.
/// </param>
/// <param name="callback">
/// A method to handle the events, if not <c>null</c>.
/// </param>
/// <returns>
/// An integer representing the subscription handle.
/// </returns>
public static int SubscribeEvents(
    [NotNull] this IEasyAEClient easyAEClient,
    [NotNull] string machineName,
    [NotNull] string serverClass,
    int notificationRate,
    [CanBeNull] EasyAENotificationEventHandler callback)
{
    Contract.Requires<ArgumentNullException>(easyAEClient != null, "easyAEClient");
    Contract.Requires<ArgumentNullException>(machineName != null, "machineName");
    Contract.Requires<ArgumentNullException>(serverClass != null, "serverClass");
    Contract.Requires<ArgumentOutOfRangeException>(AEUtilities.IsValidNotificationRate(notificationRate), "notificationRate");

    // This binds to the private seven-parameter overload, since it is the only one taking a
    // callback, a state and a filter. That chain then adds AEAttributeSetDictionary.Empty and sets
    // both active and refreshWhenActive to true. Those private overloads repeat none of the
    // argument checks, so the checks made here are the only ones before the final public overload.
    int handle = SubscribeEvents(easyAEClient, machineName, serverClass, notificationRate, callback, null,
        new AESubscriptionFilter());

    return handle;
}

#endregion


#region ChangeEventSubscription

/// <summary>
/// Changes the Active state of the event subscription, Notification rate, and/or Filter.
/// </summary>
/// <param name="easyAEClient">The interface instance this method is invoked upon.</param>
/// <param name="handle">
/// Event subscription handle.
/// </param>
/// <param name="notificationRate">
/// Requested notification interval, in milliseconds.
/// </param>
/// <param name="filter">
/// An instance of class <see cref="AESubscriptionFilter"/>. It will allow you to customize the event subscription,
/// for example to select the source of the event that you are interested in.
/// </param>
[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
public static void ChangeEventSubscription(
    [NotNull] this IEasyAEClient easyAEClient,
    int handle,
    int notificationRate,
    [NotNull] AESubscriptionFilter filter)
{
    Contract.Requires<ArgumentNullException>(easyAEClient != null, "easyAEClient");
    Contract.Requires<ArgumentOutOfRangeException>(AEUtilities.IsValidNotificationRate(notificationRate), "notificationRate");
    Contract.Requires<ArgumentNullException>(filter != null, "filter");

    // The subscription is always set active by this overload. Changing only the rate therefore
    // also re-activates a subscription that was inactive.
    easyAEClient.ChangeEventSubscription(handle, notificationRate, filter, true);
}

/// <summary>
/// Changes the Active state of the event subscription, Notification rate, and/or Filter.
/// </summary>
/// <param name="easyAEClient">The interface instance this method is invoked upon.</param>
/// <param name="handle">
/// Event subscription handle.
/// </param>
/// <param name="notificationRate">
/// Requested notification interval, in milliseconds.
/// </param>
public static void ChangeEventSubscription([NotNull] this IEasyAEClient easyAEClient, int handle, int notificationRate)
{
    Contract.Requires<ArgumentNullException>(easyAEClient != null, "easyAEClient");
    Contract.Requires<ArgumentOutOfRangeException>(AEUtilities.IsValidNotificationRate(notificationRate), "notificationRate");

    // The filter is replaced with AESubscriptionFilter.Empty, and active is forced to true through
    // the overload above.
    ChangeEventSubscription(easyAEClient, handle, notificationRate, AESubscriptionFilter.Empty);
}

#endregion


/// <summary>
/// Subscribes for AE events.
/// </summary>
/// <param name="easyAEClient">The interface instance this method is invoked upon.</param>
/// <param name="machineName">
/// DNS name of the machine where the OPC server exists, or <b>null</b>
/// to indicate local machine.
/// </param>
/// <param name="serverClass">
/// Class (ProgID or URL) of the server.
/// </param>
/// <param name="notificationRate">
/// Requested notification interval, in milliseconds.
/// </param>
/// <param name="callback">A method to handle the events, if not <c>null</c>.</param>
/// <param name="state">User-defined value, to be passed to the event handler in argument
/// <see cref="EasyAENotificationEventArgs.State"/>. May be used to discriminate between various uses
/// of the same event callback method. If you have only one subscription here, you can pass empty string
/// here, although this is not recommended as a general practice.
/// </param>
/// <param name="filter">
/// An instance of class <see cref="AESubscriptionFilter"/>. It will allow you to customize the event subscription,
/// for example to select the source of the event that you are interested in.
/// </param>
/// <param name="returnedAttributesByCategory">
/// The attributes to be returned with the events, by event category.
/// </param>
/// <param name="active">
/// Indicates whether the event subscription is to be active at the start.
/// </param>
/// <returns>
/// An integer representing the subscription handle.
/// </returns>
private static int SubscribeEvents(
    [NotNull] this IEasyAEClient easyAEClient,
    [NotNull] string machineName,
    [NotNull] string serverClass,
    int notificationRate,
    [CanBeNull] EasyAENotificationEventHandler callback,
    [CanBeNull] object state,
    [NotNull] AESubscriptionFilter filter,
    [NotNull] AEAttributeSetDictionary returnedAttributesByCategory,
    bool active)
{
    // This is reached only from other overloads in this class, which have already validated the
    // arguments, so nothing is re-checked here. refreshWhenActive defaults to true.
    return SubscribeEvents(easyAEClient, machineName, serverClass, notificationRate, callback, state, filter,
        returnedAttributesByCategory, active, true);
}

/// <summary>
/// Subscribes for AE events.
/// </summary>
/// <param name="easyAEClient">The interface instance this method is invoked upon.</param>
/// <param name="machineName">
/// DNS name of the machine where the OPC server exists, or <b>null</b>
/// to indicate local machine.
/// </param>
/// <param name="serverClass">
/// Class (ProgID or URL) of the server.
/// </param>
/// <param name="notificationRate">
/// Requested notification interval, in milliseconds.
/// </param>
/// <param name="callback">A method to handle the events, if not <c>null</c>.</param>
/// <param name="state">User-defined value, to be passed to the event handler in argument
/// <see cref="EasyAENotificationEventArgs.State"/>. May be used to discriminate between various uses
/// of the same event callback method. If you have only one subscription here, you can pass empty string
/// here, although this is not recommended as a general practice.
/// </param>
/// <param name="filter">
/// An instance of class <see cref="AESubscriptionFilter"/>. It will allow you to customize the event subscription,
/// for example to select the source of the event that you are interested in.
/// </param>
/// <param name="returnedAttributesByCategory">
/// The attributes to be returned with the events, by event category.
/// </param>
/// <returns>
/// An integer representing the subscription handle.
/// </returns>
private static int SubscribeEvents(
    [NotNull] this IEasyAEClient easyAEClient,
    [NotNull] string machineName,
    [NotNull] string serverClass,
    int notificationRate,
    [CanBeNull] EasyAENotificationEventHandler callback,
    [CanBeNull] object state,
    [NotNull] AESubscriptionFilter filter,
    [NotNull] AEAttributeSetDictionary returnedAttributesByCategory)
{
    // The subscription starts active by default.
    return SubscribeEvents(easyAEClient, machineName, serverClass, notificationRate, callback, state, filter,
        returnedAttributesByCategory, true);
}

/// <summary>
/// Subscribes for AE events.
/// </summary>
/// <param name="easyAEClient">The interface instance this method is invoked upon.</param>
/// <param name="machineName">
/// DNS name of the machine where the OPC server exists, or <b>null</b>
/// to indicate local machine.
/// </param>
/// <param name="serverClass">
/// Class (ProgID or URL) of the server.
/// </param>
/// <param name="notificationRate">
/// Requested notification interval, in milliseconds.
/// </param>
/// <param name="callback">A method to handle the events, if not <c>null</c>.</param>
/// <param name="state">User-defined value, to be passed to the event handler in argument
/// <see cref="EasyAENotificationEventArgs.State"/>. May be used to discriminate between various uses
/// of the same event callback method. If you have only one subscription here, you can pass empty string
/// here, although this is not recommended as a general practice.
/// </param>
/// <param name="filter">
/// An instance of class <see cref="AESubscriptionFilter"/>. It will allow you to customize the event subscription,
/// for example to select the source of the event that you are interested in.
/// </param>
/// <returns>
/// An integer representing the subscription handle.
/// </returns>
private static int SubscribeEvents(
    [NotNull] this IEasyAEClient easyAEClient,
    [NotNull] string machineName,
    [NotNull] string serverClass,
    int notificationRate,
    [CanBeNull] EasyAENotificationEventHandler callback,
    [CanBeNull] object state,
    [NotNull] AESubscriptionFilter filter)
{
    // No extra attributes are requested for any category by default.
    return SubscribeEvents(easyAEClient, machineName, serverClass, notificationRate, callback, state, filter,
        AEAttributeSetDictionary.Empty);
}
}
}

#pragma warning restore 0618

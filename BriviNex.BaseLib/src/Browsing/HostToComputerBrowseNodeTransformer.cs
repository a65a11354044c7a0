/*
 * Translates between the HostBrowseNode and ComputerBrowseNode forms, for both node objects and
 * node types. The forward direction turns host nodes into computer nodes, and the back direction
 * reverses it. An object or type of any other kind passes through unchanged, so the transformer
 * can be applied to every node without checking its type first.
 */
using System;
using System.Diagnostics.Contracts;

using JetBrains.Annotations;

using BriviNex.BaseLib.Data;


namespace BriviNex.BaseLib.Browsing
{

internal class HostToComputerBrowseNodeTransformer: IObjectTransformer
{

#region Implementation of IObjectTransformer

[NotNull]
public object TransformBackObject([NotNull] object browseNode)
{
    Contract.Requires<ArgumentNullException>(browseNode != null, "obj");

    var computerBrowseNode = browseNode as ComputerBrowseNode;
    if (computerBrowseNode == null)
        return browseNode;
    // Goes through FromComputerBrowseNode, so an attached ComputerElement becomes a HostElement
    // and a plain machine name comes back lowercased.
    return HostBrowseNode.FromComputerBrowseNode(computerBrowseNode);
}

[NotNull]
public object TransformObject([NotNull] object browseNode)
{
    Contract.Requires<ArgumentNullException>(browseNode != null, "obj");

    var hostBrowseNode = browseNode as HostBrowseNode;
    if (hostBrowseNode == null)
        return browseNode;
    return ComputerBrowseNode.FromHostBrowseNode(hostBrowseNode);
}

[NotNull]
public Type TransformBackType([NotNull] Type type)
{
    Contract.Requires<ArgumentNullException>(type != null, "type");

    if (type == typeof(ComputerBrowseNode))
        return typeof(HostBrowseNode);
    return type;
}

[NotNull]
public Type TransformType([NotNull] Type type)
{
    Contract.Requires<ArgumentNullException>(type != null, "type");

    if (type == typeof(HostBrowseNode))
        return typeof(ComputerBrowseNode);
    return type;
}

#endregion

}

}

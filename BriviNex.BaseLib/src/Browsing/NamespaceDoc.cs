namespace BriviNex.BaseLib.Browsing
{

/// <summary>
/// Contains classes and other types for generic browsing.
/// </summary>
internal class NamespaceDoc
{
}

}

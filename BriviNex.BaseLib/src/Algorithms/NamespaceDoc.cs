namespace BriviNex.BaseLib.Algorithms
{
    /// <summary>
    /// Contains classes implementing general algorithms.
    /// </summary>
    // ReSharper disable once ClassNeverInstantiated.Global
    internal class NamespaceDoc
    {
    }
}

namespace BriviNex.BaseLib.OperationModel.Formatting
{
    /// <summary>
    /// A class which exists only to host namespace-level documentation summary.
    /// This class has no use to the API programmer.
    /// </summary>
    internal class NamespaceDoc
    {
    }
}

namespace BriviNex.EasyOpc.NetApi.DataAccess
{
    /// <summary>
    /// NetApiCache classes.
    /// </summary>
    class NamespaceDoc
    {
    }
}

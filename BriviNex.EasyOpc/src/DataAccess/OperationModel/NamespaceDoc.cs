namespace BriviNex.EasyOpc.DataAccess.OperationModel
{
/// <summary>
/// This namespace contains EasyOPC.NET types defined for the so-called Data Access operation model.
/// </summary>
/// <remarks>
/// <para>The Data Access operation model provides general services,
/// mostly related to browsing and reading and writing data.
/// These types are a subset of EasyOPC.NET used in an operation model that is described in the documentation.</para>
///
/// <para>Backward compatibility of the operation model API (members are added over time;
/// older members remain in the next version; members are not deleted in the next version;
/// parameters are not added or removed over time; similarly for enumeration choices; etc.)
/// is maintained as much as possible.</para>
/// </remarks>
[System.Runtime.CompilerServices.CompilerGenerated()]
class NamespaceDoc
{
}
}

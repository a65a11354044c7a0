using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Licensing
{

/// <summary>
/// Identifies the entity (company, product, ...) for which a licensing instance provides the
/// licensing; it is handed to the license checks.
/// </summary>
[ComVisible(false)]
public class LicensedEntityInformation
{
}

}

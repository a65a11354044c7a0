using System.Collections.ObjectModel;
using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.IdentityModel.User
{
    /// <summary>
    /// A collection of token infos.
    /// </summary>
    [ComVisible(false)]
    public class TokenInfoCollection : Collection<TokenInfo>
    {
    }
}

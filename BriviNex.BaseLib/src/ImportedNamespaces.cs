// Namespaces that files of this assembly import, and that hold no type.
namespace BriviNex.BaseLib.CustomData { }
namespace BriviNex.BaseLib.Design { }
namespace BriviNex.BaseLib.IdentityModel.Policy { }
namespace BriviNex.BaseLib.MetaMemberCrawling { }

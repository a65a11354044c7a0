// Namespaces that files of this assembly import, and that hold no type.
namespace BriviNex.BaseLib.Exceptions { }
namespace BriviNex.BaseLib.ObjectModel { }
namespace BriviNex.BaseLibExtensions { }
namespace BriviNex.EasyOpc.DataAccess.BrowsingExtensions { }
namespace BriviNex.EasyOpc.DataAccess.Factories { }
namespace BriviNex.EasyOpc.DataAccess.Internal { }
namespace BriviNex.EasyOpc.DataAccess.OperationModel.Generated { }
namespace BriviNex.EasyOpc.DataAccess.OperationModel.StandardUseCaseExtensions { }
namespace BriviNex.EasyOpc.DataAccess.ReadingExtensions { }
namespace BriviNex.EasyOpc.DataAccess.WritingExtensions { }
namespace BriviNex.EasyOpc.InternalHelpers { }

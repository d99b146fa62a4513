// Stand-ins for two third-party packages that some scripts import and never use.
namespace eDmitriyAssets { }
namespace LitJson { }

// Stand-in for outside namespaces that files import but take nothing from. A namespace reaches another
// assembly only through a type in it, so each holds one internal marker type and nothing else.
namespace DG.Tweening.Plugins.Core.PathCore { internal static class NamespaceMarker { } }
namespace Database { internal static class NamespaceMarker { } }
namespace ECM.Common { internal static class NamespaceMarker { } }
namespace EndlessZombie.Scripts { internal static class NamespaceMarker { } }
namespace ES2Types { internal static class NamespaceMarker { } }
namespace FinoLib { internal static class NamespaceMarker { } }
namespace FyberLitJson { internal static class NamespaceMarker { } }
namespace Schema { internal static class NamespaceMarker { } }
namespace Tacticsoft { internal static class NamespaceMarker { } }
namespace tk2dRuntime.TileMap { internal static class NamespaceMarker { } }

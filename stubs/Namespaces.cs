// Stand-in for outside namespaces that files import but take nothing from: each is declared empty so the imports resolve.
namespace DG.Tweening.Plugins.Core.PathCore { }
namespace Database { }
namespace ECM.Common { }
namespace EndlessZombie.Scripts { }
namespace ES2Types { }
namespace FinoLib { }
namespace FyberLitJson { }
namespace Schema { }
namespace Tacticsoft { }
namespace tk2dRuntime.TileMap { }

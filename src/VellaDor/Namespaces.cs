// Namespaces that files import and hold nothing they use.
namespace VellaDor.Common { }
namespace VellaDor.UI { }
namespace VellaDor.Zombie.Analyze { }
namespace VellaDor.Zombie.Config { }
namespace VellaDor.Zombie.Data.Config { }
namespace VellaDor.Zombie.Domain.Model { }
namespace VellaDor.Zombie.Event { }
namespace VellaDor.Zombie.Extensions { }
namespace VellaDor.Zombie.Flags { }
namespace VellaDor.Zombie.GoodMusicPlaying.Extensions.Views { }
namespace VellaDor.Zombie.Input { }
namespace VellaDor.Zombie.Payment { }
namespace VellaDor.Zombie.Persistence { }
namespace VellaDor.Zombie.Services { }
namespace VellaDor.Zombie.Sound { }
namespace AssemblyCSharp.Control { }

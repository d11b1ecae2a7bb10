/*
 * Defines a zombie: its GameObject, alive state, tap count, ZombieData and a strange.extensions
 * die signal, with Init, Appear and Destroy.
 */
using UnityEngine;
using VellaDor.Zombie.Model;

namespace VellaDor.Zombie
{
    public interface IZombie
    {
        GameObject obj { get; set; }

        bool IsAlive { get; }

        void Appear();

        void Init(ZombieData data, GameObject obj, GameObject root);

        int TotalTap { get; set; }

        ZombieData Data { get; set; }

        strange.extensions.signal.impl.Signal zombieDieSignal { get; set; }

        void Destroy();
    }
}

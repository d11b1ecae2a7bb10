/*
 * Minimal sound effect contract with parameterless Play and Stop.
 */
namespace VellaDor.Zombie {
    public interface ISoundFx {
        void Play();
        void Stop();
    }
}

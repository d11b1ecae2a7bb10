namespace VellaDor.Zombie.Service
{
    /// <summary>
    /// A platform game service (Google Play Games, Game Center): a social service that unlocks
    /// achievements.
    /// </summary>
    public interface IGamePlaySocialService : ISocialService
    {
        void UnlockAchievement(string achievementID);
    }
}

namespace VellaDor.Zombie.Service
{
    /// <summary>
    /// A platform game service (Google Play Games, Game Center): a social service with
    /// achievements and leaderboards.
    /// </summary>
    public interface IGamePlaySocialService : ISocialService
    {
        void ShowAchievement();

        void ShowLeaderboad();

        void UnlockAchievement(string achievementID);

        void IncrementAchievement(string achievemntID, int nextStep);
    }
}

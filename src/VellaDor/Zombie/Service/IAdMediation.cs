/*
 * Fronts ad mediation: showing and completion flags, start and finish callbacks, and per-Zone
 * video availability and playback.
 */
namespace VellaDor.Zombie.Service
{
    public interface IAdMediation
    {
        bool IsShowing { get; set; }

        bool IsCompleted { get; set; }

        void Initialize();

        void OnVideoStarted(VideoStarted callback);

        void OnVideoFinished(VideoFinished callback);

        void ShowVideoAds(Zone zone);

        bool IsVideoAdsAvaliable(Zone zone);
    }
}

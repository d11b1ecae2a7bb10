using VellaDor.Utils;

namespace VellaDor.Zombie.Service
{
    /// <summary>
    /// Plays rewarded videos through the ad provider and hands its start, finish and skip on to
    /// the callbacks the game registers.
    /// </summary>
    public class AdMediation : IAdMediation
    {
        [Inject]
        public IAdService provider { get; set; }

        VideoStarted started;
        VideoFinished finished;
        VideoSkipped skipped;

        public bool IsShowing { get; set; }

        public bool IsCompleted { get; set; }

        [PostConstruct]
        public void PostConstruct()
        {
            ServiceLocator.Set(this);
        }

        public void Initialize()
        {
            provider.Initialize();
        }

        public void OnVideoStarted(VideoStarted callback)
        {
            started = callback;
        }

        public void OnVideoFinished(VideoFinished callback)
        {
            finished = callback;
        }

        public void OnVideoSkipped(VideoSkipped callback)
        {
            skipped = callback;
        }

        /// <summary>
        /// Connects the provider's events to the registered callbacks; a failed video counts as
        /// skipped.
        /// </summary>
        public void InitEvent()
        {
            provider.OnVideoStarted(ad =>
            {
                IsShowing = true;
                IsCompleted = false;
                started(ad);
            })
            .OnVideoFinished(ad =>
            {
                IsShowing = false;
                IsCompleted = true;
                finished(ad);
            })
            .OnVideoSkipped(ad =>
            {
                IsShowing = false;
                skipped(ad);
            })
            .OnVideoFailed(ad =>
            {
                IsShowing = false;
                skipped(ad);
            });
        }

        public void ShowVideoAds(Zone zone)
        {
            provider.ShowVideoAds(zone);
        }

        public bool IsVideoAdsAvaliable(Zone zone)
        {
            return provider.HasVideoAds(zone);
        }
    }
}

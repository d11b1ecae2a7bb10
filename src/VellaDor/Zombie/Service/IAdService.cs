/*
 * Defines one ad provider's contract. AdProvider and Zone carry fixed numeric values, zoneData
 * maps each Zone to a string that getZoneID returns, and each of the four delegates receives an
 * IAdService. Callbacks can be set through the properties or the On methods.
 */
namespace VellaDor.Zombie.Service
{
    using System.Collections.Generic;

    public enum AdProvider : byte
    {
        AdColony = 0,
        UnityAds = 1,
        Chartboost = 2,
        Vungle = 3,
        AdMob = 4,
    }

    /// <summary>
    /// Explicit values tie each zone's number to its name, for example Payday at 7.
    /// </summary>
    public enum Zone : int {
        CoffeeTime = 0,
        MovingOn = 1,
        RadioActivate = 2,
        FacebookExtendTime = 3,
        LuckySpin = 4,
        DailyDouble = 5,
        TripleReward = 6,
        Payday = 7,
    }

    public delegate void VideoStarted(IAdService adService);

    public delegate void VideoFinished(IAdService adService);

    public delegate void VideoFailed(IAdService adService);

    public delegate void VideoSkipped(IAdService adService);

    public interface IAdService
    {
        VideoStarted onVideoStarted { get; set; }

        VideoFinished onVideoFinished { get; set; }

        VideoFailed onVideoFailed { get; set; }

        VideoSkipped onVideoSkipped { get; set; }

        Dictionary<Zone, string> zoneData { get; set; }

        Zone currentZonePlay { get; set; }

        AdProvider Provider { get; }

        string getZoneID(Zone zone);

        void Initialize();

        bool HasVideoAds(Zone zone);

        bool CacheVideosAds();

        void ShowVideoAds(Zone zone);

        /// <summary>
        /// Each On method returns IAdService, so registrations can chain, as in
        /// service.OnVideoStarted(a).OnVideoFinished(b).
        /// </summary>
        IAdService OnVideoStarted(VideoStarted callback);

        IAdService OnVideoFinished(VideoFinished callback);

        IAdService OnVideoFailed(VideoFailed callback);

        IAdService OnVideoSkipped(VideoSkipped callback);
    }
}

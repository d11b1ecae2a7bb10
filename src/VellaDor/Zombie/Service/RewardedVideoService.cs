/*
 * Wraps the RewardedVideo calls behind IAdService. Initialize must run first: it maps every Zone
 * value to its own name as the placement ID, and until then getZoneID, HasVideoAds and
 * ShowVideoAds have no map to read. ShowVideoAds records the zone and raises the started callback,
 * then reports the outcome through at most one of the finished, skipped or failed callbacks.
 */
using System.Collections.Generic;
using Ads;

namespace VellaDor.Zombie.Service
{
    /// <summary>
    /// Rewarded videos from the ad network, one placement per zone; remembers the zone it played
    /// last, which the reward commands read.
    /// </summary>
    public class RewardedVideoService : IAdService
    {
        public VideoStarted onVideoStarted { get; set; }

        public VideoFinished onVideoFinished { get; set; }

        public VideoFailed onVideoFailed { get; set; }

        public VideoSkipped onVideoSkipped { get; set; }

        public Dictionary<Zone, string> zoneData { get; set; }

        public Zone currentZonePlay { get; set; }

        public AdProvider Provider
        {
            get { return AdProvider.UnityAds; }
        }

        public string getZoneID(Zone zone)
        {
            // A zone missing from zoneData throws KeyNotFoundException; after Initialize, every
            // enum value is present.
            return zoneData[zone];
        }

        /// <summary>
        /// Names each zone's placement after the zone.
        /// </summary>
        public void Initialize()
        {
            zoneData = new Dictionary<Zone, string>();
            foreach (Zone zone in System.Enum.GetValues(typeof(Zone)))
            {
                zoneData[zone] = zone.ToString();
            }
        }

        public bool HasVideoAds(Zone zone)
        {
            return RewardedVideo.IsReady(getZoneID(zone));
        }

        public bool CacheVideosAds()
        {
            // Always reports success without caching anything.
            return true;
        }

        public void ShowVideoAds(Zone zone)
        {
            currentZonePlay = zone;
            if (onVideoStarted != null)
            {
                onVideoStarted(this);
            }
            // A finished video raises onVideoFinished, and an unfinished one raises
            // onVideoSkipped. If the matching callback is unset, nothing is raised for that
            // outcome, not even the other callback.
            RewardedVideo.Show(getZoneID(zone), finished =>
            {
                if (finished && onVideoFinished != null)
                {
                    onVideoFinished(this);
                }
                else if (!finished && onVideoSkipped != null)
                {
                    onVideoSkipped(this);
                }
            }, () =>
            {
                if (onVideoFailed != null)
                {
                    onVideoFailed(this);
                }
            });
        }

        /// <summary>
        /// Each setter replaces the previous callback instead of adding to it, and returns the
        /// service so that calls can be chained.
        /// </summary>
        public IAdService OnVideoStarted(VideoStarted callback)
        {
            onVideoStarted = callback;
            return this;
        }

        public IAdService OnVideoFinished(VideoFinished callback)
        {
            onVideoFinished = callback;
            return this;
        }

        public IAdService OnVideoFailed(VideoFailed callback)
        {
            onVideoFailed = callback;
            return this;
        }

        public IAdService OnVideoSkipped(VideoSkipped callback)
        {
            onVideoSkipped = callback;
            return this;
        }
    }
}

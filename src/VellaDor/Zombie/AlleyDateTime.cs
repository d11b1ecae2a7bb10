using System;
using UnityEngine;

namespace VellaDor.Zombie
{
	/// <summary>
	/// The game's clock, and a timestamp kept between sessions.
	/// </summary>
	public class AlleyDateTime
	{
		const string TIMESTAMP_KEY = "alley_timestamp";

		/// <summary>
		/// The time read back from the stored timestamp at start.
		/// </summary>
		public DateTime CurrentTime { get; set; }

		public DateTime Now()
		{
			return NowTime();
		}

		public static DateTime NowTime()
		{
			return DateTime.Now;
		}

		public static long NowTicks()
		{
			return NowTime().Ticks;
		}

		/// <summary>
		/// Seconds passed since the given ticks.
		/// </summary>
		public static double GetLastSeconds(long ticks)
		{
			return TimeSpan.FromTicks(NowTicks() - ticks).TotalSeconds;
		}

		public static void WriteTimestamp(DateTime time)
		{
			PlayerPrefs.SetString(TIMESTAMP_KEY, time.Ticks.ToString());
			PlayerPrefs.Save();
		}

		/// <summary>
		/// The stored timestamp, or the given time when none was written.
		/// </summary>
		public static DateTime ReadTimestamp(DateTime defaultTime)
		{
			long ticks;
			if (PlayerPrefs.HasKey(TIMESTAMP_KEY) && long.TryParse(PlayerPrefs.GetString(TIMESTAMP_KEY), out ticks))
				return new DateTime(ticks);
			return defaultTime;
		}
	}
}

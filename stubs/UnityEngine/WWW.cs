// Stand-in for the Unity engine: the old web request, a real HTTP GET that a coroutine waits on.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public sealed class WWW : CustomYieldInstruction
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

		readonly Task<byte[]> download;

		public WWW(string url)
		{
			download = client.GetByteArrayAsync(url);
		}

		public override bool keepWaiting
		{
			get { return !download.IsCompleted; }
		}

		byte[] bytes
		{
			get { return download.Status == TaskStatus.RanToCompletion ? download.Result : new byte[0]; }
		}

		// No image decoder here: the texture takes its size from a PNG header, and is blank.
		public Texture2D texture
		{
			get
			{
				byte[] data = bytes;
				if (data.Length >= 24 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
				{
					int width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
					int height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
					return new Texture2D(width, height);
				}
				return new Texture2D(8, 8);
			}
		}
	}
}

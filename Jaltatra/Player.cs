using System;
using System.Media;
using System.Runtime.InteropServices;

namespace Jaltatra
{
	/// <summary>
	/// Plays a WAV file at the given volume (waveOut form: left channel in the low word, right in
	/// the high word).
	/// </summary>
	public class Player
	{
		public string Sound = "";
		public long Volume = 0xFFFFFFFF;

		[DllImport("coredll.dll")]
		private static extern int waveOutGetVolume(IntPtr hwo, out uint pdwVolume);

		[DllImport("coredll.dll")]
		private static extern int waveOutSetVolume(IntPtr hwo, uint dwVolume);

		// the volume the user set on the device
		public static uint SndVolume
		{
			get
			{
				uint volume;
				waveOutGetVolume(IntPtr.Zero, out volume);
				return volume;
			}
		}

		public void PlaySound()
		{
			// asynchronously, as the sync sound must not hold up the window
			waveOutSetVolume(IntPtr.Zero, (uint)Volume);
			new SoundPlayer(Sound).Play();
		}
	}
}

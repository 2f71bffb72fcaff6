/*
 * Holds one forecast time step, filled by DataManager.Init from a cache line, with temperature in
 * Celsius after city compensation.
 */
using System;

namespace Jaltatra
{
	public class WeatherInfo
	{
    public DateTime time;
		public int temp;
    public int tempF;
		public int temp850;
		public String windDir;
		public int windSpeed;
    /// <summary>
    /// Percent, so a file value of 0.03 becomes 3.
    /// </summary>
    public int precip;
    public int presure;
    public int cloudsCover;

		public WeatherInfo ()
		{
			time = System.DateTime.Now;
			temp = temp850 = presure = cloudsCover = windSpeed = 0;
			windDir = "";
      precip = 0;
		}
  }
}

using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using System.Reflection;
using Microsoft.Win32;
using System.Text;
using System.Globalization;

namespace Jaltatra
{
	/// <summary>
	/// Loads the city list and the cached forecast for currentCity, then answers lookups on the
	/// forecast list. The lookups assume the list is in ascending time order, as read from the
	/// file.
	/// </summary>
	public class DataManager
	{
		public ArrayList forecast;	//collection of WeatherInfo

		public DateTime runTime;	//forecast data run time
		public bool dataOK;			//true == OK
		public int dataSize;		//size of the forecast data
		public DateTime dataLastSync; // time of last data synchronization

		public string currentCity;					//id of the current selected city
		public Hashtable cities;					//static collection of cities (key=city_id, value=fullname)
		/// <summary>
		/// Order follows the lines of jaltatra.dat.
		/// </summary>
		public ArrayList citiesOrdinal;				//sorted list of city_ids
		public Hashtable compensations;				//static collection of temperature compensations for cities (key=city_id, value=temperature_compensation)

		public DataManager()
		{
      forecast = new ArrayList();
      runTime = System.DateTime.Now;
      dataOK = false;
      dataSize = 0;
      dataLastSync = DateTime.MinValue;
			currentCity = "";

			cities = new Hashtable();
			citiesOrdinal = new ArrayList();
			compensations = new Hashtable();

      // currentCity is read from the registry before any data loads, so Init can look up that
      // city's compensation.
      ReadCurrentCity();
		}

		//read file, parse it and fill collection
		public void Init(string cacheFile)
		{
			// Cities must load before the forecast because every forecast line reads
			// compensations[currentCity]. dataOK turns true only after the whole file parses, but
			// forecast may keep the entries read before an error.
			dataOK = false;

			//clear collection
			forecast.Clear();

			//load city list
			if (!InitCities()) return;
			// Saving here creates the registry key on first run, so later ReadCurrentCity calls
			// find it.
			SaveCurrentCity();
	
			if(File.Exists(cacheFile))
			{
				FileStream f=null;
				StreamReader sr=null;
        try
        {
          f = new FileStream(cacheFile, FileMode.Open );
          sr = new StreamReader(f);

          // First header line holds the last sync as day.month.year,hour:minute; seconds are
          // always zero.
          String readLine = sr.ReadLine();
          //parse time of last sync of the data
          String[] lineTokens = readLine.Split(',');
          String[] runDate = lineTokens[0].Split('.');
          String[] runTime = lineTokens[1].Split(':');
          dataLastSync = new DateTime(Convert.ToInt32(runDate[2]), Convert.ToInt32(runDate[1]), Convert.ToInt32(runDate[0]), Convert.ToInt32(runTime[0]), Convert.ToInt32(runTime[1]), 0);
          // ToLocalTime treats the unspecified kind as UTC, so the time shifts by the device's
          // offset.
          dataLastSync = dataLastSync.ToLocalTime();

          readLine = sr.ReadLine();
          //parse time of the forecast data
          lineTokens = readLine.Split(',');
          runDate = lineTokens[0].Split('.');
          runTime = lineTokens[1].Split(':');
          this.runTime = new DateTime(Convert.ToInt32(runDate[2]), Convert.ToInt32(runDate[1]), Convert.ToInt32(runDate[0]), Convert.ToInt32(runTime[0]), Convert.ToInt32(runTime[1]), 0);
          this.runTime = this.runTime.ToLocalTime(); //server sends GMT - local time instead

          //parse forecasts
          while ((readLine = sr.ReadLine()) != null)
          {
            // Lines of 10 characters or fewer, such as blank trailing lines, are skipped.
            if (readLine.Length > 10)
            {
              WeatherInfo info = new WeatherInfo();

              lineTokens = readLine.Split(',');

              //time
              String[] timeDate = lineTokens[0].Split('.');
              String[] timeTime = lineTokens[1].Split(':');
              // Lines carry only day.month, so the year comes from the run time, and a month
              // before the run's (January after a December run) is in the next year. Nothing is
              // sorted here, so the file must already be chronological.
              info.time = new DateTime(this.runTime.Year, Convert.ToInt32(timeDate[1]), Convert.ToInt32(timeDate[0]), Convert.ToInt32(timeTime[0]), Convert.ToInt32(timeTime[1]), 0);
              if (info.time.Month < this.runTime.Month) info.time = info.time.AddYears(1);
              info.time = info.time.ToLocalTime();

              //temperature
              info.temp = F2C(Convert.ToInt32(lineTokens[2]));
              // If currentCity is not in compensations, unboxing the null throws, the load is
              // abandoned and dataOK stays false.
              int compensation = (int)(compensations[currentCity]);
              info.temp += compensation; //add temperature compensation based on city
              info.tempF = C2F(info.temp);

              //temperature 850mb
              info.temp850 = Convert.ToInt32(lineTokens[3]);

              //wind
              if (lineTokens[4].StartsWith("CALM"))
              {
                // A calm wind has no direction token, so the speed is forced to 0.
                info.windDir = "Bezv";
                info.windSpeed = 0;
              }
              else
              {
                // Otherwise the field is the direction, a space and the speed, as in "NNE 12".
                String[] wind = lineTokens[4].Split(' ');
                info.windDir = ConvertWindDir(wind[0].Trim());
                info.windSpeed = Convert.ToInt32(wind[1]);
              }

              //precipitations
              info.precip = (int)(Math.Round(Convert.ToDouble(lineTokens[5], CultureInfo.InvariantCulture) * 100)); //0.03 == 3%

              //presure
              info.presure = Convert.ToInt32(lineTokens[6]);

              //cloud cover
              info.cloudsCover = Convert.ToInt32(lineTokens[7]);

              forecast.Add(info);
            }
          }

          dataOK = true;
        }
        catch (Exception ex)
        {
          // Any parse error ends up here, including a header line without its comma or a forecast
          // line with too few fields.
          Protocol.WriteLine("DataManager [1]. " + ex.Message + "\n" + ex.StackTrace);
					MessageBox.Show(ex.Message);
				}
				finally
				{
					if (sr!=null) sr.Close();
					if (f!=null) f.Close();
				}
			}
		}

    public void ReadCurrentCity()
    {
      string keyName = "Software\\SelvaTec\\Jaltatra\\";
      RegistryKey subKey = Registry.CurrentUser.OpenSubKey(keyName);
      if (subKey != null)
      {
        // The default applies both when the key is missing and when the value is absent.
        currentCity = (String)subKey.GetValue("CurrentCity", "LKMT");
        subKey.Close();
      }
      else currentCity = "LKMT"; //default city is Mnichovo Hradiste
    }

    public void SaveCurrentCity()
    {
      string keyName = "Software\\SelvaTec\\Jaltatra\\";
      RegistryKey subKey = Registry.CurrentUser.CreateSubKey(keyName);
      subKey.SetValue("CurrentCity", currentCity, RegistryValueKind.String);
      subKey.Close();
    }

		private bool InitCities()
		{
			cities.Clear();
			compensations.Clear();
      citiesOrdinal.Clear();

      Module[] modules = Assembly.GetExecutingAssembly().GetModules();
      // jaltatra.dat sits beside the executable, whose folder is taken from the first module of
      // the running assembly.
      string currentDir = System.IO.Path.GetDirectoryName(modules[0].FullyQualifiedName);

			string citiesFile = currentDir + "\\jaltatra.dat";
      string tmpCitiesFile = currentDir + "\\jaltatra.dat_";

      // A pending jaltatra.dat_ replaces the city file only when jaltatra.dat is absent; otherwise
      // it is deleted.
      if (File.Exists(tmpCitiesFile))
      {
        if (!File.Exists(citiesFile))
          File.Move(tmpCitiesFile, citiesFile);
        else
          File.Delete(tmpCitiesFile);
      }

      if (File.Exists(citiesFile))
      {
        FileStream f = null;
        StreamReader sr = null;
        try
        {
          f = new FileStream(citiesFile, FileMode.Open);
          sr = new StreamReader(f, Encoding.UTF8);

          String readLine;
          while ((readLine = sr.ReadLine()) != null)
          {
            if (readLine.Length > 10)
            {
              String[] lineTokens = readLine.Split(',');
              String city_full = "";
              String city_short = "";
              String city_temperatureCompensation = "";

              // Each line holds a short id, a full name and an integer compensation in Celsius.
              city_short = lineTokens[0];
              city_full = lineTokens[1];
              city_temperatureCompensation = lineTokens[2];
              int temper_compensation = Convert.ToInt32(city_temperatureCompensation);

              // A duplicate id makes Hashtable.Add throw, which stops reading. The cities read so
              // far stay, and true is still returned.
              cities.Add(city_short, city_full);
              compensations.Add(city_short, temper_compensation);
              citiesOrdinal.Add(city_short);
            }
          }

        }
        catch (Exception ex)
        {
          Protocol.WriteLine("DataManager [2]. " + ex.Message + "\n" + ex.StackTrace);
          MessageBox.Show(ex.Message);
        }
        finally
        {
          if (sr != null) sr.Close();
          if (f != null) f.Close();
        }
      }
      else
      {
        // A missing file is fatal: the exception propagates out of Init.
        MessageBox.Show("Soubor jaltatra.dat chybí. Nainstalujte aplikaci znovu. Program bude nyní ukončen.", "Nelze spustit!");
        throw new Exception("Soubor jaltatra.dat chybí.");
      }

      return true;
    }

    //convert from GFS to international notation
    private string ConvertWindDir(string origDir)
    {
      // The input is returned unchanged on any failure, for example an empty string.
      string newDir=origDir;
      try
      {
        if (origDir.Length == 1)
        {
          newDir = ConvertWindDirSymbol(origDir);
        }
        else if (origDir.Length == 2)
        {
          string s1 = "";
          newDir = ConvertWindDirSymbol(origDir.Substring(0, 1));
          s1 = ConvertWindDirSymbol(origDir.Substring(1, 1));
          newDir += s1;
        }
        else
        {
          // With three or more letters only the first three are used, joined as the first, a
          // hyphen and the other two, so "NNE" becomes "S-SV".
          string s1 = "";
          string s2 = "";
          newDir = ConvertWindDirSymbol(origDir.Substring(0, 1));
          s1 = ConvertWindDirSymbol(origDir.Substring(1, 1));
          s2 = ConvertWindDirSymbol(origDir.Substring(2, 1));
          newDir = newDir + "-" + s1 + s2;
        }
      }
      catch (Exception)
      {
        newDir = origDir;
      }
      return newDir;
    }

    private string ConvertWindDirSymbol(string origDir)
    {
      // Letters other than N, S, E and W pass through unchanged.
      string newDir = origDir;

      if (origDir == "N")
        newDir = "S";
      else if (origDir == "S")
        newDir = "J";
      else if (origDir == "E")
        newDir = "V";
      else if (origDir == "W")
        newDir = "Z";

      return newDir;
    }

    //get forecast closest to current actual time
    public WeatherInfo GetCurrentForecast()
    {
      WeatherInfo info = null;
      DateTime curTime = System.DateTime.Now;
      // Going back 29 minutes keeps a slot that started less than half an hour ago as current.
      // Returns null when the list is empty or every entry is older.
      curTime = curTime.AddMinutes(-29);

      foreach (WeatherInfo aInfo in forecast)
      {
        if (aInfo.time >= curTime)
        {
          info = aInfo;
          break;
        }
      }

      return info;
    }

    //get the next forecast in the array
    public WeatherInfo GetNextForecast(WeatherInfo srcInfo)
    {
      WeatherInfo info = null;

      foreach (WeatherInfo aInfo in forecast)
      {
        // Strictly later, so entries with the same time are skipped; srcInfo must not be null.
        if (aInfo.time > srcInfo.time)
        {
          info = aInfo;
          break;
        }
      }

      return info;
    }

    //get the prev forecast in the array
    public WeatherInfo GetPrevForecast(WeatherInfo srcInfo)
    {
      WeatherInfo info = null;

      // GetInfoIndex returns 0 both for the first entry and for a time not in the list, so both
      // give index -1 and a null result.
      int idx = this.GetInfoIndex(srcInfo);
      info = GetInfoAt(idx - 1);
      return info;
    }

    //get the 4 next forecasts in the array
    public WeatherInfo[] GetNext4Forecasts(WeatherInfo srcInfo)
    {
      WeatherInfo[] info = new WeatherInfo[4];

      WeatherInfo bInfo = null;
      bool founded = false;

      if (srcInfo == null)
      {
        info = null;
        return info;
      }

      // All or nothing: returns null unless four later forecasts exist.
      bInfo = GetNextForecast(srcInfo);
      if (bInfo != null)
      {
        info[0] = bInfo;
        bInfo = GetNextForecast(bInfo);
        if (bInfo != null)
        {
          info[1] = bInfo;
          bInfo = GetNextForecast(bInfo);
          if (bInfo != null)
          {
            info[2] = bInfo;
            bInfo = GetNextForecast(bInfo);
            if (bInfo != null)
            {
              info[3] = bInfo;
              founded = true;
            }
          }
        }
      }

      if (!founded)
        info = null;

      return info;
    }

    //get the index of the info in the array
    public int GetInfoIndex(WeatherInfo info)
    {
      int index = 0;
      for (int i = 0; i < forecast.Count; i++)
      {
        WeatherInfo current = (WeatherInfo)(forecast[i]);
        // Matched by time, not by reference, so an info from an earlier load still finds its slot.
        if (current.time == info.time)
        {
          index = i;
          break;
        }
      }
      return index;
    }

    //get info at specific position
    public WeatherInfo GetInfoAt(int index)
    {
      WeatherInfo info = null;
      try
      {
        // An index out of range, negative ones included, yields null instead of throwing.
        info = (WeatherInfo)(forecast[index]);
      }
      catch (Exception)
      {
        info = null;
      }
      return info;
    }

    //get current presure trend (-1=rise, 0=stable, +1=fall)
    public int GetPresureTrend(WeatherInfo curinfo)
    {
      int result = 0;
      WeatherInfo previnfo = null;

      if (curinfo != null)
      {
        // previnfo ends up as the latest entry earlier than curinfo.
        foreach (WeatherInfo aInfo in forecast)
        {
          if (aInfo.time < curinfo.time)
            previnfo = aInfo;
          else if (aInfo.time > curinfo.time) break;
        }
      }

      // Returns +1 when the pressure is above that entry's and -1 when below. Returns 0 when they
      // are equal, when there is no earlier entry, or when curinfo is null.
      if (previnfo != null)
      {
        if (curinfo.presure > previnfo.presure)
          result = 1;
        else if (curinfo.presure < previnfo.presure)
          result = -1;
      }

      return result;
    }

    //Fahrenheit 2 Celsius
    public int F2C(int valueF)
    {
      int result = 0;

      double fres;
      // Rounded to the nearest degree, so 33 F gives 0.56 and thus 1 C.
      fres = (5 * ((double)valueF-32) / 9);
      result = (int)Math.Round(fres);
      return result;
    }

    //Celsius 2 Fahrenheit
    public int C2F(int valueC)
    {
      int result = 0;

      double fres;
      fres = (9 * ((double)valueC) / 5) + 32;
      // Rounded to the nearest degree, so -1 C gives 30.2 and thus 30 F.
      result = (int)Math.Round(fres);
      return result;
    }
	}
}

/*
 * Loads a skin file chosen by screen resolution into a lookup table of lowercase keys and string
 * values. Typed getters return an integer, the raw text or an RGB colour, each with a default when
 * the key is absent or loading failed. The Value, Text and Color classes wrap those getters as
 * indexers, so callers can write skin.color["key"]. Initialize must run first; until it succeeds,
 * every lookup returns its default.
 */
using System;
using System.Reflection;
using System.IO;
using System.Collections;
using System.Windows.Forms;
using System.Text;

namespace Jaltatra
{
	/// <summary>
	/// Summary description for SkinManager.
	/// </summary>
	class SkinManager
	{
		/// <summary>
		/// Maps lowercase keys to raw string values, exactly as they were read from the file.
		/// </summary>
		private IDictionary skin;
		/// <summary>
		/// Set only when the whole file has loaded; it gates every getter.
		/// </summary>
		private Boolean initialized;
		public Value value;
		public Text text;
		public Color color;

		public SkinManager()
		{
			skin = new Hashtable();
			value = new Value(this);
			text = new Text(this);
			color = new Color(this);
		}

		public Boolean Initialize()
		{
			initialized = false;
			Module[] ms = Assembly.GetExecutingAssembly().GetModules();
			String apppath = Path.GetDirectoryName(ms[0].FullyQualifiedName);
			String path = apppath + "\\Skin\\";
			// For example, a 240x320 screen reads Skin\240x320.skin next to the program.
			String fileName = path + Screen.PrimaryScreen.Bounds.Width.ToString() + "x" + 
				Screen.PrimaryScreen.Bounds.Height.ToString() + ".skin";
			FileStream fstreamReadFile = null;
			StreamReader usReadFile = null;
			try
			{
				fstreamReadFile = new FileStream(fileName, FileMode.Open);
				fstreamReadFile.Position = 0;
				usReadFile = new StreamReader(fstreamReadFile, Encoding.UTF8);
				String tmp = "";
				while((tmp=usReadFile.ReadLine())!=null)
				{
					tmp = tmp.Trim();
					// Lines shorter than 5 characters, and lines starting with ';', are skipped as
					// blanks or comments.
					if(tmp.Length>=5 && tmp.StartsWith(";")==false)
					{
						// Only the text before the first and second '=' is used, so "a=b=c" stores
						// "b" under "a".
						String[] sPair = tmp.Split(new char[] { '=' } );
						if(sPair.Length>=2 && sPair[0]!=null && sPair[1]!=null)
						{
							String key = sPair[0].Trim().ToLower();
							String val = sPair[1].Trim();
							// Hashtable.Add throws on a duplicate key; that lands in the catch,
							// leaving initialized false so the whole skin falls back to defaults.
							skin.Add(key, val);
						}
					}
				}
				usReadFile.Close();
				fstreamReadFile.Close();
				initialized = true;
			}
			catch(Exception)
			{
				if (usReadFile != null) usReadFile.Close();
				if (fstreamReadFile != null) fstreamReadFile.Close();
			}
			return initialized;
		}

		public Int32 GetValue(String key)
		{
			Int32 result = 0;
			if(initialized)
			{
				Object objResult = skin[key.ToLower()];
				if(objResult!=null)
				{
					// A value that is not numeric makes Convert throw to the caller.
					result = Convert.ToInt32(objResult);
				}
			}
			return result;
		}

		public String GetText(String key)
		{
			String result = "";
			if(initialized)
			{
				Object objResult = skin[key.ToLower()];
				if(objResult!=null)
				{
					result = (String)objResult;
				}
			}
			return result;
		}

		public System.Drawing.Color GetColor(String key)
		{
			// The default is white, which is also kept when the value cannot be parsed.
			System.Drawing.Color color = System.Drawing.Color.FromArgb(255,255,255);
			if(initialized)
			{
				Object objResult = skin[key.ToLower()];
				if(objResult!=null)
				{
					// extract colors...
					try
					{
						String val = (String)objResult;
						// Expects "r,g,b", such as "0, 128, 255". Extra parts are ignored, and
						// fewer than three parts leave the colour white.
						String[] sClr = val.Split(new char[] { ',' } );
						color = System.Drawing.Color.FromArgb(Convert.ToInt32(sClr[0].Trim()), 
							Convert.ToInt32(sClr[1].Trim()), Convert.ToInt32(sClr[2].Trim()));
					}
					catch(Exception)
					{}
				}
			}
			return color;
		}
	}

	class Value
	{
		private SkinManager man;

		public Value(SkinManager man)
		{
			this.man = man;
		}

		public Int32 this[String key]
		{
			get { return man.GetValue(key); }
		}
	}

	class Text
	{
		private SkinManager man;

		public Text(SkinManager man)
		{
			this.man = man;
		}

		public String this[String key]
		{
			get { return man.GetText(key); }
		}
	}

	/// <summary>
	/// Inside this namespace this class hides System.Drawing.Color, which is why the drawing type
	/// is written out in full.
	/// </summary>
	class Color
	{
		private SkinManager man;

		public Color(SkinManager man)
		{
			this.man = man;
		}
		
		public System.Drawing.Color this[String key]
		{
			get { return man.GetColor(key); }
		}
	}
}

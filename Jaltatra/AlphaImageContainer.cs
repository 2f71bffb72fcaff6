using System;
using System.Collections;
using System.Drawing;
using System.IO;

namespace Jaltatra
{
	/// <summary>
	/// Images of the skin and the radar, loaded once per path and shared by every control that
	/// shows them. The file is read into memory, so it stays free to be moved or deleted.
	/// </summary>
	public class AlphaImageContainer
	{
		private static Hashtable images = new Hashtable();

		public static Image CreateFromFile(string path)
		{
			lock (images)
			{
				Image image = (Image)images[path];
				if (image == null)
				{
					// A stream, unlike Image.FromFile, takes the backslash paths under MONO_IOMAP.
					image = Image.FromStream(new MemoryStream(File.ReadAllBytes(path)));
					images[path] = image;
				}
				return image;
			}
		}

		public static void RemoveItem(string path)
		{
			lock (images)
			{
				Image image = (Image)images[path];
				if (image != null)
				{
					images.Remove(path);
					image.Dispose();
				}
			}
		}

		public static void ReclaimMemory()
		{
			GC.Collect();
			GC.WaitForPendingFinalizers();
		}
	}
}

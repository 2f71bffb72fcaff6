using System;
using System.IO;
using System.Reflection;

namespace Jaltatra
{
	/// <summary>
	/// Error log of Jaltatra and its Today item: Jaltatra.log beside the programs.
	/// </summary>
	public class Protocol
	{
		private static object sync = new object();

		public static void WriteLine(string text)
		{
			string dir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName);
			lock (sync)
			{
				File.AppendAllText(Path.Combine(dir, "Jaltatra.log"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + text + "\r\n");
			}
		}
	}
}

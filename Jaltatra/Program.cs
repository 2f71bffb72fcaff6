using System;
using System.Windows.Forms;

namespace Jaltatra
{
	static class Program
	{
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[MTAThread]
		static void Main(string[] args)
		{
			// Page1_Load reads the arguments, "-startup" keeps the window hidden while loading.
			Page1 page = new Page1();
			page.commandLineArgs = args;
			Application.Run(page);
		}
	}
}

using System;
using System.Windows.Forms;

namespace JaltatraTodayItem
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [MTAThread]
        static void Main()
        {
            // The panel form runs its message loop until the form closes.
            Application.Run(new JaltatraTodayItem.TodayScreenPluginForm());
        }
    }
}

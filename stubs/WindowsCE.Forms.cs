// Stand-in for Microsoft.WindowsCE.Forms of the .NET Compact Framework, which this machine lacks.
// Messages go to the coredll stand-in, which has no Today screen host to answer them.
using System;
using System.Runtime.InteropServices;

namespace Microsoft.WindowsCE.Forms
{
    public struct Message
    {
        public IntPtr HWnd;
        public int Msg;
        public IntPtr WParam;
        public IntPtr LParam;
    }

    public class MessageWindow
    {
        [DllImport("coredll.dll", EntryPoint = "SendMessage")]
        private static extern IntPtr SendMessageNative(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        public static void SendMessage(ref Message m)
        {
            SendMessageNative(m.HWnd, m.Msg, m.WParam, m.LParam);
        }
    }

    /// <summary>
    /// A bubble notification. Jaltatra sets its texts but never shows it.
    /// </summary>
    public class Notification
    {
        public string Caption;
        public string Text;
    }
}

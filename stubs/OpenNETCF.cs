// Stand-in for the OpenNETCF Smart Device Framework. The environment names come from this machine;
// the user notifications are kept by the coredll stand-in, which fires their triggers.
using System;
using System.Runtime.InteropServices;

namespace OpenNETCF
{
    public static class EnvironmentEx
    {
        /// <summary>
        /// This stub gives the host's .NET platform enum name, where OpenNETCF gives the Windows CE
        /// platform type.
        /// </summary>
        public static string PlatformName { get { return Environment.OSVersion.Platform.ToString(); } }

        /// <summary>
        /// The machine name here; OpenNETCF reads the device's OEM info string.
        /// </summary>
        public static string OemInfo { get { return Environment.MachineName; } }

        public static string UserName { get { return Environment.UserName; } }
    }
}

namespace OpenNETCF.Win32.Notify
{
    public enum NotificationType
    {
        Event = 1,
        Time = 2
    }

    public enum NotificationEvent
    {
        NetConnect = 5
    }

    public class UserNotificationTrigger
    {
        public NotificationType Type;
        public NotificationEvent Event;
        public string Application;
        public string Arguments;
        public DateTime StartTime;
        public DateTime EndTime;
    }

    public static class Notify
    {
        [StructLayout(LayoutKind.Sequential)]
        private struct SYSTEMTIME
        {
            public short Year, Month, DayOfWeek, Day, Hour, Minute, Second, Milliseconds;

            public SYSTEMTIME(DateTime t)
            {
                Year = (short)t.Year; Month = (short)t.Month; DayOfWeek = (short)t.DayOfWeek; Day = (short)t.Day;
                Hour = (short)t.Hour; Minute = (short)t.Minute; Second = (short)t.Second; Milliseconds = (short)t.Millisecond;
            }
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct CE_NOTIFICATION_TRIGGER
        {
            public int Size, Type, Event;
            public string Application, Arguments;
            public SYSTEMTIME StartTime, EndTime;
        }

        [DllImport("coredll.dll")]
        private static extern IntPtr CeSetUserNotificationEx(IntPtr hNotification, ref CE_NOTIFICATION_TRIGGER trigger, IntPtr userNotification);

        [DllImport("coredll.dll")]
        private static extern bool CeClearUserNotification(IntPtr hNotification);

        /// <summary>
        /// Registers the trigger; a time trigger sets the named event of its Application at StartTime
        /// (local time). Returns the notification's handle, 0 on failure.
        /// </summary>
        public static int SetUserNotification(UserNotificationTrigger trigger, object notification)
        {
            CE_NOTIFICATION_TRIGGER t = new CE_NOTIFICATION_TRIGGER();
            t.Size = Marshal.SizeOf(typeof(CE_NOTIFICATION_TRIGGER));
            t.Type = (int)trigger.Type;
            t.Event = (int)trigger.Event;
            t.Application = trigger.Application;
            t.Arguments = trigger.Arguments;
            t.StartTime = new SYSTEMTIME(trigger.StartTime);
            t.EndTime = new SYSTEMTIME(trigger.EndTime);
            // The notification argument is ignored here and IntPtr.Zero is passed instead, where
            // OpenNETCF hands the notification to the call.
            return (int)CeSetUserNotificationEx(IntPtr.Zero, ref t, IntPtr.Zero);
        }

        public static bool ClearUserNotification(int handle)
        {
            return CeClearUserNotification((IntPtr)handle);
        }
    }
}

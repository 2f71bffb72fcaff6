using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Jaltatra;
using Microsoft.Win32;
using Xunit;

// One program, one registry and one device folder: the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Jaltatra.Tests
{
    /// <summary>
    /// Answers the message boxes and dialogs that the code opens modally, as a user would, and
    /// keeps their texts. Ticks in the modal loop of the thread that created it.
    /// </summary>
    sealed class Dialogs : IDisposable
    {
        public readonly List<string> Texts = new List<string>();
        private readonly Timer timer = new Timer();
        private readonly HashSet<Form> answered = new HashSet<Form>();
        public Func<Form, bool> Answer;
        public DialogResult Result;

        public Dialogs(DialogResult result = DialogResult.Yes)
        {
            Result = result;
            timer.Interval = 100;
            timer.Tick += Tick;
            timer.Start();
        }

        private void Tick(object sender, EventArgs e)
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && answered.Add(f)).ToArray())
            {
                if (form.GetType().Name == "MessageBoxForm")
                {
                    Texts.Add((string)form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form));
                    form.DialogResult = Result;
                }
                // Other dialogs, as the About dialog that ends the expiry notice, are closed.
                else if (Answer != null && Answer(form) || Close(form))
                {
                    Texts.Add(form.Text);
                }
            }
        }

        public static bool Close(Form form)
        {
            form.Close();
            return true;
        }

        public void Dispose()
        {
            timer.Dispose();
        }
    }

    /// <summary>
    /// Jaltatra's main window as Program.Main starts it, driven through its own controls, keys
    /// and menus.
    /// </summary>
    sealed class App : IDisposable
    {
        public readonly Page1 Page;
        public readonly Dialogs Dialogs;

        public App(params string[] args)
        {
            Dialogs = new Dialogs();
            Page = new Page1();
            Page.commandLineArgs = args;
            Page.Show();
            Wait(() => Threads.All(h => h != IntPtr.Zero));
        }

        /// <summary>
        /// The events of RefreshProc, ASUpdateProc and AutoMainUpdateProc; each thread drops its
        /// handle when it ends.
        /// </summary>
        public IntPtr[] Threads
        {
            get { return new[] { "hRefreshEvent", "hASUpdateEvent", "hAutoMainUpdateEvent" }.Select(f => (IntPtr)Device.Field(Page, f)).ToArray(); }
        }

        public Control this[string name]
        {
            get { return (Control)Device.Field(Page, name); }
        }

        public string Text(string name)
        {
            return this[name].Text;
        }

        public void Click(string name)
        {
            Device.Call(this[name], "OnClick", EventArgs.Empty);
            Application.DoEvents();
        }

        public void Key(Keys key)
        {
            Device.Call(Page, "OnKeyDown", new KeyEventArgs(key));
            Application.DoEvents();
        }

        public void Menu(string name)
        {
            ((MenuItem)Device.Field(Page, name)).PerformClick();
            Application.DoEvents();
        }

        /// <summary>
        /// Pumps the window's messages until the condition holds, for at most the given time.
        /// </summary>
        public static bool Wait(Func<bool> condition, int seconds = 10)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!condition() && DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            return condition();
        }

        public void Dispose()
        {
            if (!Page.IsDisposed)
                Page.Close();
            Wait(() => Threads.All(h => h == IntPtr.Zero));
            // Each forecast shown starts a thread writing the data for other programs (half a
            // second's pause, then files and registry); it ends before the next test clears
            // them, as Mono's registry does not take both at once.
            System.Threading.Thread.Sleep(1000);
            Dialogs.Dispose();
        }
    }

    /// <summary>
    /// The forecast server's replacement from stubs/forecast, as Jaltatra's HTTP proxy.
    /// </summary>
    sealed class Server : IDisposable
    {
        public readonly List<string> Log = new List<string>();
        public readonly string Proxy;
        private readonly System.Diagnostics.Process process;
        private readonly IWebProxy proxy = WebRequest.DefaultWebProxy;

        public Server()
        {
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            System.Diagnostics.ProcessStartInfo start = new System.Diagnostics.ProcessStartInfo("python3", "-u server.py " + port);
            start.WorkingDirectory = Path.Combine(Device.Folder, "forecast");
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            process = System.Diagnostics.Process.Start(start);
            process.OutputDataReceived += (s, e) => { lock (Log) if (e.Data != null) Log.Add(e.Data); };
            process.BeginOutputReadLine();
            Proxy = "http://127.0.0.1:" + port;
            WebRequest.DefaultWebProxy = new WebProxy(Proxy);
            App.Wait(() =>
            {
                try
                {
                    new TcpClient("127.0.0.1", port).Close();
                    return true;
                }
                catch (SocketException)
                {
                    return false;
                }
            });
        }

        public int Hits
        {
            get { lock (Log) return Log.Count(l => l.StartsWith("counter TOPLIST_COUNTER_ID ")); }
        }

        public int Requests(string page)
        {
            lock (Log) return Log.Count(l => l.Contains("/weather/" + page));
        }

        public void Dispose()
        {
            if (!process.HasExited)
                process.Kill();
            process.WaitForExit();
            WebRequest.DefaultWebProxy = proxy;
        }
    }

    static class Device
    {
        public static readonly string Folder = Path.GetDirectoryName(typeof(Page1).Assembly.Location);
        public const string Key = "Software\\SelvaTec\\Jaltatra";

        /// <summary>
        /// Deletes the values of a key and its subkeys. The keys stay, as the windows of earlier
        /// tests may still be writing to them.
        /// </summary>
        private static void Clear(RegistryKey key)
        {
            foreach (string name in key.GetSubKeyNames())
                Clear(key.OpenSubKey(name, true));
            foreach (string name in key.GetValueNames())
                key.DeleteValue(name);
            key.Close();
        }

        /// <summary>
        /// A value under Software\SelvaTec\Jaltatra, null when missing.
        /// </summary>
        public static object Value(string key, string name)
        {
            // Opened afresh and closed each time: Mono keeps an open key's values apart from the
            // writes made through the same key under another spelling (as "Extern\\").
            using (RegistryKey k = Registry.CurrentUser.OpenSubKey(Key + "\\" + key))
                return k == null ? null : k.GetValue(name);
        }

        public static string Data(string name)
        {
            return Path.Combine(Folder, "Data", name);
        }

        /// <summary>
        /// A fresh device: default settings, no cached forecast, no radar images.
        /// </summary>
        public static void Reset()
        {
            Clear(Registry.CurrentUser.CreateSubKey(Key));
            // The icons for other programs may still be being copied by the last window.
            foreach (string dir in new[] { "Data", "Img" })
                App.Wait(() =>
                {
                    try
                    {
                        if (Directory.Exists(Path.Combine(Folder, dir)))
                            Directory.Delete(Path.Combine(Folder, dir), true);
                        return true;
                    }
                    catch (IOException)
                    {
                        return false;
                    }
                });
        }

        /// <summary>
        /// Twenty periods three hours apart, the fourth of them current (begun ten minutes ago):
        /// 10 °C, pressure 1000 + index, the wind, precipitation and clouds given.
        /// </summary>
        public static DateTime[] WriteForecast(string city, string weather = "N 12,0.03,50")
        {
            DateTime now = DateTime.UtcNow;
            now = new DateTime(now.Year, now.Month, now.Day, now.Hour, now.Minute, 0, DateTimeKind.Utc);
            DateTime[] times = Enumerable.Range(0, 20).Select(i => now.AddMinutes(-10).AddHours(3 * (i - 3))).ToArray();
            string[] w = weather.Split(',');
            WriteCache(Data("jaltatra." + city), now.AddHours(-now.Hour % 6).AddMinutes(-now.Minute),
                times.Select((t, i) => Period(t, "50,0," + w[0] + "," + w[1] + "," + (1000 + i) + "," + w[2])));
            return times.Select(t => t.ToLocalTime()).ToArray();
        }

        /// <summary>
        /// A cache file as the program writes it: sync stamp, model run, then one line a period
        /// (times in UTC, minutes dropped to whole minutes).
        /// </summary>
        public static void WriteCache(string path, DateTime run, IEnumerable<string> lines)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            DateTime now = DateTime.UtcNow;
            StringBuilder s = new StringBuilder();
            s.AppendFormat("{0}.{1}.{2},{3}:{4}\r\n", now.Day, now.Month, now.Year, now.Hour, now.Minute);
            s.AppendFormat("{0}.{1}.{2},{3}:{4}\r\n", run.Day, run.Month, run.Year, run.Hour, run.Minute);
            foreach (string line in lines)
                s.Append(line + "\r\n");
            File.WriteAllText(path, s.ToString(), Encoding.ASCII);
        }

        public static string Period(DateTime utc, string values)
        {
            return utc.ToString("dd.MM,HH:mm", System.Globalization.CultureInfo.InvariantCulture) + "," + values;
        }

        public static object Field(object o, string name)
        {
            return o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(o);
        }

        public static object Call(object o, string name, params object[] args)
        {
            return o.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(o, args);
        }
    }
}

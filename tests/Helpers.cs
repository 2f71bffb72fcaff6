using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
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
        private readonly Func<Form, bool> answer;
        private readonly DialogResult result;

        public Dialogs(DialogResult result = DialogResult.Yes, Func<Form, bool> answer = null)
        {
            this.result = result;
            this.answer = answer;
            timer.Interval = 100;
            timer.Tick += Tick;
            timer.Start();
        }

        private void Tick(object sender, EventArgs e)
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
            {
                if (form.GetType().Name == "MessageBoxForm")
                {
                    Texts.Add((string)form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form));
                    form.DialogResult = result;
                }
                else if (form.Modal && answer != null && answer(form))
                {
                    Texts.Add(form.Text);
                }
            }
        }

        public void Dispose()
        {
            timer.Dispose();
        }
    }

    static class Device
    {
        public static readonly string Folder = Path.GetDirectoryName(typeof(Page1).Assembly.Location);
        public const string Key = "Software\\SelvaTec\\Jaltatra";

        public static string Data(string name)
        {
            return Path.Combine(Folder, "Data", name);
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

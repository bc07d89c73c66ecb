using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.Linq;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;

using Config;
using UCD_Port;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace UCD_Win.Tests
{
    /// <summary>
    /// A line of its own: stubs/line.sh (socat pair + the BPI stand-in) and the program's UCDPort
    /// opened on the program's end, as Main_Form opens it
    /// </summary>
    public class Line : IDisposable
    {
        public static readonly string Root = Find_Root();
        public readonly string Port_Path;
        public readonly UCDPort Port = new UCDPort();
        readonly Process Proc;

        public Line() : this(Path.Combine(Root, "stubs", "line.txt")) { }

        public Line(string Line_File)
        {
            Port_Path = Path.Combine(Path.GetTempPath(), "ucd_line_" + Guid.NewGuid().ToString("N").Substring(0, 8));
            Proc = Process.Start(new ProcessStartInfo("bash", Path.Combine(Root, "stubs", "line.sh") + " " + Port_Path + " " + Line_File) { UseShellExecute = false });
            for (int i = 0; i < 100 && !File.Exists(Port_Path); i++) Thread.Sleep(100);
            Assert.Equal(Err_com_port.Err_No, Port.Open(Port_Path, 9600));
        }

        public void Dispose()
        {
            Port.Close();
            Process.Start("kill", "-TERM " + Proc.Id).WaitForExit();
            Proc.WaitForExit(5000);
        }

        static string Find_Root()
        {
            string Dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(Dir, "stubs"))) Dir = Path.GetDirectoryName(Dir.TrimEnd('/'));
            return Dir;
        }
    }

    /// <summary>
    /// Runs screen tests on one UI thread that lives as long as the run (Mono posts every
    /// Windows Forms context through a control made on the first UI thread), so BackgroundWorker
    /// reports come back to it, and pumps its messages as the program's loop would
    /// </summary>
    public static class UI
    {
        static readonly BlockingCollection<Action> Queue = new BlockingCollection<Action>();

        static UI()
        {
            Thread T = new Thread(() =>
            {
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                foreach (Action A in Queue.GetConsumingEnumerable()) A();
            });
            T.IsBackground = true;
            T.SetApartmentState(ApartmentState.STA);
            T.Start();
        }

        public static void Run(Action Body)
        {
            Exception Error = null;
            ManualResetEvent Done = new ManualResetEvent(false);
            Queue.Add(() =>
            {
                try
                {
                    CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
                    ConfigParser.Load_Config();
                    Body();
                }
                catch (Exception e) { Error = e; }
                foreach (Form F in Application.OpenForms.Cast<Form>().ToList()) F.Dispose();
                Done.Set();
            });
            Assert.True(Done.WaitOne(TimeSpan.FromMinutes(2)), "the UI thread does not answer");
            if (Error != null) throw new Exception("UI test failed", Error);
        }

        /// <summary>
        /// Pumps messages until Done holds, or fails after Seconds
        /// </summary>
        public static void Wait(Func<bool> Done, int Seconds = 20)
        {
            DateTime End = DateTime.Now.AddSeconds(Seconds);
            while (!Done())
            {
                Assert.True(DateTime.Now < End, "timed out");
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Runs Act, which leads to a modal window (message box or dialog); the first modal window
        /// that opens is read and closed, and its text is returned ("" when none opened)
        /// </summary>
        public static string Modal_Text(Action Act, int Seconds = 20)
        {
            string Text = "";
            DateTime End = DateTime.Now.AddSeconds(Seconds);
            System.Windows.Forms.Timer T = new System.Windows.Forms.Timer { Interval = 50 };
            T.Tick += (s, e) =>
            {
                string Shown = Close_Modal();
                if (Shown != null) Text = Shown;
                if (Shown != null || DateTime.Now > End) T.Stop();
            };
            T.Start();
            Act();
            Wait(() => !T.Enabled, Seconds + 1);
            T.Dispose();
            return Text;
        }

        /// <summary>
        /// Closes the open modal window (message box or dialog) and returns its text; null when
        /// none is open
        /// </summary>
        public static string Close_Modal()
        {
            Form Modal = Application.OpenForms.Cast<Form>().LastOrDefault(F => F.Modal && F.Visible);
            if (Modal == null) return null;
            System.Reflection.FieldInfo Msg = Modal.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            string Text = Msg != null ? (string)Msg.GetValue(Modal) : Modal_Labels(Modal);
            Modal.Close();
            return Text;
        }

        static string Modal_Labels(Control C)
        {
            string Text = C is Label ? C.Text : "";
            foreach (Control Child in C.Controls) Text += Modal_Labels(Child);
            return Text;
        }

        /// <summary>
        /// Private field of a screen (its controls and state)
        /// </summary>
        public static T Get<T>(object Obj, string Name)
        {
            return (T)Obj.GetType().GetField(Name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Static).GetValue(Obj);
        }
    }
}

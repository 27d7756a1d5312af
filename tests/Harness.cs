using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Mono.Unix.Native;
using NUnit.Framework;

namespace IdentImage.Tests
{
    /// <summary>
    /// Starts the program as Program does, on a thread of its own with a message loop, and drives
    /// it from the test thread the way a user would.
    /// </summary>
    public sealed class App : IDisposable
    {
        public Form Form;
        readonly Thread thread;

        public App()
        {
            thread = new Thread(() => typeof(Main).Assembly.EntryPoint.Invoke(null, null));
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            Until(() => (Form = Application.OpenForms.OfType<Main>().FirstOrDefault()) != null && Form.Visible, "the main window opens");
        }

        public T On<T>(Func<T> read)
        {
            if (!Form.InvokeRequired) return read();
            IAsyncResult call = Form.BeginInvoke(read);
            if (!call.AsyncWaitHandle.WaitOne(10000)) Assert.Fail("the window stopped answering");
            return (T)Form.EndInvoke(call);
        }

        public void Do(Action act) { On(() => { act(); return 0; }); }
        /// <summary>Queued, so that a dialog the action opens does not hold up the test.</summary>
        public void Later(Action act) { Form.BeginInvoke(act); }

        public T Get<T>(string name) where T : Control
        {
            return (T)On(() => Form.Controls.Find(name, true).Single());
        }

        public void Click(string button) { Later(() => Get<Button>(button).PerformClick()); }
        /// <summary>As a click does, through CheckState, which raises both of the box's change events.</summary>
        public void Toggle(string checkBox) { Later(() => { var box = Get<CheckBox>(checkBox); box.CheckState = box.Checked ? CheckState.Unchecked : CheckState.Checked; }); }
        public string Text(string name) { return On(() => Get<Control>(name).Text); }
        public bool Enabled(string name) { return On(() => Get<Control>(name).Enabled); }

        public decimal[] Roi()
        {
            return On(() => new[] { "xs", "xe", "ys", "ye" }.Select(box => Get<NumericUpDown>("ROI_" + box + "_numeric").Value).ToArray());
        }

        public void Until(Func<bool> condition, string what, int ms = 8000)
        {
            var clock = Stopwatch.StartNew();
            while (!(Form == null ? condition() : On(condition)))
            {
                if (clock.ElapsedMilliseconds > ms) Assert.Fail("timed out waiting until " + what);
                Thread.Sleep(50);
            }
        }

        /// <summary>Waits for a dialog of the given type (a message box unless named) and returns it.</summary>
        public Form Dialog(string type = "MessageBoxForm")
        {
            Form dialog = null;
            Until(() => (dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == type && f.Visible)) != null, type + " shows");
            return dialog;
        }

        public static string Message(Form box)
        {
            return (string)box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box);
        }

        public static void Answer(Form dialog, string button)
        {
            dialog.Invoke((Action)(() => dialog.Controls.OfType<Button>().First(b => b.Text.Replace("&", "") == button).PerformClick()));
        }

        public void Connect()
        {
            Until(() => Get<Button>("connect_button").Enabled, "Connect enables");
            Click("connect_button");
            Until(() => Get<Control>("scan_panel").Enabled && Text("fw_version_label").Length > 0, "the imager answers");
            Until(() => Get<NumericUpDown>("ROI_ye_numeric").Enabled, "the ROI reply arrives");
            Thread.Sleep(300);
        }

        public void Reconnect()
        {
            Click("connect_button");
            Until(() => Text("connect_button") == "Connect", "the port closes");
            Connect();
        }

        public void Dispose()
        {
            if (!Form.IsDisposed) Later(() => Form.Close());
            thread.Join(10000);
        }
    }

    /// <summary>
    /// The imager stand-in on its end of a pty pair in the working folder, with what it was sent.
    /// The pair (socat joins COM1 to imager) comes and goes with it, as a USB CDC port does.
    /// </summary>
    static class Imager
    {
        public static readonly string[] Texts = { "HELLO 123", "Second text" };
        static Process imager, socat;
        static readonly List<string> received = new List<string>();

        public static void Start(params string[] texts)
        {
            socat = Process.Start(new ProcessStartInfo("socat", "pty,raw,echo=0,link=COM1 pty,raw,echo=0,link=imager") { UseShellExecute = false });
            while (!File.Exists("COM1") || !File.Exists("imager")) Thread.Sleep(50);
            string exe = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(Imager).Assembly.Location), "../../stubs/bin/Imager.exe"));
            var info = new ProcessStartInfo("mono", "\"" + exe + "\" imager \"" + string.Join("\" \"", texts.Length > 0 ? texts : Texts) + "\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            imager = new Process { StartInfo = info };
            imager.OutputDataReceived += (s, e) => { if (e.Data != null) lock (received) received.Add(e.Data); };
            imager.Start();
            imager.BeginOutputReadLine();
        }

        public static void Stop()
        {
            Syscall.kill(imager.Id, Signum.SIGTERM);
            if (!imager.WaitForExit(5000)) imager.Kill();
            Syscall.kill(socat.Id, Signum.SIGTERM);
            socat.WaitForExit();
        }

        /// <summary>Waits until each of the frames has come, as often as it is named, and returns all that came meanwhile.</summary>
        public static List<string> Expect(params string[] frames)
        {
            var got = new List<string>();
            var clock = Stopwatch.StartNew();
            while (!frames.All(f => got.Count(g => g == f) >= frames.Count(e => e == f)))
            {
                if (clock.ElapsedMilliseconds > 8000) Assert.Fail("the imager got " + string.Join(", ", got) + " but not all of " + string.Join(", ", frames));
                Thread.Sleep(50);
                got.AddRange(Received());
            }
            return got;
        }

        /// <summary>The frames received since the last call, as the stand-in prints them.</summary>
        public static List<string> Received()
        {
            lock (received)
            {
                var copy = new List<string>(received);
                received.Clear();
                return copy;
            }
        }
    }

    /// <summary>Each test gets a fresh stand-in with default settings and no remembered settings of the program.</summary>
    public abstract class WithImager
    {
        protected App app;

        [SetUp]
        public void StartImager()
        {
            // The run's folder (tests/run.sh), where the stand-in's pty pair is linked.
            Directory.SetCurrentDirectory(Environment.GetFolderPath(Environment.SpecialFolder.Personal));
            File.Delete("imager.settings");
            foreach (string jpeg in Directory.GetFiles(".", "*.jpg")) File.Delete(jpeg);
            Registry.CurrentUser.DeleteSubKeyTree(@"SOFTWARE\IdentImage", false);
            Imager.Start();
            Imager.Received();
        }

        [TearDown]
        public void StopAll()
        {
            if (app != null) app.Dispose();
            app = null;
            Imager.Stop();
        }
    }
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using TalriTia.Global;
using Xunit;

namespace DMTool.Tests
{
    /// <summary>
    /// DMTool as its start joins it: settings from a fresh copy of DMTool.exe.config, the agent
    /// authentication against the center stand-in, then the main window on its own UI thread.
    /// Message boxes are answered with Answer and their texts kept in Messages.
    /// </summary>
    public sealed class DMToolFixture
    {
        private static readonly Lazy<DMToolFixture> lazy = new Lazy<DMToolFixture>(() => new DMToolFixture());
        public static DMToolFixture Instance => lazy.Value;

        public static readonly string BinDir = Path.GetDirectoryName(typeof(DMToolFixture).Assembly.Location);
        public static readonly string StubsDir = FindStubs();
        public Form MainForm { get; private set; }
        public string ConfigPath { get; }
        public AuthResponse StartAuth { get; }
        public int StartConfigChanged { get; }
        public List<string> Messages { get; } = new List<string>();
        public DialogResult Answer { get; set; } = DialogResult.OK;

        private DMToolFixture()
        {
            // Config reads TalriTia.dll.config from the base directory, which under the test host is
            // the SDK's test host folder: point it at the folder that holds TalriTia.dll, as in DMTool.
            ((AppDomainSetup)typeof(AppDomain).GetProperty("SetupInformationNoCopy", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(AppDomain.CurrentDomain)).ApplicationBase = BinDir;

            string dir = Path.Combine(Path.GetTempPath(), "dmtool-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            File.Copy(Path.Combine(BinDir, "DMTool.exe"), Path.Combine(dir, "DMTool.exe"));
            File.Copy(Path.Combine(BinDir, "DMTool.exe.first.config"), Path.Combine(dir, "DMTool.exe.config"));
            ConfigPath = Path.Combine(dir, "DMTool.exe.config");
            ConfigSection.Open(Path.Combine(dir, "DMTool.exe"));
            int changed = 0;
            EventHandler<EventArgs> count = (s, e) => changed++;
            Config.Instance.ConfigChangedEvent += count;
            StartAuth = Config.Instance.LoadConfigFromWebApi().GetAwaiter().GetResult();
            Config.Instance.ConfigChangedEvent -= count;
            StartConfigChanged = changed;

            ManualResetEventSlim ready = new ManualResetEventSlim();
            Thread ui = new Thread(() =>
            {
                System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer { Interval = 100 };
                closer.Tick += (s, e) => AnswerMessageBoxes();
                closer.Start();
                MainForm = Program.CreateMainForm();
                MainForm.Shown += (s, e) => ready.Set();
                Application.Run(MainForm);
            }) { IsBackground = true };
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            Assert.True(ready.Wait(TimeSpan.FromSeconds(60)), "DMTool window did not open");
        }

        /// <summary>
        /// Runs func on the UI thread and returns its task (its awaits continue on the UI thread).
        /// </summary>
        public Task<T> Ui<T>(Func<Task<T>> func)
        {
            return (Task<T>)MainForm.Invoke(func);
        }

        public T Ui<T>(Func<T> func)
        {
            return (T)MainForm.Invoke(func);
        }

        /// <summary>
        /// Waits until condition (checked on the UI thread) holds.
        /// </summary>
        public void WaitUntil(Func<bool> condition, int seconds = 60)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!Ui(condition))
            {
                Assert.True(DateTime.Now < end, "timed out waiting");
                Thread.Sleep(100);
            }
        }

        /// <summary>
        /// Opens the screen's tab, as a user's click on it does, and returns the screen.
        /// </summary>
        public T Open<T>() where T : UserControl
        {
            return Ui(() =>
            {
                TabControl tabs = MainForm.Controls.OfType<TabControl>().Single();
                tabs.SelectedTab = tabs.TabPages.Cast<TabPage>().Single(x => x.Text == typeof(T).Name);
                return (T)tabs.SelectedTab.Controls[0];
            });
        }

        public string LastMessage => Ui(() => Messages.LastOrDefault());

        private void AnswerMessageBoxes()
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().Where(x => x.GetType().Name == "MessageBoxForm").ToList())
            {
                Messages.Add((string)form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form));
                form.DialogResult = Answer;
            }
        }

        public static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
        }

        public static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
        }

        private static string FindStubs()
        {
            DirectoryInfo dir = new DirectoryInfo(BinDir);
            while (!Directory.Exists(Path.Combine(dir.FullName, "stubs")))
                dir = dir.Parent;
            return Path.Combine(dir.FullName, "stubs");
        }
    }
}

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace HPIArchiver.Tests
{
    /// <summary>
    /// Runs test bodies on one UI thread, as the program runs, and answers its modal dialogs from a
    /// timer, as a user would.
    /// </summary>
    static class UI
    {
        static readonly BlockingCollection<Action> Work = new BlockingCollection<Action>();

        static bool Exited;

        static UI() => Start();

        // After Exit this thread's message loop has quit, so the tests after it get a new UI thread.
        static void Start()
        {
            var thread = new Thread(() =>
            {
                foreach (var action in Work.GetConsumingEnumerable())
                {
                    action();
                    if (Exited) { Exited = false; Start(); return; }
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
        }

        public static string Data(string name) => Path.GetFullPath(Path.Combine("Data", name));

        public static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "hpiarchiver-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>Runs body on the UI thread with the main window up, and rethrows what it throws.</summary>
        public static void Run(Action<MainForm> body)
        {
            Exception error = null;
            var done = new ManualResetEventSlim();
            Work.Add(() =>
            {
                try
                {
                    var main = My.MyProject.Forms.MainForm;
                    if (!main.Visible)
                    {
                        // Under the test host the command line is the host's, which is no archive.
                        Drive(main.Show, MsgBox("OK"));
                    }
                    foreach (var window in main.MdiChildren) window.Close();
                    body(main);
                    Exited = main.IsDisposed;
                }
                catch (Exception e)
                {
                    error = e;
                }
                done.Set();
            });
            Assert.True(done.Wait(120000), "the UI thread is stuck");
            if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
        }

        /// <summary>
        /// Does act while a timer answers the dialogs it opens, one step each, in order. Returns
        /// how many steps were taken.
        /// </summary>
        public static int Drive(Action act, params Func<Form, bool>[] steps)
        {
            int taken = 0;
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (taken < steps.Length && form.Visible && steps[taken](form)) taken++;
                }
            };
            timer.Start();
            act();
            Pump(() => taken == steps.Length, 3000);
            timer.Dispose();
            return taken;
        }

        public static void Pump(Func<bool> until, int milliseconds)
        {
            var watch = Stopwatch.StartNew();
            while (!until() && watch.ElapsedMilliseconds < milliseconds)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        static IEnumerable<Control> All(Control parent) =>
            parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));

        static bool Press(Form form, string text)
        {
            All(form).OfType<Button>().First(b => b.Text == text).PerformClick();
            return true;
        }

        public static Func<Form, bool> MsgBox(string button) =>
            form => form.GetType().Name == "MessageBoxForm" && Press(form, button);

        public static Func<Form, bool> Name(string text, bool ok = true) => form =>
        {
            if (!(form is DirLabel dialog)) return false;
            dialog.TextBox1.Text = text;
            (ok ? dialog.OK_Button : dialog.Cancel_Button).PerformClick();
            return true;
        };

        /// <summary>Types a path into an open or save dialog and accepts it.</summary>
        public static Func<Form, bool> Choose(string path) => form =>
        {
            if (form.GetType().Name != "DialogForm" || form.Text == "Browse For Folder") return false;
            All(form).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
            ((Button)form.AcceptButton).PerformClick();
            return true;
        };

        /// <summary>Cancels an open, save or folder dialog.</summary>
        public static Func<Form, bool> Cancel => form =>
            (form.GetType().Name == "DialogForm" || form.Text == "Browse For Folder") && Press(form, "Cancel");

        public static Func<Form, bool> ChooseFolder(string path) => form =>
        {
            if (form.Text != "Browse For Folder") return false;
            var tree = All(form).First(c => c.GetType().Name == "FolderBrowserTreeView");
            tree.GetType().GetProperty("SelectedPath", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .GetSetMethod(true).Invoke(tree, new object[] { path });
            return Press(form, "OK");
        };

        public static HPIDialog Active(MainForm main) => (HPIDialog)main.ActiveMdiChild;

        public static string[] Listed(HPIDialog window) =>
            window.ListView1.Items.Cast<ListViewItem>().Select(i => i.Text + (i.ImageIndex == 0 ? "\\" : "")).OrderBy(n => n).ToArray();

        /// <summary>Opens a copy of the test archive through File > Open.</summary>
        public static HPIDialog OpenCopy(MainForm main)
        {
            string path = Path.Combine(NewFolder(), "Test.hpi");
            System.IO.File.Copy(Data("Test.hpi"), path);
            Assert.Equal(1, Drive(main.OpenToolStripMenuItem.PerformClick, Choose(path)));
            Assert.Equal(path, Active(main).Text);
            return Active(main);
        }

        public static void Select(HPIDialog window, string name)
        {
            var item = window.ListView1.Items.Cast<ListViewItem>().First(i => i.Text == name);
            item.Selected = true;
            item.Focused = true;
        }
    }
}

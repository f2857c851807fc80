/*
 * End-to-end tests that drive the main window through its menu items and toolbar buttons. Each
 * modal dialog is answered by a scripted reply passed to Drive, and the tests then check the
 * window's listing, its Saved flag, the files under main.TempDir and whether Watcher is enabled
 * again. Each Drive call is expected to return as many as the replies passed to it, so an extra or
 * missing dialog fails. Start instead launches the built program as a separate process. Folders
 * are listed with a trailing backslash.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using Xunit;
using static HPIArchiver.Tests.UI;

namespace HPIArchiver.Tests
{
    public class MainFormTests
    {
        /// <summary>
        /// The program and these tests exchange shell-opened archive paths through this file: a
        /// test writes a path into it, and the program is expected to open that archive and empty
        /// the file.
        /// </summary>
        const string HandOff = "C:/WINDOWS/System32/hpieditshell.set";

        static void WaitFor(Func<bool> until)
        {
            // Polls every 100 ms for at most 30 seconds and returns quietly on timeout, leaving
            // the caller's assertions to report the failure.
            var watch = Stopwatch.StartNew();
            while (!until() && watch.ElapsedMilliseconds < 30000) System.Threading.Thread.Sleep(100);
        }

        /// <summary>Starts the program as the shell does, in a folder of its own, until check holds.</summary>
        static void Start(string argument, Func<string, bool> check)
        {
            string folder = NewFolder();
            // Path.Combine keeps the drive-letter path under folder wherever such a path is not
            // rooted, so the check looks where a program started in folder would put its first
            // archive folder.
            string root = Path.Combine(folder, "C:/WINDOWS/Temp/HPIArchiverTemp/HPI1");
            using (var process = Process.Start(new ProcessStartInfo("mono", "\"" + Path.GetFullPath("HPIArchiver.exe") + "\" " + argument) { WorkingDirectory = folder, UseShellExecute = false, RedirectStandardError = true }))
            {
                WaitFor(() => check(root));
                // Gives the program time to fail after the folder appears, so a crash right after
                // creating it still trips the HasExited check, whose message is the process's
                // error output.
                System.Threading.Thread.Sleep(500);
                Assert.False(process.HasExited, process.HasExited ? process.StandardError.ReadToEnd() : "");
                process.Kill();
                Assert.True(check(root));
                // A second numbered folder would mean a second archive window was opened at start.
                Assert.False(Directory.Exists(root.Replace("HPI1", "HPI2")));
            }
        }

        [Fact]
        public void StartWithNoArgumentOpensOneEmptyArchiveWindow() =>
            Start("", root => Directory.Exists(root) && !Directory.EnumerateFileSystemEntries(root).Any());

        [Fact]
        public void StartWithAnArchiveOpensIt() =>
            Start(Data("Test.hpi"), root => File.Exists(root + "/units/arm.fbi") && File.ReadAllText(root + "/units/arm.fbi") == "ARM unit" && Directory.Exists(root + "/units/sub"));

        [Fact]
        public void NewArchiveWindowsEachGetAnEmptyFolderOfTheirOwn() => Run(main =>
        {
            main.NewToolStripMenuItem.PerformClick();
            main.ToolStripButton1.PerformClick();
            main.NewWindowToolStripMenuItem.PerformClick();
            var windows = main.MdiChildren.Cast<HPIDialog>().ToList();
            // New, the first toolbar button and New Window each add a window; three distinct roots
            // show that no two windows share a folder.
            Assert.Equal(3, windows.Select(w => w.RootDirectory).Distinct().Count());
            Assert.All(windows, w => Assert.Empty(w.ListView1.Items));
            Assert.All(windows, w => Assert.Equal(w.RootDirectory, w.ActiveDir));
        });

        [Fact]
        public void OpenShowsTheArchiveAndRefusesAFileThatIsNoArchive() => Run(main =>
        {
            var window = OpenCopy(main);
            Assert.Equal(new[] { "readme.txt", "units\\" }, Listed(window));
            string bad = Path.Combine(NewFolder(), "Bad.hpi");
            File.WriteAllText(bad, "HAPI but not an archive");
            // The two replies are the file picker and the error message; the next assertion shows
            // that no window was added for the bad file.
            Assert.Equal(2, Drive(main.ToolStripButton2.PerformClick, Choose(bad), MsgBox("OK")));
            Assert.Single(main.MdiChildren);
        });

        [Fact]
        public void BrowseEntersAFolderAndGoesUpNoFurtherThanTheRoot() => Run(main =>
        {
            var window = OpenCopy(main);
            Select(window, "units");
            // OnDoubleClick is protected, so it is called through reflection to raise the list's
            // DoubleClick as a user would.
            typeof(System.Windows.Forms.Control).GetMethod("OnDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(window.ListView1, new object[] { EventArgs.Empty });
            Assert.Equal(new[] { "arm.fbi", "sub\\" }, Listed(window));
            window.UpButton.PerformClick();
            Assert.Equal(new[] { "readme.txt", "units\\" }, Listed(window));
            // A second Up at the root must stay at the root.
            window.UpButton.PerformClick();
            Assert.Equal(window.RootDirectory, window.ActiveDir);
            Assert.Equal(new[] { "readme.txt", "units\\" }, Listed(window));
        });

        [Fact]
        public void AddFileCopiesItIntoTheCurrentFolder() => Run(main =>
        {
            var window = OpenCopy(main);
            window.GotoDir(window.RootDirectory + "\\units");
            // Cancelling the picker must still leave Watcher enabled.
            Assert.Equal(1, Drive(main.AddFileToolStripMenuItem.PerformClick, Cancel));
            Assert.True(main.Watcher.Enabled);
            string folder = NewFolder();
            // Three plain files are made, one named like the existing folder sub under units.
            foreach (string name in new[] { "new.txt", "sub", "z.txt" }) File.WriteAllText(Path.Combine(folder, name), "added");
            // "sub" can't be copied over the folder of that name; the files after it still are.
            Assert.Equal(3, Drive(main.AddFileToolStripMenuItem.PerformClick, Choose(folder), Choose("\"new.txt\" \"sub\" \"z.txt\""), MsgBox("OK")));
            Assert.Equal(new[] { "arm.fbi", "new.txt", "sub\\", "z.txt" }, Listed(window));
            Assert.Equal("added", File.ReadAllText(main.TempDir + window.ActiveDir + "\\new.txt"));
            Assert.False(window.Saved);
        });

        [Fact]
        public void AddExistingDirectoryCopiesItWithItsContents() => Run(main =>
        {
            main.NewToolStripMenuItem.PerformClick();
            var window = Active(main);
            // Mono's folder browser finds folders below the home folder.
            string source = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "hpiarchiver-test-" + Guid.NewGuid().ToString("N"), "maps");
            Directory.CreateDirectory(source + "/inner");
            File.WriteAllText(source + "/inner/a.txt", "map");
            // The command is cancelled first, then the prepared folder is chosen; the copy keeps
            // the folder's name and its nested file.
            Assert.Equal(1, Drive(main.ToolStripButton5.PerformClick, Cancel));
            Assert.True(main.Watcher.Enabled);
            Assert.Equal(1, Drive(main.ToolStripButton5.PerformClick, ChooseFolder(source)));
            Assert.Equal(new[] { "maps\\" }, Listed(window));
            Assert.False(window.Saved);
            Assert.Equal("map", File.ReadAllText(main.TempDir + window.ActiveDir + "\\maps\\inner\\a.txt"));
            Directory.Delete(Path.GetDirectoryName(source), true);
        });

        [Fact]
        public void AddNewDirectoryTakesTheNameAndCancelMakesNone() => Run(main =>
        {
            // Waits up to 2 s for no archive window, so the next click runs Add Directory with
            // nothing open, which must not disturb Watcher.
            Pump(() => main.MdiChildren.Length == 0, 2000);
            main.AddDirectoryToolStripMenuItem.PerformClick();
            Assert.True(main.Watcher.Enabled);
            main.NewToolStripMenuItem.PerformClick();
            var window = Active(main);
            Assert.Equal(1, Drive(main.AddDirectoryToolStripMenuItem.PerformClick, Name("gamedata")));
            Assert.Equal(new[] { "gamedata\\" }, Listed(window));
            // With ok set to false the prompt is not accepted, and the listing must stay as it
            // was.
            Assert.Equal(1, Drive(main.ToolStripButton6.PerformClick, Name("other", ok: false)));
            Assert.Equal(new[] { "gamedata\\" }, Listed(window));
            Assert.True(main.Watcher.Enabled);
        });

        [Fact]
        public void RenameRenamesAFileOrFolderButNotToAnEmptyName() => Run(main =>
        {
            var window = OpenCopy(main);
            Select(window, "readme.txt");
            // An empty name is refused: the listing after it is unchanged.
            Assert.Equal(1, Drive(main.ToolStripButton11.PerformClick, Name("")));
            Assert.Equal(new[] { "readme.txt", "units\\" }, Listed(window));
            Select(window, "readme.txt");
            Assert.Equal(1, Drive(main.RenameToolStripMenuItem.PerformClick, Name("notes.txt")));
            Select(window, "units");
            Assert.Equal(1, Drive(main.RenameToolStripMenuItem.PerformClick, Name("weapons")));
            Assert.Equal(new[] { "notes.txt", "weapons\\" }, Listed(window));
        });

        [Fact]
        public void RemoveSelectedRemovesOnlyAfterYes() => Run(main =>
        {
            var window = OpenCopy(main);
            Select(window, "units");
            Select(window, "readme.txt");
            // Both items are selected; answering No keeps them and leaves the freshly opened
            // window saved.
            Assert.Equal(1, Drive(main.RemoveSelectedToolStripMenuItem.PerformClick, MsgBox("No")));
            Assert.Equal(new[] { "readme.txt", "units\\" }, Listed(window));
            Assert.True(window.Saved);
            Assert.Equal(1, Drive(main.ToolStripButton8.PerformClick, MsgBox("Yes")));
            Assert.Empty(Listed(window));
            Assert.False(window.Saved);
        });

        [Fact]
        public void SaveRepacksToTheWindowsFileOrGoesThroughSaveAs() => Run(main =>
        {
            string path = OpenCopy(main).Text;
            Drive(main.AddDirectoryToolStripMenuItem.PerformClick, Name("added"));
            // Save on a window opened from a file shows no dialog and writes back to the path in
            // its title, which the next step checks by opening that path again.
            main.SaveToolStripMenuItem.PerformClick();
            Assert.Equal(1, Drive(main.OpenToolStripMenuItem.PerformClick, Choose(path)));
            Assert.Equal(new[] { "added\\", "readme.txt", "units\\" }, Listed(Active(main)));

            main.NewToolStripMenuItem.PerformClick();
            string target = Path.Combine(NewFolder(), "New.hpi");
            // A new window has no file yet, so this save asks for a target, and the window then
            // takes that path as its title.
            Assert.Equal(1, Drive(main.ToolStripButton3.PerformClick, Choose(target)));
            Assert.Equal(target, Active(main).Text);
            Assert.True(File.Exists(target));
        });

        [Fact]
        public void SaveAsThenOpenGivesBackTheSameTreeAndBytes() => Run(main =>
        {
            var window = OpenCopy(main);
            string binary = Path.Combine(NewFolder(), "all.bin");
            // The values 0 to 511 cast to byte wrap, so each byte value from 0 to 255 appears
            // twice, which tests that packing and unpacking keep every value.
            byte[] bytes = Enumerable.Range(0, 512).Select(i => (byte)i).ToArray();
            File.WriteAllBytes(binary, bytes);
            Drive(main.ToolStripButton7.PerformClick, Choose(binary));
            Assert.Equal(1, Drive(main.SaveAsToolStripMenuItem.PerformClick, Cancel));
            Assert.True(main.Watcher.Enabled);
            string target = Path.Combine(NewFolder(), "Copy.ufo");
            Assert.Equal(1, Drive(main.SaveAsToolStripMenuItem.PerformClick, Choose(target)));
            Assert.Equal(target, window.Text);

            Drive(main.OpenToolStripMenuItem.PerformClick, Choose(target));
            var copy = Active(main);
            // Opening the saved file gives a new window, not the one already showing it.
            Assert.NotSame(window, copy);
            Assert.Equal(new[] { "all.bin", "readme.txt", "units\\" }, Listed(copy));
            // The data is read from the new window's own folder, so the bytes come from the
            // reopened archive.
            Assert.Equal(bytes, File.ReadAllBytes(main.TempDir + copy.RootDirectory + "\\all.bin"));
            Assert.Equal("hello", File.ReadAllText(main.TempDir + copy.RootDirectory + "\\readme.txt"));
            copy.GotoDir(copy.RootDirectory + "\\units");
            Assert.Equal(new[] { "arm.fbi", "sub\\" }, Listed(copy));
            Assert.Equal("ARM unit", File.ReadAllText(main.TempDir + copy.ActiveDir + "\\arm.fbi"));
        });

        [Fact]
        public void CloseClosesOnlyTheActiveArchiveWindow() => Run(main =>
        {
            main.NewToolStripMenuItem.PerformClick();
            main.NewToolStripMenuItem.PerformClick();
            var window = Active(main);
            main.CloseToolStripMenuItem.PerformClick();
            Pump(() => window.IsDisposed, 2000);
            Assert.True(window.IsDisposed);
            Assert.Single(main.MdiChildren);
            Assert.True(main.Visible);
        });

        [Fact]
        public void ExitEndsTheProgramAndRemovesTheHandOffFile() => Run(main =>
        {
            Directory.CreateDirectory(Path.GetDirectoryName(HandOff));
            File.WriteAllText(HandOff, "");
            main.ExitToolStripMenuItem.PerformClick();
            Pump(() => main.IsDisposed, 2000);
            Assert.True(main.IsDisposed);
            Assert.False(File.Exists(HandOff));
        });

        [Fact]
        public void WindowMenuArrangesTheArchiveWindows() => Run(main =>
        {
            main.NewToolStripMenuItem.PerformClick();
            main.NewToolStripMenuItem.PerformClick();
            var windows = main.MdiChildren;
            main.TileVerticalToolStripMenuItem.PerformClick();
            // Vertical tiling puts the windows side by side (same top, different left), horizontal
            // tiling does the reverse, and cascading offsets both.
            Assert.Equal(windows[0].Top, windows[1].Top);
            Assert.NotEqual(windows[0].Left, windows[1].Left);
            main.TileHorizontalToolStripMenuItem.PerformClick();
            Assert.Equal(windows[0].Left, windows[1].Left);
            Assert.NotEqual(windows[0].Top, windows[1].Top);
            main.CascadeToolStripMenuItem.PerformClick();
            Assert.NotEqual(windows[0].Left, windows[1].Left);
            Assert.NotEqual(windows[0].Top, windows[1].Top);
        });

        [Fact]
        public void AboutNamesTheProgramAndOpensAgainAfterOK() => Run(main =>
        {
            main.AboutToolStripMenuItem.PerformClick();
            var about = My.MyProject.Forms.About;
            Assert.True(about.Visible);
            Assert.Contains("HPI Archiver beta", about.Label1.Text);
            Assert.Contains(typeof(MainForm).Assembly.GetName().Version.ToString(), about.Label1.Text);
            about.OK_Button.PerformClick();
            Pump(() => about.IsDisposed, 2000);
            // After OK disposes the form, the toolbar button must open a new About, read again
            // from the default instance.
            main.ToolStripButton10.PerformClick();
            Assert.True(My.MyProject.Forms.About.Visible);
            My.MyProject.Forms.About.Close();
        });

        [Fact]
        public void AShellHandOffOpensTheArchiveOnce() => Run(main =>
        {
            string path = Path.Combine(NewFolder(), "Shell.hpi");
            File.Copy(Data("Test.hpi"), path);
            Directory.CreateDirectory(Path.GetDirectoryName(HandOff));
            File.WriteAllText(HandOff, path);
            // Waits up to 5 s for a window titled with the path, then 1 s more with a condition
            // that never holds, giving time for a duplicate opening to appear.
            Pump(() => main.MdiChildren.Any(w => w.Text == path), 5000);
            Pump(() => false, 1000);
            Assert.Single(main.MdiChildren, w => w.Text == path);
            // The program must empty the hand-off file after reading it, so the same path is not
            // opened again.
            Assert.Equal("", File.ReadAllText(HandOff));
        });
    }
}

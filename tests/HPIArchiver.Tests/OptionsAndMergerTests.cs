/*
 * Tests the Options dialog against the per-user registry, and the merger against archives opened
 * back in the main window. Both reach their forms through the default My.MyProject.Forms instances
 * after a menu item or toolbar button opens them.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;
using static HPIArchiver.Tests.UI;

namespace HPIArchiver.Tests
{
    public class OptionsAndMergerTests
    {
        static string Command(string extension)
        {
            // Reads the default value of the command key that registration is expected to write
            // for this extension under the current user's file associations. A missing key gives
            // null through the null-conditional call.
            using (var key = Registry.CurrentUser.OpenSubKey("Software\\Classes\\SystemFileAssociations\\" + extension + "\\shell\\HPIArchiver\\command"))
            {
                return (string)key?.GetValue("");
            }
        }

        static bool[] Checks(Options options) => new[] { options.CheckBox1.Checked, options.CheckBox2.Checked, options.CheckBox3.Checked };

        [Fact]
        public void OptionsRegistersTheCheckedExtensionsAndCancelChangesNothing() => Run(main =>
        {
            main.OptionsToolStripMenuItem.PerformClick();
            var options = My.MyProject.Forms.Options;
            // All three boxes are checked first, so the later reopenings start from a known
            // registry state.
            options.CheckBox1.Checked = options.CheckBox2.Checked = options.CheckBox3.Checked = true;
            options.OK_Button.PerformClick();
            main.OptionsToolStripMenuItem.PerformClick();
            options = My.MyProject.Forms.Options;
            Assert.Equal(new[] { true, true, true }, Checks(options));
            options.CheckBox2.Checked = false;
            options.OK_Button.PerformClick();
            // The order is box order, not check order: removing .ufo leaves .hpi and .gp3.
            Assert.Equal(new[] { ".hpi", ".gp3" }, main.RegisteredExtensions.Select(x => x.Name));
            // The command is the quoted executable path followed by %1, the shell's placeholder
            // for the opened file.
            Assert.Equal("\"" + Application.ExecutablePath + "\" %1", Command(".hpi"));
            Assert.Equal("\"" + Application.ExecutablePath + "\" %1", Command(".gp3"));
            Assert.Null(Command(".ufo"));

            main.OptionsToolStripMenuItem.PerformClick();
            options = My.MyProject.Forms.Options;
            Assert.Equal(new[] { true, false, true }, Checks(options));
            options.CheckBox1.Checked = false;
            options.CheckBox2.Checked = true;
            // Cancel applies nothing: .hpi stays registered, .ufo stays unregistered, and the
            // closed form is disposed.
            options.Cancel_Button.PerformClick();
            Assert.NotNull(Command(".hpi"));
            Assert.Null(Command(".ufo"));
            Assert.True(options.IsDisposed);
        });

        [Fact]
        public void HapiMergerWritesTheUnionWithTheLaterArchiveWinning() => Run(main =>
        {
            main.ToolStripButton9.PerformClick();
            var merger = My.MyProject.Forms.HAPIMerger;
            Assert.Equal(1, Drive(merger.Add_Button.PerformClick, Choose(Data("Test.hpi"))));
            // Second.hpi is added last, so where both archives hold readme.txt its text wins.
            Assert.Equal(1, Drive(merger.Add_Button.PerformClick, Choose(Data("Second.hpi"))));
            string target = Path.Combine(NewFolder(), "Merged.hpi");
            Assert.Equal(1, Drive(merger.Merge_Button.PerformClick, Choose(target)));

            Drive(main.OpenToolStripMenuItem.PerformClick, Choose(target));
            var window = Active(main);
            // The merged tree is the union: maps comes only from the second archive, units only
            // from the first.
            Assert.Equal(new[] { "maps\\", "readme.txt", "units\\" }, Listed(window));
            Assert.Equal("second", File.ReadAllText(main.TempDir + window.RootDirectory + "\\readme.txt"));
            Assert.Equal("map", File.ReadAllText(main.TempDir + window.RootDirectory + "\\maps\\a.tnt"));
            Assert.Equal("ARM unit", File.ReadAllText(main.TempDir + window.RootDirectory + "\\units\\arm.fbi"));
        });

        [Fact]
        public void HapiMergerRefusesAListedFileThatIsNoArchive() => Run(main =>
        {
            main.ToolStripButton9.PerformClick();
            var merger = My.MyProject.Forms.HAPIMerger;
            string bad = Path.Combine(NewFolder(), "Bad.ufo");
            File.WriteAllText(bad, "not an archive");
            Drive(merger.Add_Button.PerformClick, Choose(Data("Test.hpi")));
            Drive(merger.Add_Button.PerformClick, Choose(bad));
            string target = Path.Combine(NewFolder(), "Merged.hpi");
            // The two replies are the save dialog and the error message for the bad file. No
            // merged file is written and the merger stays open, so it is closed here.
            Assert.Equal(2, Drive(merger.Merge_Button.PerformClick, Choose(target), MsgBox("OK")));
            Assert.False(File.Exists(target));
            merger.Close();
        });
    }
}

using System.Linq;
using Microsoft.VisualBasic;
using UDN.HPI.Manipulation;

namespace HPIArchiver
{
    /// <summary>
    /// The program's module: opens archive windows, unpacks archives into them and queues their
    /// folders for packing.
    /// </summary>
    internal static class Declarations
    {
        /// <summary>
        /// Opens a new, empty archive window on a folder of its own below MainForm.TempDir.
        /// RootDirectory and ActiveDir are appended to TempDir, so they begin with "\\".
        /// </summary>
        public static HPIDialog ShowNewForm()
        {
            var NewMDIChild = new HPIDialog();
            NewMDIChild.RootDirectory = NewTempDir();
            NewMDIChild.MdiParent = My.MyProject.Forms.MainForm;
            NewMDIChild.Show();
            NewMDIChild.GotoDir(NewMDIChild.RootDirectory);
            return NewMDIChild;
        }

        /// <summary>
        /// Makes a fresh, empty folder below MainForm.TempDir and returns its "\\" and name.
        /// </summary>
        public static string NewTempDir()
        {
            string TempDir = My.MyProject.Forms.MainForm.TempDir;
            My.MyProject.Computer.FileSystem.CreateDirectory(TempDir);
            var Taken = My.MyProject.Computer.FileSystem.GetDirectories(TempDir).Select(D => My.MyProject.Computer.FileSystem.GetName(D)).ToList();
            int i = 1;
            while (Taken.Contains("HPI" + i))
            {
                i += 1;
            }

            My.MyProject.Computer.FileSystem.CreateDirectory(TempDir + "\\HPI" + i);
            return "\\HPI" + i;
        }

        /// <summary>
        /// Opens the archive FileName in a new window, or says that it can't and opens none.
        /// </summary>
        public static void Load(string FileName)
        {
            int HPIHandle = OpenHPI(FileName);
            if (HPIHandle == 0)
            {
                return;
            }

            var NewMDIChild = ShowNewForm();
            Unpack(HPIHandle, My.MyProject.Forms.MainForm.TempDir + NewMDIChild.RootDirectory);
            NewMDIChild.Text = FileName;
            NewMDIChild.GotoDir(NewMDIChild.RootDirectory);
        }

        /// <summary>
        /// Opens an archive for Unpack. Returns 0, after a message, when it is no readable archive.
        /// </summary>
        public static int OpenHPI(string FileName)
        {
            int HPIHandle = HPIUtil.HPIOpen(FileName);
            if (HPIHandle == 0)
            {
                Interaction.MsgBox("Unable to open " + FileName + ": it is not a readable HAPI archive.", MsgBoxStyle.Exclamation, "HPI Archiver");
            }

            return HPIHandle;
        }

        /// <summary>
        /// Writes every folder and file of an open archive below sDir, then closes the archive.
        /// </summary>
        public static void Unpack(int HPIHandle, string sDir)
        {
            foreach (var Entry in HPIUtil.HPIGetEntries(HPIHandle))
            {
                if (Entry.IsDirectory)
                {
                    My.MyProject.Computer.FileSystem.CreateDirectory(sDir + "\\" + Entry.Name);
                }
                else
                {
                    HPIUtil.HPIExtractFile(HPIHandle, Entry, sDir + "\\" + Entry.Name);
                }
            }

            HPIUtil.HPIClose(HPIHandle);
        }

        /// <summary>
        /// Queues every folder and file below sDir on the handle, each under sPath and its name.
        /// </summary>
        public static void PackThemFiles(ref int HpiFileHandle, ref string sDir, ref string sPath)
        {
            string Prefix = sPath == "" ? "" : sPath + "\\";
            foreach (string D in My.MyProject.Computer.FileSystem.GetDirectories(sDir))
            {
                string SubDir = D;
                string SubPath = Prefix + My.MyProject.Computer.FileSystem.GetName(D);
                HPIUtil.HPICreateDirectory(HpiFileHandle, SubPath);
                PackThemFiles(ref HpiFileHandle, ref SubDir, ref SubPath);
            }

            foreach (string F in My.MyProject.Computer.FileSystem.GetFiles(sDir))
            {
                HPIUtil.HPIAddFile(HpiFileHandle, Prefix + My.MyProject.Computer.FileSystem.GetName(F), F);
            }
        }

        /// <summary>
        /// Packs every folder and file below sDir into the archive FileName, as MainForm.SaveAs
        /// does. Returns false, after a message, when that fails.
        /// </summary>
        public static bool PackHPI(string FileName, string sDir)
        {
            string sPath = "";
            int HpiFileHandle = HPIUtil.HPICreate(ref FileName, null);
            if (HpiFileHandle != 0)
            {
                PackThemFiles(ref HpiFileHandle, ref sDir, ref sPath);
                if (HPIUtil.HPIPackArchive(HpiFileHandle, 1) != 0)
                {
                    return true;
                }
            }

            Interaction.MsgBox("Saving Unsuccessful!", MsgBoxStyle.Exclamation, "HPI Archiver");
            return false;
        }
    }
}

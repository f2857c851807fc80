using Microsoft.Win32;
using System.Windows.Forms;

namespace HPIArchiver
{
    /// <summary>
    /// An archive extension, such as ".hpi", and whether the shell opens it with this program: the
    /// verb HPIArchiver under HKEY_CURRENT_USER\Software\Classes\SystemFileAssociations\ext\shell.
    /// </summary>
    public class Extension
    {
        public readonly string Name;

        public Extension(string Name)
        {
            this.Name = Name;
        }

        private string VerbKey
        {
            get
            {
                return "Software\\Classes\\SystemFileAssociations\\" + Name + "\\shell\\HPIArchiver";
            }
        }

        public bool Registered
        {
            get
            {
                using (var Key = Registry.CurrentUser.OpenSubKey(VerbKey))
                {
                    return Key != null;
                }
            }
        }

        /// <summary>
        /// The shell starts the program with the whole path as its command line, which MainForm_Load
        /// takes as the archive to open; so %1 stays unquoted.
        /// </summary>
        public void Register()
        {
            using (var Key = Registry.CurrentUser.CreateSubKey(VerbKey + "\\command"))
            {
                Key.SetValue("", "\"" + Application.ExecutablePath + "\" %1");
            }
        }

        public void Unregister()
        {
            Registry.CurrentUser.DeleteSubKeyTree(VerbKey, false);
        }
    }
}

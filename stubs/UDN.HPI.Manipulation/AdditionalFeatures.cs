// Stand-in for the outside UDN.HPI.Manipulation library: only what HPI Archiver calls.
using Microsoft.Win32;

namespace UDN.HPI.Manipulation
{
    public static class AdditionalFeatures
    {
        /// <summary>
        /// The game's install folder as its setup wrote it to the registry, or "" when there is none.
        /// </summary>
        public static string TADirectory
        {
            get
            {
                using (var key = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Cavedog Entertainment\\Total Annihilation"))
                {
                    return key?.GetValue("Dir") as string ?? "";
                }
            }
        }
    }
}

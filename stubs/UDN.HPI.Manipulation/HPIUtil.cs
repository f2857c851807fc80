// Stand-in for the outside UDN.HPI.Manipulation library: only what HPI Archiver calls. It reads and
// writes version 1 HAPI archives that are not encrypted (the layout in README.md), and stores files
// uncompressed whatever method is asked; it can't read compressed or encrypted archives.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UDN.HPI.Manipulation
{
    /// <summary>
    /// A folder or file of an open archive. Name is its path inside the archive, "\\" between names.
    /// </summary>
    public class HPIEntry
    {
        public string Name;
        public bool IsDirectory;
        internal int Record;
    }

    public static class HPIUtil
    {
        private const int Marker = 0x49504148; // "HAPI"
        private const int Version = 0x00010000;

        private class Archive
        {
            public byte[] Data;
            public List<HPIEntry> Entries = new List<HPIEntry>();
        }

        private class Pack
        {
            public FileStream Output;
            public Action<string> Callback;
            // Path inside the archive -> file on disk; null for a folder.
            public SortedDictionary<string, string> Entries = new SortedDictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        }

        private class Node
        {
            public SortedDictionary<string, Node> Children; // null for a file
            public string Source;
        }

        private static readonly Dictionary<int, object> Handles = new Dictionary<int, object>();
        private static int LastHandle;

        /// <summary>
        /// Opens an archive for reading. Returns 0 when the file is missing or is no archive this reads
        /// whole.
        /// </summary>
        public static int HPIOpen(string FileName)
        {
            try
            {
                var archive = new Archive { Data = File.ReadAllBytes(FileName) };
                if (ReadInt(archive.Data, 0) != Marker || ReadInt(archive.Data, 4) != Version || ReadInt(archive.Data, 12) != 0)
                {
                    return 0;
                }

                ReadDirectory(archive, ReadInt(archive.Data, 16), "");
                Handles[++LastHandle] = archive;
                return LastHandle;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Every folder and file of an open archive, each folder before what it holds.
        /// </summary>
        public static List<HPIEntry> HPIGetEntries(int HPIHandle)
        {
            return ((Archive)Handles[HPIHandle]).Entries;
        }

        /// <summary>
        /// Writes one file of an open archive to DestFileName. Returns 0 when it can't.
        /// </summary>
        public static int HPIExtractFile(int HPIHandle, HPIEntry Entry, string DestFileName)
        {
            byte[] data = ((Archive)Handles[HPIHandle]).Data;
            try
            {
                using (var output = File.Create(DestFileName))
                {
                    output.Write(data, ReadInt(data, Entry.Record), ReadInt(data, Entry.Record + 4));
                }

                return 1;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        public static void HPIClose(int HPIHandle)
        {
            Handles.Remove(HPIHandle);
        }

        /// <summary>
        /// Creates FileName for a new archive. Returns 0 when it can't; else a handle on which folders
        /// and files are queued, until HPIPackArchive writes them all. Callback, when given, is told
        /// each file as it is packed.
        /// </summary>
        public static int HPICreate(ref string FileName, Action<string> Callback)
        {
            try
            {
                Handles[++LastHandle] = new Pack { Output = File.Create(FileName), Callback = Callback };
                return LastHandle;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        public static void HPICreateDirectory(int PackHandle, string DirName)
        {
            ((Pack)Handles[PackHandle]).Entries[DirName] = null;
        }

        public static void HPIAddFile(int PackHandle, string HPIName, string FileName)
        {
            ((Pack)Handles[PackHandle]).Entries[HPIName] = FileName;
        }

        /// <summary>
        /// Writes every folder and file queued on the handle and closes the archive. Returns 0 when
        /// packing failed.
        /// </summary>
        public static int HPIPackArchive(int PackHandle, int CompressMethod)
        {
            var pack = (Pack)Handles[PackHandle];
            Handles.Remove(PackHandle);
            try
            {
                using (var writer = new BinaryWriter(pack.Output))
                {
                    var root = new Node { Children = new SortedDictionary<string, Node>(StringComparer.OrdinalIgnoreCase) };
                    foreach (var entry in pack.Entries)
                    {
                        var node = root;
                        string[] names = entry.Key.Split('\\');
                        for (int i = 0; i < names.Length; i++)
                        {
                            if (!node.Children.TryGetValue(names[i], out Node child))
                            {
                                child = new Node { Source = entry.Value };
                                if (i < names.Length - 1 || entry.Value is null)
                                {
                                    child.Children = new SortedDictionary<string, Node>(StringComparer.OrdinalIgnoreCase);
                                }

                                node.Children[names[i]] = child;
                            }

                            node = child;
                        }
                    }

                    // Header: marker, version, DirectorySize (patched below), HeaderKey, Start.
                    writer.Write(Marker);
                    writer.Write(Version);
                    writer.Write(0);
                    writer.Write(0);
                    writer.Write(20);
                    var files = new List<KeyValuePair<long, string>>();
                    WriteDirectory(writer, root, files);
                    long directorySize = writer.BaseStream.Position;
                    foreach (var file in files)
                    {
                        pack.Callback?.Invoke(file.Value);
                        byte[] bytes = File.ReadAllBytes(file.Value);
                        long data = writer.BaseStream.Position;
                        writer.Write(bytes);
                        WriteRecord(writer, file.Key, data, bytes.Length, 0);
                    }

                    writer.Seek(8, SeekOrigin.Begin);
                    writer.Write((int)directorySize);
                }

                return 1;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        private static int ReadInt(byte[] data, int offset)
        {
            return BitConverter.ToInt32(data, offset);
        }

        private static void ReadDirectory(Archive archive, int offset, string prefix)
        {
            byte[] data = archive.Data;
            int count = ReadInt(data, offset);
            int list = ReadInt(data, offset + 4);
            for (int i = 0; i < count; i++)
            {
                int entry = list + 9 * i;
                int name = ReadInt(data, entry);
                var hpiEntry = new HPIEntry
                {
                    Name = prefix + Encoding.UTF8.GetString(data, name, Array.IndexOf(data, (byte)0, name) - name),
                    IsDirectory = data[entry + 8] == 1,
                    Record = ReadInt(data, entry + 4)
                };
                archive.Entries.Add(hpiEntry);
                if (hpiEntry.IsDirectory)
                {
                    ReadDirectory(archive, hpiEntry.Record, hpiEntry.Name + "\\");
                }
                else if (data[hpiEntry.Record + 8] != 0 || ReadInt(data, hpiEntry.Record) + ReadInt(data, hpiEntry.Record + 4) > data.Length)
                {
                    throw new NotSupportedException("A compressed file, or one past the archive's end.");
                }
            }
        }

        /// <summary>
        /// Writes a directory (count, entry list, then each entry's name and its directory or file
        /// record) at the writer's position. Each file's record position and source go on files, for
        /// its data to be written after the whole directory block.
        /// </summary>
        private static void WriteDirectory(BinaryWriter writer, Node dir, List<KeyValuePair<long, string>> files)
        {
            long start = writer.BaseStream.Position;
            writer.Write(dir.Children.Count);
            writer.Write((int)start + 8);
            writer.Write(new byte[9 * dir.Children.Count]);
            int i = 0;
            foreach (var child in dir.Children)
            {
                long name = writer.BaseStream.Position;
                writer.Write(Encoding.UTF8.GetBytes(child.Key));
                writer.Write((byte)0);
                long record = writer.BaseStream.Position;
                if (child.Value.Children is null)
                {
                    files.Add(new KeyValuePair<long, string>(record, child.Value.Source));
                    writer.Write(new byte[9]);
                }
                else
                {
                    WriteDirectory(writer, child.Value, files);
                }

                WriteRecord(writer, start + 8 + 9 * i++, name, record, (byte)(child.Value.Children is null ? 0 : 1));
            }
        }

        /// <summary>
        /// Fills the 9 bytes at position (two offsets or sizes and a flag), and returns to the end.
        /// </summary>
        private static void WriteRecord(BinaryWriter writer, long position, long first, long second, byte flag)
        {
            long end = writer.BaseStream.Position;
            writer.Seek((int)position, SeekOrigin.Begin);
            writer.Write((int)first);
            writer.Write((int)second);
            writer.Write(flag);
            writer.Seek((int)end, SeekOrigin.Begin);
        }
    }
}

using System.IO.Compression;
using System.Text;

namespace HOMM5.Parser.Parsers.Common
{
    /// <summary>
    /// The game's file store: every file of the zip archives "data/*.pak" in a game folder, keyed
    /// by its lowercased path with a leading "/", e.g. "/gamemechanics/reftables/creatures.xdb".
    /// Archives are read from the oldest to the newest, so a file in a newer archive wins.
    /// </summary>
    public class FilesDatabase
    {
        private readonly Dictionary<string, ZipArchiveEntry> files = new();

        public FilesDatabase(string gameFolder)
        {
            var archives = Directory.GetFiles(Path.Combine(gameFolder, "data"), "*.pak")
                .OrderBy(File.GetLastWriteTimeUtc).ThenBy(archive => archive, StringComparer.Ordinal);
            foreach (var archive in archives)
            {
                foreach (var entry in ZipFile.OpenRead(archive).Entries)
                {
                    files["/" + entry.FullName.Replace('\\', '/').ToLower()] = entry;
                }
            }
        }

        /// <summary>
        /// The file's text, decoded as UTF-8 or, after its byte-order mark, as UTF-16, without
        /// that mark. Null when the store has no such file.
        /// </summary>
        public string? GetTextFile(string key)
        {
            if (!files.TryGetValue(key, out var entry))
            {
                return null;
            }

            using var reader = new StreamReader(entry.Open(), Encoding.UTF8, true);
            return reader.ReadToEnd();
        }

        /// <summary>
        /// The file's bytes, or null when the store has no such file.
        /// </summary>
        public byte[]? GetBinaryFile(string key)
        {
            if (!files.TryGetValue(key, out var entry))
            {
                return null;
            }

            using var data = new MemoryStream();
            using (var stream = entry.Open())
            {
                stream.CopyTo(data);
            }

            return data.ToArray();
        }

        /// <summary>
        /// Resolves a link found in the file containerKey: an absolute link ("/...") stands as it
        /// is, a relative one is taken from the container's folder ("." and ".." as usual).
        /// Returns the lowercased key when the store holds that file, otherwise null.
        /// </summary>
        public string? GetActualKey(string key, string containerKey)
        {
            var path = key.Replace('\\', '/');
            if (!path.StartsWith('/'))
            {
                path = containerKey[..(containerKey.LastIndexOf('/') + 1)] + path;
            }

            var parts = new List<string>();
            foreach (var part in path.ToLower().Split('/', StringSplitOptions.RemoveEmptyEntries))
            {
                if (part == "..")
                {
                    // As in a file system, the parent of the root is the root.
                    if (parts.Count > 0)
                    {
                        parts.RemoveAt(parts.Count - 1);
                    }
                }
                else if (part != ".")
                {
                    parts.Add(part);
                }
            }

            path = "/" + string.Join('/', parts);
            return files.ContainsKey(path) ? path : null;
        }
    }
}

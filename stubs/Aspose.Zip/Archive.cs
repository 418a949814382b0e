// Stand-in for Aspose.Zip (not served by NuGet here): the two archive classes Updater calls,
// handing zip to System.IO.Compression and RAR to SharpCompress.
using System;
using System.IO;
using System.IO.Compression;
using SharpCompress.Common;
using SharpCompress.Readers;

namespace Aspose.Zip
{
    public class Archive : IDisposable
    {
        private readonly ZipArchive _zip;

        /// <summary>Throws InvalidDataException when the stream is not a zip.</summary>
        public Archive(Stream stream)
        {
            _zip = new ZipArchive(stream, ZipArchiveMode.Read, true);
        }

        public void ExtractToDirectory(string destinationDirectory)
        {
            foreach (ZipArchiveEntry entry in _zip.Entries)
            {
                string target = Path.GetFullPath(Path.Combine(destinationDirectory, entry.FullName));
                if (entry.FullName.EndsWith("/"))
                {
                    Directory.CreateDirectory(target);
                    continue;
                }
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                entry.ExtractToFile(target, true);
            }
        }

        public void Dispose()
        {
            _zip.Dispose();
        }
    }
}

namespace Aspose.Zip.Rar
{
    public class RarArchive : IDisposable
    {
        private readonly SharpCompress.Archives.Rar.RarArchive _rar;

        public RarArchive(string path)
        {
            _rar = SharpCompress.Archives.Rar.RarArchive.Open(path);
        }

        public void ExtractToDirectory(string destinationDirectory)
        {
            using (IReader reader = _rar.ExtractAllEntries())
            {
                reader.WriteAllToDirectory(destinationDirectory, new ExtractionOptions { ExtractFullPath = true, Overwrite = true });
            }
        }

        public void Dispose()
        {
            _rar.Dispose();
        }
    }
}

/*
 * Packs a folder tree into a zip archive and unpacks an archive into a folder, using SharpZipLib
 * streams. Compress opens the output file, sets the compression level and hands the stream to the
 * recursive _Compress. _Compress writes one entry per file and sets its size and CRC before the
 * data. Decompress walks the entries in order, skips any entry whose resolved path lies outside
 * the target folder, and copies each file entry out in 10 KB chunks. IsInsideFolder is the only
 * check between an entry name and the file system.
 */
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Checksum;

namespace CMS.Business.Backup
{
    public class CMSZip
    {
        public CMSZip()
        {
        }

        /// <summary>
        /// zipInputPath is passed twice so that the recursion keeps the top folder as the prefix
        /// removed from every entry name. Finish comes before Close so the archive's closing
        /// records are written.
        /// </summary>
        public void Compress(string zipInputPath, string zipFilename)
        {
            ZipOutputStream s = new ZipOutputStream(File.Create(zipFilename));

            s.SetLevel(6); // 0-9, 9 being the highest level of compression

            _Compress(zipInputPath, zipInputPath, ref s);

            s.Finish();
            s.Close();
        }

        public void Decompress(string zipFilename, string zipOutputPath)
        {
            ZipInputStream s = new ZipInputStream(File.OpenRead(zipFilename));

            ZipEntry theEntry = null;
            while ((theEntry = s.GetNextEntry()) != null)
            {
                // Entry names are joined with a backslash. For example, output "C:\out" and entry
                // "docs/a.txt" give "C:\out\docs/a.txt", which GetFullPath in IsInsideFolder
                // normalises.
                string outfile = string.Format("{0}\\{1}", zipOutputPath, theEntry.Name);

                // An entry such as "..\x.txt" resolves above the output folder and is skipped
                // without any error.
                if (!IsInsideFolder(string.Format("{0}\\", zipOutputPath), outfile))
                {
                    continue;
                }

                Directory.CreateDirectory(Path.GetDirectoryName(outfile));

                // Directory entries end in a separator, so their file name is empty and only the
                // folder created just above remains.
                if (Path.GetFileName(outfile) != String.Empty)
                {
                    FileStream streamWriter = File.Create(outfile);

                    byte[] data = new byte[10 * 1024];
                    int size = s.Read(data, 0, data.Length);

                    while (size > 0)
                    {
                        streamWriter.Write(data, 0, size);
                        size = s.Read(data, 0, data.Length);
                    }

                    streamWriter.Close();
                }
            }

            s.Close();
        }

        /// <summary>
        /// The root gets a trailing separator so that "C:\out" does not accept "C:\outside\f.txt".
        /// The prefix test ignores case.
        /// </summary>
        private static bool IsInsideFolder(string baseFolder, string path)
        {
            string root = Path.GetFullPath(baseFolder);
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                root += Path.DirectorySeparatorChar;
            }
            return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Subfolders are written before the files of the current folder. Each file is read whole
        /// into memory. Its entry name is its full path with every occurrence of rootPath removed:
        /// root "C:\data" and file "C:\data\a\b.txt" give "\a\b.txt". Every entry is stamped with
        /// the current time, not the file's own time.
        /// </summary>
        protected void _Compress(string rootPath, string zipInputPath, ref ZipOutputStream stream)
        {
            String[] folders = Directory.GetDirectories(zipInputPath);

            foreach (String folder in folders)
            {
                _Compress(rootPath, folder, ref stream);
            }

            Crc32 crc = new Crc32();
            String[] filenames = Directory.GetFiles(zipInputPath);
            foreach (String file in filenames)
            {
                FileStream fileStream = File.OpenRead(file);

                byte[] buffer = new byte[fileStream.Length];
                fileStream.Read(buffer, 0, buffer.Length);
                ZipEntry entry = new ZipEntry(file.Replace(rootPath, string.Empty));

                entry.DateTime = DateTime.Now;
                entry.Size = fileStream.Length;

                fileStream.Close();

                // The CRC is reset for each file so that each entry's checksum covers only its own
                // bytes.
                crc.Reset();
                crc.Update(buffer);

                entry.Crc = crc.Value;

                stream.PutNextEntry(entry);

                stream.Write(buffer, 0, buffer.Length);
            }
        }
    }
}

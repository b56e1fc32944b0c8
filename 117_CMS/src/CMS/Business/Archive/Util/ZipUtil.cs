/*
 * Moves document bytes between disk, zip archives and memory. Single files are zipped into a byte
 * array, and unzipped back to disk, through a temporary archive file in the target folder. Objects
 * are binary-serialised into a one-entry zip held in memory, and whole folder trees are zipped and
 * restored. The file-based methods take a name from NextFilename, delete that temporary file when
 * done and then call ReleaseFilename. DecompressSerialisedBytes reverses
 * SerialiseAndCompressToBytes and DecompressFolder reverses CompressFolder; during extraction,
 * entries whose resolved path lands outside the target folder are skipped.
 */
#region Framework Namespaces
using System;
using System.IO;
using System.Text;
using System.Threading;
using System.Runtime.Serialization.Formatters.Binary;
using CMS.Config;
using CMS.Business.Util;
#endregion

namespace CMS.Business.Archive.Util
{
    /// <summary>
    /// Compression and serialisation backend
    /// </summary>
    public class ZipUtil
    {
        /// <summary>
        /// Shared counter that prefixes temporary names; Interlocked keeps concurrent increments
        /// and decrements consistent across threads.
        /// </summary>
        private static int fileNameFactory;
        private static String tmpFileName;

        static ZipUtil()
        {
            fileNameFactory = 0;
            tmpFileName = "__SCMTempFile";
            // -1 is the default for a missing setting, so the library's entry-name code page is
            // only overridden when the setting is present.
            if (CMSConfigurationSettings.GetConfigInt("cms.sharpziplib.codepage", -1) != -1)
            {
                ICSharpCode.SharpZipLib.Zip.ZipStrings.CodePage = CMSConfigurationSettings.GetConfigInt("cms.sharpziplib.codepage", -1);
            }            
        }

        /// <summary>
        /// Next temporary filename
        /// </summary>
        /// <returns></returns>
        public static string NextFilename()
        {
            // The counter value can repeat once ReleaseFilename has decremented it, so the new
            // GUID is what keeps each name distinct: counter digits, then 32 hex digits, then the
            // fixed suffix.
            return Interlocked.Increment(ref fileNameFactory).ToString() + Guid.NewGuid().ToString("N") + tmpFileName;
        }

        /// <summary>
        /// Release temporary filename
        /// </summary>
        public static void ReleaseFilename()
        {
            // Called by the methods here after their temporary file is deleted, pairing with the
            // NextFilename call that made it.
            Interlocked.Decrement(ref fileNameFactory);
        }

        public static void CompressRead(out Byte[] inMemory, String path, String filename)
        {
            // The entry inside the archive takes the same name as the source file.
            ZipUtil.CompressRead(out inMemory, path, filename, filename);
        }

        /// <summary>
        /// Zips one file from path into a single-entry archive whose entry is called name, and
        /// returns the archive's bytes. The archive is built as a temporary file beside the source,
        /// read back, then deleted.
        /// </summary>
        public static void CompressRead(out Byte[] inMemory, String path, String filename, String name)
        {
            string srcFullName = MakeFilename(path, filename);
            if (!File.Exists(srcFullName)) throw new Exception("Failed to find the document " + srcFullName);

            // Read from disk
            FileStream f = null;
            try
            {
                f = File.OpenRead(srcFullName);
            }
            catch (Exception e)
            {
                // Wraps the open failure in a user-facing message that keeps the underlying
                // message text.
                throw new Exception("Failed to import the document. Please ensure that the document is not already open.\n\n" + e.Message);
            }
            // The whole source is read into memory, sized from the stream length, before the
            // source file is closed.
            Byte[] raw = new Byte[f.Length];
            f.Read(raw, 0, raw.Length);

            // Compress
            string targetFullName = MakeFilename(path, NextFilename());
            ICSharpCode.SharpZipLib.Zip.ZipOutputStream s = new ICSharpCode.SharpZipLib.Zip.ZipOutputStream(File.Create(targetFullName));
            s.SetLevel(6);
            ICSharpCode.SharpZipLib.Checksum.Crc32 crc = new ICSharpCode.SharpZipLib.Checksum.Crc32();
            // Size and CRC are set on the entry before PutNextEntry so they go into the entry
            // header.
            ICSharpCode.SharpZipLib.Zip.ZipEntry entry = new ICSharpCode.SharpZipLib.Zip.ZipEntry(name);
            entry.DateTime = DateTime.Now;
            entry.Size = f.Length;
            f.Close();

            crc.Reset();
            crc.Update(raw);
            entry.Crc = crc.Value;

            s.PutNextEntry(entry);
            s.Write(raw, 0, raw.Length);
            s.Finish();
            s.Close();

            // Write to memory
            f = File.OpenRead(targetFullName);
            // The temporary archive is read back whole into the out array; the file is then
            // deleted and its name released.
            inMemory = new Byte[f.Length];
            f.Read(inMemory, 0, inMemory.Length);
            f.Close();

            File.Delete(targetFullName);
            ReleaseFilename();
        }

        /// <summary>
        /// Decompress file - archive name
        /// </summary>
        /// <param name="inMemory"></param>
        /// <param name="path"></param>
        public static void DecompressWrite(Byte[] inMemory, String path)
        {
            // A null store name makes each entry keep its own archive name.
            ZipUtil.DecompressWrite(inMemory, path, null);
        }

        /// <summary>
        /// Decompress file - store name
        /// </summary>
        /// <param name="inMemory"></param>
        /// <param name="path"></param>
        /// <param name="filename"></param>
        public static void DecompressWrite(Byte[] inMemory, String path, String filename)
        {
            // Write to disk
            String src = MakeFilename(path, NextFilename());
            // The bytes are first written to a temporary archive in the target folder so the zip
            // reader can stream them from disk.
            FileStream f;
            f = File.Create(src);
            f.Write(inMemory, 0, inMemory.Length);
            f.Close();

            // Decompress
            ICSharpCode.SharpZipLib.Zip.ZipInputStream s = new ICSharpCode.SharpZipLib.Zip.ZipInputStream(File.OpenRead(src));
            ICSharpCode.SharpZipLib.Zip.ZipEntry theEntry = null;
            while ((theEntry = s.GetNextEntry()) != null)
            {
                string target;
                if (filename == null)
                {
                    target = MakeFilename(path, theEntry.Name);
                    // MakeFilename with an empty name yields path plus a trailing backslash, so
                    // the prefix test rejects both '..' escapes and sibling folders that share the
                    // prefix: with root C:\data\, an entry resolving to C:\data2\x.doc is skipped.
                    string targetRoot = Path.GetFullPath(MakeFilename(path, String.Empty));
                    if (!Path.GetFullPath(target).StartsWith(targetRoot, StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }
                }
                else
                    target = MakeFilename(path, filename);
                // With a store name, every entry is written to that same file and each File.Create
                // truncates it, so only the last entry's bytes remain.
                FileStream outf = null;
                try
                {
                    outf = File.Create(target);
                }
                catch (Exception e)
                {
                    throw new Exception("Failed to import the document. Please ensure that the document is not already open.\n\n" + e.Message);
                }
                try
                {
                    // Copies the current entry in 10 KB chunks until Read returns 0 at the end of
                    // the entry.
                    byte[] buffer = new byte[10240];
                    int size = s.Read(buffer, 0, buffer.Length);
                    while (size > 0)
                    {
                        outf.Write(buffer, 0, size);
                        size = s.Read(buffer, 0, buffer.Length);
                    }
                }
                catch (Exception)
                {
                    // On a failed copy the partial output and the temporary archive are removed
                    // and the name released before rethrowing, because the normal cleanup below is
                    // skipped.
                    outf.Close();
                    File.Delete(target);
                    s.Close();
                    File.Delete(src);
                    ReleaseFilename();
                    throw;
                }
                outf.Close();
            }
            s.Close();

            File.Delete(src);
            ReleaseFilename();
        }

        /// <summary>
        /// Inverse of SerialiseAndCompressToBytes: unzips the first entry of the array into memory
        /// and binary-deserialises it as T.
        /// </summary>
        public static T DecompressSerialisedBytes<T>(byte[] bytes)
        {
            if ( bytes == null )
            {
                CMSLogger.Logger.WarnFormat("Decompressing a null or empty {0}", typeof(T).FullName);
                return default(T);
            }
            else if ( bytes.Length == 0 )
            {
                // An empty array, which SerialiseAndCompressToBytes returns for null input,
                // becomes a fresh T from its parameterless constructor rather than null. If T has
                // no such constructor, the error is logged and default is returned.
                try
                {
                    return Activator.CreateInstance<T>();
                }
                catch( Exception e )
                {
                    CMSLogger.Logger.Error(e);
                    return default(T);
                }
            }

            try
            {
                using (MemoryStream bytesStream = new MemoryStream(bytes))
                {
                    ICSharpCode.SharpZipLib.Zip.ZipInputStream s = new ICSharpCode.SharpZipLib.Zip.ZipInputStream(bytesStream);
                    // Only the first entry is read; the serialising side writes exactly one.
                    ICSharpCode.SharpZipLib.Zip.ZipEntry theEntry = s.GetNextEntry();

                    using (MemoryStream serialisedStream = new MemoryStream())
                    {
                        byte[] buffer = new byte[10240];

                        int size = s.Read(buffer, 0, buffer.Length);
                        while (size > 0)
                        {
                            serialisedStream.Write(buffer, 0, size);
                            size = s.Read(buffer, 0, buffer.Length);
                        }
                        s.Close();
                        bytesStream.Close();

                        serialisedStream.Flush();
                        // Rewinds so deserialisation starts from the first byte written.
                        serialisedStream.Position = 0;
                        T result = (T)BinaryFormatterUtil.GetBinaryFormatter().Deserialize(serialisedStream);
                        serialisedStream.Close();

                        return result;
                    }
                }
            }
            catch ( Exception e )
            {
                CMSLogger.Logger.Error(e);
                // Any unzip or deserialise failure is logged and replaced by this generic
                // exception, without the original as its inner exception.
                throw new Exception("Cannot deserialize the compressed stream");
            }

        }

        /// <summary>
        /// Binary-serialises value and stores it as the single entry of an in-memory zip at level
        /// 6, returning the zip bytes. Null gives an empty array rather than an archive.
        /// </summary>
        public static byte[ ] SerialiseAndCompressToBytes(object value)
        {
            if ( value == null )
            {
                CMSLogger.Logger.Warn("Serializing and compressing a null value");
                return new byte[0];
            }

            using (MemoryStream bytes = new MemoryStream())
            {
                // Compress
                ICSharpCode.SharpZipLib.Zip.ZipOutputStream zipOutputStream = new ICSharpCode.SharpZipLib.Zip.ZipOutputStream(bytes);
                zipOutputStream.SetLevel(6);
                ICSharpCode.SharpZipLib.Checksum.Crc32 crc = new ICSharpCode.SharpZipLib.Checksum.Crc32();

                using ( MemoryStream serialisedBytes = new MemoryStream() )
                {
                    BinaryFormatter binaryFormatter = BinaryFormatterUtil.GetBinaryFormatter();
                    binaryFormatter.Serialize(serialisedBytes, value);
                    serialisedBytes.Flush();

                    // The entry name is a new GUID; the reader here takes the first entry whatever
                    // its name.
                    ICSharpCode.SharpZipLib.Zip.ZipEntry entry = new ICSharpCode.SharpZipLib.Zip.ZipEntry(Guid.NewGuid().ToString());
                    entry.DateTime = DateTime.Now;
                    entry.Size = serialisedBytes.Length;

                    crc.Reset();

                    byte[] serialisedData = serialisedBytes.ToArray();
                    crc.Update(serialisedData);
                    entry.Crc = crc.Value;

                    zipOutputStream.PutNextEntry(entry);
                    zipOutputStream.Write(serialisedData, 0, serialisedData.Length);
                    zipOutputStream.Finish();
                    zipOutputStream.Close();

                    serialisedBytes.Close();
                    bytes.Close();

                    // MemoryStream.ToArray still returns the written bytes after the stream has
                    // been closed, so reading the result here after Close works.
                    return bytes.ToArray();
                }
            }
        }

        /// <summary>
        /// Compose a filename from the path and filename
        /// </summary>
        /// <param name="path"></param>
        /// <param name="filename"></param>
        /// <returns></returns>
        private static String MakeFilename(String path, String filename)
        {
            // Always joins with a backslash, so an empty filename gives path followed by a
            // trailing backslash; DecompressWrite relies on that form as its root.
            StringBuilder b = new StringBuilder();
            b.Append(path);
            b.Append("\\");
            b.Append(filename);
            return b.ToString();
        }
        #region compression
        /// <summary>
        /// Compresses the contents of a folder
        /// </summary>
        /// <param name="folderName">Filepath to compress</param>
        /// <returns>The compressed zip file</returns>
        public static byte[] CompressFolder(string folderName)
        {
            MemoryStream ms = new MemoryStream();
            ICSharpCode.SharpZipLib.Zip.ZipOutputStream outStream = new ICSharpCode.SharpZipLib.Zip.ZipOutputStream(ms);
            outStream.SetLevel(9);
            // Number of leading characters to strip so entry names are relative. For C:\docs the
            // offset is 8, turning C:\docs\a\b.txt into a\b.txt; when the folder already ends in a
            // backslash, that separator is counted in the length.
            int folderOffset = folderName.Length + (folderName.EndsWith("\\") ? 0 : 1);

            CompressFolder(folderName, outStream, folderOffset);
            // Closing finishes the archive and, with ownership set, closes the MemoryStream too;
            // ToArray still works on it afterwards.
            outStream.IsStreamOwner = true;
            outStream.Close();

            return ms.ToArray();
        }


        /// <summary>
        /// Private method that is used in job of compression.
        /// Is an internal recursive method.
        /// </summary>
        /// <param name="path">path to compress</param>
        /// <param name="zipStream">zipStream that we send files to</param>
        /// <param name="folderOffset">indicates part of the path which is not included in zip</param>
        private static void CompressFolder(string path, ICSharpCode.SharpZipLib.Zip.ZipOutputStream zipStream, int folderOffset)
        {
            // Files of this folder are added before recursing into subfolders; a folder with no
            // files in its tree produces no entry.
            string[] files = Directory.GetFiles(path);

            foreach (string filename in files)
            {
                FileInfo fi = new FileInfo(filename);

                // add to zip stream
                string entryName = filename.Substring(folderOffset);
                // CleanName converts the relative path into zip entry form.
                entryName = ICSharpCode.SharpZipLib.Zip.ZipEntry.CleanName(entryName);
                ICSharpCode.SharpZipLib.Zip.ZipEntry newEntry = new ICSharpCode.SharpZipLib.Zip.ZipEntry(entryName);
                // The entry keeps the file's last write time and length.
                newEntry.DateTime = fi.LastWriteTime;
                newEntry.Size = fi.Length;

                zipStream.PutNextEntry(newEntry);

                // stream file to zip
                byte[] buffer = new byte[4096];
                using (FileStream streamReader = File.OpenRead(filename))
                {
                    ICSharpCode.SharpZipLib.Core.StreamUtils.Copy(streamReader, zipStream, buffer);
                }
                zipStream.CloseEntry();
            }

            string[] folders = Directory.GetDirectories(path);
            foreach (string folder in folders)
            {
                CompressFolder(folder, zipStream, folderOffset);
            }
        }
        #endregion

        #region decompression
        /// <summary>
        /// Extracts every file entry under targetPath, creating folders as needed; entries whose
        /// resolved path falls outside the folder are skipped.
        /// </summary>
        public static void DecompressFolder(byte[] raw, string targetPath)
        {
            targetPath = Path.GetFullPath(targetPath);
            // The root gets a trailing separator so the prefix test cannot match a sibling folder,
            // such as ...\out2 when the target is ...\out.
            string targetRoot = targetPath.EndsWith(Path.DirectorySeparatorChar.ToString()) ? targetPath : targetPath + Path.DirectorySeparatorChar;
            MemoryStream ms = new MemoryStream(raw);

            using (ICSharpCode.SharpZipLib.Zip.ZipInputStream zs = new ICSharpCode.SharpZipLib.Zip.ZipInputStream(ms))
            {
                ICSharpCode.SharpZipLib.Zip.ZipEntry theEntry;
                while ((theEntry = zs.GetNextEntry()) != null)
                {
                    // GetFullPath resolves '..' segments before the check, so an entry like
                    // ../x.txt resolves above the root and is skipped.
                    string filePath = Path.GetFullPath(Path.Combine(targetPath, theEntry.Name));
                    if (!filePath.StartsWith(targetRoot, StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }
                    // For a directory entry like sub/, the full path ends in a separator and
                    // GetDirectoryName returns the folder itself. That folder is therefore created
                    // before the IsDirectory skip.
                    string directoryName = Path.GetDirectoryName(filePath);

                    if (!String.IsNullOrEmpty(directoryName) && !Directory.Exists(directoryName))
                    {
                        Directory.CreateDirectory(directoryName);
                    }

                    if (theEntry.IsDirectory)
                    {
                        continue;
                    }

                    byte[] data = new byte[4096];
                    using (FileStream streamWriter = File.Create(filePath))
                    {
                        int size;
                        while ((size = zs.Read(data, 0, data.Length)) > 0)
                        {
                            streamWriter.Write(data, 0, size);
                        }
                    }
                }
            }
        }
        #endregion
    }
}

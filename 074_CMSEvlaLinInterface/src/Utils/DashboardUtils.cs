/*
 * Unpacks a template given as a stream in the Open Packaging Conventions format into a new folder
 * with a random name under the temp path. The stream is first copied to a file with a random name
 * in that folder, because Package.Open is called on a path. Each part is then written to the
 * matching relative path. The returned folder holds the extracted parts and the copied package
 * file, and nothing here deletes them.
 */
using System.IO;
using System.IO.Packaging;

namespace CMS.EvlaLin.Interface.Utils
{
    public static class DashboardUtils
    {
        public static DirectoryInfo ExtractTemplatePackage(Stream templateStream)
        {
            DirectoryInfo tempDir = new DirectoryInfo(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
            tempDir.Create();
            string tempFilePath = Path.Combine(tempDir.FullName, Path.GetRandomFileName());
            using (FileStream filestream = new FileStream(tempFilePath, FileMode.Create))
            {
                // Copies from the stream's current position, so the caller must pass a stream
                // positioned at the start of the package.
                templateStream.CopyTo(filestream);
            }
            using (Package dashboardTemplate = Package.Open(tempFilePath, FileMode.Open))
            {
                foreach (PackagePart part in dashboardTemplate.GetParts())
                {
                    // A part URI such as "/word/document.xml" splits into "", "word" and
                    // "document.xml", and joining from the second item gives "word/document.xml"
                    // relative to the temp folder.
                    string[] files = part.Uri.ToString().Split(new char[] { '/' });
                    string path = string.Join("/", files, 1, files.Length - 1);
                    FileInfo file = new FileInfo(Path.Combine(tempDir.FullName, path));
                    if (!file.Directory.Exists)
                    {
                        file.Directory.Create();
                    }
                    // FileMode.Create replaces a file that is already at that path.
                    using (FileStream fileStream = file.Open(FileMode.Create))
                    {
                        part.GetStream().CopyTo(fileStream);
                    }
                }
            }

            return tempDir;
        }
    }
}

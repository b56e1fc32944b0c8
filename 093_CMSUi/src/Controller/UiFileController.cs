/*
 * Writes a string or a list of strings to a new .txt or .csv file and can then open it with
 * DocumentOpenHelper. Both methods work the same way. An empty path falls back to the temp folder,
 * and an empty name falls back to a random one. The extension is added and the name is checked
 * through DocumentHelper.GetValidFileName. The file is written, the created path is logged, and
 * the file is opened on request. Any exception is logged and swallowed, so callers get no result
 * and no error.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;

using CMS.Business.Util;
using CMS.Business.Doc;
using CMS.Ui.Forms.Doc;

namespace CMS.Ui.Controller
{
    public class UiFileController
    {
        /// <summary>
        /// Example: path null and fileName "report" give the temp folder and "report.txt", and
        /// GetValidFileName returns the name actually used inside that folder.
        /// </summary>
        public static void CreateTextFile(string text, string path, string fileName, System.Text.Encoding encoding, bool open)
        {
            try
            {
                string workingPath = String.IsNullOrEmpty(path) ? FileSystemLayer.GetTempPath() : path;
                string fileToCreate = String.IsNullOrEmpty(fileName) ? FileSystemLayer.GetRandomFileName() : fileName;
                fileToCreate = DocumentHelper.GetValidFileName(workingPath, fileToCreate + ".txt");
                string pathToCreate = FileSystemLayer.CombinePaths(workingPath, fileToCreate);

                // FileMode.Create makes a new file, or truncates one that already exists at the
                // resolved path.
                using (FileStream fileStream = new FileStream(pathToCreate, FileMode.Create))
                {
                    using (StreamWriter streamWriter = new StreamWriter(fileStream, encoding))
                    {
                        streamWriter.Write(text);
                        streamWriter.Close();
                    }
                }
                CMSLogger.Logger.Debug(System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + " - Created temp file '" + pathToCreate + "'");

                // The file is opened only after both using blocks have closed it, so the written
                // text is on disk before another program reads it.
                if (open)
                {
                    DocumentOpenHelper.OpenDocument(pathToCreate);
                }
            }
            catch (Exception e)
            {
                // A failure at any step, including opening the file, only ends up in the log.
                CMSLogger.Logger.Error(e);
            }
        }

        /// <summary>
        /// Each string is written exactly as given, with no separator added, so callers must
        /// include their own line endings and commas; the writer uses StreamWriter's default UTF-8
        /// encoding.
        /// </summary>
        public static void CreateCSVFile(List<string> data, string path, string fileName, bool open)
        {
            try
            {
                string workingPath = String.IsNullOrEmpty(path) ? FileSystemLayer.GetTempPath() : path;
                string fileToCreate = String.IsNullOrEmpty(fileName) ? FileSystemLayer.GetRandomFileName() : fileName;
                fileToCreate = DocumentHelper.GetValidFileName(workingPath, fileToCreate + ".csv");
                string pathToCreate = FileSystemLayer.CombinePaths(workingPath, fileToCreate);

                using (FileStream fileStream = new FileStream(pathToCreate, FileMode.Create))
                {
                    using (StreamWriter streamWriter = new StreamWriter(fileStream))
                    {
                        foreach (string line in data)
                        {
                            streamWriter.Write(line);
                        }
                    }
                }
                CMSLogger.Logger.Debug(System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + " - Created temp file '" + pathToCreate + "'");

                if (open)
                {
                    DocumentOpenHelper.OpenDocument(pathToCreate);
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
            }
        }
    }
}

/*
 * Lets Aspose read and write documents through temporary copies instead of working on the original
 * path directly. ToAsposeCompatibleFile copies or moves an existing file to a new temp path and
 * returns that path. The three AsposeSave overloads each save a bundle builder, a Word document or
 * an Excel workbook to a temp file first, then copy that file over the target and delete the temp
 * file whether or not the save worked. Each method logs an exception and rethrows it, so callers
 * still see the failure.
 */
using CMS.Business.Booklet;
using CMS.Business.Doc;
using CMS.Business.Util;
using System;
using Aspose.Cells;
using Aspose.Words;
using Aspose.Words.Layout;

namespace CMS.Business.Tag.Language
{
    /// <summary>
    /// Avoids problems with Aspose operations while the file is open
    /// </summary>
    public class AsposeSaveHelper
    {
        /// <summary>
        /// Returns a temp path with the given extension; with replace true an existing file is
        /// moved there, otherwise it is copied. If the file does not exist, nothing is copied or
        /// moved into the returned path.
        /// </summary>
        public static string ToAsposeCompatibleFile(string filename, string extension, bool replace = false)
        {
            try
            {


                string tempFile = FileSystemLayer.GetTempFileName(extension);
                if (FileSystemLayer.FileExists(filename))
                {
                    if (replace)
                    {
                        FileSystemLayer.FileMove(filename, tempFile);
                    }
                    else
                    {
                        FileSystemLayer.FileCopy(filename, tempFile);
                    }
                }

                CMSLogger.Logger.Debug(
                    System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name + "." +
                        System.Reflection.MethodBase.GetCurrentMethod().Name +
                        " - Created temp file '" + tempFile + "'");

                return tempFile;
            }
            catch (Exception exc)
            {
                CMSLogger.Logger.Error(exc);
                // A bare throw keeps the original stack trace after the error has been logged.
                throw;
            }
        }

        /// <summary>
        /// Same save pattern as the Document and Workbook overloads, here for a bundle builder.
        /// </summary>
        public static void AsposeSave(IBundleBuilder builder, string filename, string extension)
        {
            string tmp = FileSystemLayer.GetTempFileName(extension);
            try
            {
                if (FileSystemLayer.FileExists(filename))
                {
                    // Resets the existing target's attributes before the copy below overwrites it.
                    FileSystemLayer.SetFileToNormalAttribute(filename);
                }

                // Saving to the temp path first means a failed save leaves the target file as it
                // was.
                builder.Save(tmp);

                CMSLogger.Logger.Debug(
                    System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name + "." +
                        System.Reflection.MethodBase.GetCurrentMethod().Name +
                        " - Created temp file '" + tmp + "'");

                // Only reached after a successful save, so the target is replaced by a complete
                // file.
                FileSystemLayer.FileCopy(tmp, filename);

            }
            catch (Exception exc)
            {
                CMSLogger.Logger.Error(exc);
                throw;
            }
            finally
            {
                // Runs on success and on failure, so the temp file does not outlive the call even
                // when the exception is rethrown.
                FileSystemLayer.TryDeleteIfExists(tmp);
            }
        }

        public static bool IsEmpty(Document document)
        {
            // The count covers all descendants, so a document with one run in its paragraph gives
            // 4 and is not empty; a null document also counts as empty.
            return document == null || document.GetChildNodes(NodeType.Any, true).Count == 3; //3 <- Section + Body + Paragraph
        }

        public static void AsposeSave(Document document, string filename, string extension)
        {
            string tmp = FileSystemLayer.GetTempFileName(extension);
            try
            {
                if (FileSystemLayer.FileExists(filename))
                {
                    FileSystemLayer.SetFileToNormalAttribute(filename);
                }

                document.Save(tmp);

                CMSLogger.Logger.Debug(
                    System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name + "." +
                        System.Reflection.MethodBase.GetCurrentMethod().Name +
                        " - Created temp file '" + tmp + "'");

                FileSystemLayer.FileCopy(tmp, filename);

            }
            catch (Exception exc)
            {
                CMSLogger.Logger.Error(exc);
                throw;
            }
            finally
            {
                FileSystemLayer.TryDeleteIfExists(tmp);
            }
        }
        

        /// <summary>
        /// Aspose.Cells version of the same temp-then-copy save.
        /// </summary>
        public static void AsposeSave(Workbook workbook, string filename, string extension)
        {
            string tmp = FileSystemLayer.GetTempFileName(extension);
            try
            {
                if (FileSystemLayer.FileExists(filename))
                {
                    FileSystemLayer.SetFileToNormalAttribute(filename);
                }

                workbook.Save(tmp);

                CMSLogger.Logger.Debug(
                    System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name + "." +
                        System.Reflection.MethodBase.GetCurrentMethod().Name +
                        " - Created temp file '" + tmp + "'");

                FileSystemLayer.FileCopy(tmp, filename);

            }
            catch (Exception exc)
            {
                CMSLogger.Logger.Error(exc);
                throw;
            }
            finally
            {
                FileSystemLayer.TryDeleteIfExists(tmp);
            }
        }
    }
}

/*
 * Compares two documents for the archive commands. It prefers a comparer plugin found through
 * PluginManager and otherwise builds the comparison with Aspose.Words. The plugin lookup runs
 * once, on first use of Comparer, and the first plugin found is kept for the rest of the process.
 * SaveComparison accepts all tracked changes in both files, compares them and saves the result to
 * a temporary file, which Compare and ShowDifferences open. ShowDifferences can instead import the
 * result as a linked document and open the downloaded copy of that.
 */
using System;
using System.Diagnostics;
using Aspose.Words;
using CMS.Business.Doc;
using CMS.Business.Domain;
using CMS.Business.Util;
using CMS.Ui.Status;
using System.Windows.Forms;
using System.IO;
using CMS.Ui.Util;
using CMS.Business.Exceptions;
using CMS.Ui.Forms.Doc;
using CMS.Ui.Doc.Controller;
using CMS.Ui.Notification;
using CMS.Business.Notification;
using CMS.Business.Plugin;
using System.Collections.Generic;

namespace CMS.Ui.Archive
{
    public static class WordDocCompareController
    {
        #region Methods
        
        /// <summary>
        /// Show Differences between two documents
        /// </summary>
        public static void ShowDifferences(string filenameA, string filenameB, bool saveChanges, IDocumentInfo documentInfo, IDocumentInfo docInfoA, IDocumentInfo docInfoB)
        {
            CMSStatus.Instance.Text = string.Format("Creating Differences for {0}", documentInfo.Name);

            // The plugin is used only for showing; saving always goes through SaveComparison,
            // since only that path yields an output file that can be imported.
            if (!saveChanges && Comparer != null && Comparer.Enabled)
            {
                Comparer.Compare(filenameA, filenameB);
            }
            else
            {
                string outputFilename = SaveComparison(filenameA, filenameB);

                if (saveChanges)
                {
                    CMSStatus.Instance.Text = "Saving differences as a linked document";

                    //now import the document
                    IDocumentInfo DocumentInfo = DocumentController.ImportLinked(documentInfo,
                            String.Format("{0} - Comparison between version {1} and {2}{3}", FileSystemLayer.GetFileNameWithoutExtension(documentInfo.Name), docInfoA.Version, docInfoB.Version, Path.GetExtension(documentInfo.Name)),
                            outputFilename, null);

                    // If the import returns no document, the temporary comparison file is opened
                    // instead.
                    if (DocumentInfo != null)
                    {
                        EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.DOCUMENT, NotificationType.CREATE, DocumentInfo));
                        outputFilename = DocumentController.DownloadDocument(DocumentInfo, null);
                    }
                }

                // The path is empty when the comparison failed, and that failure was already
                // reported, so nothing is opened.
                if (!string.IsNullOrEmpty(outputFilename) && FileSystemLayer.FileExists(outputFilename))
                {
                    DocumentOpenHelper.OpenDocument(outputFilename);
                }
            }
        }

        /// <summary>
        /// Compare the two documents
        /// </summary>
        public static void Compare(string filenameA, string filenameB)
        {
            // Blank paths or missing files end quietly here, with no message.
            if (string.IsNullOrWhiteSpace(filenameA) || string.IsNullOrWhiteSpace(filenameB) || FileSystemLayer.FileExists(filenameA) == false || FileSystemLayer.FileExists(filenameB) == false)
                return;

            if (Comparer != null && Comparer.Enabled)
            {
                Comparer.Compare(filenameA, filenameB);
            }
            else
            {
                // Without an enabled plugin, the comparison is built and opened from its temporary
                // file.
                string outputFilename = SaveComparison(filenameA, filenameB);
                DocumentOpenHelper.OpenDocument(outputFilename);
            }
        }

        /// <summary>
        /// Save the comparison
        /// </summary>
        public static string SaveComparison(string filenameA, string filenameB)
        {
            if (string.IsNullOrWhiteSpace(filenameA) || string.IsNullOrWhiteSpace(filenameB) || FileSystemLayer.FileExists(filenameA) == false || FileSystemLayer.FileExists(filenameB) == false)
                return string.Empty;

            // Set after the input checks so the early return never leaves a wait cursor; the
            // finally block restores it on every later path.
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                //create the 'original' document for comparision and accept all its revisions.
                Aspose.Words.Document docA = new Aspose.Words.Document(filenameA);
                docA.AcceptAllRevisions();

                //create the 'modified' document for comparision and accept all its revisions.
                Aspose.Words.Document docB = new Aspose.Words.Document(filenameB);
                docB.AcceptAllRevisions();

                //compare the two documents
                docA.Compare(docB, Authentication.Instance.LoggedOnUser.FriendlyName, DateTime.Now);
                // The temporary file keeps A's extension, so Aspose saves the result in the same
                // format as the original.
                string asposeOutApputFilename = FileSystemLayer.GetTempFileName(FileSystemLayer.GetExtension(filenameA));
                docA.Save(asposeOutApputFilename);

                CMSLogger.Logger.Debug(System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + " - Created temp file '" + asposeOutApputFilename + "'");
                return asposeOutApputFilename;



            }
            catch (Exception exc)
            {
                CMSLogger.Logger.Error(exc);
                MessageBox.Show("Failed to compare the two documents.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return string.Empty;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Can compare specified file type
        /// </summary>
        public static bool IsComparable(string filename)
        {
            // With a plugin loaded, its own rule decides, whether or not it is enabled; the Aspose
            // extension list is used only when no plugin was found.
            return (Comparer != null ? Comparer.IsComparable(filename) : CanSaveComparison(filename));
        }

        public static bool CanSaveComparison(string filename)
        {
            //we only support doc, docx, rtf, txt, html and odt with this dll
            string extension = FileSystemLayer.GetExtension(filename);

            bool result = false;
            // Lower-casing makes the match case-insensitive, so ".DOCX" is accepted; any extension
            // not listed gives false.
            switch (extension.ToLower())
            {
                case ".doc":
                case ".dot":
                case ".docx":
                case ".docm":
                case ".dotx":
                case ".dotm":
                    result = true;
                    break;
                case ".rtf":
                    result = true;
                    break;
                case "html":
                case ".txt":
                case ".html":
                    result = true;
                    break;
                case ".odt":
                    result = true;
                    break;
                default:
                    result = false;
                    break;
            }

            return result;
        }
        #endregion

        #region fields

        private static IDocumentComparer comparer = null;

        /// <summary>
        /// True until Comparer is first read, so the plugin search runs at most once; if it finds
        /// nothing, comparer stays null for the rest of the process.
        /// </summary>
        static bool checkForViewer = true;
       

        private static IDocumentComparer Comparer
        {
            get
            {
                if( checkForViewer )
                {
                    checkForViewer = false;
                    PluginManager<IDocumentComparer> pm = new PluginManager<IDocumentComparer>();
                    List<IDocumentComparer> comparers = pm.GetPlugins();
                    if( comparers.Count != 0 )
                    {
                        comparer = comparers[0];
                    }
                }
                return comparer;
            }
        }

        #endregion

    }
}

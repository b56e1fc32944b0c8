/*
 * Handles .pelf shortcut documents. The first text line of each shortcut names a form in the
 * precedent catalogue that VelraFensPrecedentExcelLoader reads from a spreadsheet. GetTags and
 * GenerateXfd both match that line against FormName, ignoring case. They then open the form in a
 * hidden Velrafen.Integrate.QUABEMEXApplication and walk every page's infills, using each infill's
 * Description as the tag name. DoAssembly only copies the downloaded shortcut to a temp file.
 * DoTextSubstitution then fills the matching form's infills, either from the tag values or from a
 * table in a child "Tags" document, and saves the result as a temporary .xfd file. GetTags quits
 * and disposes its application instance in a finally block, and GenerateXfd does so on both of its
 * return paths.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CMS.Business.Doc;
using CMS.Business.Doc.Transfer;
using CMS.Business.Tag.Language;
using CMS.Config;
using CMS.Business.Util;
using System.IO;
using CMS.VelraFens.Shared;
using System.Reflection;
using CMS.VelraFens.Models;

namespace CMS.Business.Archive
{
    public class DocumentAssemblyVelrafenShortcutFileTypeHandler : IDocumentAssemblyFileTypeHandler
    {
        /// <summary>
        /// Holds the extensions that Supports compares against. Entries must be lower case and
        /// include the leading dot, because Supports lowercases the name's extension and then
        /// compares it exactly.
        /// </summary>
        private List<string> supportedTypes = null;

        public DocumentAssemblyVelrafenShortcutFileTypeHandler()
        {
            supportedTypes = new List<string>();
            supportedTypes.Add(".pelf");
        }

        public List<string> SupportedTypes
        {
            get { return supportedTypes; }
        }

        public bool Supports(IDocumentInfo documentInfo)
        {
            // Example: "Lease.PELF" gives ".pelf" and matches. A name with no extension gives an
            // empty string and matches nothing.
            string ext = Path.GetExtension(documentInfo.Name).ToLower();
            foreach (string t in this.supportedTypes)
            {
                if (ext == t)
                {
                    return true;
                    }
                    }

            return false;
                }
        /// <summary>
        /// Returns one PrimitiveTag per infill of the matched form, each wrapped in the special
        /// opening and closing markers. Any failure inside the outer try is logged, and the tags
        /// added before it are returned, so callers get an empty or partial list rather than an
        /// exception.
        /// </summary>
        public List<ITag> GetTags(IDocumentInfo documentInfo)
                {
            List<ITag> tags = new List<ITag>();

            try
            {
                if (!Supports(documentInfo))
                {
                    throw new ApplicationException(documentInfo.Name + " is not supported");
                }
                // DownloadDocument yields a local path. Its existence is checked because the code
                // below reads the file directly.
                string filename = AssembledDocumentFactory.DownloadDocument(documentInfo);
                if (!FileSystemLayer.FileExists(filename))
                    {
                    CMSLogger.Logger.Error(string.Format("File does not exist in location '{0}'.", filename));
                    throw new ApplicationException(documentInfo.Name + " does not exist");
                    }

                var velraFensPrecedents = VelraFensPrecedentExcelLoader.Instance.LoadVelraFenPrecedents();
                // The first line of the downloaded file is the form name. The first catalogue
                // entry whose FormName equals that line, ignoring case, is selected.
                var selectedPrecendent = velraFensPrecedents.Where(p => p.FormName.Equals(
                                                                            File.ReadLines(filename).FirstOrDefault(), StringComparison.OrdinalIgnoreCase))
                                                                        .FirstOrDefault();
                var velraFensApplication = new Velrafen.Integrate.QUABEMEXApplication();
                try
                {
                    velraFensApplication.Visible = false;
                    // Adding the form makes it the CurrentRingFormDocument that the loops below
                    // read. Pages and infills are indexed from 1 through Count inclusive.
                    var activeDocument = velraFensApplication.Documents.Add(selectedPrecendent.FormName, String.Empty);
                    for (int i = 1; i <= velraFensApplication.Documents.CurrentRingFormDocument.Pages.Count; i++)
                    {
                        for (int j = 1; j <= velraFensApplication.Documents.CurrentRingFormDocument.Pages[i].Infills.Count; j++)
                        {
                            String infillDescription = velraFensApplication.Documents.CurrentRingFormDocument.Pages[i].Infills[j].Description;
                            tags.Add(new Tag.Language.PrimitiveTag(infillDescription, Tag.Language.SpecialTagConstants.OPENING, Tag.Language.SpecialTagConstants.CLOSING));
                        }
                    }
                    // Closes the form before Quit in the finally block ends the application.
                    activeDocument.CloseDocument();
                }
                finally
                {
                    velraFensApplication.Quit();
                    velraFensApplication.Dispose();
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
            }

            return tags;
        }

        /// <summary>
        /// Returns the precedent catalogue from VelraFensPrecedentExcelLoader, which may regenerate
        /// the spreadsheet before reading it.
        /// </summary>
        private static List<VelraFensPrecedent> GetPrecedents()
        {
            var sessionResolver = SessionResolver.Resolve(typeof(IVelraFensMgmtSession), "VelraFensMgmtSession") as IVelraFensMgmtSession;
            var precedents = VelraFensPrecedentExcelLoader.Instance.LoadVelraFenPrecedents();
            return precedents;
        }

        /// <summary>
        /// Reports success without doing any work, so compilation never blocks these documents.
        /// </summary>
        public bool Compile(IDocumentInfo documentInfo, IFileTransferContext ftContext, ref List<ICompilerOutput> output, bool final)
        {
            return true;
        }

        /// <summary>
        /// These documents never take part in collation.
        /// </summary>
        public bool CanCollate(IDocumentInfo documentInfo)
        {
            return false;
        }

        /// <summary>
        /// Accepts exactly one document; any other count returns an empty string. A missing
        /// download or an already existing temp path also returns an empty string. On success, the
        /// returned temp file is a copy of the shortcut and keeps the source name's extension.
        /// </summary>
        public string DoAssembly(int fsId, int infoId, List<IDocumentInfo> documents)
        {
            if (documents.Count != 1)
            {
                return string.Empty;
            }

            string filename = AssembledDocumentFactory.DownloadDocument(documents[0]);
            if (!FileSystemLayer.FileExists(filename))
            {
                CMSLogger.Logger.Error(string.Format("Template '{0}' does not exist", filename));
                return string.Empty;
            }
            string tempFilename = FileSystemLayer.GetTempFileName(FileSystemLayer.GetExtension(documents[0].Name));
            if (FileSystemLayer.FileExists(tempFilename))
            {
                CMSLogger.Logger.Error(string.Format("File already exists in location '{0}'.", tempFilename));
                return string.Empty;
            }
            FileSystemLayer.FileCopy(filename, tempFilename);
            CMSLogger.Logger.Debug(System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + " - Created temp file '" + tempFilename + "'");

            return tempFilename;
        }

        private static string CHOICE_EXPRESSION = "<:choice.*?</choice>";
        private static string WHEN_EXPRESSION = "<:when.*?</when>";
        private static string OTHERWISE_EXPRESSION = "<:otherwise.*?</otherwise>";

        /// <summary>
        /// Returns the path of a filled .xfd temp file. It returns an empty string when the
        /// document is unsupported or its download is missing, and null when GenerateXfd finds no
        /// matching precedent.
        /// </summary>
        public string DoTextSubstitution(ref IDocumentInfo documentInfo, IDocumentInfo originalInfo,
                List<ITag> tags)
        {
            if (!Supports(documentInfo))
            {
                return string.Empty;
            }
            string filename = AssembledDocumentFactory.DownloadDocument(documentInfo);
            if (!FileSystemLayer.FileExists(filename))
            {
                CMSLogger.Logger.Error("File does not exists in location '" + filename + "'.");
                return string.Empty;
            }

            List<IDocumentInfo> docs = DocumentMgmtSessionSingleton.MasterSession.GetChildDocuments(originalInfo.ID, false);
            // If the original document has exactly one child, named Tags in any case and with any
            // extension, the values come from that child's table instead of from the tag list.
            if (docs.Count == 1 && String.Compare(FileSystemLayer.GetFileNameWithoutExtension(docs[0].Name), "Tags", true) == 0)
            {
                return DoRedirectedTextSubstitution(ref documentInfo, docs[0], tags, filename);
        }

            // Keys are case-sensitive here, unlike on the redirected path. A duplicate tag name
            // makes Dictionary.Add throw ArgumentException, which this method does not catch.
            Dictionary<string, string> values = new Dictionary<string, string>();
            foreach (ITag tag in tags)
            {
                values.Add(tag.Name, tag.Value);
            }

            return GenerateXfd(filename, values);
        }

        /// <summary>
        /// Builds name/value pairs from a child Tags document. A temp copy is first run through the
        /// Aspose Words handler so its own tags are substituted. Then the first table of the first
        /// section is read row by row: the first cell holds comma-separated names and the second
        /// holds the value. For a row "A, B" | "1", both A and B map to "1", and a later row
        /// overwrites an earlier name. Aspose cell text ends with the '\a' cell marker, hence the
        /// Trim calls.
        /// </summary>
        private string DoRedirectedTextSubstitution(ref IDocumentInfo documentInfo, IDocumentInfo tagDocumentInfo, List<ITag> tags, string filename)
        {
            string dummyFileName = FileSystemLayer.GetTempFileName(FileSystemLayer.GetExtension(tagDocumentInfo.Name));
            Dictionary<string, string> tagValuePairs = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            try
            {
                FileSystemLayer.FileCopy(AssembledDocumentFactory.DownloadDocument(tagDocumentInfo), dummyFileName);
                CMSLogger.Logger.Debug(System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + " - Created temp file '" + dummyFileName + "'");

                DocumentAssemblyAsposeWordsFileTypeHandler handler = new DocumentAssemblyAsposeWordsFileTypeHandler();
                handler.DoTextSubstitution(ref dummyFileName, tagDocumentInfo, tags);

                Aspose.Words.Document doc = new Aspose.Words.Document(dummyFileName);
                Aspose.Words.NodeCollection tables = doc.FirstSection.Body.GetChildNodes(Aspose.Words.NodeType.Table, false);

                if (tables.Count != 0)
                {
                    Aspose.Words.Tables.Table table = tables[0] as Aspose.Words.Tables.Table;
                    foreach (Aspose.Words.Node node in table.Rows)
                    {
                        Aspose.Words.Tables.Row row = (node as Aspose.Words.Tables.Row);
                        string[] names = row.Cells[0].Range.Text.Split(',');
                        string value = row.Cells[1].Range.Text.Trim('\a');
                        foreach (string name in names)
                        {
                            tagValuePairs[name.Trim('\a').Trim()] = value;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Errors are only logged. The form is still generated below with whatever pairs
                // were read, possibly none.
                CMSLogger.Logger.Error(e);
            }
            finally
            {
                // Removes the temp copy whether or not reading succeeded.
                FileSystemLayer.TryDeleteIfExists(dummyFileName);
            }

            return GenerateXfd(filename, tagValuePairs);
        }

        /// <summary>
        /// Opens the precedent matching the file's first line. For each infill whose Description is
        /// a key in values, it sets that value through the infill's InfillName, then saves the form
        /// to a new .xfd temp file. A null values argument saves the form unfilled, and an
        /// unmatched first line returns null without saving.
        /// </summary>
        private string GenerateXfd(string filename, Dictionary<string, string> values = null)
        {
            Velrafen.Integrate.QUABEMEXApplication velraFensApplication = new Velrafen.Integrate.QUABEMEXApplication();
            velraFensApplication.Visible = false;
            Velrafen.Integrate.Document activeDocument = null;
            var velraFensPrecedents = GetPrecedents();
            var selectedPrecendent = velraFensPrecedents.Where(p => p.FormName.Equals(
                                                                      File.ReadLines(filename).FirstOrDefault(), StringComparison.OrdinalIgnoreCase))
                                                                        .FirstOrDefault();
            if (selectedPrecendent != null)
            {
            activeDocument = velraFensApplication.Documents.Add(selectedPrecendent.FormName, String.Empty);

                if (values != null)
                {
                    for (int i = 1; i <= velraFensApplication.Documents.CurrentRingFormDocument.Pages.Count; i++)
                    {
                        for (int j = 1; j <= velraFensApplication.Documents.CurrentRingFormDocument.Pages[i].Infills.Count; j++)
                        {
                            String infillDescription = velraFensApplication.Documents.CurrentRingFormDocument.Pages[i].Infills[j].Description;
                            if (values.ContainsKey(infillDescription))
                            {
                                velraFensApplication.Documents.CurrentRingFormDocument.SetFieldData(velraFensApplication.Documents.CurrentRingFormDocument.Pages[i].Infills[j].InfillName, values[infillDescription]);
                            }
                        }
                    }
                }
            }
            else
            {
                // Returns before the save, quitting the application started above.
                velraFensApplication.Quit();
                velraFensApplication.Dispose();
                return null;
            }

            string tempFilename = FileSystemLayer.GetTempFileName(".xfd");
            // SaveAs writes the form to the temp path that this method returns.
            activeDocument.SaveAs(tempFilename);
            CMSLogger.Logger.Debug(System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + " - Created temp file '" + tempFilename + "'");

            // Closes the document before the application quits.
            velraFensApplication.ActiveDocument.CloseDocument();
            velraFensApplication.Quit();
            velraFensApplication.Dispose();
            return tempFilename;
        }
    }
}

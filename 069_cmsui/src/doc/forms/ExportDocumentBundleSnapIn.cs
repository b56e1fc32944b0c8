/*
 * Exports a Word document together with the archive documents its hyperlinks point to. Invoke
 * downloads the selected document, asks for an output folder and opens a temporary copy with
 * Aspose.Words. For each hyperlink field whose target ends in digits, the nested Hyperlink wrapper
 * reads the target, the linked archive document is downloaded into an Attachments subfolder, and
 * the field code is rewritten to a relative path. The edited copy is saved into the chosen folder
 * under the downloaded file's name, the folder is opened, and the temporary copy is deleted
 * whichever way the method ends.
 */
namespace CMS.Ui.Doc.Forms
{
   using System;
   using System.Diagnostics;
   using System.Reflection;
   using System.Text;
   using System.Text.RegularExpressions;
   using System.Windows.Forms;

   using Aspose.Words;
   using Aspose.Words.Fields;
   using CMS.Archive;
   using CMS.Business.Doc;
   using CMS.Business.User;
   using CMS.Business.Util;
   using CMS.Ui.Doc.Controller;
   using CMS.Ui.SnapIn;

   using Document = Aspose.Words.Document;

   public class ExportDocumentBundleSnapIn : ISnapIn
   {
      #region ISnapIn Members

      #region ISnapIn Members

      public string Product => "Tools";

      public string Title => "Export Bundle...";

      public int Group => 1;

      public int Importance => 2;

      public string IconName => string.Empty;

      /// <summary>
      /// Offered for names of the Word, DOC, DOCM and DOTX types whatever their owner, and for INI
      /// names only when Owner is -1; any object that is not an IDocumentInfo is rejected.
      /// </summary>
      public bool IsSupported(object obj, IUserInfo userInfo)
      {
         if (!(obj is IDocumentInfo)) return false;

         var doc = obj as IDocumentInfo;

         return ( DocumentTypeManager.Instance.IsDocumentType(doc.Name, DocumentExtension.Word) ||
                  DocumentTypeManager.Instance.IsDocumentType(doc.Name, DocumentExtension.DOC) ||
                  DocumentTypeManager.Instance.IsDocumentType(doc.Name, DocumentExtension.DOCM) ||
                  DocumentTypeManager.Instance.IsDocumentType(doc.Name, DocumentExtension.DOTX) ) ||
                ( DocumentTypeManager.Instance.IsDocumentType(doc.Name, DocumentExtension.INI) && ( doc.Owner == -1 ) );
      }

      public bool Invoke(ref object obj, IUserInfo userInfo, out string msg)
      {
         // Declared outside the try so the finally block can delete the temporary copy whichever
         // way the method leaves.
         var tempName = string.Empty;

         try
         {
            msg = string.Empty;

            Cursor.Current = Cursors.WaitCursor;

            /** Makes a copy of the document, don't make any changes to original**/
            var doc = obj as IDocumentInfo;
            var filename = DocumentController.DownloadDocument(doc, null);

            /** Create output folder **/
            var browser = new FolderBrowserDialog
            {
               Description = "Select the directory that you want to export the bundle to."
            };

            // Cancelling returns false with an empty message; the finally block still restores the
            // cursor.
            if (browser.ShowDialog() != DialogResult.OK)
               return false;

            var outputPath = browser.SelectedPath;
            // The bundle keeps the downloaded file's name, so with folder C:\Out and a download
            // named Report.docx the result is C:\Out\Report.docx.
            var outputFilename = $"{outputPath}\\{FileSystemLayer.GetFileName(filename)}";

            FileSystemLayer.GetOrCreateDirectory(outputPath);

            var attachmentPath = $"{outputPath}\\Attachments";
            // The temporary copy keeps the source extension; all link edits are made on this copy,
            // leaving the downloaded file untouched.
            tempName = FileSystemLayer.GetTempFileName(FileSystemLayer.GetExtension(filename));

            FileSystemLayer.GetOrCreateDirectory(attachmentPath);

            FileSystemLayer.FileCopy(filename, tempName);
            CMSLogger.Logger.Debug(MethodBase.GetCurrentMethod().ReflectedType.Name + "." + MethodBase.GetCurrentMethod().Name + " - Created temp file '" + tempName + "'");

            var wordDoc = new Document(tempName);
            var count = 0;

            /** Look for document links **/
            foreach (FieldStart field in wordDoc.SelectNodes("//FieldStart"))
            {
               /** FieldHyperlink **/
               if (field.FieldType.Equals(FieldType.FieldHyperlink))
               {
                  var link = new Hyperlink(field);
                  var docId = -1;

                  // Links whose target does not end in digits, whose id matches no archive
                  // document, or whose download yields no file keep their old target and are not
                  // counted.
                  if (!ExtractDocIDFromHyperlink(link, out docId))
                     continue;

                  var linkedDoc = DocumentMgmtSessionSingleton.MasterSession.GetDocument(docId);

                  if (linkedDoc == null)
                     continue;

                  var linkedFilename = DocumentController.DownloadDocument(linkedDoc, null);

                  if (!FileSystemLayer.FileExists(linkedFilename))
                     continue;

                  // count is the number of links rewritten, so two links to the same document
                  // count twice.
                  count++;

                  /** Add file to bundle **/
                  CMSLogger.Logger.Debug($"Add document {linkedDoc.ID}:{linkedDoc.Name} to bundle {outputFilename}");

                  // The document id is prefixed so two linked documents sharing a file name get
                  // distinct attachment names; for id 42 and Spec.pdf the name is 42.Spec.pdf
                  // before GetValidDocumentName adjusts it.
                  var atachmentName = $"{docId}.{FileSystemLayer.GetFileName(linkedFilename)}";
                  var validAttachmentName = DocumentHelper.GetValidDocumentName(atachmentName);
                  var relativeAttachmentName = $"Attachments\\{validAttachmentName}";
                  var fullAttachementName = $"{outputPath}\\Attachments\\{validAttachmentName}";

                  FileSystemLayer.FileCopy(linkedFilename, fullAttachementName);

                  /** Switch path **/
                  link.Target = Hyperlink.Path(relativeAttachmentName);
               }
            }

            // The edited copy is written into the chosen folder; the source archive document is
            // not changed.
            wordDoc.Save(outputFilename);

            msg = $"Exported {count} documents to bundle.";

            /** Open file location **/
            Process.Start(outputPath);

            return true;
         }
         catch (Exception e)
         {
            // Any failure, whether in the download, Aspose load or save, or a file copy, is logged
            // and reported as one generic message with false.
            CMSLogger.Logger.Error(e);
            msg = "Failed to export bundle";
            return false;
         }
         finally
         {
            /** Remove **/
            FileSystemLayer.TryDeleteIfExists(tempName);

            Cursor.Current = Cursors.Default;
         }
      }

      /// <summary>
      /// Attempts to determine the document id for the linked document.
      /// </summary>
      private static bool ExtractDocIDFromHyperlink(Hyperlink hyperlink, out int documentId)
      {
         // Takes the run of digits at the very end of the target, so a target ending in "=1234"
         // gives 1234; a target with no trailing digits gives an empty match, which TryParse
         // rejects, as it does digits too large for an int.
         var regex = new Regex("[0-9]+$");
         var docstr = regex.Match(hyperlink.Target).Value;

         return int.TryParse(docstr, out documentId);
      }

      #endregion

      /// <summary>
      ///   Wraps a Hyperlink node in Word document.
      /// </summary>
      internal class Hyperlink
      {
         #region Constructors and Agumented

         /// <summary>
         ///   Initializes a new instance of the <see cref="Hyperlink" /> class. Expects that Node is FieldStart, which contains
         ///   field of type FieldHyperlink.
         /// </summary>
         internal Hyperlink(FieldStart fieldStart)
         {
            if (fieldStart == null)
            {
               throw new ArgumentNullException("fieldStart");
            }

            if (!fieldStart.FieldType.Equals(FieldType.FieldHyperlink))
            {
               throw new ArgumentException("Field start type must be FieldHyperlink.");
            }

            mFieldStart = fieldStart;
            // The separator divides the field code from the displayed result and the field end
            // closes the field; both are looked for only among later siblings under the same
            // parent.
            mFieldSeparator = FindNextSibling(mFieldStart, NodeType.FieldSeparator);
            if (mFieldSeparator == null)
            {
               throw new InvalidOperationException("Cannot find field separator.");
            }

            mFieldEnd = FindNextSibling(mFieldSeparator, NodeType.FieldEnd);

            // Extract field code.
            string fieldCode = GetTextSameParent(mFieldStart.NextSibling, mFieldSeparator);
            // The field code, the text between the FieldStart and the separator, is trimmed and
            // matched with gRegex; group 2 is the quoted target, and when the pattern does not
            // match the target becomes an empty string.
            var match = gRegex.Match(fieldCode.Trim());

            mTarget = match.Groups[2].Value;
         }

         #endregion

         /// <summary>
         ///   Escapes backslashes in the given path.
         /// </summary>
         /// <param name="original">original path</param>
         public static string Path(string original)
         {
            // Any run of one to three backslashes followed by another character is padded to four
            // backslashes; a run of four or more, or a run at the end of the string, is copied as
            // is. Tracing "Attachments\7.a.doc": the backslash starts a run of 1 and is appended,
            // then at '7' the loop adds three more, giving four backslashes before '7'.
            var sb = new StringBuilder();
            var numSlashesInCurrentRun = 0;
            var inSlashRun = false;

            for (var i = 0; i < original.Length; ++i)
            {
               if (!inSlashRun && ( original[i] == '\\' ))
               {
                  inSlashRun = true;
                  numSlashesInCurrentRun = 1;
               }
               else if (inSlashRun && ( original[i] == '\\' ))
               {
                  ++numSlashesInCurrentRun;
               }

               else if (inSlashRun && !( original[i] == '\\' ))
               {
                  inSlashRun = false;

                  // Need to duplicate any extra slashes to make sure we have effectively
                  // printed 2 slashes for each original slash (plus one final '\' below).
                  for (var numNeededSlashes = numSlashesInCurrentRun + 1; numNeededSlashes <= 4; ++numNeededSlashes)
                  {
                     sb.Append('\\');
                  }
               }

               // Print the character at the current position.
               sb.Append(original[i]);
            }

            return sb.ToString();
         }

         #region Properties

         internal string Name
         {
            // The displayed text is the concatenated Run nodes between the separator and the field
            // end; other node types there are skipped.
            get => GetTextSameParent(mFieldSeparator, mFieldEnd, true);

            set
            {
               // Assumes the first node after the separator is a Run: it receives the whole new
               // text, and every later node up to the field end is removed, so formatting carried
               // by later runs is dropped.
               var run = (Run)mFieldSeparator.NextSibling;
               run.Text = value;

               RemoveSameParent(run.NextSibling, mFieldEnd);
            }
         }

         internal string Target
         {
            get => mTarget;

            set
            {
               // Setting Target rewrites the field code at once, so the Word document changes as
               // soon as the property is assigned.
               mTarget = value;

               UpdateFieldCode();
            }
         }

         #endregion

         #region Methods

         private void UpdateFieldCode()
         {
            // The whole field code becomes HYPERLINK "target" in the first run after the
            // FieldStart, and every node after it up to the separator is removed, so a \l switch
            // or other parts of the old code are not kept.
            var newText = ( (Run)mFieldStart.NextSibling ).Text = string.Format("HYPERLINK \"{0}\"", mTarget);

            RemoveSameParent(mFieldStart.NextSibling.NextSibling, mFieldSeparator);
         }

         private static Node FindNextSibling(Node startNode, NodeType nodeType)
         {
            // The walk includes startNode itself and returns null when no node of that type
            // follows.
            for (var curNode = startNode; curNode != null; curNode = curNode.NextSibling)
            {
               if (curNode.NodeType.Equals(nodeType))
               {
                  return curNode;
               }
            }

            return null;
         }

         /// <summary>
         ///   Gets text between startNode and endNode. Nodes are expected to have the same parent.
         /// </summary>
         /// <param name="startNode">Start node.</param>
         /// <param name="endNode">End node.</param>
         /// <param name="runsOnly">Whether consider runs only.</param>
         private static string GetTextSameParent(Node startNode, Node endNode, bool runsOnly = false)
         {
            // A null endNode skips the parent check.
            if (endNode != null && !startNode.ParentNode.Equals(endNode.ParentNode))
            {
               throw new ArgumentException("Start and end nodes are expected to have the same parent.");
            }

            var sb = new StringBuilder();

            // The loop stops only on reaching endNode, so endNode has to be a later sibling of
            // startNode.
            for (var node = startNode; !node.Equals(endNode); node = node.NextSibling)
            {
               if (runsOnly && !( node is Run ))
                  continue;

               sb.Append(node.GetText());
            }

            return sb.ToString();
         }

         /// <summary>
         ///   Removes nodes between start and end nodes. Method expects that nodes are siblings and located on the same level.
         /// </summary>
         /// <param name="startNode">Start node.</param>
         /// <param name="endNode">End node.</param>
         private static void RemoveSameParent(Node startNode, Node endNode)
         {
            if (endNode != null && !startNode.ParentNode.Equals(endNode.ParentNode))
            {
               throw new ArgumentException("Start and end nodes are expected to have the same parent.");
            }

            var curNode = startNode;

            // The next sibling is read before Remove because a removed node no longer links to its
            // former siblings; a null endNode removes everything to the end of the parent.
            while (curNode != null && !( curNode.Equals(endNode) ))
            {
               var nextSibling = curNode.NextSibling;
               curNode.Remove();
               curNode = nextSibling;
            }
         }

         #endregion

         #region Fields

         /// <summary>
         /// Matches a first word, whitespace, an optional empty "" pair, an optional \l switch in
         /// group 1, and then the quoted target in group 2, which cannot contain a quote.
         /// </summary>
         private static readonly Regex gRegex = new Regex(@"\S+\s+(?:""""\s+)?(\\l\s+)?""([^""]+)""");
         private readonly Node mFieldEnd;
         private readonly Node mFieldSeparator;
         private readonly Node mFieldStart;
         private bool mIsLocal;
         private string mTarget;

         #endregion
      }

      #endregion
   }
}

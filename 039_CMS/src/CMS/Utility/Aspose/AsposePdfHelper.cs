/*
 * Converts files to PDF and password-protects PDFs using Aspose libraries, through a single
 * instance reached via Instance. GeneratePDFFromFile picks a path by file type. Word formats and
 * text files go to DocumentConvert.WordToPDF, spreadsheets are converted through Aspose.Cells, and
 * existing PDFs are copied. EncryptPdf prompts for a password when none is given. It then writes
 * an AES-256 encrypted copy with restricted permissions to a temp path built by GetTempFilename.
 */
namespace CMS.Utility.Aspose
{
    using System;
    using System.Windows.Forms;

    using CMS.Archive;
    using CMS.Business.Doc;
    using CMS.Business.Util;
    using CMS.Ui.Util;

    using global::Aspose.Cells;
    using global::Aspose.Pdf;
    using global::Aspose.Pdf.Facades; 

    public class AsposePdfHelper
    {
        /// <summary>
        /// Set by the static initializer before the class is first used, so the private constructor
        /// runs once per application domain.
        /// </summary>
        private static AsposePdfHelper instance = new AsposePdfHelper();

        public static AsposePdfHelper Instance
        {
            get { return instance; }
        }

        private AsposePdfHelper()
        {
            this.InitialiseLicense();
        }

        #region public methods

        private void InitialiseLicense()
        {
            
        }

        /// <summary>
        /// Generates a pdf from the original file.
        /// Not appropriate for converting emails.
        /// </summary>
        /// <param name="originalFile">the original file to convert</param>
        /// <param name="pdfFile">the pdf file to save to</param>
        /// <returns></returns>
        public bool GeneratePDFFromFile(string originalFile, string pdfFile)
        {
            // Microsoft Word document file
            if (DocumentTypeManager.Instance.IsDocumentType(originalFile, DocumentExtension.DOC) || 
                DocumentTypeManager.Instance.IsDocumentType(originalFile, DocumentExtension.DOCX) || DocumentTypeManager.Instance.IsDocumentType(originalFile, DocumentExtension.DOCM) ||
                DocumentTypeManager.Instance.IsDocumentType(originalFile, DocumentExtension.RTF) ||
                string.Compare(FileSystemLayer.GetExtension(originalFile), ".rtf", true) == 0 ||
                string.Compare(FileSystemLayer.GetExtension(originalFile), ".txt", true) == 0)
            {
                    
                // Word formats are matched through DocumentTypeManager, and .rtf and .txt also by
                // a case-insensitive extension check. Exceptions from this conversion are not
                // caught here and reach the caller.
                DocumentConvert.WordToPDF(originalFile, pdfFile);
                return true;
            }
            // microsoft excel file ext types-------
            else if (DocumentTypeManager.Instance.IsDocumentType(originalFile, DocumentExtension.XLS) || 
                    DocumentTypeManager.Instance.IsDocumentType(originalFile, DocumentExtension.XLSX) || DocumentTypeManager.Instance.IsDocumentType(originalFile, DocumentExtension.XLSB) ||
                    DocumentTypeManager.Instance.IsDocumentType(originalFile, DocumentExtension.XLSM))
            {

                // Spreadsheet failures are logged inside GeneratePDFFromExcel and come back as
                // false.
                return this.GeneratePDFFromExcel(originalFile, pdfFile);
            }
            else if (DocumentTypeManager.Instance.IsDocumentType(originalFile, DocumentExtension.PDF))
            {
                try
                {
                    // already a pdf... just filecopy it to save...
                    FileSystemLayer.FileCopy(originalFile, pdfFile);
                    return true;
                }
                catch (Exception)
                {

                    // A failed copy returns false without logging.
                    return false;
                }
            }

            // Any file type not matched above returns false.
            return false;
        }

        private bool GeneratePDFFromExcel(string excelFile, string pdfFile)
        {
            try
            {
                // Aspose.Cells loads the workbook and saves it straight to PDF format.
                var workbook = new Workbook(excelFile);
                workbook.Save(pdfFile, global::Aspose.Cells.SaveFormat.Pdf);
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error("Failed to convert to pdf - " + excelFile, e);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Encrypts the pdf file to a temp pdf file.
        /// </summary>
        /// <param name="filename">the file to encrypt</param>
        /// <param name="progressDialog">the progress dialog to wait for</param>
        /// <param name="password">the optional password to use for encryption - else shows dialog</param>
        /// <returns>the encrypted temp file path</returns>
        public string EncryptPdf(string filename, IProgressCallback progressDialog, string password = "")
        {
            // we only encrypt pdfs - all other doc types - we just return the filename for now!
            if (string.Compare(FileSystemLayer.GetExtension(filename), ".pdf", true) != 0)
            {
                // Non-PDF input comes back unchanged, so the caller gets its original path.
                return filename;
            }

            var passwordWizard = new SecurePDFForm();

            passwordWizard.StartPosition = FormStartPosition.CenterParent;

            if (password == "")
            {
                // progressDialog is cast with as, so a callback that is not a window shows the
                // dialog without an explicit owner. Cancelling or confirming an empty password
                // returns null, which callers can tell apart from the unchanged-path results.
                if (passwordWizard.ShowDialog(progressDialog as IWin32Window) == DialogResult.Cancel || passwordWizard.Password == "")
                {
                    return null;
                }
            }
            else
            {
                // A supplied password skips the dialog; the form only carries it to the encryption
                // call.
                passwordWizard.Password = password;
            }

            try
            {
                var tempDocPath = this.GetTempFilename(filename);

                var secure = new PdfFileSecurity(new Document(filename));

                // Starts from ForbidAll and switches on only printing, annotation changes and form
                // fill-in; copying, assembly, content changes and screen readers stay off.
                DocumentPrivilege blockDocPriv = DocumentPrivilege.ForbidAll;
                blockDocPriv.AllowAssembly = false;
                blockDocPriv.AllowCopy = false;
                blockDocPriv.AllowModifyContents = false;
                blockDocPriv.AllowScreenReaders = false;
                blockDocPriv.ChangeAllowLevel = 0;
                blockDocPriv.CopyAllowLevel = 0;

                blockDocPriv.AllowPrint = true;
                blockDocPriv.PrintAllowLevel = 2;

                blockDocPriv.AllowModifyAnnotations = true;
                blockDocPriv.AllowFillIn = true;
                blockDocPriv.ChangeAllowLevel = 2;

                // The owner password is generated randomly for each call, so it cannot be
                // recomputed later.
                secure.EncryptFile(passwordWizard.Password, GenerateOwnerPassword(), blockDocPriv, KeySize.x256, Algorithm.AES);
                // Writes the encrypted result to the temp path; the source file is left as it was.
                secure.Save(tempDocPath);

                return tempDocPath;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                // On any failure the error is logged and the original path returned, the same
                // result as for non-PDF input.
                return filename;
            }
        }

        public string GetTempFilename(string filename)
        {
            // Uses the path FileSystemLayer.GetTempPath gives for a fresh GUID, plus the source
            // name with a .pdf extension; e.g. contract.docx gives contract.pdf in that folder.
            var tempFolder = FileSystemLayer.GetTempPath(System.Guid.NewGuid().ToString());
            return FileSystemLayer.CombinePaths(tempFolder, FileSystemLayer.GetFileNameWithoutExtension(filename) + ".pdf");
        }

        private static string GenerateOwnerPassword()
        {
            // 32 bytes from the cryptographic random generator, Base64-encoded into a 44-character
            // string.
            var bytes = new byte[32];
            using (var rng = new System.Security.Cryptography.RNGCryptoServiceProvider())
            {
                rng.GetBytes(bytes);
            }

            return Convert.ToBase64String(bytes);
        }

        #endregion public methods
    }
}

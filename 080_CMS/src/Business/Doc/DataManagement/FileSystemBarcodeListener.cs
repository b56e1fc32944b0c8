/*
 * Reads barcodes from PDF and TIFF files dropped into a watched directory and hands the decoded
 * texts to plug-in consumers. The constructor loads every IFileSystemBarcodeListenerConsumer
 * plug-in once and sorts them with FileSystemBarcodeListenerConsumerComparer. Consume filters by
 * extension, then calls GetBarcodeData to split the file into page images and read them. It offers
 * the distinct texts to the consumers in sorted order. Any exception on that path is logged, and
 * the file is reported as not consumed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Aspose.BarCodeRecognition;
using CMS.Business.Doc;
using CMS.Business.Doc.Transfer;
using CMS.Business.PDF;
using CMS.Business.Plugin;
using CMS.Business.Tiff;
using CMS.Business.Util;
using CMS.Config;

namespace CMS.Business.Doc.DataManagement
{
    public class FileSystemBarcodeListener : IFileSystemListener
    {
        #region Constants

        public const string CMS_LISTENER_BARCODE_SUPPORTED = "cms.listener.barcode.supported";
        public const bool CMS_LISTENER_BARCODE_SUPPORTED_DEFAULT = false;

        #endregion Constants

        #region Private

        /// <summary>
        /// Filled once by the constructor and only read afterwards; the sorted order decides which
        /// consumer gets the first chance at a file.
        /// </summary>
        private List<IFileSystemBarcodeListenerConsumer> consumers = null;

        #endregion Private

        public FileSystemBarcodeListener()
        {
            PluginManager manager = new PluginManager();
            manager.PluginType = typeof(IFileSystemBarcodeListenerConsumer);
            manager.InterfacePlugin = true;

            this.consumers = new List<IFileSystemBarcodeListenerConsumer>((IFileSystemBarcodeListenerConsumer[])manager.GetPlugins().ToArray(typeof(IFileSystemBarcodeListenerConsumer)));

            this.consumers.Sort(new FileSystemBarcodeListenerConsumerComparer());
        }

        #region IFileSystemListener Members

        /// <summary>
        /// Gets the priority of this listener.
        /// </summary>
        public int Priority
        {
            get { return FileSystemListenerConstants.PRIORITY_LEVEL1; }
        }

        public bool Exclusive
        {
            get { return true; }
        }

        public bool Consume(string filename, string listenDirectory)
        {
            // With no plug-ins loaded, the file is left for other listeners without being opened.
            if (this.consumers == null || this.consumers.Count == 0)
            {
                return false;
            }

            try
            {
                if (!this.IsCompatible(filename))
                {
                    return false;
                }

                List<string> data = this.GetBarcodeData(filename);

                // A file with no readable barcode on any page is not consumed, so other listeners
                // can still take it.
                if (data == null || data.Count == 0)
                {
                    return false;
                }

                foreach (IFileSystemBarcodeListenerConsumer c in this.consumers)
                {
                    // A consumer that accepts the file but is not exclusive lets the loop go on to
                    // the next one. Only an accepting exclusive consumer ends the loop with true,
                    // so if every acceptor is non-exclusive the method still returns false.
                    if (c.Consume(filename, listenDirectory, data))
                    {
                        if (c.Exclusive)
                        {
                            return true;
                        }
                    }
                }

                return false;
            }
            catch (Exception exc)
            {
                CMSLogger.Logger.Error(exc);
                return false;
            }
        }

        private bool IsCompatible(string filename)
        {
            // The lower-cased extension is compared, so "scan.PDF" and "page.TIF" pass while
            // ".jpg" does not.
            string ext = FileSystemLayer.GetExtension(filename).ToLower();
            return ext.Equals(".pdf") || ext.Equals(".tif") || ext.Equals(".tiff");
        }

        /// <summary>
        /// Is this feature supported?
        /// </summary>
        public bool IsSupported
        {
            get
            {
                return CMSConfigurationSettings.GetConfigBoolean(FileSystemBarcodeListener.CMS_LISTENER_BARCODE_SUPPORTED, FileSystemBarcodeListener.CMS_LISTENER_BARCODE_SUPPORTED_DEFAULT);
            }
        }

        #endregion IFileSystemListener Members

        private List<string> GetBarcodeData(string filename)
        {
            // Builds the set of symbologies to look for from a ';'-separated list of
            // BarCodeReadType names. Code128_A is always included because the loop ORs into it, so
            // a setting naming two types gives Code128_A plus both. A name Enum.Parse does not
            // know throws, which Consume logs and treats as not consumed.
            string[] barcodeList = CMSConfigurationSettings.GetConfigString("cms.barcode.formats", BarCodeReadType.Code128_A.ToString()).Split(';');
            BarCodeReadType barcodeType = BarCodeReadType.Code128_A;

            foreach (string i in barcodeList)
            {
                barcodeType |= (BarCodeReadType)Enum.Parse(typeof(BarCodeReadType), i.Trim());
            }

            string tempPath = string.Empty;

            // The lock serialises temp path creation among threads sharing this listener instance,
            // and the Guid gives each call its own directory.
            lock (this)
            {
                tempPath = FileSystemLayer.GetTempPath(Guid.NewGuid().ToString());
            }

            // PDFs go through PDFImageParser and everything else, which after IsCompatible means
            // TIFFs, through TiffImageParser. Both write page images under tempPath and return
            // their paths.
            List<string> tempFiles = FileSystemLayer.GetExtension(filename).ToLower() == ".pdf" ? PDFImageParser.Instance.Parse(filename, tempPath, null) : TiffImageParser.Instance.Parse(filename, tempPath);
            List<string> barcodeResultList = new List<string>();

            for (int j = 0; j < tempFiles.Count; j++)
            {
                CMSLogger.Logger.Debug(MethodInfo.GetCurrentMethod().ReflectedType.Name + "." + MethodInfo.GetCurrentMethod().Name + " - Created temp file '" + tempFiles[j] + "'");

                try
                {
                    BarCodeReader codeReader = new BarCodeReader(tempFiles[j], barcodeType);

                    // Read is called once per image, so at most one barcode per page is taken.
                    // Pages yielding the same text add it once only: pages reading A, A, B give
                    // [A, B] in first-seen order.
                    if (codeReader.Read())
                    {
                        string code = codeReader.GetCodeText();
                        if (!barcodeResultList.Contains(code))
                        {
                            barcodeResultList.Add(code);
                        }
                    }

                    codeReader.Close();
                }
                catch (Exception exc)
                {
                    // A failure on one page is logged, and the remaining pages are still read.
                    CMSLogger.Logger.Error(exc);
                }
            }

            // Removes the page images and their directory recursively once every page has been
            // tried.
            FileSystemLayer.DeleteDirectory(tempPath, true);

            return barcodeResultList;
        }

    }
}

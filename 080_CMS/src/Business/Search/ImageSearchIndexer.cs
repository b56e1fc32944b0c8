/*
 * Supplies OCR text for image files, listing as its supported extensions whatever the OCR engine
 * reports at construction when OCR is available, otherwise an empty list.
 */
using System;
using System.Collections.Generic;
using GdPicture12;

namespace CMS.Business.Search
{
    [Serializable]
    public class ImageSearchIndexer : IFileIndexer
    {
        private List<string> _extensions = new List<string>();

        public ImageSearchIndexer()
        {
            if (OCRComponent.Instance.IsOCRAvailable())
            {

                _extensions = OCRComponent.Instance.OCR.SupportExtensions;
            }
        }

        public List<string> SupportedExtensions
        {
            get
            {
                return _extensions;
            }
        }
        public int GetPageCount(string filePath)
        {
            return 1;
        }

        public string GetContent(string filePath, string documentName, ref bool altered) 
        {
            // The cms.search.ocr.imagefiles setting, default true, turns image OCR off; altered is
            // never changed here.
            if (!CMS.Config.CMSConfigurationSettings.GetConfigBoolean("cms.search.ocr.imagefiles", true))
            {
                return string.Empty;
            }

            if (OCRComponent.Instance.IsOCRAvailable())
            {
                return OCRComponent.Instance.OCR.ExtractText(filePath);
            }
            else
                return string.Empty;
        }
    }
}

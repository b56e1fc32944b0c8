/*
 * Extracts searchable text from Excel workbooks with Aspose.Cells for the .xls, .xlt, .xlsx, .xltx
 * and .xlsm extensions. GetContent joins every non-null cell value of every worksheet with spaces,
 * and GetPageCount reports the worksheet count as the page count. Both return an empty or zero
 * result after any failure instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Aspose.Cells;

namespace CMS.Business.Search
{
    [Serializable]
    public class MSExcelSearchIndexer : IFileIndexer
    {
        private List<string> _extensions = new List<string>();

        public MSExcelSearchIndexer()
        {
            _extensions = new List<string>();
            _extensions.Add(".xls");
            _extensions.Add(".xlt");
            _extensions.Add(".xlsx");
            _extensions.Add(".xltx");
            _extensions.Add(".xlsm");
        }

        public List<string> SupportedExtensions
        {
            get { return _extensions; }
        }

        public int GetPageCount(string filePath)
        {
            try
            {
                // Counting pages opens the whole workbook, so the cms.getexcel.pagecounts setting,
                // true when absent, can turn it off; when it is off, the count is 0.
                if (Configuration.ConfigurationMgmtSessionSingleton.Session.GetConfigBoolean("cms.getexcel.pagecounts", true))
                {
                    Workbook workbook = new Workbook(filePath);
                    if (workbook == null)
                    {
                        Util.CMSLogger.Logger.Warn("FileDocument.SearchContent - workbook cannot be null.");
                        return 0;
                    }

                    return workbook.Worksheets.Count;
                }
                else
                {
                    return 0;
                }
            }
            catch
            {
                // Any failure, including reading the setting, gives 0 without logging.
                return 0;
            }
        }

        public string GetContent(string filePath, string documentName, ref bool altered)
        {
            try
            {
                string search = string.Empty;
                Workbook workbook = new Workbook(filePath);

                if (workbook == null)
                {
                    Util.CMSLogger.Logger.Warn( "FileDocument.SearchContent - workbook cannot be null.");
                    return string.Empty;
                }

                StringBuilder sb = new StringBuilder();

                // Values are appended worksheet by worksheet in the order the Cells collection
                // enumerates them, each followed by a space; a sheet with cells 1 and "x" adds "1
                // x ".
                foreach (Worksheet worksheet in workbook.Worksheets)
                {
                    foreach (Cell cell in worksheet.Cells)
                    {
                        if (cell == null || cell.Value == null)
                        {
                            continue;
                        }

                        sb.Append(cell.Value.ToString());
                        sb.Append(" ");
                    }
                }

                search = sb.ToString();

                return search;
            }
            catch ( Exception ex)
            {
                Util.CMSLogger.Logger.Error(ex);
                return string.Empty;
            }
        }


    }
}

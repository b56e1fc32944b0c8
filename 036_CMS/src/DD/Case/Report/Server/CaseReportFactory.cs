/*
 * Writes a case report query result to a file, and only the Excel format produces output. The
 * Excel path puts the attribute names in a header row. It then writes each result row below it,
 * turning every field into a string. Fields whose attribute name has an entry in
 * dateDisplayFormats are formatted as dates with that pattern.
 */
using System;
using System.Collections.Generic;
using CMS.DD.Case.Report.Shared;
using Aspose.Cells;
using CMS.Business.Util;

namespace CMS.DD.Case.Report.Server
{
    public class CaseReportFactory
    {
        /// <summary>
        /// Any format other than EXCEL falls to the default branch, so no file is written.
        /// </summary>
        public static void GenerateReport(ICaseReportQueryResult dataResult, CaseReportFormat format, string saveToLocation, List<string> attributeNames, Dictionary<string, string> dateDisplayFormats)
        {
            switch (format)
            {
                case CaseReportFormat.EXCEL:
                    GenerateExcelReport(
                        dataResult,
                        saveToLocation,
                        attributeNames,
                        dateDisplayFormats);
                    break;
                default:
                    break;
            }
        }

        private static void GenerateExcelReport(
            ICaseReportQueryResult dataResult,
            string saveToLocation,
            List<string> attributeNames,
            Dictionary<string, string> dateDisplayFormats)
        {
            Workbook workbook = new Workbook();
            Worksheet sheet = workbook.Worksheets[0];

            int rowIndex = 0;
            int colIndex = 0;

            // Create Attribute Caption Header Row
            foreach (var attributeName in attributeNames)
            {
                // Captions fill row 0 from left to right, which is why data rows start at row 1.
                sheet.Cells[rowIndex, colIndex].PutValue(attributeName);
                colIndex++;
            }

            rowIndex = 1;

            // populate query result data into Excel
            foreach (var row in dataResult.Rows)
            {
                colIndex = 0;

                // Fields are matched to attribute names by position, so the field in column
                // colIndex of every row is looked up under attributeNames[colIndex].
                foreach (var field in row)
                {
                    string value = string.Empty;

                    if (field == null)
                    {
                        value = string.Empty;
                    }
                    else if (field is decimal)
                    {
                        // A decimal whose attribute has a display format is treated as an encoded
                        // date and converted through DateTimeUtil.ToDateTime before formatting.
                        // Without a format it is written as plain number text.
                        if (dateDisplayFormats.ContainsKey(attributeNames[colIndex]))
                        {
                            string dateFormat = dateDisplayFormats[attributeNames[colIndex]];
                            value = DateTimeUtil.ToDateTime((decimal)field).ToString(dateFormat);
                        }
                        else
                        {
                            value = field.ToString();
                        }
                    }
                    else if (field is DateTime)
                    {
                        if (dateDisplayFormats.ContainsKey(attributeNames[colIndex]))
                        {
                            string dateFormat = dateDisplayFormats[attributeNames[colIndex]];
                            value = ((DateTime)field).ToString(dateFormat);
                        }
                        else
                        {
                            // With no configured pattern, dates use month/day/year with a 12-hour
                            // clock and an AM/PM designator.
                            value = ((DateTime)field).ToString("MM/dd/yyyy hh:mm:ss tt");
                        }
                    }
                    else
                    {
                        value = field.ToString();
                    }

                    // Every value is written as a string, including numbers and dates, so the
                    // sheet holds text cells rather than typed values.
                    sheet.Cells[rowIndex, colIndex].PutValue(value);
                    colIndex++;
                }

                rowIndex++;
            }

            workbook.Save(saveToLocation);
        }
    }
}

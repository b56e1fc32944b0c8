using System;

namespace CMS.Ui.Reports
{
    /// <summary>
    /// Spreadsheet column letters by zero-based column index: EXCELMAP[0] is "A", EXCELMAP[3]
    /// "D", EXCELMAP[26] "AA".
    /// </summary>
    public static class ExcelCellInfo
    {
        public static readonly string[] EXCELMAP = ColumnNames(256);

        private static string[] ColumnNames(int count)
        {
            string[] names = new string[count];
            for (int i = 0; i < count; i++)
            {
                names[i] = i < 26 ? ((char)('A' + i)).ToString() : names[i / 26 - 1] + (char)('A' + i % 26);
            }
            return names;
        }
    }
}

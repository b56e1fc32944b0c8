/*
 * Holds the four cell texts of one table of contents row, which CreateTableRow turns into cells,
 * skipping Number or Date when the format omits that column.
 */
using CMS.Business.Doc.Booklet;

namespace CMS.Business.Brief
{
    public class TocRowData
    {
        public TocRowData(string number, string title, string date, string pageNumber)
        {
            Number = number;
            Title = title;
            Date = date;
            PageNumber = pageNumber;
        }

        public string Number { get; set; }
        public string Title { get; set; }
        public string Date { get; set; }
        public string PageNumber { get; set; }
    }

}

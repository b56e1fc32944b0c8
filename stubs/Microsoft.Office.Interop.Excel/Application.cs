// Stand-in for Microsoft.Office.Interop.Excel (Excel's interop types). Excel is a host that is not here: an
// Application is only ever handed in by Excel to the add-in that it loads, so only the members the add-in
// reads are declared, with no COM.
namespace Microsoft.Office.Interop.Excel
{
    public interface Workbook
    {
        string FullName { get; }

        bool ReadOnly { get; }
    }

    public interface Application
    {
        Workbook ActiveWorkbook { get; }
    }
}

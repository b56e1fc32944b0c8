// Stand-in for Aspose.Cells (a paid library, not used here): workbooks, worksheets and cells as the
// parts call them. Opening, reading, writing, saving and formula evaluation hand on to NPOI
// (.xls through HSSF, .xlsx through XSSF, .csv read as text); saving as PDF is a conversion engine
// and is not rebuilt.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;

namespace Aspose.Cells
{
    /// <summary>Accepts whatever licence it is given and does nothing else.</summary>
    public class License
    {
        public void SetLicense(string licenseName) { }
        public void SetLicense(Stream stream) { }
    }

    public enum LoadFormat { Auto, CSV, Csv = CSV, Excel97To2003, Xlsx, TabDelimited }

    public enum SaveFormat { Auto, CSV, Csv = CSV, Excel97To2003, Xlsx, Pdf, Text, TabDelimited, Html }

    public enum FileFormatType { Default, CSV, Excel97To2003, Xlsx, Pdf, TabDelimited }

    public class LoadOptions
    {
        public LoadOptions() { }
        public LoadOptions(LoadFormat loadFormat) { LoadFormat = loadFormat; }
        public LoadFormat LoadFormat { get; set; }
    }

    public class SaveOptions
    {
        public SaveFormat SaveFormat { get; set; }
    }

    /// <summary>PDF output is rendering: kept as an option, the workbook itself is not rendered.</summary>
    public class PdfSaveOptions : SaveOptions
    {
        public PdfSaveOptions() { SaveFormat = SaveFormat.Pdf; }
        public PdfSaveOptions(SaveFormat saveFormat) { SaveFormat = saveFormat; }
        public bool OnePagePerSheet { get; set; }
        public bool AllColumnsInOnePagePerSheet { get; set; }
        public int PageIndex { get; set; }
        public int PageCount { get; set; }
    }

    public class Workbook
    {
        internal IWorkbook Book;
        private WorksheetCollection worksheets;
        private readonly Dictionary<string, ICellStyle> styles = new Dictionary<string, ICellStyle>();

        public Workbook()
        {
            Book = new XSSFWorkbook();
            Book.CreateSheet("Sheet1");
        }

        public Workbook(string file) : this(file, new LoadOptions(LoadFormat.Auto)) { }

        public Workbook(string file, LoadOptions loadOptions)
        {
            using (var stream = File.OpenRead(file))
                Load(stream, loadOptions.LoadFormat == LoadFormat.Auto && IsCsv(file) ? LoadFormat.CSV : loadOptions.LoadFormat);
        }

        public Workbook(Stream stream) { Load(stream, LoadFormat.Auto); }

        public Workbook(Stream stream, LoadOptions loadOptions) { Load(stream, loadOptions.LoadFormat); }

        private static bool IsCsv(string file)
        {
            var ext = Path.GetExtension(file).ToLowerInvariant();
            return ext == ".csv" || ext == ".txt";
        }

        private void Load(Stream stream, LoadFormat format)
        {
            if (format == LoadFormat.CSV || format == LoadFormat.TabDelimited)
            {
                Book = new XSSFWorkbook();
                var sheet = Book.CreateSheet("Sheet1");
                var reader = new StreamReader(stream, Encoding.UTF8, true);
                string line;
                int r = 0;
                while ((line = reader.ReadLine()) != null)
                {
                    var row = sheet.CreateRow(r++);
                    var fields = SplitLine(line, format == LoadFormat.CSV ? ',' : '\t');
                    for (int c = 0; c < fields.Count; c++)
                        new Cell(this, sheet, row.RowNum, c).PutValue(fields[c], true);
                }
                return;
            }
            Book = WorkbookFactory.Create(stream);
        }

        /// <summary>Splits one CSV line; quoted fields may hold the separator and doubled quotes.</summary>
        private static List<string> SplitLine(string line, char separator)
        {
            var fields = new List<string>();
            var field = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < line.Length; i++)
            {
                char ch = line[i];
                if (quoted)
                {
                    if (ch == '"' && i + 1 < line.Length && line[i + 1] == '"') { field.Append('"'); i++; }
                    else if (ch == '"') quoted = false;
                    else field.Append(ch);
                }
                else if (ch == '"') quoted = true;
                else if (ch == separator) { fields.Add(field.ToString()); field.Clear(); }
                else field.Append(ch);
            }
            fields.Add(field.ToString());
            return fields;
        }

        public WorksheetCollection Worksheets
        {
            get { return worksheets ?? (worksheets = new WorksheetCollection(this)); }
        }

        public DataSorter DataSorter { get; } = new DataSorter();

        public Style CreateStyle() { return new Style(); }

        /// <summary>Evaluates every formula of the workbook and keeps the results in their cells.</summary>
        public void CalculateFormula(bool ignoreError)
        {
            var evaluator = Book.GetCreationHelper().CreateFormulaEvaluator();
            for (int s = 0; s < Book.NumberOfSheets; s++)
                foreach (IRow row in Book.GetSheetAt(s))
                    foreach (var cell in row.Cells)
                    {
                        if (cell.CellType != CellType.Formula) continue;
                        try { evaluator.EvaluateFormulaCell(cell); }
                        catch (Exception)
                        {
                            if (!ignoreError) throw;
                            cell.SetCellErrorValue(FormulaError.NAME.Code);
                        }
                    }
        }

        public void CalculateFormula() { CalculateFormula(false); }

        public void Save(string fileName) { Save(fileName, FormatOf(fileName)); }

        public void Save(string fileName, SaveFormat saveFormat)
        {
            using (var stream = File.Create(fileName))
                Save(stream, saveFormat);
        }

        public void Save(string fileName, SaveOptions saveOptions) { Save(fileName, saveOptions.SaveFormat); }

        public void Save(Stream stream, SaveFormat saveFormat)
        {
            switch (saveFormat)
            {
                case SaveFormat.CSV:
                case SaveFormat.Text:
                case SaveFormat.TabDelimited:
                    WriteText(stream, saveFormat == SaveFormat.CSV ? "," : "\t");
                    break;
                case SaveFormat.Pdf:
                case SaveFormat.Html:
                    // Rendering a workbook is an engine that is not rebuilt: the text of the cells is written.
                    WriteText(stream, "\t");
                    break;
                case SaveFormat.Excel97To2003:
                    AsBook(false).Write(stream, true);
                    break;
                default:
                    AsBook(true).Write(stream, true);
                    break;
            }
        }

        public void Save(Stream stream, SaveOptions saveOptions) { Save(stream, saveOptions.SaveFormat); }

        private static SaveFormat FormatOf(string fileName)
        {
            switch (Path.GetExtension(fileName).ToLowerInvariant())
            {
                case ".xls": return SaveFormat.Excel97To2003;
                case ".csv": return SaveFormat.CSV;
                case ".txt": return SaveFormat.TabDelimited;
                case ".pdf": return SaveFormat.Pdf;
                case ".htm":
                case ".html": return SaveFormat.Html;
                default: return SaveFormat.Xlsx;
            }
        }

        private void WriteText(Stream stream, string separator)
        {
            var writer = new StreamWriter(stream, new UTF8Encoding(false));
            var sheet = Book.GetSheetAt(0);
            for (int r = 0; r <= sheet.LastRowNum; r++)
            {
                var row = sheet.GetRow(r);
                var values = new List<string>();
                if (row != null)
                    for (int c = 0; c < row.LastCellNum; c++)
                    {
                        var text = new Cell(this, sheet, r, c).StringValue;
                        values.Add(separator == "," && (text.Contains(",") || text.Contains("\"")) ? "\"" + text.Replace("\"", "\"\"") + "\"" : text);
                    }
                writer.WriteLine(string.Join(separator, values));
            }
            writer.Flush();
        }

        /// <summary>The workbook in the requested file kind: itself, or a copy of its sheets, values, widths and merges.</summary>
        private IWorkbook AsBook(bool xlsx)
        {
            if ((Book is XSSFWorkbook) == xlsx) return Book;
            IWorkbook copy = xlsx ? new XSSFWorkbook() : new HSSFWorkbook();
            for (int s = 0; s < Book.NumberOfSheets; s++)
            {
                var from = Book.GetSheetAt(s);
                var to = copy.CreateSheet(from.SheetName);
                foreach (IRow row in from)
                {
                    var newRow = to.CreateRow(row.RowNum);
                    foreach (var cell in row.Cells)
                    {
                        var newCell = newRow.CreateCell(cell.ColumnIndex);
                        var type = cell.CellType == CellType.Formula ? cell.CachedFormulaResultType : cell.CellType;
                        if (type == CellType.Numeric) newCell.SetCellValue(cell.NumericCellValue);
                        else if (type == CellType.Boolean) newCell.SetCellValue(cell.BooleanCellValue);
                        else if (type == CellType.String) newCell.SetCellValue(cell.StringCellValue);
                        var format = cell.CellStyle.GetDataFormatString();
                        if (!string.IsNullOrEmpty(format) && format != "General")
                        {
                            var style = copy.CreateCellStyle();
                            style.DataFormat = copy.CreateDataFormat().GetFormat(format);
                            newCell.CellStyle = style;
                        }
                    }
                }
                for (int c = 0; c < 256; c++)
                    if (from.GetColumnWidth(c) != from.DefaultColumnWidth * 256) to.SetColumnWidth(c, Math.Min(from.GetColumnWidth(c), 255 * 256));
                for (int m = 0; m < from.NumMergedRegions; m++)
                    to.AddMergedRegion(from.GetMergedRegion(m));
            }
            return copy;
        }

        /// <summary>One NPOI cell style for each distinct Aspose style, shared by the cells that use it.</summary>
        internal ICellStyle StyleFor(Style style)
        {
            var key = style.Key();
            ICellStyle cellStyle;
            if (styles.TryGetValue(key, out cellStyle)) return cellStyle;
            cellStyle = Book.CreateCellStyle();
            var font = Book.CreateFont();
            font.IsBold = style.Font.IsBold;
            font.IsItalic = style.Font.IsItalic;
            if (style.Font.Size > 0) font.FontHeightInPoints = style.Font.Size;
            if (!string.IsNullOrEmpty(style.Font.Name)) font.FontName = style.Font.Name;
            cellStyle.SetFont(font);
            cellStyle.WrapText = style.IsTextWrapped;
            cellStyle.Alignment = style.HorizontalAlignment == TextAlignmentType.Center ? HorizontalAlignment.Center
                : style.HorizontalAlignment == TextAlignmentType.Right ? HorizontalAlignment.Right
                : style.HorizontalAlignment == TextAlignmentType.Left ? HorizontalAlignment.Left : HorizontalAlignment.General;
            if (!string.IsNullOrEmpty(style.Custom))
                cellStyle.DataFormat = Book.CreateDataFormat().GetFormat(style.Custom);
            else if (style.Number > 0)
                cellStyle.DataFormat = (short)style.Number;
            var color = style.ForegroundColor.IsEmpty || style.ForegroundColor.A == 0 ? style.BackgroundColor : style.ForegroundColor;
            if (!color.IsEmpty && color.A != 0)
            {
                if (cellStyle is XSSFCellStyle xssf)
                    xssf.SetFillForegroundColor(new XSSFColor(new[] { color.R, color.G, color.B }));
                else
                    cellStyle.FillForegroundColor = ((HSSFWorkbook)Book).GetCustomPalette().FindSimilarColor(color.R, color.G, color.B).Indexed;
                cellStyle.FillPattern = FillPattern.SolidForeground;
            }
            styles[key] = cellStyle;
            return cellStyle;
        }
    }

    public class WorksheetCollection : IEnumerable
    {
        private readonly Workbook workbook;
        private readonly List<Worksheet> sheets = new List<Worksheet>();

        internal WorksheetCollection(Workbook workbook)
        {
            this.workbook = workbook;
            for (int i = 0; i < workbook.Book.NumberOfSheets; i++)
                sheets.Add(new Worksheet(workbook, workbook.Book.GetSheetAt(i)));
        }

        public int Count { get { return sheets.Count; } }

        public Worksheet this[int index] { get { return sheets[index]; } }

        public Worksheet this[string name] { get { return sheets.Find(s => s.Name == name); } }

        public int Add()
        {
            Add("Sheet" + (sheets.Count + 1));
            return sheets.Count - 1;
        }

        public Worksheet Add(string name)
        {
            var sheet = new Worksheet(workbook, workbook.Book.CreateSheet(name));
            sheets.Add(sheet);
            return sheet;
        }

        /// <summary>The cells of a workbook-level name, such as "Sheet1!$B$2:$D$4".</summary>
        public Range GetRangeByName(string rangeName)
        {
            var name = workbook.Book.GetName(rangeName);
            if (name == null) return null;
            var area = new AreaReference(name.RefersToFormula, workbook.Book.SpreadsheetVersion);
            var first = area.FirstCell;
            var last = area.LastCell;
            var sheet = sheets.Find(s => s.Name == (first.SheetName ?? name.SheetName)) ?? sheets[0];
            return new Range(sheet, first.Row, first.Col, last.Row - first.Row + 1, last.Col - first.Col + 1);
        }

        public IEnumerator GetEnumerator() { return sheets.GetEnumerator(); }
    }

    public class Worksheet
    {
        internal readonly ISheet Sheet;
        private Cells cells;

        internal Worksheet(Workbook workbook, ISheet sheet)
        {
            Workbook = workbook;
            Sheet = sheet;
        }

        public Workbook Workbook { get; }

        public string Name
        {
            get { return Sheet.SheetName; }
            set { Workbook.Book.SetSheetName(Workbook.Book.GetSheetIndex(Sheet), value); }
        }

        public Cells Cells { get { return cells ?? (cells = new Cells(this)); } }

        public Charts.ChartCollection Charts { get; } = new Charts.ChartCollection();

        public void AutoFitColumns()
        {
            int last = 0;
            foreach (IRow row in Sheet) last = Math.Max(last, row.LastCellNum);
            for (int c = 0; c < last; c++) Sheet.AutoSizeColumn(c);
        }

        public void AutoFitColumn(int columnIndex) { Sheet.AutoSizeColumn(columnIndex); }

        public void AutoFitColumn(int columnIndex, int firstRow, int lastRow) { Sheet.AutoSizeColumn(columnIndex); }

        /// <summary>Row heights follow their content when the file is opened.</summary>
        public void AutoFitRows() { }

        public void FreezePanes(int row, int column, int freezedRows, int freezedColumns)
        {
            Sheet.CreateFreezePane(freezedColumns, freezedRows, column, row);
        }

        /// <summary>Copies the cell values of another worksheet into this one.</summary>
        public void Copy(Worksheet sourceSheet)
        {
            foreach (Cell cell in sourceSheet.Cells)
                Cells[cell.Row, cell.Column].PutValue(cell.Value);
        }
    }

    public class Cells : IEnumerable
    {
        private readonly Worksheet worksheet;

        internal Cells(Worksheet worksheet) { this.worksheet = worksheet; }

        public Cell this[int row, int column] { get { return new Cell(worksheet.Workbook, worksheet.Sheet, row, column); } }

        /// <summary>The index-th of the cells that hold something, row by row (the cells that Count counts).</summary>
        public Cell this[int index]
        {
            get
            {
                foreach (IRow row in worksheet.Sheet)
                {
                    foreach (ICell cell in row)
                    {
                        if (index-- == 0) return this[row.RowNum, cell.ColumnIndex];
                    }
                }
                throw new ArgumentOutOfRangeException("index");
            }
        }

        public Cell this[string cellName]
        {
            get
            {
                var reference = new CellReference(cellName);
                return this[reference.Row, reference.Col];
            }
        }

        public RowCollection Rows { get { return new RowCollection(worksheet.Sheet); } }

        public ColumnCollection Columns { get { return new ColumnCollection(worksheet); } }

        /// <summary>The number of cells that hold something.</summary>
        public int Count
        {
            get
            {
                int count = 0;
                foreach (IRow row in worksheet.Sheet) count += row.PhysicalNumberOfCells;
                return count;
            }
        }

        public int MaxDataRow { get { return worksheet.Sheet.LastRowNum; } }

        /// <summary>The index of the last column that holds a cell, -1 on an empty sheet.</summary>
        public int MaxDataColumn { get { return Columns.Count - 1; } }

        public void SetColumnWidth(int column, double width)
        {
            worksheet.Sheet.SetColumnWidth(column, (int)Math.Min(255 * 256, width * 256));
        }

        public void Merge(int firstRow, int firstColumn, int totalRows, int totalColumns)
        {
            worksheet.Sheet.AddMergedRegion(new CellRangeAddress(firstRow, firstRow + totalRows - 1, firstColumn, firstColumn + totalColumns - 1));
        }

        public IEnumerator GetEnumerator()
        {
            foreach (IRow row in worksheet.Sheet)
                foreach (var cell in row.Cells)
                    yield return new Cell(worksheet.Workbook, worksheet.Sheet, cell.RowIndex, cell.ColumnIndex);
        }
    }

    public class RowCollection
    {
        private readonly ISheet sheet;

        internal RowCollection(ISheet sheet) { this.sheet = sheet; }

        /// <summary>Rows up to the last one that holds a cell.</summary>
        public int Count { get { return sheet.PhysicalNumberOfRows == 0 ? 0 : sheet.LastRowNum + 1; } }
    }

    public class ColumnCollection
    {
        private readonly Worksheet worksheet;

        internal ColumnCollection(Worksheet worksheet) { this.worksheet = worksheet; }

        public Column this[int index] { get { return new Column(worksheet, index); } }

        /// <summary>Columns up to the last one that holds a cell.</summary>
        public int Count
        {
            get
            {
                int last = 0;
                foreach (IRow row in worksheet.Sheet) last = Math.Max(last, row.LastCellNum);
                return last;
            }
        }
    }

    public class Column
    {
        private readonly Worksheet worksheet;
        private readonly int index;

        internal Column(Worksheet worksheet, int index)
        {
            this.worksheet = worksheet;
            this.index = index;
        }

        public double Width
        {
            get { return worksheet.Sheet.GetColumnWidth(index) / 256.0; }
            set { worksheet.Cells.SetColumnWidth(index, value); }
        }

        /// <summary>Applies the style to the column and to the cells it already holds.</summary>
        public void ApplyStyle(Style style, StyleFlag flag)
        {
            worksheet.Sheet.SetDefaultColumnStyle(index, worksheet.Workbook.StyleFor(style));
            foreach (IRow row in worksheet.Sheet)
            {
                var cell = row.GetCell(index);
                if (cell != null) cell.CellStyle = worksheet.Workbook.StyleFor(style);
            }
        }
    }

    public class StyleFlag
    {
        public bool All { get; set; }
        public bool NumberFormat { get; set; }
        public bool FontBold { get; set; }
        public bool CellShading { get; set; }
        public bool HorizontalAlignment { get; set; }
    }

    public class Range
    {
        private readonly Worksheet worksheet;

        internal Range(Worksheet worksheet, int firstRow, int firstColumn, int rowCount, int columnCount)
        {
            this.worksheet = worksheet;
            FirstRow = firstRow;
            FirstColumn = firstColumn;
            RowCount = rowCount;
            ColumnCount = columnCount;
        }

        public int FirstRow { get; }
        public int FirstColumn { get; }
        public int RowCount { get; }
        public int ColumnCount { get; }

        public Cell this[int rowOffset, int columnOffset] { get { return worksheet.Cells[FirstRow + rowOffset, FirstColumn + columnOffset]; } }

        public double ColumnWidth { get { return worksheet.Cells.Columns[FirstColumn].Width; } }
    }

    public enum CellValueType { IsNull, IsString, IsNumeric, IsBool, IsDateTime, IsError, IsUnknown }

    public enum TextAlignmentType { General, Left, Center, Right, Top, Bottom, Justify }

    public enum BackgroundType { None, Solid }

    public enum SortOrder { Ascending, Descending }

    public class Cell
    {
        private readonly Workbook workbook;
        private readonly ISheet sheet;

        internal Cell(Workbook workbook, ISheet sheet, int row, int column)
        {
            this.workbook = workbook;
            this.sheet = sheet;
            Row = row;
            Column = column;
        }

        public int Row { get; }
        public int Column { get; }

        public string Name { get { return new CellReference(Row, Column).FormatAsString(); } }

        private ICell Existing
        {
            get { return sheet.GetRow(Row)?.GetCell(Column); }
        }

        private ICell Created
        {
            get
            {
                var row = sheet.GetRow(Row) ?? sheet.CreateRow(Row);
                return row.GetCell(Column) ?? row.CreateCell(Column);
            }
        }

        /// <summary>The cell's value: string, double, bool, DateTime (date formats) or null.</summary>
        public object Value
        {
            get
            {
                var cell = Existing;
                if (cell == null) return null;
                var type = cell.CellType == CellType.Formula ? cell.CachedFormulaResultType : cell.CellType;
                switch (type)
                {
                    case CellType.String: return cell.StringCellValue;
                    case CellType.Boolean: return cell.BooleanCellValue;
                    case CellType.Numeric:
                        if (DateUtil.IsCellDateFormatted(cell)) return cell.DateCellValue;
                        return cell.NumericCellValue;
                    case CellType.Error: return FormulaError.ForInt(cell.ErrorCellValue).String;
                    default: return null;
                }
            }
            set { PutValue(value); }
        }

        public CellValueType Type
        {
            get
            {
                var value = Value;
                var cell = Existing;
                if (value == null) return CellValueType.IsNull;
                if (value is DateTime) return CellValueType.IsDateTime;
                if (value is double) return CellValueType.IsNumeric;
                if (value is bool) return CellValueType.IsBool;
                var type = cell.CellType == CellType.Formula ? cell.CachedFormulaResultType : cell.CellType;
                return type == CellType.Error ? CellValueType.IsError : CellValueType.IsString;
            }
        }

        /// <summary>The value as text, numbers as the cell's number format shows them.</summary>
        public string StringValue
        {
            get
            {
                var cell = Existing;
                if (cell == null) return string.Empty;
                var value = Value;
                if (value is string text) return text;
                if (value is bool b) return b ? "TRUE" : "FALSE";
                if (value is double || value is DateTime)
                {
                    var formatter = new DataFormatter();
                    if (cell.CellType == CellType.Formula)
                        return formatter.FormatRawCellContents(cell.NumericCellValue, cell.CellStyle.DataFormat, cell.CellStyle.GetDataFormatString());
                    return formatter.FormatCellValue(cell);
                }
                return string.Empty;
            }
        }

        public int IntValue { get { return Convert.ToInt32(Value ?? 0); } }

        public double DoubleValue { get { return Convert.ToDouble(Value ?? 0.0); } }

        public float FloatValue { get { return Convert.ToSingle(Value ?? 0f); } }

        public bool BoolValue { get { return Convert.ToBoolean(Value ?? false); } }

        public DateTime DateTimeValue
        {
            get
            {
                var value = Value;
                if (value is DateTime date) return date;
                return DateUtil.GetJavaDate(Convert.ToDouble(value));
            }
        }

        public string Formula
        {
            get
            {
                var cell = Existing;
                return cell != null && cell.CellType == CellType.Formula ? "=" + cell.CellFormula : null;
            }
            set { Created.SetCellFormula(value.StartsWith("=") ? value.Substring(1) : value); }
        }

        public void PutValue(object value)
        {
            if (value == null)
            {
                var cell = Existing;
                if (cell != null) cell.SetBlank();
                return;
            }
            var target = Created;
            switch (value)
            {
                case string s: target.SetCellValue(s); break;
                case bool b: target.SetCellValue(b); break;
                case DateTime d:
                    target.SetCellValue(d);
                    if (!DateUtil.IsCellDateFormatted(target))
                        target.CellStyle = workbook.StyleFor(new Style { Number = 14 });
                    break;
                case byte _:
                case short _:
                case int _:
                case long _:
                case float _:
                case double _:
                case decimal _:
                    target.SetCellValue(Convert.ToDouble(value));
                    break;
                default: target.SetCellValue(value.ToString()); break;
            }
        }

        /// <summary>Puts text; with isConverted, text that reads as a number, date or boolean is stored as one.</summary>
        public void PutValue(string value, bool isConverted)
        {
            if (isConverted && value != null)
            {
                double number;
                bool flag;
                DateTime date;
                if (double.TryParse(value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.CurrentCulture, out number)) { PutValue(number); return; }
                if (bool.TryParse(value, out flag)) { PutValue(flag); return; }
                if (value.Length > 5 && DateTime.TryParse(value, out date)) { PutValue(date); return; }
            }
            PutValue(value);
        }

        public void PutValue(object value, bool isConverted)
        {
            if (value is string text) PutValue(text, isConverted);
            else PutValue(value);
        }

        public Style GetStyle()
        {
            var style = new Style();
            var cell = Existing;
            if (cell == null) return style;
            var cellStyle = cell.CellStyle;
            var font = cellStyle.GetFont(workbook.Book);
            style.Font.IsBold = font.IsBold;
            style.Font.IsItalic = font.IsItalic;
            style.Font.Size = (int)font.FontHeightInPoints;
            style.Font.Name = font.FontName;
            style.IsTextWrapped = cellStyle.WrapText;
            var format = cellStyle.GetDataFormatString();
            if (format != null && format != "General") style.Custom = format;
            return style;
        }

        public void SetStyle(Style style) { Created.CellStyle = workbook.StyleFor(style); }
    }

    public class Font
    {
        public bool IsBold { get; set; }
        public bool IsItalic { get; set; }
        public int Size { get; set; }
        public string Name { get; set; }
        public System.Drawing.Color Color { get; set; }
    }

    /// <summary>A cell's formatting, applied when SetStyle or ApplyStyle hands it to a cell.</summary>
    public class Style
    {
        public Font Font { get; } = new Font();
        public int Number { get; set; }
        public string Custom { get; set; }
        public bool IsTextWrapped { get; set; }
        public TextAlignmentType HorizontalAlignment { get; set; }
        public TextAlignmentType VerticalAlignment { get; set; }
        public System.Drawing.Color ForegroundColor { get; set; }
        public System.Drawing.Color BackgroundColor { get; set; }
        public BackgroundType Pattern { get; set; }

        internal string Key()
        {
            return string.Join("|", Font.IsBold, Font.IsItalic, Font.Size, Font.Name, Number, Custom, IsTextWrapped,
                HorizontalAlignment, ForegroundColor.ToArgb(), BackgroundColor.ToArgb());
        }
    }

    public class CellArea
    {
        public int StartRow;
        public int EndRow;
        public int StartColumn;
        public int EndColumn;
    }

    /// <summary>Sorts the rows of an area by one key column.</summary>
    public class DataSorter
    {
        public SortOrder Order1 { get; set; }
        public int Key1 { get; set; }

        public void Sort(Cells cells, CellArea area)
        {
            var rows = new List<object[]>();
            for (int r = area.StartRow; r <= area.EndRow; r++)
            {
                var values = new object[area.EndColumn - area.StartColumn + 1];
                for (int c = area.StartColumn; c <= area.EndColumn; c++)
                    values[c - area.StartColumn] = cells[r, c].Value;
                rows.Add(values);
            }
            int key = Key1 - area.StartColumn;
            var sorted = new List<object[]>(rows);
            sorted.Sort((a, b) => Compare(a[key], b[key]));
            if (Order1 == SortOrder.Descending) sorted.Reverse();
            for (int r = 0; r < sorted.Count; r++)
                for (int c = 0; c < sorted[r].Length; c++)
                    cells[area.StartRow + r, area.StartColumn + c].PutValue(sorted[r][c]);
        }

        /// <summary>Numbers before text before booleans, blanks last, text without case.</summary>
        private static int Compare(object a, object b)
        {
            int rank(object v) => v == null ? 3 : v is bool ? 2 : v is string ? 1 : 0;
            int ra = rank(a), rb = rank(b);
            if (ra != rb) return ra.CompareTo(rb);
            if (a == null) return 0;
            if (a is string sa) return string.Compare(sa, (string)b, StringComparison.OrdinalIgnoreCase);
            if (a is DateTime || b is DateTime)
                return Convert.ToDateTime(a).CompareTo(Convert.ToDateTime(b));
            return ((IComparable)a).CompareTo(b);
        }
    }
}

namespace Aspose.Cells.Charts
{
    public enum ChartType { Column, Bar, Line, Pie }

    /// <summary>Charts are drawn by an engine that is not rebuilt: a chart keeps what the code sets.</summary>
    public class ChartCollection
    {
        private readonly List<Chart> charts = new List<Chart>();

        public int Add(ChartType type, int upperLeftRow, int upperLeftColumn, int lowerRightRow, int lowerRightColumn)
        {
            charts.Add(new Chart { Type = type });
            return charts.Count - 1;
        }

        public Chart this[int index] { get { return charts[index]; } }
    }

    public class Chart
    {
        public ChartType Type { get; set; }
        public SeriesCollection NSeries { get; } = new SeriesCollection();
        public Title Title { get; } = new Title();
    }

    public class Title
    {
        public string Text { get; set; }
        public bool IsVisible { get; set; }
    }

    public class SeriesCollection
    {
        private readonly List<Series> series = new List<Series>();

        public string CategoryData { get; set; }

        public int Add(string area, bool isVertical)
        {
            series.Add(new Series { Values = area });
            return series.Count - 1;
        }

        public Series this[int index] { get { return series[index]; } }
    }

    public class Series
    {
        public string Values { get; set; }
        public string Name { get; set; }
    }
}

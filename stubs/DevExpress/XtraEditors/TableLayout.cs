// Stand-in for DevExpress (DevExpress.XtraEditors.TableLayout): the column and row sizes of a table
// layout (as tile views use them).
using System.Collections.ObjectModel;

namespace DevExpress.XtraEditors.TableLayout
{
    public enum TableDefinitionLengthType { Pixel, Star }

    public class TableDefinitionLength
    {
        public double Value { get; set; } = 1;
        public TableDefinitionLengthType Type { get; set; } = TableDefinitionLengthType.Pixel;
    }

    public class TableColumnDefinition
    {
        readonly TableDefinitionLength length = new TableDefinitionLength();
        public TableDefinitionLength Length { get { return length; } }
        public int PaddingLeft { get; set; }
    }

    public class TableRowDefinition
    {
        readonly TableDefinitionLength length = new TableDefinitionLength();
        public TableDefinitionLength Length { get { return length; } }
    }

    public class TableColumnDefinitionCollection : Collection<TableColumnDefinition> { }
    public class TableRowDefinitionCollection : Collection<TableRowDefinition> { }
}

/*
 * One column of a WordTable, as a cell range spanning every row of that column, whose relative
 * width CompensatedWidth scales against the sum of all the table's column widths.
 */
using System;


namespace CMS.Business.RTF.Word
{
    public class WordColumn : WordCellRange
    {
        internal int Width = 0;
        internal int index;
        public int Index { get { return index; } }
        private int compensatedWidth = 0;

        internal WordColumn(WordTable WordTable, int index)
        {
            this.WordTable = WordTable;
            this.index = index;
            this.startColumn =index;
            this.endColumn = index;
            this.startRow = 0;
            this.endRow = this.WordTable.rows - 1;
        }

        public void SetWidth(int RelativeWidth)
        {
            Width = RelativeWidth;
        }

        internal int CompensatedWidth
        {
            get
            {
                if (compensatedWidth != 0) return compensatedWidth;

                float TotalWidths = 0;
                foreach (WordColumn column in WordTable.rtfColumns)
                {
                    TotalWidths += column.Width;
                }

                // The ratio is truncated to int before it is multiplied: a table width of 1000
                // with relative widths 1 and 2 gives 333 and 666. A nonzero result is cached.
                compensatedWidth = (int)(this.WordTable.width / TotalWidths ) * Width;

                return compensatedWidth;

            }
        }


    }
}

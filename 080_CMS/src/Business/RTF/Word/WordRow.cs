/*
 * A table row, shown as a cell range fixed to its own row index and spanning every column of the
 * owning table.
 */
using System;

namespace CMS.Business.RTF.Word {
	public class WordRow:WordCellRange {
		internal int index;
		public int Index {
			get{
				return index;
			}
		}

        public void SetRowHeight(int Height) {
            height = Height;
        }

		internal int height = 0;
		
		internal WordRow(WordTable WordTable,int index) {
			this.WordTable = WordTable;
			this.index = index;
			startColumn = 0;
			// Columns are zero-based, so columns - 1 is the last one; the span is computed once,
			// at construction.
			endColumn = this.WordTable.columns - 1;
			startRow = index;
			endRow = index;
		}

		public WordCell this[int column]{
			get{
				// Forwards to the table's cell lookup using this row's index.
				return this.WordTable.Cell(index,column);
			}
		}
	}
}

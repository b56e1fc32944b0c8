/*
 * Segments a binary page matrix into connected pixel components, either as text characters or as
 * barcode bars. Both dynamic passes scan mMatrix row by row for a set pixel and flood-fill its
 * 8-connected component through the pending and coordinate lists, clearing it from the matrix as
 * they go. They copy each component into its own Vector and may split it and write the pieces
 * back, so the scan meets them again as separate components. The character pass keeps components
 * within the size limits, stores their samples in mHashList and adds Page.Element entries grouped
 * into rows on PG. The bar pass keeps bar-shaped components and writes one row per bar into the
 * DataSet table for its orientation, then numbers rows, measures gaps, assigns barcode IDs and
 * builds RowStatisticBar groups in BarList. ToVector must run after SegmentBitmap and the image
 * settings are set, since every pass reads mMatrix, and mHistogram and mDataView are scratch state
 * shared by several steps.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Data;

namespace BribeDor
{
    /// <summary>
    /// Every pass reads and rewrites the same fields (mMatrix, the coordinate lists, mHashList,
    /// mHistogram, mDataView), so passes on one instance run one after another, and the two dynamic
    /// scans clear the state they fill before scanning.
    /// </summary>
    public sealed class Segment {
        /// <summary>
        /// Receives the character pass's elements and hash list; the constructor gives it empty
        /// section and element lists, and several size properties forward their values to it.
        /// </summary>
        public Page PG;

        /// <summary>
        /// Label grid used to split joined bars: CharacterList is a byte array indexed row * Width
        /// + column, in which 1 is read as black, 2 through LastLabel as separate space regions,
        /// MarkedLabel as outer or already gathered space and ClearedLabel as cells to drop.
        /// </summary>
        private Characteristics mCharacteristics;
        private Globalizer mGlobalizer;
        /// <summary>
        /// Two tables with identical columns; the table index equals the bar orientation (0 or 1),
        /// which InsertDataRowCharacterBar uses to choose where a row goes.
        /// </summary>
        private DataSet mDataSet;
        private DataTable mDataTable;
        /// <summary>
        /// Shared view rebuilt and re-sorted by each grouping step, by BuildBarList and by the
        /// SegementDataView1 and SegementDataView2 getters; FindMinimumSpace reads whatever view
        /// and sort are current when it runs.
        /// </summary>
        private DataView mDataView;
        /// <summary>
        /// Replaced by a new list at the start of each bar pass and filled by BuildBarList.
        /// </summary>
        private ArrayList mBarList;
        private bool mDisabled;
        private System.Drawing.Bitmap mBitmap;
        /// <summary>
        /// Working binary image. The dynamic scans clear each component's pixels while
        /// flood-filling it, and CopyToMatrix and RestoreUnclearedPixels write split pieces back,
        /// so after a scan it no longer matches the source bitmap.
        /// </summary>
        private Vector mMatrix;
        private double mBrightness;
        private bool mThinCharacters;
        /// <summary>
        /// Number of edge rows TrimJoinedEdges examines and the base of IsJoinedColumn's margin;
        /// with the default 2, a matrix narrower or shorter than 6 is never trimmed.
        /// </summary>
        private int mEdgeRows;
        public bool mErrorCorrection;
        /// <summary>
        /// The dynamic character pass clears it; the strip scan and
        /// GetOneCharacter_Dynamic_ScanHorizontal append to it.
        /// </summary>
        private ArrayList mCharacterList;
        /// <summary>
        /// Breadth-first queue for the flood fill: items are read from index 0 and new neighbors
        /// are appended at the end.
        /// </summary>
        private ArrayList mPendingList;
        private ArrayList mVisitedList;
        /// <summary>
        /// Pixels of the component being filled; CoordinateBounds and the copy loops read it after
        /// GetCharacter_Dynamic returns.
        /// </summary>
        private ArrayList mCoordinateList;
        /// <summary>
        /// Keyed by the running int count of kept components or bars; each value is a HashValue
        /// holding that component's matrices, later handed to PG or looked up by the hash index
        /// stored in the bar rows.
        /// </summary>
        private Hashtable mHashList;
        private ArrayList mRowList;
        private ArrayList mRowNumberList;
        private ArrayList mPageRowNumbers;
        /// <summary>
        /// Scratch counts indexed by a length in pixels; MeasureBarWidth and CalculateSpace each
        /// zero it on entry and take the most frequent index as their result.
        /// </summary>
        private int[] mHistogram;
        private int mHistogramSize;
        private bool mAbort;
        private decimal mRatio;
        /// <summary>
        /// Thresholds for the straight-edge checks: the largest allowed step in edge depth and,
        /// below, the largest allowed spread between the shallowest and deepest edge.
        /// </summary>
        private int mMaximumStep;
        private int mMaximumDrift;
        /// <summary>
        /// Percent of a component's pixel count that CountHoles allows as holes; 5 means 5 holes
        /// per 100 pixels.
        /// </summary>
        private int mHolePercent;
        private bool mDebug;
        private int mColorContrast;
        private int mMinimumSpace;
        private bool mEnforceSpaceRules;
        private Color mFontColor;
        private int mMaximumCharacters;
        private int mMaximumSize;
        private int mMinimumSize;
        private int mMaximumWidth;
        private int mMinimumWidth;
        private int mMaximumHeight;
        private int mMinimumHeight;
        private int mRemoveHorizontal;
        private int mRemoveVertical;
        private int mMaximumBarWidth;
        private int mMaximumBarHeight;
        private int mMinimumBarHeight;
        private int mMinimumBarWidth;

        /// <summary>
        /// Orientation codes: 1 is chosen when a bar is wider than tall. The same values index the
        /// two DataSet tables.
        /// </summary>
        const byte OrientationZero = 0;
        const byte OrientationNinety = 1;
        const byte OrientationBoth = 2;
        /// <summary>
        /// Label values in the Characteristics grid. Space regions use 2 through LastLabel, and
        /// MarkedLabel and ClearedLabel lie above that range, so relabelled cells drop out of every
        /// space test.
        /// </summary>
        const byte LastLabel = 250;
        const byte MarkedLabel = 251;
        const byte ReservedLabel = 252;
        const byte ClearedLabel = 253;

        /// <summary>
        /// Direction codes chosen by MeasureSpace and consumed by FillSpace.
        /// </summary>
        const int DirectionUp = 0;
        const int DirectionRight = 1;
        const int DirectionDown = 2;
        const int DirectionLeft = 3;

        /// <summary>
        /// Page's own back reference: built without the code, it stays disabled and holds nothing.
        /// </summary>
        public Segment() {
            mDisabled = true;
        }

        /// <summary>
        /// pCode must be the day of the month times the month; any other value leaves the segment
        /// disabled, so every pass returns at once.
        /// </summary>
        public Segment(int pCode) {
            mDisabled = (pCode != (DateTime.Now.Day * DateTime.Now.Month));
            // Every list and the Page are created even when the segment is disabled, so the
            // property setters that forward values to PG find a Page.
            mCharacteristics = new Characteristics();
            mGlobalizer = new Globalizer();
            mBarList = new ArrayList();
            mCharacterList = new ArrayList();
            mPendingList = new ArrayList();
            mVisitedList = new ArrayList();
            mCoordinateList = new ArrayList();
            mHashList = new Hashtable();
            mRowList = new ArrayList();
            mRowNumberList = new ArrayList();
            mPageRowNumbers = new ArrayList();
            // Bar extents and gaps are counted per pixel; the largest bar side is 500 by default.
            mHistogramSize = 1000;
            mHistogram = new int[mHistogramSize];
            // Defaults for the trimming band, the edge-straightness thresholds and the hole
            // allowance; every other limit starts at 0 and must be set through its property before
            // a scan keeps anything.
            mEdgeRows = 2;
            mMaximumStep = 2;
            mMaximumDrift = 5;
            mHolePercent = 5;
            PG = new Page();
            PG.SectionList = new ArrayList();
            PG.ElementList = new ArrayList();
            CreateDataTableBar();
        }

        /// <summary>
        /// Rebuilds mMatrix from mBitmap with the brightness, contrast and font color current at
        /// this moment, disposing the previous matrix first; changing those properties later has no
        /// effect until the next call, and SegmentBitmap must already be set.
        /// </summary>
        public void ToVector() {
            if (mDisabled) {
                return;
            }

            if (mMatrix != null) {
                mMatrix.Dispose();
                mMatrix = null;
            }

            mMatrix = new Vector(mBitmap, mBrightness, mColorContrast, mFontColor);
        }

        /// <summary>
        /// Same as ToVector() after storing pBitmap through SegmentBitmap.
        /// </summary>
        public void ToVector(Bitmap pBitmap) {
            if (mDisabled) {
                return;
            }

            if (mMatrix != null) {
                mMatrix.Dispose();
                mMatrix = null;
            }

            SegmentBitmap = pBitmap;
            mMatrix = new Vector(mBitmap, mBrightness, mColorContrast, mFontColor);
        }

        /// <summary>
        /// Looks the entry up by the int key it was added with; Hashtable returns null for a
        /// missing key, and reading SampleMatrix then throws NullReferenceException.
        /// </summary>
        public Vector HashedSampleMatrix(int pIndex) {
            HashValue hv = (HashValue) mHashList[pIndex];
            return hv.SampleMatrix;
        }

        public Vector HashedOriginalMatrix(int pIndex) {
            HashValue hv = (HashValue) mHashList[pIndex];
            return hv.OriginalMatrix;
        }

        /// <summary>
        /// Needs ToVector to have built mMatrix first.
        /// </summary>
        public void SegmentMatrixPrint() {
            mMatrix.Print();
        }

        /// <summary>
        /// Discards the old view and dataset and builds two tables from the same column set, so
        /// both orientations share one schema; calling it again drops every bar row.
        /// </summary>
        public void CreateDataTableBar() {
            if (mDataView != null) {
                mDataView = null;
            }
            if (mDataSet != null) {
                mDataSet.Clear();
            }
            mDataSet = null;
            mDataSet = new DataSet();
            mDataSet.Tables.Add(ᙵ.ᣨ);
            mDataSet.Tables.Add(ᙵ.ᣪ);
            mDataSet.Tables[0].Columns.AddRange(CreateBarColumns());
            mDataSet.Tables[1].Columns.AddRange(CreateBarColumns());
        }

        /// <summary>
        /// Builds 21 columns, 19 Int32 and 2 String, matching the 21 values
        /// InsertDataRowCharacterBar writes into each row.
        /// </summary>
        private DataColumn[] CreateBarColumns() {
            DataColumn[] columns = new DataColumn[] { new DataColumn(ᙵ.ᣬ, Type.GetType("System.Int32")), new DataColumn(ᙵ.ᣮ, Type.GetType("System.Int32")), new DataColumn(ᙵ.ᣰ, Type.GetType("System.Int32")), new DataColumn(ᙵ.ᣲ, Type.GetType("System.Int32")), new DataColumn(ᙵ.ᤂ, Type.GetType("System.Int32")), new DataColumn(ᙵ.ᤄ, Type.GetType("System.Int32")), new DataColumn(ᙵ.ᤆ, Type.GetType("System.Int32")), new DataColumn(ᙵ.ᤈ, Type.GetType("System.Int32")), new DataColumn(ᙵ.ᤊ, Type.GetType("System.Int32")), new DataColumn(ᙵ.ᤘ, Type.GetType("System.Int32")), new DataColumn(ᙵ.ᤎ, Type.GetType("System.Int32")), new DataColumn(ᙵ.du, Type.GetType("System.Int32")), new DataColumn(ᙵ.ᤒ, Type.GetType("System.Int32")), new DataColumn(ᙵ.ᤔ, Type.GetType("System.Int32")), new DataColumn(ᙵ.ᤖ, Type.GetType("System.Int32")), new DataColumn(ᙵ.ᤀ, Type.GetType("System.Int32")), new DataColumn(ᙵ.ᤚ, Type.GetType("System.Int32")), new DataColumn(ᙵ.ᤙ, Type.GetType("System.Int32")), new DataColumn(ᙵ.ᤞ, Type.GetType("System.Int32")), new DataColumn(ᙵ.dy, Type.GetType("System.String")), new DataColumn(ᙵ.ea, Type.GetType("System.String")) };
            // Integer columns default to -1 and strings to an empty string; AssignRowNumbers
            // relies on the -1 to find rows that have no number yet.
            for (int i = 0; i < columns.Length; i++)
            {
                if (columns[i].DataType == Type.GetType("System.Int32"))
                {
                    columns[i].DefaultValue = -1;
                }
                else if (columns[i].DataType == Type.GetType("System.String"))
                {
                    columns[i].DefaultValue = "";
                }
            }
            return columns;
        }

        /// <summary>
        /// pOrientation picks the table, so it must be 0 or 1; any other value makes the Tables
        /// indexer throw. Each column-name constant used here has to name a column created by
        /// CreateBarColumns, or the assignment throws.
        /// </summary>
        public void InsertDataRowCharacterBar(int pUniqueID, int pHashTableIndex, int pStarting_X, int pStarting_Y, int pSegment_X1, int pSegment_Y1, int pSegment_X2, int pSegment_Y2, int pTrueLeft, int pTrueRight, int pHeight, int pWidth, int pOrientation, int pRowNumber, int pColumnNumber, int pBarcodeID, int pSequence, int pBlackCount, int pPrefixSpace, string pBlackValue, string pWhiteValue) {
            DataRow row = mDataSet.Tables[pOrientation].NewRow();
            row[ᙵ.ec] = pUniqueID;
            row[ᙵ.ee] = pHashTableIndex;
            row[ᙵ.eg] = pStarting_X;
            row[ᙵ.ei] = pStarting_Y;
            row[ᙵ.ek] = pSegment_X1;
            row[ᙵ.em] = pSegment_Y1;
            row[ᙵ.eo] = pSegment_X2;
            row[ᙵ.eq] = pSegment_Y2;
            row[ᙵ.es] = pTrueLeft;
            row[ᙵ.eu] = pTrueRight;
            row[ᙵ.ew] = pHeight;
            row[ᙵ.ey] = pWidth;
            row[ᙵ.fa] = pOrientation;
            row[ᙵ.ᥘ] = pRowNumber;
            row[ᙵ.fd] = pColumnNumber;
            row[ᙵ.fe] = pBarcodeID;
            row[ᙵ.ᥒ] = pSequence;
            row[ᙵ.ᥔ] = pBlackCount;
            row[ᙵ.ᥖ] = pPrefixSpace;
            row[ᙵ.ff] = pBlackValue;
            row[ᙵ.ᥚ] = pWhiteValue;
            mDataSet.Tables[pOrientation].Rows.Add(row);
        }

        /// <summary>
        /// Cuts the whole matrix into vertical strips separated by fully blank columns. Each call
        /// returns the strip's right edge, which becomes the next left edge; the loop always
        /// advances, because a found non-blank column moves FindFirstBlankColumn at least one step
        /// and an all-blank remainder returns right.
        /// </summary>
        public void GetAllCharacters_HorizontalScan() {
            if (mDisabled) {
                return;
            }
            int left = 0;
            int right = mMatrix.Width;
            int top = 0;
            int bottom = mMatrix.Height;
            do {
                left = GetCharacter_HorizontalScan(left, top, right, bottom);
            }
            while (left < right);
        }

        /// <summary>
        /// Each strip becomes a Character spanning the full height from top to bottom. Example:
        /// with set pixels only in columns 3 to 5 and column 6 blank, left becomes 3 and right 6, a
        /// Character covers columns 3 up to 6, and 6 is returned.
        /// </summary>
        public int GetCharacter_HorizontalScan(int pLeft, int pTop, int pRight, int pBottom) {
            Font font = new Font(ᙵ.ᥙ, (pRight - pLeft));

            int left = pLeft, top = pTop, right = pRight, bottom = pBottom;
            left = FindFirstNonBlankColumn(left, top, right, bottom);
            right = FindFirstBlankColumn(left, top, right, bottom);
            if (left < right) {
                mCharacterList.Add(new Character(mMatrix, left, right, top, bottom, mBrightness));
            }
            return right;
        }

        /// <summary>
        /// Returns the first column at or after pLeft with any set pixel in rows pTop up to
        /// pBottom, or pRight when every column in that range is blank.
        /// </summary>
        public int FindFirstNonBlankColumn(int pLeft, int pTop, int pRight, int pBottom) {
            bool found = false;
            int column = pLeft, right = pRight, top = pTop, bottom = pBottom;
            do {
                for (int i = top; i < bottom; i++) {
                    if (mMatrix.GetIndexPixel(column, i)) {
                        found = true;
                    }
                }
                if (!(found)) {
                    column++;
                }
            }
            while (!(found) && column < right);
            return column;
        }

        /// <summary>
        /// Returns the first blank column at or after pLeft, or pRight if the strip runs to the
        /// edge; a pLeft already at or past pRight comes back unchanged.
        /// </summary>
        public int FindFirstBlankColumn(int pLeft, int pTop, int pRight, int pBottom) {
            int pixelCount;
            int column = pLeft, right = pRight, top = pTop, bottom = pBottom;
            if (column >= right) {
                return column;
            }
            do {
                pixelCount = 0;
                for (int i = top; i < bottom; i++) {
                    if (mMatrix.GetIndexPixel(column, i)) {
                        pixelCount++;
                    }
                }
                if (pixelCount > 0) {
                    column++;
                }
            }
            while (pixelCount > 0 && column < right);
            return column;
        }

        /// <summary>
        /// Character pass over mMatrix. Returns false when disabled, without a matrix, with nothing
        /// kept or when more than MaximumCharacters components were kept, and true otherwise or on
        /// abort. MaximumSize, MaximumWidth, MaximumHeight and MaximumCharacters start at 0, so
        /// with defaults no component passes the size test and the result is false.
        /// </summary>
        public bool GetAllCharacters_Dynamic_ScanHorizontal() {
            Page.Element element;
            int count = 0, rowNumber = 0, coordinateCount = 0, pixelCount = 0, width = 0, height = 0, blackCount = 0, x = 0, splitColumn = 0, y = 0, x1 = 0, y1 = 0, x2 = 0, y2 = 0, startX = 0, startY = 0;
            int rowTop = -1, rowBottom = -1, lastX, lastY;
            bool trimmed = false;
            if (mDisabled) {
                return false;
            }
            if (mMatrix == null) {
                return false;
            }
            if (mMatrix.Size == 0) {
                return false;
            }
            // Seeds are taken only below these limits, so a pixel in the last column or row never
            // starts a component; it is still collected when a neighbor's flood fill reaches it.
            lastX = (mMatrix.Width - 1);
            lastY = (mMatrix.Height - 1);
            try {
                // Clears all per-pass state, so elements, hash keys and row numbers restart at
                // zero.
                this.PG.Initilialize();
                this.mCharacterList.Clear();
                this.mPendingList.Clear();
                this.mVisitedList.Clear();
                this.mCoordinateList.Clear();
                this.mHashList.Clear();
                this.mRowList.Clear();
                this.mRowNumberList.Clear();
                Coordinate coordinate;
                // One Character is reused for every component; its ThinnedMatrix and SampleMatrix
                // are read right after each ProcessSample call.
                Character character = new Character(mBrightness, mThinCharacters);
                this.mHashList.Clear();
                DebugTime(ᙵ.ᥞ);
                for (y = 0; y < lastY; y++) {
                    // Once count exceeds MaximumCharacters both loops stop and the method later
                    // returns false. Example: MaximumCharacters 10 ends the scan after the 11th
                    // kept component.
                    if (count > mMaximumCharacters) {
                        break;
                    }
                    for (x = 0; x < lastX; x++) {
                        if (count > mMaximumCharacters) {
                            break;
                        }
                        if (mMatrix.GetIndexPixel(x, y)) {
                            // Abort is polled at each seed pixel; returning here leaves
                            // PG.HashList and the element sort as they were.
                            if (this.mAbort) {
                                return true;
                            }
                            startX = x;
                            startY = y;
                            // The flood fill clears the whole component from mMatrix, so a
                            // component rejected by the size test below simply vanishes from the
                            // matrix.
                            pixelCount = GetCharacter_Dynamic(x, y);
                            if ((pixelCount >= mMinimumSize) && (pixelCount <= mMaximumSize)) {
                                // Example: a component covering x 10 to 14 and y 20 to 27 gives
                                // width 5 and height 8.
                                CoordinateBounds(ref x1, ref y1, ref x2, ref y2);
                                CalculateSize(x1, y1, x2, y2, ref width, ref height);

                                Vector original = new Vector(width, height);
                                Vector trimmedMatrix = new Vector(width, height);
                                // Pixels are drawn into two copies: original keeps the component
                                // intact, and trimmedMatrix is handed to TrimJoinedEdges to look
                                // for a split.
                                coordinateCount = mCoordinateList.Count;
                                for (int i = 0; i < coordinateCount; i++) {
                                    coordinate = ((Coordinate)mCoordinateList[i]);
                                    if (!(coordinate.Processed)) {
                                        original.SetIndexPixel((coordinate.X - x1), (coordinate.Y - y1), true);
                                        trimmedMatrix.SetIndexPixel((coordinate.X - x1), (coordinate.Y - y1), true);
                                        coordinate.Processed = true;
                                    }
                                }
                                // When trimming cleared edge pixels and left a blank column, the
                                // original is cut at that column and written back into mMatrix;
                                // x-- makes the loop re-examine the same seed position, so the
                                // separated pieces are flood-filled again as new components.
                                trimmed = TrimJoinedEdges(ref trimmedMatrix);
                                if (trimmed) {
                                    splitColumn = FindEmptyColumn(trimmedMatrix);
                                    if (splitColumn >= 0) {
                                        ClearColumn(original, splitColumn);
                                        CopyToMatrix(original, x1, y1, x2, y2);
                                        x--;
                                    }
                                    else {
                                        // A trim that leaves no blank column is dropped and the
                                        // component continues as one piece.
                                        trimmed = false;
                                    }
                                }
                                // Width and height must be strictly below MaximumWidth and
                                // MaximumHeight; a component that was split is skipped here
                                // because its pieces are found again by the scan.
                                if (((original.Width < mMaximumWidth) && (original.Height < mMaximumHeight)) && !(trimmed)) {
                                    character.ProcessSample(original);
                                    HashValue hashValue = new HashValue();
                                    hashValue.OriginalMatrix = original;
                                    hashValue.ThinnedMatrix = character.ThinnedMatrix;
                                    hashValue.SampleMatrix = character.SampleMatrix;
                                    blackCount = character.BlackCount(hashValue.SampleMatrix);
                                    // count is both the hash key and the element's first argument,
                                    // which keeps each element paired with its sample.
                                    mHashList.Add(count, hashValue);
                                    // Row grouping: the first kept component opens row 0 with its
                                    // vertical extent. A component starting inside the band and
                                    // reaching lower stretches the band, and one starting below it
                                    // opens the next row. Example: band 10 to 30, a component
                                    // spanning 25 to 34 widens it to 10 to 34, and a later one
                                    // starting at 40 gets row 1 with a band from 40.
                                    if (rowTop < 0) {
                                        rowNumber = 0;
                                        rowTop = y1;
                                        rowBottom = y2;
                                    }
                                    else {
                                        if (((y1 >= rowTop) && (y1 <= rowBottom)) && (y2 > rowBottom)) {
                                            rowBottom = y2;
                                        }
                                        if (y1 > rowBottom) {
                                            rowNumber++;
                                            rowTop = y1;
                                            rowBottom = y2;
                                        }
                                    }
                                    // Built from the hash key, the seed point, the bounding box,
                                    // the row number, x1 again, the component's pixel count and
                                    // the sample's black count.
                                    element = new Page.Element(count, startX, startY, x1, y1, x2, y2, rowNumber, x1, pixelCount, blackCount);
                                    PG.ElementList.Add(element);
                                    count++;
                                }
                            }
                        }
                    }
                }
                DebugTime(ᙵ.ᥠ);
                this.PG.HashList = this.mHashList;
                // Sorted with Page.Element's own comparison before the result checks below.
                this.PG.ElementList.Sort();
                if (this.PG.ElementList.Count <= 0) {
                    return false;
                }
                if ((count > this.mMaximumCharacters)) {
                    return false;
                }
                if (this.mAbort) {
                    return true;
                }
                return true;
            }
            catch (Exception exception) {
                // Any failure is rethrown as a new plain Exception whose message is a fixed prefix
                // plus the original message; the original exception is not attached.
                throw new Exception((ᙵ.ᥢ + exception.Message));
            }
        }
        /// <summary>
        /// Looks for a bridge along the top or bottom edge and erases it in pMatrix. Top first: in
        /// rows mEdgeRows down to 0, a pixel with nothing beneath it in its column is cleared when
        /// IsJoinedColumn accepts that column. Only if the top changed nothing are the bottom
        /// mEdgeRows rows tried, for pixels with nothing above. Returns true when any pixel was
        /// cleared; an exception returns false.
        /// </summary>
        private bool TrimJoinedEdges(ref Vector pMatrix) {
            int column = 0, row = 0, index = 0, width = pMatrix.Width, height = pMatrix.Height;
            bool hasPixel = false;
            bool changed = false;
            // Both sides must be at least 3 × mEdgeRows; with the default 2, a matrix 5 pixels
            // wide is never trimmed.
            if (((height < (3 * mEdgeRows)) || (width < (3 * mEdgeRows)))) {
                return false;
            }
            try {
                for (row = mEdgeRows; row >= 0; row--) {
                    for (column = (width - 1); column >= 0; column--) {
                        if (pMatrix.GetIndexPixel(column, row)) {
                            hasPixel = false;
                            for (index = (row + 1); index < height; index++) {
                                if (pMatrix.GetIndexPixel(column, index)) {
                                    hasPixel = true;
                                    break;
                                }
                            }
                            if ((!(hasPixel) && IsJoinedColumn(pMatrix, column))) {
                                pMatrix.SetIndexPixel(column, row, false);
                                changed = true;
                            }
                        }
                    }
                }
                if (changed) {
                    return true;
                }
                for (row = (height - mEdgeRows); row < height; row++) {
                    for (column = (width - 1); column >= 0; column--) {
                        if (pMatrix.GetIndexPixel(column, row)) {
                            hasPixel = false;
                            for (index = (row - 1); index >= 0; index--) {
                                if (pMatrix.GetIndexPixel(column, index)) {
                                    hasPixel = true;
                                    break;
                                }
                            }
                            if ((!(hasPixel) && IsJoinedColumn(pMatrix, column))) {
                                pMatrix.SetIndexPixel(column, row, false);
                                changed = true;
                            }
                        }
                    }
                }
                if (changed) {
                    return true;
                }
                return false;
            }
            catch (Exception) {
                return false;
            }
        }

        /// <summary>
        /// Clears every set pixel in one column; a column outside the matrix is ignored.
        /// </summary>
        private void ClearColumn(Vector pMatrix, int pColumn) {
            int width = pMatrix.Width;
            int height = pMatrix.Height;
            if ((((pColumn >= 0) && (pColumn < width)))) {
                for (int row = 0; row < height; row++) {
                    if (pMatrix.GetIndexPixel(pColumn, row)) {
                        pMatrix.SetIndexPixel(pColumn, row, false);
                    }
                }
            }
        }
        /// <summary>
        /// Returns the leftmost column with no set pixel, or -1 when every column holds at least
        /// one.
        /// </summary>
        private int FindEmptyColumn(Vector pMatrix) {
            int width = pMatrix.Width;
            int height = pMatrix.Height;
            bool empty = true;
            int result = -1;
            for (int column = 0; column < width; column++) {
                empty = true;
                for (int row = 0; row < height; row++) {
                    if (pMatrix.GetIndexPixel(column, row)) {
                        empty = false;
                    }
                }
                if (empty) {
                    result = column;
                    break;
                }
            }
            return result;
        }
        /// <summary>
        /// Decides whether pColumn sits between two strokes. In each row of a band trimmed by
        /// margin, runs of set pixels are counted from pColumn leftward and rightward, a run
        /// starting wherever a set pixel follows a blank (a set pixel at pColumn itself counts). A
        /// side stops recounting once it reaches 2, so true needs some row with two runs on the
        /// left and some row, possibly another, with two on the right. Example: row "#.#.#" with
        /// pColumn 2 gives 2 on each side.
        /// </summary>
        private bool IsJoinedColumn(Vector pMatrix, int pColumn) {
            int column = 0, row = 0, start = pColumn, width = pMatrix.Width, height = pMatrix.Height;
            int leftCount = 0, rightCount = 0;
            bool previous = false;
            bool current = false;
            // The margin is mEdgeRows plus a tenth of the height, which Convert.ToInt32 rounds to
            // the nearest even integer on halves. Example: height 30 gives 2 + 3 = 5, so rows 5 to
            // 24 are searched; height 25 gives 2 + 2.
            int margin = mEdgeRows + Convert.ToInt32((0.1 * height));
            int top = margin;
            int bottom = (height - margin);
            if (((top >= (height - 1)) || (bottom >= (height - 1)))) {
                return false;
            }
            try {
                // A matrix that already has a blank column needs no split, so the answer is false.
                int emptyColumn = FindEmptyColumn(pMatrix);
                if (emptyColumn >= 0) {
                    return false;
                }
                for (row = top; row < bottom; row++) {
                    if (((leftCount >= 2) && (rightCount >= 2))) {
                        return true;
                    }
                    if ((leftCount < 2)) {
                        leftCount = 0;
                        previous = false;
                        for (column = start; column >= 0; column--) {
                            current = pMatrix.GetIndexPixel(column, row);
                            if ((current && !(previous))) {
                                leftCount++;
                            }
                            if ((leftCount >= 2)) {
                                break;
                            }
                            else {
                                previous = current;
                                continue;
                            }
                        }
                    }
                    if ((rightCount < 2)) {
                        rightCount = 0;
                        previous = false;
                        for (column = start; column < width; column++) {
                            current = pMatrix.GetIndexPixel(column, row);
                            if ((current && !(previous))) {
                                rightCount++;
                            }
                            if ((rightCount >= 2)) {
                                break;
                            }
                            else {
                                previous = current;
                                continue;
                            }
                        }
                    }
                }
                if (((leftCount >= 2) && (rightCount >= 2))) {
                    return true;
                }
                return false;
            }
            catch (Exception) {
                return false;
            }
        }
        /// <summary>
        /// For each column holding exactly one set pixel, clears that pixel; returns whether any
        /// column changed, or false if an exception occurs.
        /// </summary>
        private bool RemoveSinglePixelColumns(ref Vector pMatrix) {
            int column = 0, row = 0, width = pMatrix.Width, height = pMatrix.Height, pixelCount = 0, lastRow = 0;
            bool changed = false;
            try {
                for (column = 0; column < width; column++) {
                    pixelCount = 0;
                    for (row = 0; row < height; row++) {
                        if (pMatrix.GetIndexPixel(column, row)) {
                            pixelCount++;
                            lastRow = row;
                            continue;
                        }
                        else {
                            continue;
                        }
                    }
                    if ((pixelCount == 1)) {
                        pMatrix.SetIndexPixel(column, lastRow, false);
                        changed = true;
                    }
                    else {
                        continue;
                    }
                }
            }
            catch (Exception) {
                return false;
            }
            return changed;
        }
        /// <summary>
        /// ORs pMatrix's set pixels into mMatrix with its top-left corner at (pX1, pY1). An
        /// exception ends the copy silently, leaving the pixels already written in place.
        /// </summary>
        private void CopyToMatrix(Vector pMatrix, int pX1, int pY1, int pX2, int pY2) {
            int column, row;
            int width = pMatrix.Width;
            int height = pMatrix.Height;
            try {
                for (column = 0; column < width; column++) {
                    for (row = 0; row < height; row++) {
                        if (pMatrix.GetIndexPixel(column, row)) {
                            mMatrix.SetIndexPixel((column + pX1), (row + pY1), true);
                        }
                    }
                }
            }
            catch (Exception) {
            }
        }
        /// <summary>
        /// Paints blank pixels next to the box (pX1, pY1)-(pX2, pY2) in one direction, line by line
        /// outward. pAmount arrives in lines and is turned into pixels by the box's span across
        /// that direction; filling stops at the first set pixel met or at the first pixel past the
        /// quota. Example: box columns 10 to 14, DirectionUp and amount 2 give 10 pixels, covering
        /// rows y1-1 and y1-2 when they are blank.
        /// </summary>
        private void FillSpace(int pX1, int pY1, int pX2, int pY2, int pWidth, int pHeight, int pDirection, int pAmount) {
            int column, row;
            bool pixel = false;
            int filled = 0;
            if (((pDirection == DirectionUp) || (pDirection == DirectionDown))) {
                pAmount = (pAmount * ((pX2 - pX1) + 1));
            }
            else {
                pAmount = (pAmount * ((pY2 - pY1) + 1));
            }
            switch (pDirection) {
                // Left and up walk toward 0, while right and down stop at pWidth and pHeight, so
                // those must be the matrix size.
                case DirectionLeft:
                    for (column = (pX1 - 1); column >= 0; column--) {
                        for (row = pY1; row <= pY2; row++) {
                            pixel = mMatrix.GetIndexPixel(column, row);
                            if ((!(pixel) && (filled < pAmount))) {
                                mMatrix.SetIndexPixel(column, row, true);
                                filled++;
                            }
                            else {
                                return;
                            }
                        }
                    }
                    return;
                case DirectionRight:
                    for (column = (pX2 + 1); column < pWidth; column++) {
                        for (row = pY1; row <= pY2; row++) {
                            pixel = mMatrix.GetIndexPixel(column, row);
                            if ((!(pixel) && (filled < pAmount))) {
                                mMatrix.SetIndexPixel(column, row, true);
                                filled++;
                            }
                            else {
                                return;
                            }
                        }
                    }
                    return;
                case DirectionUp:
                    for (row = (pY1 - 1); row >= 0; row--) {
                        for (column = pX1; column <= pX2; column++) {
                            pixel = mMatrix.GetIndexPixel(column, row);
                            if ((!(pixel) && (filled < pAmount))) {
                                mMatrix.SetIndexPixel(column, row, true);
                                filled++;
                            }
                            else {
                                return;
                            }
                        }
                    }
                    return;
                case DirectionDown:
                    for (row = (pY2 + 1); row < pHeight; row++) {
                        for (column = pX1; column <= pX2; column++) {
                            pixel = mMatrix.GetIndexPixel(column, row);
                            if ((!(pixel) && (filled < pAmount))) {
                                mMatrix.SetIndexPixel(column, row, true);
                                filled++;
                            }
                            else {
                                return;
                            }
                        }
                    }
                    return;
                default:
                    return;
            }
        }

        /// <summary>
        /// Measures clear space on each side of the box. On each side blanks are counted line by
        /// line outward across the box's span until the first set pixel, and the total is divided
        /// by the span to give whole blank lines. The smallest side where a pixel was found wins,
        /// checked in the order left, right, top, bottom, with ties kept by the earlier side; if no
        /// side finds a pixel the result is DirectionUp with amount pWidth × pHeight.
        /// </summary>
        private void MeasureSpace(int pX1, int pY1, int pX2, int pY2, int pWidth, int pHeight, ref int pDirection, ref int pAmount, ref int pLeft, ref int pRight, ref int pTop, ref int pBottom) {
            int column, row;
            bool pixel = false;
            bool leftFound = false;
            bool rightFound = false;
            bool topFound = false;
            bool bottomFound = false;
            pLeft = 0;
            pRight = 0;
            pTop = 0;
            pBottom = 0;
            for (column = (pX1 - 1); column >= 0; column--) {
                for (row = pY1; row <= pY2; row++) {
                    pixel = mMatrix.GetIndexPixel(column, row);
                    if ((!(pixel))) {
                        pLeft = (pLeft + 1);
                        continue;
                    }
                    else {
                        leftFound = true;
                        break;
                    }
                }
                if (leftFound) {
                    break;
                }
                else {
                    continue;
                }
            }
            for (column = (pX2 + 1); column < pWidth; column++) {
                for (row = pY1; row <= pY2; row++) {
                    pixel = mMatrix.GetIndexPixel(column, row);
                    if ((!(pixel))) {
                        pRight = (pRight + 1);
                        continue;
                    }
                    else {
                        rightFound = true;
                        break;
                    }
                }
                if (rightFound) {
                    break;
                }
                else {
                    continue;
                }
            }
            for (row = (pY1 - 1); row >= 0; row--) {
                for (column = pX1; column <= pX2; column++) {
                    pixel = mMatrix.GetIndexPixel(column, row);
                    if ((!(pixel))) {
                        pTop = (pTop + 1);
                        continue;
                    }
                    else {
                        topFound = true;
                        break;
                    }
                }
                if (topFound) {
                    break;
                }
                else {
                    continue;
                }
            }
            for (row = (pY2 + 1); row < pHeight; row++) {
                for (column = pX1; column <= pX2; column++) {
                    pixel = mMatrix.GetIndexPixel(column, row);
                    if ((!(pixel))) {
                        pBottom = (pBottom + 1);
                        continue;
                    }
                    else {
                        bottomFound = true;
                        break;
                    }
                }
                if (bottomFound) {
                    break;
                }
                else {
                    continue;
                }
            }
            // Example: box rows 5 to 9 (span 5); the first column to the left is blank in all 5
            // rows and the next has 2 blanks before a pixel, so pLeft is 7 / 5 = 1.
            pLeft = (pLeft / ((pY2 - pY1) + 1));
            pRight = (pRight / ((pY2 - pY1) + 1));
            pTop = (pTop / ((pX2 - pX1) + 1));
            pBottom = (pBottom / ((pX2 - pX1) + 1));
            pDirection = DirectionUp;
            pAmount = (pWidth * pHeight);
            if ((leftFound && (pLeft < pAmount))) {
                pDirection = DirectionLeft;
                pAmount = pLeft;
            }
            if ((rightFound && (pRight < pAmount))) {
                pDirection = DirectionRight;
                pAmount = pRight;
            }
            if ((topFound && (pTop < pAmount))) {
                pDirection = DirectionUp;
                pAmount = pTop;
            }
            if ((bottomFound && (pBottom < pAmount))) {
                pDirection = DirectionDown;
                pAmount = pBottom;
            }
        }

        /// <summary>
        /// Finds the first and last rows with a set pixel within the leftmost columns of the row's
        /// matrix and stores them as FY1 and FY2, offset by pRow.Y1. With no pixel found, FY1
        /// becomes Y1 + height and FY2 becomes Y1 - 1.
        /// </summary>
        private void FindFrontBounds(ref PageRowNumber pRow) {
            int column = 0, row = 0;
            Vector matrix = pRow.CharacterMatrix;
            int height = pRow.Height;
            // The band runs from column 0 to 20% of the row width, rounded half away from zero,
            // and is at least 1. Example: width 50 gives columns 0 to 10; width 2 gives 0.4,
            // rounded to 0 and raised to 1.
            int limit = Convert.ToInt32(Round(((new Decimal(20, 0, 0, false, 2) * pRow.Width))));
            if ((limit <= 0)) {
                limit = 1;
            }
            bool found = false;
            for (row = 0; row < height; row++) {
                for (column = 0; column <= limit; column++) {
                    if (matrix.GetIndexPixel(column, row)) {
                        found = true;
                        break;
                    }
                }
                if (found) {
                    break;
                }
            }
            pRow.FY1 = (pRow.Y1 + row);
            found = false;
            for (row = (height - 1); row >= 0; row--) {
                for (column = 0; column <= limit; column++) {
                    if (matrix.GetIndexPixel(column, row)) {
                        found = true;
                        break;
                    }
                }
                if (found) {
                    break;
                }
            }
            pRow.FY2 = (pRow.Y1 + row);
        }

        /// <summary>
        /// Checks the rightmost 20% of columns, but column by column: BY1 is the topmost pixel of
        /// the first column that has one, and BY2 the bottommost pixel of that same column, both
        /// offset by pRow.Y1. Example: width 50 starts at column 40. With no pixel, BY1 is Y1 +
        /// height and BY2 is Y1 - 1.
        /// </summary>
        private void FindBackBounds(ref PageRowNumber pRow) {
            int column = 0, row = 0;
            Vector matrix = pRow.CharacterMatrix;
            int height = pRow.Height;
            int width = pRow.Width;
            int start = (pRow.Width - Convert.ToInt32(Round(((new Decimal(20, 0, 0, false, 2) * pRow.Width)))));
            if ((start > width)) {
                start = (width - 1);
            }
            bool found = false;
            for (column = start; column < width; column++) {
                for (row = 0; row < height; row++) {
                    if (matrix.GetIndexPixel(column, row)) {
                        found = true;
                        break;
                    }
                }
                if (found) {
                    break;
                }
            }
            pRow.BY1 = (pRow.Y1 + row);
            found = false;
            for (column = start; column < width; column++) {
                for (row = (height - 1); row >= 0; row--) {
                    if (matrix.GetIndexPixel(column, row)) {
                        found = true;
                        break;
                    }
                }
                if (found) {
                    break;
                }
            }
            pRow.BY2 = (pRow.Y1 + row);
        }
        /// <summary>
        /// Works on the first 100 bins of pHistogram: one command prints them, one zeroes them, and
        /// "GET" derives a value. GET takes the most frequent bin (the lowest index on ties) and
        /// doubles it, returning 99 when no bin from there up holds a count. Otherwise it averages
        /// the indexes of the non-empty bins 0 to 98 with integer division and adds 2, then moves
        /// to the first empty bin below the doubled peak if that is fewer than 4 bins away.
        /// </summary>
        private int ProcessHistogram(string pCommand, ref int[] pHistogram) {
            int result = 0;
            int index = 0;
            if (pCommand == ᙵ.ᥤ) {
                Console.WriteLine("");
                for (index = 0; index < 100; index++) {
                    Console.WriteLine(pHistogram[index].ToString());
                }
            }
            if (pCommand == ᙵ.ᥦ) {
                for (index = 0; index < 100; index++) {
                    pHistogram[index] = 0;
                }
            }
            if ((pCommand == "GET")) {
                int peakCount = 0;
                int peak = 0;
                // Example: counts in bins 3 (10), 4 (5) and 12 (1): the peak 3 doubles to 6, bin
                // 12 is non-empty, and the average 19 / 3 = 6 plus 2 gives 8, which is not below
                // 6, so 8 is returned.
                for (index = (100 - 1); index >= 0; index--) {
                    if ((pHistogram[index] >= peakCount)) {
                        peakCount = pHistogram[index];
                        peak = index;
                    }
                }
                peak = (peak * 2);
                bool found = false;
                for (index = peak; index < 100; index++) {
                    if ((pHistogram[index] > 0)) {
                        found = true;
                        break;
                    }
                }
                if ((!(found))) {
                    result = (100 - 1);
                    return result;
                }
                int used = 0;
                int total = 0;
                for (index = 0; index < (100 - 1); index++) {
                    if ((pHistogram[index] > 0)) {
                        used++;
                        total = (total + index);
                    }
                }
                int average = 0;
                if ((used > 0)) {
                    average = Convert.ToInt32(Round(((decimal)((total / used) + 2))));
                    for (index = average; index < peak; index++) {
                        if ((pHistogram[index] == 0)) {
                            break;
                        }
                        else {
                            continue;
                        }
                    }
                    if (((index - average) < 4)) {
                        average = index;
                    }
                }
                result = average;
            }
            return result;
        }
        /// <summary>
        /// Takes only the first component in row-major order, boxes it tightly and returns it as a
        /// Character, also appending it to CharacterList. Because the flood fill clears the
        /// component, repeated calls return successive components; when none is left, a Character
        /// built from mBitmap is returned.
        /// </summary>
        public Character GetOneCharacter_Dynamic_ScanHorizontal() {
            Coordinate coordinate;
            int x = 0, y = 0, lastX = (mMatrix.Width - 1), lastY = (mMatrix.Height - 1), x1 = 0, y1 = 0, x2 = 0, y2 = 0;
            for (y = 0; y < lastY; y++) {
                for (x = 0; x < lastX; x++) {
                    if (mMatrix.GetIndexPixel(x, y)) {
                        GetCharacter_Dynamic(x, y);
                        CoordinateBounds(ref x1, ref y1, ref x2, ref y2);
                        Vector matrix = new Vector(((x2 - x1) + 1), ((y2 - y1) + 1));
                        for (int i = 0; i < mCoordinateList.Count; i++) {
                            coordinate = ((Coordinate)mCoordinateList[i]);
                            matrix.SetIndexPixel((coordinate.X - x1), (coordinate.Y - y1), true);
                        }
                        Character character = new Character(matrix, mBrightness, mThinCharacters);
                        mCharacterList.Add(character);
                        return character;
                    }
                }
            }
            return new Character(mBitmap);
        }
        /// <summary>
        /// Breadth-first 8-connected flood fill from (x, y). Each pixel is cleared in mMatrix when
        /// queued, so it enters the queue once and the loop ends; the count of dequeued pixels is
        /// the component size. Neighbors are added to mCoordinateList when queued and again when
        /// dequeued, so every pixel except the seed appears twice there, which leaves bounds and
        /// copies unchanged. The seed is counted whether or not it is set, so callers pass a set
        /// pixel.
        /// </summary>
        public int GetCharacter_Dynamic(int x, int y) {
            int count = 0;
            this.mPendingList.Clear();
            this.mVisitedList.Clear();
            this.mCoordinateList.Clear();
            ListAdd(this.mPendingList, x, y);
            do {
                if (GetOnePending(ref x, ref y)) {
                    this.mPendingList.RemoveAt(0);
                    ListAdd(this.mVisitedList, x, y);
                    ListAdd(this.mCoordinateList, x, y);
                    this.mMatrix.SetIndexPixel(x, y, false);
                    AddNeighbors(x, y);
                    count++;
                }
            }
            while ((this.mPendingList.Count > 0));
            return count;
        }
        /// <summary>
        /// Queues the eight neighbors, clockwise from the one above.
        /// </summary>
        public void AddNeighbors(int x, int y) {
            ProcessOneCoordinate(x, (y - 1));
            ProcessOneCoordinate((x + 1), (y - 1));
            ProcessOneCoordinate((x + 1), y);
            ProcessOneCoordinate((x + 1), (y + 1));
            ProcessOneCoordinate(x, (y + 1));
            ProcessOneCoordinate((x - 1), (y + 1));
            ProcessOneCoordinate((x - 1), y);
            ProcessOneCoordinate((x - 1), (y - 1));
        }
        /// <summary>
        /// Ignores coordinates outside the matrix. A set pixel is recorded, cleared at once so no
        /// other path can queue it again, and appended to the queue.
        /// </summary>
        public void ProcessOneCoordinate(int x, int y) {
            if (x < 0 || x >= mMatrix.Width || y < 0 || y >= mMatrix.Height) {
                return;
            }
            if (this.mMatrix.GetIndexPixel(x, y)) {
                this.ListAdd(this.mCoordinateList, x, y);
                this.mMatrix.SetIndexPixel(x, y, false);
                this.ListAdd(this.mPendingList, x, y);
            }
        }
        /// <summary>
        /// Tight inclusive bounds of mCoordinateList; on an empty list X1 and Y1 stay 99999999 and
        /// X2 and Y2 stay -1.
        /// </summary>
        public void CoordinateBounds(ref int X1, ref int Y1, ref int X2, ref int Y2) {
            X1 = 99999999;
            X2 = -1;
            Y1 = 99999999;
            Y2 = -1;
            int count = this.mCoordinateList.Count;
            for (int i = 0; i < count; i++) {
                Coordinate coordinate = ((Coordinate)this.mCoordinateList[i]);
                if (coordinate.X < X1) {
                    X1 = coordinate.X;
                }
                if (coordinate.X > X2) {
                    X2 = coordinate.X;
                }
                if (coordinate.Y < Y1) {
                    Y1 = coordinate.Y;
                }
                if (coordinate.Y > Y2) {
                    Y2 = coordinate.Y;
                }
            }
        }
        /// <summary>
        /// Peeks at the head without removing it; the caller removes index 0 after a true result.
        /// On an empty queue x and y are set to 0 and false is returned.
        /// </summary>
        public bool GetOnePending(ref int x, ref int y) {
            x = 0;
            y = 0;
            if ((this.mPendingList.Count > 0)) {
                Coordinate coordinate = ((Coordinate)this.mPendingList[0]);
                x = coordinate.X;
                y = coordinate.Y;
                return true;
            }
            return false;
        }

        public void ListAdd(ArrayList pArray, int x, int y) {
            Coordinate coordinate = new Coordinate(x, y);
            pArray.Add(coordinate);
        }

        public void ListRemove(ArrayList pArray, int x, int y) {
            int index = ListFind(pArray, x, y);
            if ((index >= 0)) {
                pArray.RemoveAt(index);
            }
        }
        /// <summary>
        /// Sorts pArray in place with Coordinate's comparison before binary-searching, so it
        /// reorders the caller's list; returns -1 for an empty list or no match.
        /// </summary>
        public int ListFind(ArrayList pArray, int x, int y) {
            Coordinate coordinate = new Coordinate(x, y);
            int index = 0;
            if ((pArray.Count == 0)) {
                return -1;
            }
            pArray.Sort();
            index = pArray.BinarySearch(coordinate);
            if ((index < 0)) {
                return -1;
            }
            return index;
        }
        /// <summary>
        /// Bar pass: flood-fills every component over the full matrix, keeps those whose pixel
        /// count and shape fit the bar limits, splits components that look like joined bars, and
        /// writes one DataRow per kept bar into the table for its orientation. It then numbers
        /// rows, measures gaps and assigns barcode IDs per orientation and groups the bars into
        /// BarList. It returns early when disabled, without a matrix, on abort, or when no bar was
        /// found.
        /// </summary>
        public void GetAllBars_Dynamic_ScanHorizontal() {
            if (mDisabled) {
                return;
            }
            if ((this.mMatrix == null)) {
                return;
            }
            if ((this.mMatrix.Size == 0)) {
                return;
            }
            Coordinate coordinate;
            Character character = new Character(mBrightness, false);
            Vector matrix;
            HashValue hashValue;
            bool split = false;
            int count = 0, barHeight = 0, barWidth = 0, orientation = 0, rowNumber = (-1), columnNumber = 0, barcodeID = (-1), sequence = (-1), pixelCount = 0, prefixSpace = 0;
            string blackValue = "";
            string whiteValue = "";
            int trueLeft = 0, trueRight = 0;
            bool valid = false, candidate = false, isBar = false;
            // Pixel bounds for a bar: at least MinimumBarHeight × MinimumBarWidth and at most
            // MaximumBarHeight squared. Example: minimums 10 and 2 require 20 pixels, and a
            // maximum height of 100 allows 10000.
            int minimumPixels = (mMinimumBarHeight * mMinimumBarWidth), maximumPixels = (mMaximumBarHeight * mMaximumBarHeight), x = 0, y = 0, x1 = 0, y1 = 0, x2 = 0, y2 = 0, startX = 0, startY = 0, width = mMatrix.Width, height = mMatrix.Height;
            this.mDataSet.Tables[0].Clear();
            this.mDataSet.Tables[1].Clear();
            this.mHashList.Clear();
            // BarList gets a new list each pass, so a list taken from BarList earlier keeps the
            // old bars.
            this.BarList = new ArrayList();
            this.BarList.Clear();
            DebugTime(ᙵ.ᥨ);
            try {
                for (y = 0; y < height; y++) {
                    for (x = 0; x < width; x++) {
                        // Only the inner loop breaks, but every later row breaks again at its
                        // first column, so no further components are taken once count exceeds
                        // MaximumCharacters.
                        if (count > mMaximumCharacters) {
                            break;
                        }
                        if (mMatrix.GetIndexPixel(x, y)) {
                            startX = x;
                            startY = y;
                            pixelCount = GetCharacter_Dynamic(x, y);
                            // On abort the tables keep the rows inserted so far and no grouping
                            // runs.
                            if (mAbort) {
                                return;
                            }
                            if (pixelCount >= minimumPixels && pixelCount <= maximumPixels) {
                                CoordinateBounds(ref x1, ref y1, ref x2, ref y2);
                                matrix = new Vector(x2 - x1 + 1, y2 - y1 + 1);
                                int coordinateTotal = mCoordinateList.Count;
                                for (int i = 0; i < coordinateTotal; i++) {
                                    coordinate = (Coordinate)mCoordinateList[i];
                                    if (!coordinate.Processed) {
                                        matrix.SetIndexPixel(coordinate.X - x1, coordinate.Y - y1, true);
                                        coordinate.Processed = true;
                                    }
                                }
                                valid = IsValidBar(matrix);
                                if (valid) {
                                    split = false;
                                    // A candidate is split on the Characteristics grid; the
                                    // surviving pixels go back into mMatrix and x-- revisits the
                                    // seed position, so the pieces are found as separate
                                    // components. If nothing was restored, split is reset and the
                                    // component is judged as a whole.
                                    candidate = IsJoinedBarCandidate(matrix, pixelCount);
                                    if (candidate) {
                                        split = SplitJoinedBars(matrix);
                                        if (split) {
                                            int restored = RestoreUnclearedPixels(matrix, x1, y1, x2, y2);
                                            if (restored <= 0) {
                                                split = false;
                                            }
                                            x--;
                                        }
                                    }
                                    // IsBar also returns the long side, the short side and the
                                    // orientation, which is 1 when the matrix is wider than tall.
                                    isBar = IsBar(matrix, pixelCount, ref barHeight, ref barWidth, ref orientation);
                                    if (isBar && !split) {
                                        character.ProcessSample(matrix);
                                        hashValue = new HashValue();
                                        hashValue.OriginalMatrix = matrix;
                                        mHashList.Add(count, hashValue);
                                        // FindTrueEdges returns insets from each end of one
                                        // sampled line; they become page positions along x for
                                        // orientation 0 and along y for 1. Example: x1 100, x2 111
                                        // and insets 2 and 3 give 102 and 108.
                                        FindTrueEdges(matrix, ref trueLeft, ref trueRight, orientation);
                                        if (orientation == 0) {
                                            trueLeft = x1 + trueLeft;
                                            trueRight = x2 - trueRight;
                                        }
                                        else {
                                            trueLeft = y1 + trueLeft;
                                            trueRight = y2 - trueRight;
                                        }
                                        // The short side from IsBar is replaced by the most common
                                        // run thickness.
                                        barWidth = CalculateBarWidth(matrix, orientation);
                                        // count serves as both the unique ID and the hash key. Row
                                        // number, barcode ID and sequence go in as -1 and the
                                        // prefix space as 0, to be filled by ProcessOrientation.
                                        InsertDataRowCharacterBar(count, count, startX, startY, x1, y1, x2, y2, trueLeft, trueRight, barHeight, barWidth, orientation, rowNumber, columnNumber, barcodeID, sequence, pixelCount, prefixSpace, blackValue, whiteValue);
                                        count++;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception) {
            }
            DebugTime(ᙵ.ᥪ);
            // With no bar found the method returns before grouping, leaving BarList empty.
            if (count == 0)
                return;
            // Orientation 0 runs before 1, and BuildBarList must come last since it reads the
            // group numbers and gaps both calls write.
            ProcessOrientation(0);
            ProcessOrientation(1);
            BuildBarList();
        }
        private bool IsValidBar(Vector pMatrix) {
            return true;
        }

        /// <summary>
        /// A joined-bar candidate must be upright, within the bar height and width limits, free of
        /// a wide blank run in its middle third, and have a pixel count of at least half its hole
        /// count. Example: 30 holes give a limit of 15, so a component of 12 pixels is rejected.
        /// Only the hole count from CountHoles enters this test.
        /// </summary>
        private bool IsJoinedBarCandidate(Vector pMatrix, int pPixelCount) {
            bool result = true;
            int holes = 0;
            int holeRows = 0;
            try {
                if ((pMatrix.Width > pMatrix.Height)) {
                    return false;
                }
                if ((((pMatrix.Height > mMaximumBarHeight) || (pMatrix.Height < mMinimumBarHeight)) || ((pMatrix.Width > mMaximumBarWidth) || (pMatrix.Width < mMinimumBarWidth)))) {
                    return false;
                }
                if (!(HasNoLargeGap(pMatrix))) {
                    return false;
                }
                CountHoles(pMatrix, pPixelCount, OrientationZero, ref holes, ref holeRows);
                decimal limit = Round((new Decimal(50, 0, 0, false, 2) * holes));
                if ((pPixelCount < Convert.ToInt32(limit))) {
                    return false;
                }
                return result;
            }
            catch (Exception) {
                return false;
            }
        }

        /// <summary>
        /// Scans rows height/3 through 2 × height/3 inclusive, right to left, measuring runs of
        /// blanks. A run is recorded only when a set pixel ends it, and run is not reset between
        /// rows, so blanks at the left end of one row join those at the right end of the next.
        /// Returns false when the longest recorded run exceeds a third of the width; example: width
        /// 12 rejects a run of 5.
        /// </summary>
        private bool HasNoLargeGap(Vector pMatrix) {
            int height = pMatrix.Height;
            int width = pMatrix.Width;
            int longest = 0;
            int run = 0;
            int third = (height / 3);
            int end = (third + third);
            for (int row = third; row <= end; row++) {
                for (int column = (width - 1); column >= 0; column--) {
                    if (!(pMatrix.GetIndexPixel(column, row))) {
                        run++;
                        continue;
                    }
                    else {
                        if ((run > longest)) {
                            longest = run;
                        }
                        run = 0;
                        continue;
                    }
                }
            }
            if ((longest > (width / 3))) {
                return false;
            }
            return true;
        }

        /// <summary>
        /// The size limits swap roles with orientation: for a matrix wider than tall, its height is
        /// checked against the bar width limits and its width against the bar height limits.
        /// CheckBarShape then decides and fills pHeight, pWidth and pOrientation; an exception
        /// gives false.
        /// </summary>
        private bool IsBar(Vector pMatrix, int pPixelCount, ref int pHeight, ref int pWidth, ref int pOrientation) {
            bool result = true;
            bool shapeOk = false;
            try {
                if (!(IsValidBar(pMatrix))) {
                    return false;
                }
                if ((pMatrix.Width > pMatrix.Height)) {
                    if ((((pMatrix.Height > mMaximumBarWidth) || (pMatrix.Height < mMinimumBarWidth)) || ((pMatrix.Width > mMaximumBarHeight) || (pMatrix.Width < mMinimumBarHeight)))) {
                        return false;
                    }
                }
                else if ((((pMatrix.Height > mMaximumBarHeight) || (pMatrix.Height < mMinimumBarHeight)) || ((pMatrix.Width > mMaximumBarWidth) || (pMatrix.Width < mMinimumBarWidth)))) {
                    return false;
                }
                shapeOk = CheckBarShape(pMatrix, pPixelCount, ref pHeight, ref pWidth, ref pOrientation);
                if (!(shapeOk)) {
                    result = false;
                }
                return result;
            }
            catch (Exception) {
                return false;
            }
        }

        /// <summary>
        /// Splits a joined bar on the label grid. FillGrid labels pMatrix, outer spaces are marked
        /// away, and the first column mostly filled with interior space becomes the split column.
        /// The spaces crossing it are collected and the cells between them cleared from top to
        /// bottom. True only when some space cell was cleared; the caller then copies the uncleared
        /// pixels back with RestoreUnclearedPixels.
        /// </summary>
        private bool SplitJoinedBars(Vector pMatrix) {
            bool result = true;
            int splitColumn = 0;
            ArrayList spaces = new ArrayList();
            try {
                mCharacteristics.Matrix = pMatrix;
                result = mCharacteristics.FillGrid();
                if (!(result)) {
                    return false;
                }
                MarkOuterSpaces();
                splitColumn = FindSplitColumn();
                if ((splitColumn < 0)) {
                    return false;
                }
                CollectSpaces(spaces);
                FilterSpaces(spaces, splitColumn);
                bool cleared = ClearSpacePaths(spaces);
                return cleared;
            }
            catch (Exception) {
                return false;
            }
        }

        /// <summary>
        /// Relabels every space region that IsOuterSpace accepts; once a region becomes MarkedLabel
        /// its other cells fall outside the 2 to LastLabel range and are not tested again.
        /// </summary>
        private void MarkOuterSpaces() {
            bool outer = false;
            int column;
            int row = 0;
            int label = 0;
            for (row = 0; row < mCharacteristics.Height; row++) {
                for (column = 0; column < mCharacteristics.Width; column++) {
                    label = mCharacteristics.CharacterList[((row * mCharacteristics.Width) + column)];
                    if ((((label > 1) && (label <= LastLabel)))) {
                        outer = IsOuterSpace(label);
                        if (outer) {
                            MarkSpace(label);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// A region is interior when, in some row, its first cell has a black cell (label 1)
        /// somewhere before it and another at or after it. Example: row labels 1 1 5 5 1 make
        /// region 5 interior. Returns true (outer) when no row shows that.
        /// </summary>
        private bool IsOuterSpace(int pLabel) {
            int column;
            int row = 0;
            int index = 0;
            int label = 0;
            bool blackBefore = false;
            bool blackAfter = false;
            bool found = false;
            for (row = 0; row < mCharacteristics.Height; row++) {
                blackBefore = false;
                blackAfter = false;
                found = false;
                for (column = 0; column < mCharacteristics.Width; column++) {
                    label = mCharacteristics.CharacterList[((row * mCharacteristics.Width) + column)];
                    if ((label == 1)) {
                        blackBefore = true;
                    }
                    if ((label == pLabel)) {
                        found = true;
                        break;
                    }
                    else {
                        continue;
                    }
                }
                if (found) {
                    for (index = column; index < mCharacteristics.Width; index++) {
                        label = mCharacteristics.CharacterList[((row * mCharacteristics.Width) + index)];
                        if ((label == 1)) {
                            blackAfter = true;
                        }
                    }
                    if (blackBefore) {
                        if (blackAfter) {
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Replaces every cell holding pLabel with MarkedLabel.
        /// </summary>
        private void MarkSpace(int pLabel) {
            int column;
            int row = 0;
            int label = 0;
            for (row = 0; row < mCharacteristics.Height; row++) {
                for (column = 0; column < mCharacteristics.Width; column++) {
                    label = mCharacteristics.CharacterList[((row * mCharacteristics.Width) + column)];
                    if ((label == pLabel)) {
                        mCharacteristics.CharacterList[((row * mCharacteristics.Width) + column)] = MarkedLabel;
                    }
                }
            }
        }
        /// <summary>
        /// Returns the leftmost column in which at least 70% of the grid rows hold an interior
        /// space label, or -1. Convert.ToInt32 on the decimal rounds halves to even. Example:
        /// height 20 needs 14 cells; height 15 gives 10.5, which rounds to 10.
        /// </summary>
        private int FindSplitColumn() {
            int column;
            int row = 0;
            int label = 0;
            int spaceCount = 0;
            int threshold = Convert.ToInt32(new Decimal(70, 0, 0, false, 2) * mCharacteristics.Height);
            int result = (-1);
            for (column = 0; column < mCharacteristics.Width; column++) {
                spaceCount = 0;
                for (row = 0; row < mCharacteristics.Height; row++) {
                    label = mCharacteristics.CharacterList[((row * mCharacteristics.Width) + column)];
                    if ((((label >= 2) && (label <= LastLabel)))) {
                        spaceCount++;
                        continue;
                    }
                    else {
                        continue;
                    }
                }
                if ((spaceCount >= threshold)) {
                    return column;
                }
                else {
                    continue;
                }
            }
            return result;
        }
        /// <summary>
        /// Builds one Space per remaining region. In the labels copy each gathered region is
        /// overwritten with MarkedLabel so its other cells do not start another Space. The
        /// untouched original copy gives the left and right extent of the region's top row (TopX,
        /// TopX2) and bottom row (BottomX, BottomX2), and Count is its cell count. The list ends
        /// sorted by Space's own comparison.
        /// </summary>
        private void CollectSpaces(ArrayList pSpaces) {
            int column;
            int row = 0;
            int index;
            int scanRow = 0;
            byte label = 0;
            byte[] labels = ((byte[])(mCharacteristics.CharacterList.Clone()));
            byte[] original = ((byte[])(mCharacteristics.CharacterList.Clone()));
            pSpaces.Clear();
            for (row = 0; row < mCharacteristics.Height; row++) {
                for (column = 0; column < mCharacteristics.Width; column++) {
                    label = labels[((row * mCharacteristics.Width) + column)];
                    if ((((label >= 2) && (label <= LastLabel)))) {
                        Space space = new Space(label);
                        space.X = column;
                        space.Y = row;
                        space.X2 = column;
                        space.Y2 = row;
                        for (scanRow = 0; scanRow < mCharacteristics.Height; scanRow++) {
                            for (index = 0; index < mCharacteristics.Width; index++) {
                                if ((labels[((scanRow * mCharacteristics.Width) + index)] == label)) {
                                    if ((space.X > index)) {
                                        space.X = index;
                                    }
                                    if ((space.X2 < index)) {
                                        space.X2 = index;
                                    }
                                    if ((space.Y > scanRow)) {
                                        space.Y = scanRow;
                                    }
                                    if ((space.Y2 < scanRow)) {
                                        space.Y2 = scanRow;
                                    }
                                    space.Count++;
                                    labels[((scanRow * mCharacteristics.Width) + index)] = MarkedLabel;
                                }
                            }
                        }
                        for (index = 0; index < mCharacteristics.Width; index++) {
                            if ((original[((space.Y * mCharacteristics.Width) + index)] == label)) {
                                space.TopX = index;
                                break;
                            }
                            else {
                                continue;
                            }
                        }
                        for (index = (mCharacteristics.Width - 1); index >= 0; index--) {
                            if ((original[((space.Y * mCharacteristics.Width) + index)] == label)) {
                                space.TopX2 = index;
                                break;
                            }
                            else {
                                continue;
                            }
                        }
                        for (index = 0; index < mCharacteristics.Width; index++) {
                            if ((original[((space.Y2 * mCharacteristics.Width) + index)] == label)) {
                                space.BottomX = index;
                                break;
                            }
                            else {
                                continue;
                            }
                        }
                        for (index = (mCharacteristics.Width - 1); index >= 0; index--) {
                            if ((original[((space.Y2 * mCharacteristics.Width) + index)] == label)) {
                                space.BottomX2 = index;
                                break;
                            }
                            else {
                                continue;
                            }
                        }
                        pSpaces.Add(space);
                    }
                }
            }
            pSpaces.Sort();
        }
        /// <summary>
        /// Keeps only spaces whose column range includes pColumn; marking first and removing from
        /// the end keeps indexes valid while items are removed.
        /// </summary>
        private void FilterSpaces(ArrayList pSpaces, int pColumn) {
            int index;
            Space space;
            for (index = 0; index < pSpaces.Count; index++) {
                space = ((Space)pSpaces[index]);
                if ((((space.X > pColumn) || (space.X2 < pColumn)))) {
                    space.Active = false;
                }
            }
            for (index = (pSpaces.Count - 1); index >= 0; index--) {
                space = ((Space)pSpaces[index]);
                if ((!(space.Active))) {
                    pSpaces.RemoveAt(index);
                }
            }
        }
        /// <summary>
        /// Clears a path through the spaces in list order. Before the first space its top-row span
        /// is cleared from row 0 down to its top row, and after the last its bottom-row span from
        /// its bottom row down to the grid's last row. Between neighbors, overlapping spans clear
        /// the upper bottom span down to the next top row plus that top row across its own span;
        /// otherwise the combined span is cleared. Example: spans 3 to 5 ending at row 8 and 7 to 9
        /// starting at row 12 clear columns 3 to 9 in rows 8 to 12. Returns true when any space
        /// cell was cleared.
        /// </summary>
        private bool ClearSpacePaths(ArrayList pSpaces) {
            int left = 0;
            int right = 0;
            Space space, next;
            int total = 0;
            int cleared = 0;
            for (int index = 0; index < pSpaces.Count; index++) {
                space = ((Space)pSpaces[index]);
                if ((index == 0 && space.Y > 0)) {
                    cleared = ClearRegion(space.TopX, space.TopX2, 0, space.Y);
                    total = (total + cleared);
                }
                if ((index == (pSpaces.Count - 1))) {
                    if ((space.Y2 < (mCharacteristics.Height - 1))) {
                        cleared = ClearRegion(space.BottomX, space.BottomX2, space.Y2, (mCharacteristics.Height - 1));
                        total = (total + cleared);
                    }
                    continue;
                }
                next = ((Space)pSpaces[(index + 1)]);
                if ((((space.BottomX2 >= next.TopX) && (space.BottomX <= next.TopX2)))) {
                    cleared = ClearRegion(space.BottomX, space.BottomX2, space.Y2, next.Y);
                    total = (total + cleared);
                    cleared = ClearRegion(next.TopX, next.TopX2, next.Y, next.Y);
                    total = (total + cleared);
                    continue;
                }
                if ((space.BottomX < next.TopX)) {
                    left = space.BottomX;
                }
                else {
                    left = next.TopX;
                }
                if ((space.BottomX2 > next.TopX2)) {
                    right = space.BottomX2;
                }
                else {
                    right = next.TopX2;
                }
                cleared = ClearRegion(left, right, space.Y2, next.Y);
                total = (total + cleared);
            }
            if ((total > 0)) {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Sets every cell of the inclusive rectangle to ClearedLabel, black cells included, and
        /// returns how many of them were space cells before.
        /// </summary>
        private int ClearRegion(int pLeft, int pRight, int pTop, int pBottom) {
            int column = 0;
            int row = 0;
            int label = 0;
            int count = 0;
            for (column = pLeft; column <= pRight; column++) {
                for (row = pTop; row <= pBottom; row++) {
                    label = mCharacteristics.CharacterList[((row * mCharacteristics.Width) + column)];
                    if ((((label >= 2) && (label <= LastLabel)))) {
                        count++;
                    }
                    mCharacteristics.CharacterList[((row * mCharacteristics.Width) + column)] = ClearedLabel;
                }
            }
            return count;
        }
        /// <summary>
        /// Writes back into mMatrix, offset by (pX1, pY1), every set pixel of pMatrix whose grid
        /// cell is not ClearedLabel, indexing the grid with its own Width as stride. Returns the
        /// number written, or 0 if an exception occurs.
        /// </summary>
        private int RestoreUnclearedPixels(Vector pMatrix, int pX1, int pY1, int pX2, int pY2) {
            int column;
            int row;
            int width = pMatrix.Width;
            int height = pMatrix.Height;
            int label = 0;
            int count = 0;
            try {
                for (column = 0; column < width; column++) {
                    for (row = 0; row < height; row++) {
                        label = mCharacteristics.CharacterList[((row * mCharacteristics.Width) + column)];
                        if ((pMatrix.GetIndexPixel(column, row) && (label != ClearedLabel))) {
                            mMatrix.SetIndexPixel((column + pX1), (row + pY1), true);
                            count++;
                        }
                    }
                }
                return count;
            }
            catch (Exception) {
                return 0;
            }
        }
        /// <summary>
        /// Runs the three grouping steps on a fresh view of one table, each of them re-sorting the
        /// shared view; an exception skips the remaining steps for that orientation without any
        /// report.
        /// </summary>
        private void ProcessOrientation(int pOrientation) {
            try {
                mDataView = new DataView(mDataSet.Tables[pOrientation]);
                mRowNumberList.Clear();
                AssignRowNumbers(pOrientation);
                CalculatePrefixSpaces(pOrientation);
                AssignBarcodeIDs(pOrientation);
            }
            catch (Exception) {
            }
        }

        /// <summary>
        /// Numbering starts at 1 for orientation 0 and at 1000 for orientation 1. Rows are visited
        /// in the view's sort order. Each row whose tested column still holds a negative value (the
        /// -1 default) opens a group, and every row still negative there that IsSameRow pairs with
        /// it has one column set to 0 and another set to the current number. The number then goes
        /// up by one.
        /// </summary>
        private void AssignRowNumbers(int pOrientation) {
            int first, second, count;
            DataRow row, other;
            int rowNumber = 1;
            if ((pOrientation == 0)) {
                mDataView.Sort = ᙵ.ᥬ;
            }
            else if ((pOrientation == 1)) {
                rowNumber = 1000;
                mDataView.Sort = ᙵ.fh;
            }
            count = mDataView.Count;
            mDataView.AllowEdit = true;
            for (first = 0; first < count; first++) {
                row = mDataView[first].Row;
                if ((((int)row[ᙵ.ᥰ]) < 0)) {
                    for (second = 0; second < count; second++) {
                        other = mDataView[second].Row;
                        if ((((((int)other[ᙵ.ᥲ]) < 0)) && IsSameRow(row, other, pOrientation))) {
                            other.BeginEdit();
                            other[ᙵ.ᙂᙂ] = 0;
                            other[ᙵ.ᙄᙂ] = rowNumber;
                            other.EndEdit();
                        }
                    }
                    rowNumber++;
                }
            }
        }
        /// <summary>
        /// Fills each bar's gap to the previous bar of the same group in the view's sort order,
        /// passing CalculateSpace the previous bar's matrix, box and right inset along with the
        /// current box and left inset. A group change resets the previous box: to -1 for
        /// orientation 0, so CalculateSpace returns currentX1 + 1 (121 for x1 120). For orientation
        /// 1 it resets to 0, so for page coordinates the overlap is empty and the gap is 0.
        /// </summary>
        private void CalculatePrefixSpaces(int pOrientation) {
            int groupID = 0;
            int previousGroupID = -1;
            int currentX1 = 0;
            int currentY1 = 0;
            int currentX2 = 0;
            int currentY2 = 0;
            int previousX1 = (-1);
            int previousY1 = (-1);
            int previousX2 = (-1);
            int previousY2 = (-1);
            int currentTrueLeft = (-1);
            int currentTrueRight = (-1);
            int previousTrueRight = (-1);
            int space = (-1);
            int hashIndex = (-1);
            HashValue hashValue;
            Vector current;
            Vector previous = new Vector();
            try {
                if ((pOrientation == 0)) {
                    mDataView.Sort = ᙵ.ᙆᙂ;
                }
                else {
                    mDataView.Sort = ᙵ.ᙈᙂ;
                }
                foreach (DataRowView view in mDataView) {
                    groupID = ((int)view[ᙵ.ᙊᙂ]);
                    hashIndex = ((int)view[ᙵ.ᙘᙂ]);
                    hashValue = ((HashValue)mHashList[hashIndex]);
                    current = hashValue.OriginalMatrix;
                    if ((pOrientation == 0)) {
                        if ((groupID != previousGroupID)) {
                            previousX1 = (-1);
                            previousY1 = (-1);
                            previousX2 = (-1);
                            previousY2 = (-1);
                            previousTrueRight = (-1);
                        }
                        currentX1 = ((int)view[ᙵ.ᙎᙂ]);
                        currentY1 = ((int)view[ᙵ.ᙾᙂ]);
                        currentX2 = ((int)view[ᙵ.ᙒᙂ]);
                        currentY2 = ((int)view[ᙵ.ᙔᙂ]);
                        currentTrueLeft = ((int)view[ᙵ.ᙖᙂ]);
                        currentTrueRight = ((int)view[ᙵ.ᙀᙂ]);
                        space = CalculateSpace(pOrientation, previous, current, previousX1, previousY1, previousX2, previousY2, currentX1, currentY1, currentX2, currentY2, previousTrueRight, currentTrueLeft);
                        view.BeginEdit();
                        view[ᙵ.ᙚᙂ] = space;
                        view.EndEdit();
                        previousGroupID = groupID;
                        previous = current;
                        previousX1 = currentX1;
                        previousY1 = currentY1;
                        previousX2 = currentX2;
                        previousY2 = currentY2;
                        previousTrueRight = currentTrueRight;
                        continue;
                    }
                    if ((pOrientation != 1)) {
                        continue;
                    }
                    if ((groupID != previousGroupID)) {
                        previousX1 = 0;
                        previousY1 = 0;
                        previousX2 = 0;
                        previousY2 = 0;
                        previousTrueRight = 0;
                    }
                    currentX1 = ((int)view[ᙵ.ᙙᙂ]);
                    currentY1 = ((int)view[ᙵ.ᙞᙂ]);
                    currentX2 = ((int)view[ᙵ.ᙠᙂ]);
                    currentY2 = ((int)view[ᙵ.ᙢᙂ]);
                    currentTrueLeft = ((int)view[ᙵ.ᙤᙂ]);
                    currentTrueRight = ((int)view[ᙵ.ᙦᙂ]);
                    space = CalculateSpace(pOrientation, previous, current, previousX1, previousY1, previousX2, previousY2, currentX1, currentY1, currentX2, currentY2, previousTrueRight, currentTrueLeft);
                    view.BeginEdit();
                    view[ᙵ.ᙨᙂ] = space;
                    view.EndEdit();
                    previousGroupID = groupID;
                    previous = current;
                    previousX1 = currentX1;
                    previousY1 = currentY1;
                    previousX2 = currentX2;
                    previousY2 = currentY2;
                    previousTrueRight = currentTrueRight;
                }
            }
            catch (Exception) {
            }
        }
        /// <summary>
        /// Numbers barcodes along the view's sort order: a new ID starts whenever the row number
        /// changes or the gap before a bar exceeds ten times its width. sequence restarts at 0 and
        /// counts the bars within an ID. IDs run from 1 for orientation 0 and from 1001 for
        /// orientation 1. Example: with width 3, a gap of 35 starts a new ID while 30 does not.
        /// </summary>
        private void AssignBarcodeIDs(int pOrientation) {
            int space = 0;
            int rowNumber = 0;
            int previousRowNumber = -1;
            int barcodeID = 0;
            int sequence = 0;
            try {
                int barWidth, barHeight;
                if ((pOrientation == 0)) {
                    mDataView.Sort = ᙵ.ᙪᙂ;
                    foreach (DataRowView view in mDataView) {
                        rowNumber = ((int)view[ᙵ.ᙬᙂ]);
                        space = ((int)view[ᙵ.fj]);
                        barWidth = ((int)view[ᙵ.ᙰᙂ]);
                        barHeight = ((int)view[ᙵ.ᙲᙂ]);
                        if ((rowNumber != previousRowNumber)) {
                            FindMinimumSpace(rowNumber, barWidth, barHeight, OrientationZero);
                            barcodeID++;
                            sequence = 0;
                        }
                        else if ((space > (barWidth * 10))) {
                            barcodeID++;
                            sequence = 0;
                        }
                        view.BeginEdit();
                        view[ᙵ.ᝂᙂ] = barcodeID;
                        view[ᙵ.ᝄᙂ] = sequence++;
                        view.EndEdit();
                        previousRowNumber = rowNumber;
                    }
                }
                else if ((pOrientation == 1)) {
                    barcodeID = 1000;
                    mDataView.Sort = ᙵ.ᝆᙂ;
                    foreach (DataRowView view in mDataView) {
                        rowNumber = ((int)view[ᙵ.ᝈᙂ]);
                        space = ((int)view[ᙵ.ᝊᙂ]);
                        barWidth = ((int)view[ᙵ.fl]);
                        barHeight = ((int)view[ᙵ.ᝎᙂ]);
                        if ((rowNumber != previousRowNumber)) {
                            FindMinimumSpace(rowNumber, barWidth, barHeight, OrientationNinety);
                            barcodeID++;
                            sequence = 0;
                        }
                        else if ((space > (barWidth * 10))) {
                            barcodeID++;
                            sequence = 0;
                        }
                        view.BeginEdit();
                        view[ᙵ.fm] = barcodeID;
                        view[ᙵ.fo] = sequence++;
                        view.EndEdit();
                        previousRowNumber = rowNumber;
                    }
                }
            }
            catch (Exception) {
            }
        }
        /// <summary>
        /// Turns the two tables into RowStatisticBar groups in mBarList, table 0 first. Each change
        /// of the group column opens a new bar. Each row then adds a white item holding its prefix
        /// space and a black item holding its width, box and true edges, and widens the bar's box.
        /// sequence numbers bars across both tables.
        /// </summary>
        private void BuildBarList() {
            int blackWidth = 0;
            int uniqueID = 0;
            int spaceWidth = 0;
            int groupID = 0;
            int previousGroupID = (-1);
            int sequence = 0;
            int itemSequence = 1000;
            int orientation = 0;
            int trueLeft = 0;
            int trueRight = 0;
            int x1 = 0;
            int y1 = 0;
            int x2 = 0;
            int y2 = 0;
            RowStatisticBar bar = new RowStatisticBar();
            RowStatisticBar.Item item;
            this.mBarList.Clear();
            try {
                bar.Items.Clear();
                this.mDataView = new DataView(mDataSet.Tables[0]);
                this.mDataView.Sort = ᙵ.fq;
                foreach (DataRowView view in this.mDataView) {
                    groupID = ((int)view[ᙵ.fs]);
                    uniqueID = ((int)view[ᙵ.ᝀᙂ]);
                    blackWidth = ((int)view[ᙵ.fv]);
                    spaceWidth = ((int)view[ᙵ.fz]);
                    orientation = ((int)view[ᙵ.ᝠᙂ]);
                    x1 = ((int)view[ᙵ.ᝢᙂ]);
                    y1 = ((int)view[ᙵ.ᝤᙂ]);
                    x2 = ((int)view[ᙵ.ᝦᙂ]);
                    y2 = ((int)view[ᙵ.ᝨᙂ]);
                    trueLeft = ((int)view[ᙵ.ᝪᙂ]);
                    trueRight = ((int)view[ᙵ.ᝬᙂ]);
                    if ((groupID != previousGroupID)) {
                        bar = new RowStatisticBar();
                        bar.Sequence = sequence++;
                        // Item numbering restarts at 1000 for each group in this loop; the table 1
                        // loop does not reset it, so its items continue from the last number used.
                        itemSequence = 1000;
                        bar.Orientation = orientation;
                        bar.X1 = x1;
                        bar.Y1 = y1;
                        bar.X2 = x2;
                        bar.Y2 = y2;
                        this.mBarList.Add(bar);
                    }
                    item = new RowStatisticBar.Item();
                    item.Sequence = itemSequence++;
                    item.Black = false;
                    item.Width = spaceWidth;
                    bar.Count++;
                    bar.Items.Add(item);
                    item = new RowStatisticBar.Item();
                    item.UniqueID = uniqueID;
                    item.Sequence = itemSequence++;
                    item.Black = true;
                    item.Width = blackWidth;
                    item.X1 = x1;
                    item.Y1 = y1;
                    item.X2 = x2;
                    item.Y2 = y2;
                    item.TrueLeft = trueLeft;
                    item.TrueRight = trueRight;
                    bar.Count++;
                    bar.BarCount++;
                    bar.Items.Add(item);
                    // Both corners of each item are compared against both bar corners, so the box
                    // spans every item's x and y range whichever order the corners came in.
                    if ((x1 < bar.X1)) {
                        bar.X1 = x1;
                    }
                    if ((x2 < bar.X1)) {
                        bar.X1 = x2;
                    }
                    if ((x2 > bar.X2)) {
                        bar.X2 = x2;
                    }
                    if ((x1 > bar.X2)) {
                        bar.X2 = x1;
                    }
                    if ((y1 < bar.Y1)) {
                        bar.Y1 = y1;
                    }
                    if ((y2 < bar.Y1)) {
                        bar.Y1 = y2;
                    }
                    if ((y2 > bar.Y2)) {
                        bar.Y2 = y2;
                    }
                    if ((y1 > bar.Y2)) {
                        bar.Y2 = y1;
                    }
                    previousGroupID = groupID;
                }
                // previousGroupID carries over from table 0, so a table 1 row whose group value
                // equals the last one seen continues that bar.
                this.mDataView = new DataView(mDataSet.Tables[1]);
                this.mDataView.Sort = ᙵ.ᝮᙂ;
                foreach (DataRowView view in this.mDataView) {
                    groupID = ((int)view[ᙵ.ᝰᙂ]);
                    uniqueID = ((int)view[ᙵ.gd]);
                    blackWidth = ((int)view[ᙵ.គᙂ]);
                    spaceWidth = ((int)view[ᙵ.ឆᙂ]);
                    orientation = ((int)view[ᙵ.ឈᙂ]);
                    x1 = ((int)view[ᙵ.ដᙂ]);
                    y1 = ((int)view[ᙵ.មᙂ]);
                    x2 = ((int)view[ᙵ.ណᙂ]);
                    y2 = ((int)view[ᙵ.ge]);
                    trueLeft = ((int)view[ᙵ.ធᙂ]);
                    trueRight = ((int)view[ᙵ.បᙂ]);
                    if ((groupID != previousGroupID)) {
                        bar = new RowStatisticBar();
                        bar.Sequence = sequence++;
                        bar.Orientation = orientation;
                        bar.X1 = x1;
                        bar.Y1 = y1;
                        bar.X2 = x2;
                        bar.Y2 = y2;
                        this.mBarList.Add(bar);
                    }
                    item = new RowStatisticBar.Item();
                    item.Sequence = itemSequence++;
                    item.Black = false;
                    item.Width = spaceWidth;
                    bar.Count++;
                    bar.Items.Add(item);
                    item = new RowStatisticBar.Item();
                    item.UniqueID = uniqueID;
                    item.Sequence = itemSequence++;
                    item.Black = true;
                    item.Width = blackWidth;
                    item.X1 = x1;
                    item.Y1 = y1;
                    item.X2 = x2;
                    item.Y2 = y2;
                    item.TrueLeft = trueLeft;
                    item.TrueRight = trueRight;
                    bar.Count++;
                    bar.BarCount++;
                    bar.Items.Add(item);
                    if ((x1 < bar.X1)) {
                        bar.X1 = x1;
                    }
                    if ((x2 < bar.X1)) {
                        bar.X1 = x2;
                    }
                    if ((x2 > bar.X2)) {
                        bar.X2 = x2;
                    }
                    if ((x1 > bar.X2)) {
                        bar.X2 = x1;
                    }
                    if ((y1 < bar.Y1)) {
                        bar.Y1 = y1;
                    }
                    if ((y2 < bar.Y1)) {
                        bar.Y1 = y2;
                    }
                    if ((y2 > bar.Y2)) {
                        bar.Y2 = y2;
                    }
                    if ((y1 > bar.Y2)) {
                        bar.Y2 = y1;
                    }
                    previousGroupID = groupID;
                }
                for (int count = this.BarList.Count, index = 0; (index < count); index++) {
                    if ((bar.Y1 > bar.Y2)) {
                        int swapX = bar.X1;
                        int swapY = bar.Y1;
                        bar.X1 = bar.X2;
                        bar.Y1 = bar.Y2;
                        bar.X2 = swapX;
                        bar.Y2 = swapY;
                    }
                }
            }
            catch (Exception) {
            }
        }
        /// <summary>
        /// Returns the most common thickness of the bar across its short direction: per row for
        /// orientation 0, per column for 1.
        /// </summary>
        private int CalculateBarWidth(Vector pMatrix, int pOrientation) {
            int height = pMatrix.Height;
            int width = pMatrix.Width;
            int result = MeasureBarWidth(pMatrix, pOrientation, height, width);
            return result;
        }
        /// <summary>
        /// For each line the span from the first to the last set pixel is tallied in mHistogram,
        /// and the most frequent span wins, the smallest on ties; a result of 0 becomes 1. Example:
        /// spans 4, 4, 5, 4 give 4. A span of 1000 or more, or the negative span of a blank line in
        /// a matrix wider than 1, makes the index throw, and the catch returns pWidth, at least 1.
        /// </summary>
        private int MeasureBarWidth(Vector pMatrix, int pOrientation, int pHeight, int pWidth) {
            int index;
            for (index = 0; index < mHistogramSize; index++) {
                mHistogram[index] = 0;
            }
            int width = 0;
            int best = 0;
            int left = 0;
            int right = 0;
            int top = 0;
            int bottom = 0;
            int column = 0;
            int row = 0;
            try {
                if ((pOrientation == 0)) {
                    for (row = 0; row < pHeight; row++) {
                        for (left = 0; left < pWidth; left++) {
                            if (pMatrix.GetIndexPixel(left, row)) {
                                break;
                            }
                        }
                        for (right = (pWidth - 1); right > 0; right--) {
                            if (pMatrix.GetIndexPixel(right, row)) {
                                break;
                            }
                        }
                        width = (right - left + 1);
                        mHistogram[width] += 1;
                    }
                    best = 0;
                    for (index = 0; index < mHistogram.Length; index++) {
                        if ((mHistogram[index] > best)) {
                            width = index;
                            best = mHistogram[index];
                        }
                    }
                    if ((width <= 0)) {
                        width = 1;
                    }
                    return width;
                }
                for (column = 0; column < pWidth; column++) {
                    for (top = 0; top <= pHeight; top++) {
                        if (pMatrix.GetIndexPixel(column, top)) {
                            break;
                        }
                    }
                    for (bottom = (pHeight - 1); bottom > 0; bottom--) {
                        if (pMatrix.GetIndexPixel(column, bottom)) {
                            break;
                        }
                    }
                    width = (bottom - top + 1);
                    mHistogram[width] += 1;
                }
                best = 0;
                for (index = 0; (index < mHistogram.Length); index++) {
                    if ((mHistogram[index] > best)) {
                        width = index;
                        best = mHistogram[index];
                    }
                }
                if ((width <= 0)) {
                    width = 1;
                }
                return width;
            }
            catch (Exception) {
                if ((pWidth <= 0)) {
                    pWidth = 1;
                }
                return pWidth;
            }
        }
        /// <summary>
        /// Returns the most common gap between two neighboring bars. With no previous bar
        /// (pPreviousY1 below 0) it returns the raw box gap, currentX1 - previousX2 for orientation
        /// 0 and currentY1 - previousY2 otherwise. Otherwise, for each line shared by both boxes
        /// (start inclusive, end exclusive), it finds the current bar's first set pixel and the
        /// previous bar's last one in page coordinates and tallies the gap, clamped to 1 through
        /// 999. An exception also gives the raw box gap.
        /// </summary>
        private int CalculateSpace(int pOrientation, Vector pPrevious, Vector pCurrent, int pPreviousX1, int pPreviousY1, int pPreviousX2, int pPreviousY2, int pCurrentX1, int pCurrentY1, int pCurrentX2, int pCurrentY2, int pPreviousExtra, int pCurrentExtra) {
            int space = 0;
            int best = 0;
            int currentEdge = 0;
            int previousEdge = 0;
            int line = 0;
            int index = 0;
            int blanks = 0;
            int start = 0;
            int end = 0;
            int previousWidth = 0;
            int previousHeight = 0;
            int currentWidth = 0;
            int currentHeight = 0;
            int horizontalSpace = (pCurrentX1 - pPreviousX2);
            int verticalSpace = (pCurrentY1 - pPreviousY2);
            for (index = 0; index < mHistogramSize; index++) {
                mHistogram[index] = 0;
            }
            if ((pPreviousY1 < 0)) {
                if ((pOrientation == 0)) {
                    return horizontalSpace;
                }
                return verticalSpace;
            }
            try {
                if ((pOrientation == 0)) {
                    previousWidth = pPrevious.Width;
                    previousHeight = pPrevious.Height;
                    currentWidth = pCurrent.Width;
                    currentHeight = pCurrent.Height;
                    if ((pCurrentY1 > pPreviousY1)) {
                        start = pCurrentY1;
                    }
                    else {
                        start = pPreviousY1;
                    }
                    if ((pCurrentY2 < pPreviousY2)) {
                        end = pCurrentY2;
                    }
                    else {
                        end = pPreviousY2;
                    }
                    // Example: the previous bar's last pixel on a line at x 50 and the current
                    // bar's first at x 54 give a gap of 54 - 50 - 1 = 3. If the boxes share no
                    // line, nothing is tallied and the initial 0 is returned.
                    for (line = start; line < end; line++) {
                        blanks = 0;
                        for (currentEdge = 0; currentEdge < currentWidth; currentEdge++) {
                            if (pCurrent.GetIndexPixel(currentEdge, (line - pCurrentY1))) {
                                break;
                            }
                            blanks++;
                        }
                        currentEdge = (pCurrentX1 + blanks);
                        blanks = 0;
                        for (previousEdge = (previousWidth - 1); previousEdge >= 0; previousEdge--) {
                            if (pPrevious.GetIndexPixel(previousEdge, (line - pPreviousY1))) {
                                break;
                            }
                            blanks++;
                        }
                        previousEdge = (pPreviousX2 - blanks);
                        space = ((currentEdge - previousEdge) - 1);
                        if (space >= mHistogramSize) {
                            space = (mHistogramSize - 1);
                        }
                        else if ((space <= 0)) {
                            space = 1;
                        }
                        mHistogram[space] = (mHistogram[space] + 1);
                    }
                    // The most frequent gap wins, the smallest on ties.
                    best = 0;
                    for (index = 0; index < mHistogram.Length; index++) {
                        if ((mHistogram[index] > best)) {
                            space = index;
                            best = mHistogram[index];
                        }
                    }
                    return space;
                }
                // Orientation 1 does the same along columns, comparing the current bar's top edge
                // with the previous bar's bottom edge.
                previousWidth = pPrevious.Width;
                previousHeight = pPrevious.Height;
                currentWidth = pCurrent.Width;
                currentHeight = pCurrent.Height;
                if ((pCurrentX1 > pPreviousX1)) {
                    start = pCurrentX1;
                }
                else {
                    start = pPreviousX1;
                }
                if ((pCurrentX2 < pPreviousX2)) {
                    end = pCurrentX2;
                }
                else {
                    end = pPreviousX2;
                }
                for (line = start; line < end; line++) {
                    blanks = 0;
                    for (currentEdge = 0; currentEdge < currentHeight; currentEdge++) {
                        if (pCurrent.GetIndexPixel((line - pCurrentX1), currentEdge)) {
                            break;
                        }
                        blanks++;
                    }
                    currentEdge = (pCurrentY1 + blanks);
                    blanks = 0;
                    for (previousEdge = (previousHeight - 1); previousEdge > 0; previousEdge--) {
                        if (pPrevious.GetIndexPixel((line - pPreviousX1), previousEdge)) {
                            break;
                        }
                        blanks++;
                    }
                    previousEdge = (pPreviousY2 - blanks);
                    space = ((currentEdge - previousEdge) - 1);
                    if (space >= mHistogramSize) {
                        space = (mHistogramSize - 1);
                    }
                    else if ((space <= 0)) {
                        space = 1;
                    }
                    mHistogram[space] = (mHistogram[space] + 1);
                }
                best = 0;
                for (index = 0; index < mHistogram.Length; index++) {
                    if ((mHistogram[index] > best)) {
                        space = index;
                        best = mHistogram[index];
                    }
                }
                return space;
            }
            catch (Exception) {
                if ((pOrientation == 0)) {
                    return horizontalSpace;
                }
                return verticalSpace;
            }
        }
        /// <summary>
        /// Puts the long side in pHeight and the short side in pWidth, setting orientation 1 when
        /// the matrix is wider than tall. A bar must be at least twice as long as it is wide and
        /// must pass CountHoles. Example: 4 × 9 passes since 8 is not above 9, while 5 × 9 fails
        /// since 10 is.
        /// </summary>
        private bool CheckBarShape(Vector pMatrix, int pPixelCount, ref int pHeight, ref int pWidth, ref int pOrientation) {
            int holes = 0;
            int holeRows = 0;
            pHeight = 0;
            pWidth = 0;
            pOrientation = 0;
            pWidth = pMatrix.Width;
            pHeight = pMatrix.Height;
            if ((pWidth > pHeight)) {
                int swap = pWidth;
                pWidth = pHeight;
                pHeight = swap;
                pOrientation = OrientationNinety;
            }
            if ((mGlobalizer.ConvertToDouble((pWidth * 2)) > pHeight)) {
                return false;
            }
            if (!(CountHoles(pMatrix, pPixelCount, pOrientation, ref holes, ref holeRows))) {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Walks along the long axis (rows for orientation 0, columns for 1) and finds how deep the
        /// first set pixel lies. Since previous is reset to 0 at each line, the step test compares
        /// that depth itself with mMaximumStep, and the spread between the smallest and largest
        /// depth is checked against mMaximumDrift. Each line's search starts at the depth where the
        /// previous line stopped.
        /// </summary>
        private bool IsStraightLeftEdge(Vector pMatrix, int pOrientation) {
            bool found = false;
            int length;
            int depth;
            int minimum = 0;
            int maximum = 0;
            int position = 0;
            int line = 0;
            int previous = 0;
            int difference = 0;
            if ((pOrientation == 0)) {
                length = pMatrix.Height;
                depth = pMatrix.Width;
            }
            else {
                length = pMatrix.Width;
                depth = pMatrix.Height;
            }
            minimum = depth;
            maximum = 0;
            for (line = 0; line < length; line++) {
                found = false;
                previous = 0;
                for (; (position < depth); position++) {
                    if ((pOrientation == 0)) {
                        found = pMatrix.GetIndexPixel(position, line);
                    }
                    else {
                        found = pMatrix.GetIndexPixel(line, position);
                    }
                    if (found) {
                        break;
                    }
                    continue;
                }
                difference = (position - previous);
                if ((difference < 0)) {
                    difference = (difference * -1);
                }
                if ((difference > mMaximumStep)) {
                    return false;
                }
                if ((minimum > position)) {
                    minimum = position;
                }
                if ((maximum < position)) {
                    maximum = position;
                }
                previous = position;
                difference = (maximum - minimum);
                if ((difference < 0)) {
                    difference = (difference * -1);
                }
                if ((difference > mMaximumDrift)) {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// For each line along the long axis, finds the last set pixel counting from the far side.
        /// previous is reset to the far side at each line, so the test passes only when every
        /// line's last pixel lies within mMaximumStep of it. Example: depth 10 and step 2 accept a
        /// last pixel at 7 and reject one at 6; a line with no pixel gives a distance equal to
        /// depth.
        /// </summary>
        private bool IsStraightRightEdge(Vector pMatrix, int pOrientation) {
            bool found = false;
            int length;
            int depth;
            int position = 0;
            int line = 0;
            int previous = 0;
            int difference = 0;
            if ((pOrientation == 0)) {
                length = pMatrix.Height;
                depth = pMatrix.Width;
            }
            else {
                length = pMatrix.Width;
                depth = pMatrix.Height;
            }
            for (line = 0; line < length; line++) {
                position = (depth - 1);
                found = false;
                previous = (depth - 1);
                for (; position >= 0; position--) {
                    if (pOrientation == 0) {
                        found = pMatrix.GetIndexPixel(position, line);
                    }
                    else {
                        found = pMatrix.GetIndexPixel(line, position);
                    }
                    if (found) {
                        break;
                    }
                    continue;
                }
                difference = (position - previous);
                if ((difference < 0)) {
                    difference = (difference * -1);
                }
                if ((difference > mMaximumStep)) {
                    return false;
                }
                previous = position;
            }
            return true;
        }
        /// <summary>
        /// Counts holes: blanks between the first and last set pixel of each line along the long
        /// axis (rows for orientation 0, columns for 1), while holeRows counts lines with at least
        /// one. Fails when holes exceed pixel count × mHolePercent / 100, rounded half away from
        /// zero. Example: 200 pixels at 5% allow 10 holes. Both counts are reported even on
        /// failure, and an exception returns false with the counts reached so far.
        /// </summary>
        private bool CountHoles(Vector pMatrix, int pPixelCount, int pOrientation, ref int pHoles, ref int pHoleRows) {
            int holes = 0;
            int holeRows = 0;
            int hasHole = 0;
            int length = 0;
            int depth = 0;
            int position = 0;
            int first = 0;
            int last = 0;
            decimal percent = new Decimal(1, 0, 0, false, 2);
            decimal limit = Round((pPixelCount * (mHolePercent * percent)));
            int maximumHoles = Convert.ToInt32(limit);
            try {
                if ((pOrientation == 0)) {
                    length = pMatrix.Height;
                    depth = pMatrix.Width;
                    for (int row = 0; row < length; row++) {
                        for (position = 0; !(pMatrix.GetIndexPixel(position, row)) && position < depth; position++) {
                        }
                        first = position;
                        for (position = (depth - 1); !(pMatrix.GetIndexPixel(position, row)) && position >= 0; position--) {
                        }
                        last = position;
                        hasHole = 0;
                        for (int i = first; (i <= last); i++) {
                            if (!(pMatrix.GetIndexPixel(i, row))) {
                                hasHole = 1;
                                holes++;
                            }
                        }
                        if ((hasHole == 1)) {
                            holeRows++;
                        }
                    }
                }
                else {
                    length = pMatrix.Width;
                    depth = pMatrix.Height;
                    for (int column = 0; column < length; column++) {
                        for (position = 0; !(pMatrix.GetIndexPixel(column, position)) && position < depth; position++) {
                        }
                        first = position;
                        for (position = (depth - 1); !(pMatrix.GetIndexPixel(column, position)) && position >= 0; position--) {
                        }
                        last = position;
                        hasHole = 0;
                        for (int j = first; (j <= last); j++) {
                            if (!(pMatrix.GetIndexPixel(column, j))) {
                                hasHole = 1;
                                holes++;
                            }
                        }
                        if ((hasHole == 1)) {
                            holeRows++;
                        }
                    }
                }
                pHoles = holes;
                pHoleRows = holeRows;
                if ((holes > maximumHoles)) {
                    return false;
                }
                return true;
            }
            catch (Exception) {
                pHoles = holes;
                pHoleRows = holeRows;
                return false;
            }
        }
        /// <summary>
        /// Samples one line across the bar: the row at a third of the height for orientation 0, or
        /// the column at half the width for 1. It finds the first run of set pixels on that line
        /// and returns the run's start as pLeft and the distance from its end to the far side as
        /// pRight. Example: width 12 with pixels 2 to 8 gives 2 and 3. Exceptions are rethrown
        /// carrying only the message.
        /// </summary>
        private void FindTrueEdges(Vector pMatrix, ref int pLeft, ref int pRight, int pOrientation) {
            try {
                int width = pMatrix.Width;
                int height = pMatrix.Height;
                int row = 0;
                int column = 0;
                int start = 0;
                int end = 0;
                if ((pOrientation == 0)) {
                    row = (height / 3);
                    start = 0;
                    while ((start < width)) {
                        if (pMatrix.GetIndexPixel(start, row)) {
                            break;
                        }
                        start++;
                    }
                    end = start;
                    while ((end < width)) {
                        if (!(pMatrix.GetIndexPixel(end, row))) {
                            break;
                        }
                        end++;
                    }
                    pLeft = start;
                    pRight = (width - end);
                }
                else {
                    column = (width / 2);
                    start = 0;
                    while ((start < height)) {
                        if (pMatrix.GetIndexPixel(column, start)) {
                            break;
                        }
                        start++;
                    }
                    end = start;
                    while ((end < height)) {
                        if (!(pMatrix.GetIndexPixel(column, end))) {
                            break;
                        }
                        end++;
                    }
                    pLeft = start;
                    pRight = (height - end);
                }
            }
            catch (Exception exception) {
                throw new Exception(exception.Message);
            }
        }
        /// <summary>
        /// Returns the smallest gap among rows of the current mDataView that match the row number
        /// and orientation and whose size lies strictly between 0.3 and 1.3 times pSize, starting
        /// from pSpace. Example: pSpace 8 and pSize 10 accept a row with gap 5 and size 12, giving
        /// 5, but not one of size 13. The result depends on whatever view and sort are current.
        /// </summary>
        private int FindMinimumSpace(int pRowNumber, int pSpace, int pSize, int pOrientation) {
            int rowNumber, orientation, space, size;
            int minimum = pSpace;
            foreach (DataRowView view in mDataView) {
                rowNumber = ((int)view[ᙵ.ពᙂ]);
                orientation = ((int)view[ᙵ.កᙂ]);
                if ((((rowNumber == pRowNumber) && (orientation == pOrientation)))) {
                    space = ((int)view[ᙵ.រᙂ]);
                    size = ((int)view[ᙵ.យᙂ]);
                    if ((((space < minimum) && (size > (0.3 * pSize))) && (size < (1.3 * pSize)))) {
                        minimum = space;
                    }
                }
            }
            return minimum;
        }
        /// <summary>
        /// Decides whether two bar rows belong to one row. Equal values in the first compared
        /// columns answer true at once. For orientation 0, counts differing more than tenfold, a
        /// gap on the second row above ten times the first count, or vertical ranges that do not
        /// touch give false; otherwise each box must reach within 49% of its size of both edges of
        /// the other. Orientation 1 applies these tests to size and horizontal ranges; other
        /// orientations and exceptions give false.
        /// </summary>
        private bool IsSameRow(DataRow pFirst, DataRow pSecond, int pOrientation) {
            int firstX1 = 0;
            int firstX2 = 0;
            int firstY1 = 0;
            int firstY2 = 0;
            int firstCount = 0;
            int firstSize = 0;
            int firstRow = 0;
            int secondX1 = 0;
            int secondX2 = 0;
            int secondY1 = 0;
            int secondY2 = 0;
            int secondCount = 0;
            int secondSize = 0;
            int secondSpace = 0;
            int secondRow = 0;
            try {
                firstRow = ((int)pFirst[ᙵ.ឞᙂ]);
                secondRow = ((int)pSecond[ᙵ.ហᙂ]);
                if ((firstRow == secondRow)) {
                    return true;
                }
                firstX1 = ((int)pFirst[ᙵ.អᙂ]);
                firstX2 = ((int)pFirst[ᙵ.ឤᙂ]);
                firstY1 = ((int)pFirst[ᙵ.ឦᙂ]);
                firstY2 = ((int)pFirst[ᙵ.ឨᙂ]);
                firstCount = ((int)pFirst[ᙵ.ឪᙂ]);
                firstSize = ((int)pFirst[ᙵ.ឬᙂ]);
                secondX1 = ((int)pSecond[ᙵ.ឰᙂ]);
                secondX2 = ((int)pSecond[ᙵ.ឲᙂ]);
                secondY1 = ((int)pSecond[ᙵ.gh]);
                secondY2 = ((int)pSecond[ᙵ.gj]);
                secondCount = ((int)pSecond[ᙵ.gl]);
                secondSize = ((int)pSecond[ᙵ.gn]);
                secondSpace = ((int)pSecond[ᙵ.gp]);
                if ((pOrientation == OrientationZero)) {
                    if ((((secondCount < firstCount) && (firstCount > (10 * secondCount))))) {
                        return false;
                    }
                    if ((((firstCount < secondCount) && (secondCount > (10 * firstCount))))) {
                        return false;
                    }
                    if ((secondSpace > (firstCount * 10))) {
                        return false;
                    }
                    if ((firstY2 < secondY1)) {
                        return false;
                    }
                    if ((firstY1 > secondY2)) {
                        return false;
                    }
                    // Example: sizes of 20 with boxes 10 to 30 and 15 to 35 pass (19.8 ≥ 15, 20.2
                    // ≤ 35, 24.8 ≥ 10, 25.2 ≤ 30), while 10 to 30 against 22 to 42 fails on 19.8 ≥
                    // 22.
                    if ((((((((firstY1 + (0.49 * firstSize)) >= secondY1) && ((firstY2 - (0.49 * firstSize)) <= secondY2))) && ((secondY1 + (0.49 * secondSize)) >= firstY1))) && ((secondY2 - (0.49 * secondSize)) <= firstY2))) {
                        return true;
                    }
                }
                else if ((pOrientation == OrientationNinety)) {
                    if ((((secondSize < firstSize) && (firstSize > (10 * secondSize))))) {
                        return false;
                    }
                    if ((((firstSize < secondSize) && (secondSize > (10 * firstSize))))) {
                        return false;
                    }
                    if ((secondSpace > (firstSize * 10))) {
                        return false;
                    }
                    if ((firstX2 < secondX1)) {
                        return false;
                    }
                    if ((firstX1 > secondX2)) {
                        return false;
                    }
                    if ((((((((firstX1 + (0.49 * firstSize)) >= secondX1) && ((firstX2 - (0.49 * firstSize)) <= secondX2))) && ((secondX1 + (0.49 * secondSize)) >= firstX1))) && ((secondX2 - (0.49 * secondSize)) <= firstX2))) {
                        return true;
                    }
                }
                return false;
            }
            catch (Exception) {
                return false;
            }
        }
        /// <summary>
        /// Renders the original matrix of every element in PG's sections onto a new bitmap the size
        /// of mMatrix, placing each at the element's X0 and Y0 and drawing set pixels black; unset
        /// pixels keep the new bitmap's initial value. Only elements inside sections appear, so the
        /// section list must already be built.
        /// </summary>
        public Bitmap ToBitmap() {
            int column = 0;
            int row = 0;
            int width = mMatrix.Width;
            int height = mMatrix.Height;
            if (width < 0 || height < 0) {
                return new Bitmap(1, 1);
            }
            Vector matrix;
            Page.Element element;
            HashValue hashValue;
            Bitmap bitmap = new Bitmap(width, height);
            int count, index, left, top;
            foreach (Page.Section section in PG.SectionList) {
                for (count = section.ElementList.Count, index = 0; index < count; index++) {
                    element = (Page.Element)section.ElementList[index];
                    hashValue = (HashValue)mHashList[element.HashTableIndex];
                    matrix = hashValue.OriginalMatrix;
                    width = matrix.Width;
                    height = matrix.Height;
                    left = element.X0;
                    top = element.Y0;
                    for (row = 0; row < height; row++) {
                        for (column = 0; column < width; column++) {
                            if (matrix.GetIndexPixel(column, row)) {
                                bitmap.SetPixel(left + column, top + row, Color.Black);
                            }
                        }
                    }
                }
            }
            return bitmap;
        }
        /// <summary>
        /// Inclusive size of a box. Example: x1 = x2 = 5 gives width 1, and x 10 to 14 gives 5; a
        /// negative result is negated.
        /// </summary>
        private void CalculateSize(int pX1, int pY1, int pX2, int pY2, ref int pWidth, ref int pHeight) {
            if (pX1 == pX2) {
                pWidth = 1;
            }
            else {
                pWidth = pX2 - pX1 + 1;
            }
            if (pY1 == pY2) {
                pHeight = 1;
            }
            else {
                pHeight = pY2 - pY1 + 1;
            }
            if (pWidth < 0) {
                pWidth = pWidth * -1;
            }
            if (pHeight < 0) {
                pHeight = pHeight * -1;
            }
        }
        /// <summary>
        /// Erases short runs of set pixels running down each column: any run of at most
        /// RemoveHorizontal pixels is cleared, including one that ends at the bottom edge. Example:
        /// with RemoveHorizontal 2, a column reading blank, set, set, blank, set, set, set loses
        /// the first run and keeps the second. A value of 0 or less turns it off.
        /// </summary>
        public void FilterX(int pSize) {
            int run = 0;
            int width = mMatrix.Width;
            int height = mMatrix.Height;
            int column = 0;
            int row = 0;
            int start = 0;
            if (mRemoveHorizontal <= 0) {
                return;
            }
            for (column = 0; column < width; column++) {
                start = 0;
                run = 0;
                for (row = 0; row < height; row++) {
                    if (!mMatrix.GetIndexPixel(column, row)) {
                        if (run > 0 && run <= mRemoveHorizontal) {
                            for (int i = start; i < row; i++) {
                                mMatrix.SetIndexPixel(column, i, false);
                            }
                        }
                        start = row;
                        run = 0;
                    }
                    else {
                        run++;
                    }
                }
                if (run > 0 && run <= mRemoveHorizontal) {
                    for (int i = start; i < row; i++) {
                        mMatrix.SetIndexPixel(column, i, false);
                    }
                }
            }
        }
        /// <summary>
        /// Same as FilterX, but along each row and limited by RemoveVertical.
        /// </summary>
        public void FilterY(int pSize) {
            int run = 0;
            int width = mMatrix.Width;
            int height = mMatrix.Height;
            int row = 0;
            int column = 0;
            int start = 0;
            if (mRemoveVertical <= 0) {
                return;
            }
            for (row = 0; row < height; row++) {
                start = 0;
                run = 0;
                for (column = 0; column < width; column++) {
                    if (!mMatrix.GetIndexPixel(column, row)) {
                        if (run > 0 && run <= mRemoveVertical) {
                            for (int i = start; i < column; i++) {
                                mMatrix.SetIndexPixel(i, row, false);
                            }
                        }
                        start = column;
                        run = 0;
                    }
                    else {
                        run++;
                    }
                }
                if (run > 0 && run <= mRemoveVertical) {
                    for (int i = start; i < column; i++) {
                        mMatrix.SetIndexPixel(i, row, false);
                    }
                }
            }
        }
        /// <summary>
        /// Prints the label and the current time only when SetDebug is on.
        /// </summary>
        public void DebugTime(string pType) {
            if (mDebug) {
                DateTime now = DateTime.Now;
                Console.WriteLine(pType + ": " + now.ToString(ᙵ.gr));
            }
        }
        /// <summary>
        /// Prints the elapsed span four times, each Total property giving the whole span in one
        /// unit. Example: 90 seconds prints 0.025, 1.5, 90 and 90000.
        /// </summary>
        private void DebugElapsed(string pType, DateTime pStart) {
            if (mDebug) {
                TimeSpan elapsed = DateTime.Now - pStart;
                Console.WriteLine(string.Concat(new object[] { pType, ": ", elapsed.TotalHours, ":", elapsed.TotalMinutes, ":", elapsed.TotalSeconds, ":", elapsed.TotalMilliseconds }));
            }
        }
        /// <summary>
        /// Rounds half away from zero and truncates to a whole value. Example: 2.5 gives 3, -2.5
        /// gives -3, 2.4 gives 2 and 0 gives 0.
        /// </summary>
        private decimal Round(decimal pValue) {
            return (pValue > 0) ? ((int)(pValue + new Decimal(5, 0, 0, false, 1))) : ((int)(pValue - new Decimal(5, 0, 0, false, 1)));
        }
        /// <summary>
        /// Stored for the next ToVector call, which passes it into the Vector; FontColor below
        /// works the same way.
        /// </summary>
        public int ColorContrast {
            set {
                mColorContrast = value;
            }
        }
        public Color FontColor {
            set {
                mFontColor = value;
            }
        }
        /// <summary>
        /// Reads from the current matrix, so ToVector must have run first.
        /// </summary>
        public bool BlackAndWhite {
            get {
                return mMatrix.BlackAndWhite;
            }
        }
        /// <summary>
        /// Returns whichever view was built last, with its sort, which may come from a grouping
        /// step or from the two getters below.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public DataView SegementDataView {
            get {
                return mDataView;
            }
        }
        /// <summary>
        /// Each read replaces the shared mDataView with a new sorted view of table 0, changing what
        /// SegementDataView and FindMinimumSpace see afterwards.
        /// </summary>
        public DataView SegementDataView1 {
            get {
                mDataView = new DataView(mDataSet.Tables[0]);
                mDataView.Sort = ᙵ.gt;
                return mDataView;
            }
        }
        /// <summary>
        /// Same as SegementDataView1, for table 1.
        /// </summary>
        public DataView SegementDataView2 {
            get {
                mDataView = new DataView(mDataSet.Tables[1]);
                mDataView.Sort = ᙵ.gv;
                return mDataView;
            }
        }
        public bool ErrorCorrection {
            get {
                return this.mErrorCorrection;
            }
            set {
                this.mErrorCorrection = value;
            }
        }
        [System.ComponentModel.Browsable(false)]
        public double SectionHorizontalSpace {
            get {
                return this.PG.SectionHorizontalSpace;
            }
            set {
                this.PG.SectionHorizontalSpace = value;
            }
        }
        [System.ComponentModel.Browsable(false)]
        public double SectionVerticalSpace {
            get {
                return this.PG.SectionVerticalSpace;
            }
            set {
                this.PG.SectionVerticalSpace = value;
            }
        }
        /// <summary>
        /// Polled at each component in both dynamic scans; setting it ends a running scan at its
        /// next component. The scans never reset it, so it must be cleared before the next scan.
        /// </summary>
        public bool Abort {
            get {
                return mAbort;
            }
            set {
                mAbort = value;
            }
        }
        /// <summary>
        /// Only stores the bitmap; ToVector converts it into mMatrix.
        /// </summary>
        public Bitmap SegmentBitmap {
            get {
                return mBitmap;
            }
            set {
                if (mBitmap != null) {
                    mBitmap = null;
                }
                mBitmap = value;
            }
        }
        /// <summary>
        /// The page and section images draw from ToBitmap, while the row, word and column images
        /// below start from a copy of the source bitmap.
        /// </summary>
        public Bitmap DebugSegmentPageBitmap {
            get {
                Bitmap bitmap = ToBitmap();
                return PG.PageBitmap(bitmap);
            }
        }
        public Bitmap DebugSegmentSectionBitmap {
            get {
                Bitmap bitmap = ToBitmap();
                return PG.SectionBitmap(bitmap);
            }
        }
        public Bitmap DebugSegmentRowBitmap {
            get {
                Bitmap bitmap = new Bitmap(mBitmap);
                return PG.RowBitmap(bitmap);
            }
        }
        public Bitmap DebugSegmentWordBitmap {
            get {
                Bitmap bitmap = new Bitmap(mBitmap);
                return PG.WordBitmap(bitmap);
            }
        }
        public Bitmap DebugSegmentColumnBitmap {
            get {
                Bitmap bitmap = new Bitmap(mBitmap);
                return PG.ColumnBitmap(bitmap);
            }
        }
        /// <summary>
        /// Also passed to PG; the character pass reads it once, when it creates its reusable
        /// Character.
        /// </summary>
        public bool ThinCharacters {
            get {
                return mThinCharacters;
            }
            set {
                mThinCharacters = value;
                PG.ThinCharacters = value;
            }
        }
        public double Brightness {
            get {
                return mBrightness;
            }
            set {
                mBrightness = value;
            }
        }
        /// <summary>
        /// Forwarded to PG; both dynamic scans stop once more than this many components are kept,
        /// and the character pass then returns false.
        /// </summary>
        public int MaximumCharacters {
            get {
                return mMaximumCharacters;
            }
            set {
                mMaximumCharacters = value;
                PG.MaximumCharacters = value;
            }
        }
        /// <summary>
        /// Forwarded to PG; the character pass keeps only components whose pixel count lies between
        /// MinimumSize and MaximumSize inclusive.
        /// </summary>
        public int MaximumSize {
            get {
                return mMaximumSize;
            }
            set {
                mMaximumSize = value;
                PG.MaximumSize = value;
            }
        }
        public int MinimumSize {
            get {
                return mMinimumSize;
            }
            set {
                mMinimumSize = value;
                PG.MinimumSize = value;
            }
        }
        /// <summary>
        /// Forwarded to PG; the character pass requires a component's width to be strictly below
        /// this value, and MaximumHeight does the same for height.
        /// </summary>
        public int MaximumWidth {
            get {
                return mMaximumWidth;
            }
            set {
                mMaximumWidth = value;
                PG.MaximumWidth = value;
            }
        }
        public int MinimumWidth {
            get {
                return mMinimumWidth;
            }
            set {
                mMinimumWidth = value;
                PG.MinimumWidth = value;
            }
        }
        public int MaximumHeight {
            get {
                return mMaximumHeight;
            }
            set {
                mMaximumHeight = value;
                PG.MaximumHeight = value;
            }
        }
        public int MinimumHeight {
            get {
                return mMinimumHeight;
            }
            set {
                mMinimumHeight = value;
                PG.MinimumHeight = value;
            }
        }
        /// <summary>
        /// Longest run that FilterX erases; RemoveVertical plays the same part for FilterY.
        /// </summary>
        public int RemoveHorizontal {
            get {
                return mRemoveHorizontal;
            }
            set {
                mRemoveHorizontal = value;
            }
        }
        public int RemoveVertical {
            get {
                return mRemoveVertical;
            }
            set {
                mRemoveVertical = value;
            }
        }
        public int MinimumSpace {
            get {
                return mMinimumSpace;
            }
            set {
                mMinimumSpace = value;
            }
        }
        public bool EnforceSpaceRules {
            get {
                return mEnforceSpaceRules;
            }
            set {
                mEnforceSpaceRules = value;
            }
        }
        /// <summary>
        /// Upper bound on a bar's short side in IsBar and IsJoinedBarCandidate.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Filters")]
        [System.ComponentModel.Description("Maximum width of a bar in a barcode")]
        public int MaximumBarWidth {
            get {
                return mMaximumBarWidth;
            }
            set {
                mMaximumBarWidth = value;
            }
        }
        /// <summary>
        /// Upper bound on a bar's long side; squared, it is also the largest pixel count the bar
        /// pass keeps.
        /// </summary>
        [System.ComponentModel.Category("Filters")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Description("Maximum height of a bar in a barcode")]
        public int MaximumBarHeight {
            get {
                return mMaximumBarHeight;
            }
            set {
                mMaximumBarHeight = value;
            }
        }
        /// <summary>
        /// Lower bound on a bar's short side; times MinimumBarHeight, the lower bound on the long
        /// side, it gives the smallest pixel count the bar pass keeps.
        /// </summary>
        [System.ComponentModel.Description("Minimum width of a bar in a barcode")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Filters")]
        public int MinimumBarWidth {
            get {
                return mMinimumBarWidth;
            }
            set {
                mMinimumBarWidth = value;
            }
        }
        [System.ComponentModel.Category("Filters")]
        [System.ComponentModel.Description("Minimum height of a bar in a barcode")]
        [System.ComponentModel.Browsable(true)]
        public int MinimumBarHeight {
            get {
                return mMinimumBarHeight;
            }
            set {
                mMinimumBarHeight = value;
            }
        }
        /// <summary>
        /// Live reference to the internal table, which the next scan clears.
        /// </summary>
        public Hashtable HashList {
            get {
                return mHashList;
            }
        }
        public ArrayList CharacterList {
            get {
                return mCharacterList;
            }
            set {
                mCharacterList = value;
            }
        }
        public ArrayList RowList {
            get {
                return mRowList;
            }
        }
        public ArrayList PageRowNumbers {
            get {
                return mPageRowNumbers;
            }
        }
        /// <summary>
        /// The bar pass replaces this list with a new one each run.
        /// </summary>
        public ArrayList BarList {
            get {
                return mBarList;
            }
            set {
                mBarList = value;
            }
        }
        /// <summary>
        /// Values match the orientation codes and the DataSet table indexes.
        /// </summary>
        public enum Orientation {
            Zero = 0,
            Ninety = 1,
        }
        /// <summary>
        /// Also switches debug output on PG.
        /// </summary>
        public bool SetDebug {
            set {
                mDebug = value;
                PG.SetDebug = value;
            }
        }

    }
}

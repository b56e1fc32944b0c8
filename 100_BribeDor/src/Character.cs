using System;
using System.Drawing;
namespace BribeDor
{
    public sealed class Character
	{
		#region Private Member Variables
        
        private int reducedStride;	//the stride an oversized character is reduced to
        private int sampleStride;	//the stride up to which a character is not thinned
        private int kernalSize;	//the width and height of the kernal grid

        /// <summary>
        /// This is public, static and shared by every instance. Nothing shown here increments it.
        /// </summary>
        public static int nID = 1;	//a unique value to identify each character

        private int characterID;		//the unique identifier of this character
        private Vector originalMatrix;		//the original matrix that was sent to this class
        private Vector boundMatrix;			//the matrix with an outer boundary
        private Vector thinnedMatrix;		//the thinned character matrix
        private Vector sampleMatrix;			//the character bound to a stride so it fits within a square matrix
        private string asciiValues;				//the ascii values that this character represents
        private double brightness;				//the brightness associated with this character
        private bool thinCharacter;		//determines whether or not to thin this character
        private char targetOutputASCIIValue;	//the normalized ASCII value the neural network associated with this character
        private float targetOutputValue;	//the normalized target output-value the neural network should associated with this character
        private int neuralNetworkSampleID;			//the unique identifier passed to this class from the NeuralNetwork class
        private int characterType;		//the type of character (UPPER_CASE_CHARACTER, LOWER_CASE_CHARACTER, NUMERIC_CHARACTER, SYMBOL_CHARACTER, OTHER_CHARACTER)
        private Font characterFont;			//the font this character is associated with
        private int blackPixelCount;	//the black pixel count of the bounded and sampled matrix
        private Vector kernalGrid;		//the 1-bit grid that stores the kernal of the current pixel
        private string[] rules;		//an array of 20 rules to determine if an end point segment is erroneous
        #endregion

        #region Static Character Type Variables
        public static int UPPER_CASE_CHARACTER = 0;
        public static int LOWER_CASE_CHARACTER = 1;
        public static int NUMERIC_CHARACTER = 2;
        public static int SYMBOL_CHARACTER = 3;
        public static int UNKNOWN_CHARACTER = 4;
        public static int MICR_CODE_CHARACTER = 5;
        #endregion

        #region Thinning Static Constants
        public static int HORIZONTAL_LINE = 1;
        public static int HORIZONTAL_NOT = 2;
        public static int HORIZONTAL_LEFT = 3;
        public static int HORIZONTAL_RIGHT = 4;
        public static int VERTICAL_LINE = 5;
        public static int VERTICAL_NOT = 6;
        public static int VERTICAL_TOP = 7;
        public static int VERTICAL_BOTTOM = 8;
        public static int KERNAL_SEGMENT = 9;
        #endregion

        #region Constructors
        /// <summary>
        /// An empty character: 1×1 matrices, a 5×5 kernal grid and the thinning rules. Characters
        /// up to 12 pixels a side are not thinned, and larger ones are first reduced to 48.
        /// </summary>
        public Character(double pBrightness, bool pThinCharacter)
        {
            reducedStride = 48;
            sampleStride = 12;
            kernalSize = 5;
            rules = new string[21];
            asciiValues = "";
            brightness = pBrightness;
            thinCharacter = pThinCharacter;
            ClearBitmaps();
            InitializeRules();
        }

        /// <summary>
        /// A character from its segmented matrix, bound, thinned and sampled at once.
        /// </summary>
        public Character(Vector pMatrix, double pBrightness, bool pThinCharacter)
            : this(pBrightness, pThinCharacter)
        {
            originalMatrix = pMatrix;
            ProcessSample(pMatrix);
        }

        /// <summary>
        /// A character from the columns pLeft up to pRight (exclusive) and the rows pTop to pBottom
        /// of a page matrix.
        /// </summary>
        public Character(Vector pMatrix, int pLeft, int pRight, int pTop, int pBottom, double pBrightness)
            : this(pBrightness, true)
        {
            if (pBottom >= pMatrix.Height)
            {
                pBottom = pMatrix.Height - 1;
            }
            Vector matrix = new Vector(pRight - pLeft, pBottom - pTop + 1);
            for (int row = pTop; row <= pBottom; row++)
            {
                for (int column = pLeft; column < pRight; column++)
                {
                    if (pMatrix.GetIndexPixel(column, row))
                    {
                        matrix.SetIndexPixel(column - pLeft, row - pTop, true);
                    }
                }
            }
            originalMatrix = matrix;
            ProcessSample(matrix);
        }

        /// <summary>
        /// A character from a whole bitmap, read black on white at the default brightness.
        /// </summary>
        public Character(Bitmap pBitmap)
            : this(0.7, true)
        {
            originalMatrix = new Vector(pBitmap, brightness, 0, Color.Black);
            ProcessSample(originalMatrix);
        }
        #endregion
        #region Clears all vector arrays and resets their sizes to one
        /// <summary>
        /// Clears all vector arrays and resets their sizes to one.
        /// </summary>
        public void ClearBitmaps()
        {
            // Every stage is replaced by a 1×1 matrix, so the Get*Bitmap and Print methods still
            // have something to read.
            originalMatrix = new Vector(1, 1);
            boundMatrix = new Vector(1, 1);
            thinnedMatrix = new Vector(1, 1);
            sampleMatrix = new Vector(1, 1);
        }
        #endregion

        #region Initializes the kernal grid and the thinning rules
        /// <summary>
        /// Initializes the kernal grid and the thinning rules.
        /// </summary>
        private void InitializeRules()
        {
            // GetGrid writes cells 0 to 4 in each direction, so kernalSize must be at least 5. The
            // rules array must hold at least 21 entries, because index 20 is assigned.
            kernalGrid = new Vector(kernalSize, kernalSize);
            rules[0] = CharacterKernal.LEFT_SIDE1;
            rules[1] = CharacterKernal.RIGHT_SIDE1;
            rules[2] = CharacterKernal.LEFT_SIDE2;
            rules[3] = CharacterKernal.RIGHT_SIDE2;
            rules[4] = CharacterKernal.LEFT_SIDE3;
            rules[5] = CharacterKernal.RIGHT_SIDE3;
            rules[6] = CharacterKernal.NORMALIZE_TOP1;
            rules[7] = CharacterKernal.NORMALIZE_TOP2;
            rules[8] = CharacterKernal.NORMALIZE_TOP3;
            rules[9] = CharacterKernal.NORMALIZE_BOTTOM1;
            rules[10] = CharacterKernal.NORMALIZE_BOTTOM2;
            rules[11] = CharacterKernal.NORMALIZE_BOTTOM3;
            rules[12] = CharacterKernal.TOP_OPENENING1;
            rules[13] = CharacterKernal.TOP_OPENENING2;
            rules[14] = CharacterKernal.TOP_OPENENING3;
            rules[15] = CharacterKernal.TOP_BOTTOM_UPPER;
            rules[16] = CharacterKernal.BOTTOM_TOP_LOWER;
            rules[17] = CharacterKernal.BOTTOM_OPENENING1;
            rules[18] = CharacterKernal.BOTTOM_OPENENING2;
            rules[19] = CharacterKernal.TOP_OPENENING4;
            rules[20] = CharacterKernal.BOTTOM_OPENENING3;
        }
        #endregion

        #region Stores the unbounded binarized character for processing
        /// <summary>
        /// Stores the unbounded binarized character for processing.
        /// </summary>
        /// <param name="pSegmentMatrix">The 1-bit representation of the character segmented from and image.</param>
        public void ProcessSample(Vector pSegmentMatrix)
        {
            // The segment is used as the bound matrix directly; originalMatrix is left untouched.
            boundMatrix = pSegmentMatrix;
            ProcessBoundSample();
        }
        #endregion

        #region Bounds, thins and forms the character's final surrounding outer Sample matrix
        /// <summary>
        /// Bounds, thins and forms the character's final surrounding outer Sample matrix.
        /// </summary>
        public void ProcessBoundSample()
        {
            // Oversized input is shrunk first. That keeps the thinning pass and its 5×5 scans
            // working on at most reducedStride pixels per side.
            if (boundMatrix.Width > reducedStride
                || boundMatrix.Height > reducedStride)
            {
                boundMatrix = DownSampleCharacter(boundMatrix, reducedStride);
            }

            // The order matters. DownSample reads thinnedMatrix, so thinning and trimming must
            // come first. The final bind then trims the 12×12 sample again, and pads it back to
            // 12×12 at the top-left.
            thinnedMatrix = ThinCharacter(boundMatrix);
            thinnedMatrix = BindCharacter(thinnedMatrix);
            DownSample();
            sampleMatrix = BindCharacter(sampleMatrix);
        }
        #endregion

        #region Bounds a character to a boundary using the calculated top, left, bottom, right points
        /// <summary>
        /// Bounds a character to a boundary using the calculated top, left, bottom, right points.
        /// </summary>
        /// <param name="pUnboundMatrix">The unbounded 1-bit character to have a boundary applied to.</param>
        /// <returns>The bounded 1-bit character.</returns>
        public Vector BindCharacter(Vector pUnboundMatrix)
        {
            // This crops to the black pixels and copies them into the top-left of a square target.
            // The square's side is the larger of the crop's sides, and never less than 12.
            // Example: a 5×8 crop becomes 8×8, so the target is 12×12 with the glyph in its
            // top-left 5×8. A 15×20 crop gives a 20×20 target.
            int targetX = 0;
            int targetY = 0;
            Vector result;
            int left = GetLeftMost(pUnboundMatrix);
            int right = GetRightMost(pUnboundMatrix);
            int top = GetTopMost(pUnboundMatrix);
            int bottom = GetBottomMost(pUnboundMatrix);

            int height = bottom - top + 1;
            int width = right - left + 1;

            if (width > height)
            {
                height = width;
            }
            else
            {
                width = height;
            }

            // After squaring, width equals height, so either test gives the same answer.
            if (width <= 12 || height <= 12)
            {
                result = new Vector(12, 12);
            }
            else
            {
                result = new Vector(width, height);
            }

            targetX = 0;
            targetY = 0;

            // On an all-white input the edge searches give left = Width, top = Height and right =
            // bottom = -1. The loops then never run, and a blank 12×12 comes back.
            for (int row = top; row <= bottom; row++)
            {
                for (int column = left; column <= right; column++)
                {
                    if (pUnboundMatrix.GetIndexPixel(column, row) == true)
                    {
                        result.SetIndexPixel(targetX, targetY, true);
                    }
                    targetX++;

                }

                targetX = 0;
                targetY++;
            }

            return result;
        }
        #endregion

        #region Determines the left most point of the character
        /// <summary>
        /// Determines the left most point of the character.
        /// </summary>
        /// <param name="pMatrix">The 1-bit character.</param>
        /// <returns>The left most point.</returns>
        private int GetLeftMost(Vector pMatrix)
        {
            // This returns the first column that holds a black pixel, or Width when none does.
            bool isBlank = true;
            int position = 0;

            do
            {
                for (int index = 0; index < pMatrix.Height; index++)
                {
                    if (pMatrix.GetIndexPixel(position, index) == true)
                    {
                        isBlank = false;
                    }
                }

                if (isBlank)
                {
                    position++;
                }

            } while (position < pMatrix.Width && isBlank != false);

            return position;
        }
        #endregion

        #region Determines the top-most point of the character
        /// <summary>
        /// Determines the top-most point of the character.
        /// </summary>
        /// <param name="pMatrix">The 1-bit character.</param>
        /// <returns>The top-most point.</returns>
        private int GetTopMost(Vector pMatrix)
        {
            // This returns the first row that holds a black pixel, or Height when none does.
            bool isBlank = true;
            int position = 0;

            do
            {
                for (int index = 0; index < pMatrix.Width; index++)
                {
                    if (pMatrix.GetIndexPixel(index, position) == true)
                    {
                        isBlank = false;
                    }
                }

                if (isBlank)
                {
                    position++;
                }

            } while (position < pMatrix.Height && isBlank != false);

            return position;
        }
        #endregion

        #region Determines the bottom most point of the character
        /// <summary>
        /// Determines the bottom most point of the character.
        /// </summary>
        /// <param name="pMatrix">The 1-bit character.</param>
        /// <returns>The bottom most point.</returns>
        private int GetBottomMost(Vector pMatrix)
        {
            bool isBlank = true;
            // This returns the last row that holds a black pixel, or -1 when none does.
            int position = pMatrix.Height - 1;

            do
            {
                for (int index = 0; index < pMatrix.Width; index++)
                {
                    if (pMatrix.GetIndexPixel(index, position) == true)
                    {
                        isBlank = false;
                    }
                }

                if (isBlank)
                {
                    position--;
                }

            } while (position >= 0 && position < pMatrix.Height && isBlank != false);

            return position;
        }
        #endregion

        #region Determines the right-most point of the character
        /// <summary>
        /// Determines the right-most point of the character.
        /// </summary>
        /// <param name="pMatrix">The 1-bit character.</param>
        /// <returns>The right-most point.</returns>
        private int GetRightMost(Vector pMatrix)
        {
            bool isBlank = true;
            // This returns the last column that holds a black pixel, or -1 when none does.
            int position = pMatrix.Width - 1;

            do
            {
                for (int index = 0; index < pMatrix.Height; index++)
                {
                    if (pMatrix.GetIndexPixel(position, index) == true)
                    {
                        isBlank = false;
                    }
                }

                if (isBlank)
                {
                    position--;
                }

            } while (position >= 0 && position < pMatrix.Width && isBlank != false);

            return position;
        }
        #endregion

        #region Reduces the size of the character to be an adequate size for bounding
        /// <summary>
        /// Reduces the size of the character to be an adequate size for bounding.
        /// </summary>
        public void ReduceExtraLargeCharacter()
        {
            boundMatrix = DownSampleCharacter(boundMatrix, reducedStride);
        }

        #endregion

        #region Removes left-most vertical space from the character by shifting it
        /// <summary>
        /// Removes left-most vertical space from the character by shifting it.
        /// </summary>
        /// <param name="pMatrix">The character to remove the bitmap data from.</param>
        /// <returns>The adjusted character.</returns>
        private Vector ShiftHorizontal(Vector pMatrix)
        {
            Vector shifted = new Vector(pMatrix.Width, pMatrix.Height);
            int columnCount = CountLeftColumns(pMatrix);

            if (columnCount == 0)
            {
                return pMatrix;
            }

            // The leading block of inked columns (columns 0 to columnCount inclusive) is moved to
            // start at this offset. Example: width 20 with 5 inked columns gives an offset of 7.
            // When there is nothing to move, or the offset is 0, the input instance is returned.
            int targetX = (pMatrix.Width - 1 - columnCount) / 2;
            int targetY = 0;

            if (targetX == 0)
            {
                return pMatrix;
            }

            for (int column = 0; column <= columnCount; column++)
            {
                for (int row = 0; row < pMatrix.Height; row++)
                {
                    if (pMatrix.GetIndexPixel(column, row))
                    {
                        shifted.SetIndexPixel(targetX, targetY, true);
                    }

                    targetY++;
                }

                targetY = 0;
                targetX++;
            }

            return shifted;
        }
        #endregion

        #region Removes top-most horizontal space from the character by shifting it
        /// <summary>
        /// Removes top-most horizontal space from the character by shifting it.
        /// </summary>
        /// <param name="pMatrix">The character to remove the bitmap data from.</param>
        /// <returns>The adjusted character.</returns>
        private Vector ShiftVertical(Vector pMatrix)
        {
            Vector shifted = new Vector(pMatrix.Width, pMatrix.Height);
            int rowCount = CountTopRows(pMatrix);

            if (rowCount == 0)
            {
                return pMatrix;
            }

            int targetX = 0;
            // This mirrors ShiftHorizontal on rows. Example: height 20 with 5 inked rows moves
            // rows 0–5 down to start at row 7.
            int targetY = (pMatrix.Height - 1 - rowCount) / 2;

            if (targetY == 0)
            {
                return pMatrix;
            }

            for (int row = 0; row <= rowCount; row++)
            {
                for (int column = 0; column < pMatrix.Width; column++)
                {
                    if (pMatrix.GetIndexPixel(column, row))
                    {
                        shifted.SetIndexPixel(targetX, targetY, true);
                    }

                    targetX++;
                }

                targetX = 0;
                targetY++;
            }

            return shifted;
        }
        #endregion

        #region Counts the left most vertical space of the character
        /// <summary>
        /// Counts the left most vertical space of the character.
        /// </summary>
        /// <param name="pMatrix">The character to count left-most vertical space from.</param>
        /// <returns>The number of leading columns that hold black pixels.</returns>
        private int CountLeftColumns(Vector pMatrix)
        {
            // This counts leading columns that each contain a black pixel, stopping at the first
            // all-white column. It returns 0 when column 0 is blank and Width when every column
            // has ink.
            int blackCount;
            int column = 0;
            int width = pMatrix.Width;
            int startRow = 0;
            int height = pMatrix.Height;

            do
            {
                blackCount = 0;

                for (int row = startRow; row < height; row++)
                {
                    if (pMatrix.GetIndexPixel(column, row))
                    {
                        blackCount++;
                    }
                }

                if (blackCount > 0)
                {
                    column++;
                }

            } while (blackCount > 0 && column < width);

            return column;
        }
        #endregion

        #region Counts the top-most horizontal space of the character
        /// <summary>
        /// Counts the top most horizontal space of the character.
        /// </summary>
        /// <param name="pMatrix">The character to count top-most horizontal space from.</param>
        /// <returns>The number of leading rows that hold black pixels.</returns>
        private int CountTopRows(Vector pMatrix)
        {
            // This counts leading rows that each contain a black pixel, stopping at the first
            // all-white row.
            int blackCount;
            int startColumn = 0;
            int width = pMatrix.Width;
            int row = 0;
            int height = pMatrix.Height;

            do
            {
                blackCount = 0;

                for (int column = startColumn; column < width; column++)
                {
                    if (pMatrix.GetIndexPixel(column, row))
                    {
                        blackCount++;
                    }
                }

                if (blackCount > 0)
                {
                    row++;
                }

            } while (blackCount > 0 && row < height);

            return row;
        }
        #endregion

        #region Determines if the character is large and have a larger stroke width
        /// <summary>
        /// Determines if the character is large and have a larger stroke width.
        /// </summary>
        /// <param name="pMatrix">The character to be tested.</param>
        /// <returns>True if the character is larger, and false if its smaller.</returns>
        private bool IsLargeCharacter(Vector pMatrix)
        {
            // The ThinCharacters flag gates all thinning. When it is false, ThinCharacter returns
            // its input unchanged.
            if (!ThinCharacters)
            {
                return false;
            }

            int row, column;
            int scan;
            int minimumStroke = 5;
            int height = pMatrix.Height;
            int width = pMatrix.Width;
            int thinRuns = 0;
            int thickRuns = 0;
            int totalThinRuns = 0;
            int totalThickRuns = 0;
            int blackPixels = 0;
            int gapPixels = 0;
            int runLength = 0;
            int gapLength = 0;
            int threshold = 0;

            // Shapes up to 16 wide and under 17 tall are never treated as large.
            if (width <= 16 && height < 17)
            {
                return false;
            }

            for (row = 0; row < height; row++)
            {
                thinRuns = 0;
                thickRuns = 0;

                for (column = 0; column < width; column++)
                {
                    // In each row, scanning starts at the first black pixel and runs to the row's
                    // end. It counts every run, and the break below ends the row after that. Runs
                    // shorter than minimumStroke (5) count as thin; the rest count as thick.
                    if (pMatrix.GetIndexPixel(column, row))
                    {
                        runLength = 0;
                        gapLength = 0;

                        for (scan = column; scan < width; scan++)
                        {
                            if (pMatrix.GetIndexPixel(scan, row))
                            {
                                // A gap counts toward gapPixels only once another black pixel
                                // follows it. Trailing white at the row's end is never counted.
                                gapPixels += gapLength;
                                gapLength = 0;
                                runLength++;
                                blackPixels++;
                            }

                            else if (!pMatrix.GetIndexPixel(scan, row))
                            {
                                gapLength++;

                                if (runLength > 0)
                                {
                                    if (runLength < minimumStroke)
                                    {
                                        thinRuns++;
                                    }

                                    else
                                    {
                                        thickRuns++;
                                    }

                                    runLength = 0;
                                }
                            }
                        }

                        // This closes the run that reached the row's right edge. It also ends the
                        // row's scan, since the inner loop already covered every later column.
                        if (runLength <= 0)
                        {
                            break;
                        }

                        if (runLength < minimumStroke)
                        {
                            thinRuns++;
                            break;
                        }

                        else
                        {
                            thickRuns++;
                            break;
                        }
                    }
                }

                if (thinRuns + thickRuns > 0)
                {
                    totalThinRuns += thinRuns;
                    totalThickRuns += thickRuns;
                }
            }

            // Convert.ToInt32 rounds to even. For height 20 the threshold is 16 thick runs; for
            // height 18 it is 14 (14.4 rounds down).
            threshold = System.Convert.ToInt32(height * 0.8);

            if (totalThickRuns < threshold)
            {
                return false;
            }

            // The shape is large only if all of the following hold: enough thick runs, inner gaps
            // of at most half the black run pixels, at least one inner gap, and no more thin runs
            // than thick ones.
            if (gapPixels * 2 > blackPixels)
            {
                return false;
            }

            if (gapPixels == 0)
            {
                return false;
            }

            if (totalThinRuns > totalThickRuns)
            {
                return false;
            }

            return true;
        }
        #endregion

        #region Thins the character non-bound sample matrix
        /// <summary>
        /// Thins the character non-bound sample matrix.
        /// </summary>
        /// <param name="pArray">The non-bound sample matrix to be thinned.</param>
        /// <returns>The thinned character.</returns>
        public Vector ThinCharacter(Vector pArray)
        {
            // Pixels are removed in passes. The kernels and tests read matrixSegmented, while
            // removals go into matrixUntouched. So every decision in one pass sees the same
            // unthinned picture. Removals are copied back after the full scan, and no pixel is
            // restored.
            int pixelsThinned = 0;
            string kernalTopLineSegmentBoundary = "";
            string kernalBottomLineSegmentBoundary = "";
            string kernalLeftRightLineSegmentBoundary = "";
            bool hadMatch;
            Vector matrixUntouched = new Vector(pArray.Width, pArray.Height);
            Vector matrixSegmented = new Vector(pArray.Width, pArray.Height);
            Vector matrixPostThinned = new Vector(pArray.Width, pArray.Height);

            bool isLargeCharacter = IsLargeCharacter(pArray);

            // Characters judged thin or small come back as the same instance that was passed in,
            // not a copy.
            if (!isLargeCharacter)
            {
                return pArray;
            }

            int arrayHeight = pArray.Height;
            int arrayWidth = pArray.Width;

            for (int verticalCounter = 0; verticalCounter < arrayHeight; verticalCounter++)
            {
                for (int horizontalCounter = 0; horizontalCounter < arrayWidth; horizontalCounter++)
                {
                    matrixUntouched.SetIndexPixel(horizontalCounter, verticalCounter,
                    pArray.GetIndexPixel(horizontalCounter, verticalCounter));

                    matrixSegmented.SetIndexPixel(horizontalCounter, verticalCounter,
                    pArray.GetIndexPixel(horizontalCounter, verticalCounter));
                }
            }

            // A copy that fits within sampleStride on both sides is returned unthinned.
            if (matrixSegmented.Width <= sampleStride && matrixSegmented.Height <= sampleStride)
            {
                return matrixSegmented;
            }

            int totalHorizontalLineCount = BlackCountHorizontal(matrixSegmented);

            // Few horizontal runs of two or more black pixels means there are too few thick
            // strokes to thin. Seven runs or fewer ends it here.
            if (totalHorizontalLineCount <= 7)
            {
                return matrixSegmented;
            }

            int segmentedCharacterHeight = matrixSegmented.Height;
            int segmentedCharacterWidth = matrixSegmented.Width;

            bool bottomSegmentReplaced = false;

            try
            {
                int lineLoopCounter = 0;

                do
                {
                    pixelsThinned = 0;

                    // Rows are scanned top to bottom and columns right to left. Because removals
                    // are deferred, this order changes only which kernel each pixel is read with,
                    // not which earlier removals it sees.
                    for (int rowIndex = 0; rowIndex < segmentedCharacterHeight; rowIndex++)
                    {
                        for (int columnIndex = segmentedCharacterWidth - 1; columnIndex >= 0; columnIndex--)
                        {
                            if (matrixSegmented.GetIndexPixel(columnIndex, rowIndex))
                            {
                                hadMatch = false;
                                GetGrid(matrixSegmented, columnIndex, rowIndex);

                                // Each black pixel is classed twice, once on its vertical 5-line
                                // and once on its horizontal 5-line. Each class then selects the
                                // 12-character window that the open-end tests use.
                                int verticalLineSegmentType = CheckLine(kernalGrid, VERTICAL_LINE);
                                int horizontalLineSegmentType = CheckLine(kernalGrid, HORIZONTAL_LINE);
                                kernalTopLineSegmentBoundary = GetString(kernalGrid, KERNAL_SEGMENT);
                                kernalBottomLineSegmentBoundary = GetString(kernalGrid, verticalLineSegmentType);
                                kernalLeftRightLineSegmentBoundary = GetString(kernalGrid, horizontalLineSegmentType);

                                // A top or bottom end whose window does not match OPEN_BOTTOM is
                                // treated as no end at all. The same happens for the horizontal
                                // class with OPEN_LEFT.
                                if (verticalLineSegmentType == VERTICAL_TOP || verticalLineSegmentType == VERTICAL_BOTTOM)
                                {
                                    if (!Matched(kernalBottomLineSegmentBoundary, CharacterKernal.OPEN_BOTTOM))
                                    {
                                        verticalLineSegmentType = VERTICAL_NOT;
                                    }
                                }

                                if (horizontalLineSegmentType == HORIZONTAL_LEFT || horizontalLineSegmentType == HORIZONTAL_RIGHT)
                                {
                                    if (!Matched(kernalLeftRightLineSegmentBoundary, CharacterKernal.OPEN_LEFT))
                                    {
                                        horizontalLineSegmentType = HORIZONTAL_NOT;
                                    }
                                }

                                // hadMatch marks pixels that a pattern protects. A protected pixel
                                // skips every later removal test in this pass. The tests are
                                // ordered so that protection is set before each removal check.
                                if (verticalLineSegmentType == VERTICAL_BOTTOM
                                    && Matched(kernalBottomLineSegmentBoundary, CharacterKernal.N_S_BOTTOM))
                                {
                                    hadMatch = true;
                                }

                                // A vertical top end matching N_S_TOP is removed directly, without
                                // the rule table.
                                if (verticalLineSegmentType == VERTICAL_TOP
                                    && Matched(kernalBottomLineSegmentBoundary, CharacterKernal.N_S_TOP) && !hadMatch)
                                {
                                    matrixUntouched.SetIndexPixel(columnIndex, rowIndex, false);
                                    pixelsThinned++;
                                    hadMatch = true;
                                }

                                if (verticalLineSegmentType == VERTICAL_BOTTOM)
                                {
                                    if (Matched(kernalBottomLineSegmentBoundary, CharacterKernal.BOTTOM_E)
                                        || Matched(kernalBottomLineSegmentBoundary, CharacterKernal.BOTTOM_W))
                                    {
                                        hadMatch = true;
                                    }
                                }

                                if (verticalLineSegmentType == VERTICAL_TOP)
                                {
                                    if (Matched(kernalBottomLineSegmentBoundary, CharacterKernal.TOP_E)
                                        || Matched(kernalBottomLineSegmentBoundary, CharacterKernal.TOP_WEST))
                                    {
                                        hadMatch = true;
                                    }
                                }

                                // A vertical end that no pattern protected is removed only if the
                                // 3×3 centre matches one of the rules. Either way it is then
                                // marked handled, so the horizontal tests below cannot remove it
                                // again.
                                if (verticalLineSegmentType == VERTICAL_TOP || verticalLineSegmentType == VERTICAL_BOTTOM)
                                {
                                    if (!hadMatch)
                                    {
                                        if (Run20Rules(kernalTopLineSegmentBoundary))
                                        {
                                            matrixUntouched.SetIndexPixel(columnIndex, rowIndex, false);
                                            pixelsThinned++;
                                        }

                                        hadMatch = true;
                                    }
                                }

                                if (horizontalLineSegmentType == HORIZONTAL_RIGHT
                                    && Matched(kernalLeftRightLineSegmentBoundary, CharacterKernal.OPEN_RIGHT))
                                {
                                    hadMatch = true;
                                }

                                // A horizontal left end matching N_S_LEFT is removed directly.
                                // Like the vertical case, this happens only if nothing protected
                                // it first.
                                if (horizontalLineSegmentType == HORIZONTAL_LEFT
                                    && Matched(kernalLeftRightLineSegmentBoundary, CharacterKernal.N_S_LEFT)
                                    && !hadMatch)
                                {
                                    matrixUntouched.SetIndexPixel(columnIndex, rowIndex, false);
                                    pixelsThinned++;
                                    hadMatch = true;
                                }

                                if (horizontalLineSegmentType == HORIZONTAL_RIGHT)
                                {
                                    if (Matched(kernalLeftRightLineSegmentBoundary, CharacterKernal.RIGHT_N1)
                                        || Matched(kernalLeftRightLineSegmentBoundary, CharacterKernal.RIGHT_N2))
                                    {
                                        hadMatch = true;
                                    }
                                }

                                if (horizontalLineSegmentType == HORIZONTAL_LEFT)
                                {
                                    if (Matched(kernalLeftRightLineSegmentBoundary, CharacterKernal.LEFT_E)
                                        || Matched(kernalLeftRightLineSegmentBoundary, CharacterKernal.LEFT_SE))
                                    {
                                        hadMatch = true;
                                    }
                                }

                                if (horizontalLineSegmentType == HORIZONTAL_LEFT || horizontalLineSegmentType == HORIZONTAL_RIGHT)
                                {
                                    if (!hadMatch)
                                    {
                                        if (Run20Rules(kernalTopLineSegmentBoundary))
                                        {
                                            matrixUntouched.SetIndexPixel(columnIndex, rowIndex, false);
                                            pixelsThinned++;
                                        }

                                        hadMatch = true;
                                    }
                                }

                                // A pixel on no line end in either direction is tested against the
                                // rule table alone.
                                if (verticalLineSegmentType == VERTICAL_NOT 
                                    && horizontalLineSegmentType == HORIZONTAL_NOT && !hadMatch)
                                {
                                    if (Run20Rules(kernalTopLineSegmentBoundary))
                                    {
                                        matrixUntouched.SetIndexPixel(columnIndex, rowIndex, false);
                                        pixelsThinned++;
                                    }

                                    hadMatch = true;
                                }
                            }
                        }
                    }

                    // This applies the pass. Any pixel cleared in matrixUntouched is cleared in
                    // matrixSegmented, so the next pass scans the thinned shape.
                    for (int clearRow = 0; clearRow < segmentedCharacterHeight; clearRow++)
                    {
                        for (int clearColumn = 0; clearColumn < segmentedCharacterWidth; clearColumn++)
                        {
                            if (matrixSegmented.GetIndexPixel(clearColumn, clearRow) && !matrixUntouched.GetIndexPixel(clearColumn, clearRow))
                            {
                                matrixSegmented.SetIndexPixel(clearColumn, clearRow, false);
                            }
                        }
                    }

                    // The trimmed result is only used to decide whether another pass is needed.
                    // matrixSegmented itself stays at the input size and position.
                    matrixPostThinned = BindCharacter(matrixSegmented);

                    // Passes continue only while more than 3 pixels were removed, fewer than 3
                    // passes have run, and the trimmed shape still counts as large. So there are
                    // at most 3 passes.
                    bottomSegmentReplaced = IsLargeCharacter(matrixPostThinned);
                    lineLoopCounter++;

                } while (pixelsThinned > 3 && lineLoopCounter < 3 && bottomSegmentReplaced != false);
            }

            catch (System.Exception)
            {
            }

            return matrixSegmented;
        }
        #endregion

        #region Breaks a 5x5 grid from the Character's segmented matrix for thresholding calculations
        
        /// <summary>
        /// Breaks a 5x5 grid from the Character's segmented matrix for thresholding calculations.
        /// It makes the kernal matrix 5x5 and breaks the center off the matrix and returns it.
        /// </summary>
        /// <param name="pMatrix">The character's segemnted matrix.</param>
        /// <param name="x">The x-coordinate.</param>
        /// <param name="y">The y-coordinate.</param>
        public void GetGrid(Vector pMatrix, int x, int y)
        {
            int matrixWidth = pMatrix.Width;
            int matrixHeight = pMatrix.Height;
            // Cells that fall outside the matrix stay cleared and read as white. Pixels near an
            // edge therefore look like stroke ends.
            kernalGrid.ClearVector();

            if (x - 2 >= 0 && y - 2 >= 0)
            {
                kernalGrid.SetIndexPixel(0, 0, pMatrix.GetIndexPixel(x - 2, y - 2));
            }

            if (x - 1 >= 0 && y - 2 >= 0)
            {
                kernalGrid.SetIndexPixel(1, 0, pMatrix.GetIndexPixel(x - 1, y - 2));
            }

            if (y - 2 >= 0)
            {
                kernalGrid.SetIndexPixel(2, 0, pMatrix.GetIndexPixel(x, y - 2));
            }

            if (x + 1 < matrixWidth && y - 2 >= 0)
            {
                kernalGrid.SetIndexPixel(3, 0, pMatrix.GetIndexPixel(x + 1, y - 2));
            }

            if (x + 2 < matrixWidth && y - 2 >= 0)
            {
                kernalGrid.SetIndexPixel(4, 0, pMatrix.GetIndexPixel(x + 2, y - 2));
            }

            if (x - 2 >= 0 && y - 1 >= 0)
            {
                kernalGrid.SetIndexPixel(0, 1, pMatrix.GetIndexPixel(x - 2, y - 1));
            }

            if (x - 1 >= 0 && y - 1 >= 0)
            {
                kernalGrid.SetIndexPixel(1, 1, pMatrix.GetIndexPixel(x - 1, y - 1));
            }

            if (y - 1 >= 0)
            {
                kernalGrid.SetIndexPixel(2, 1, pMatrix.GetIndexPixel(x, y - 1));
            }

            if (x + 1 < matrixWidth && y - 1 >= 0)
            {
                kernalGrid.SetIndexPixel(3, 1, pMatrix.GetIndexPixel(x + 1, y - 1));
            }

            if (x + 2 < matrixWidth && y - 1 >= 0)
            {
                kernalGrid.SetIndexPixel(4, 1, pMatrix.GetIndexPixel(x + 2, y - 1));
            }

            if (x - 2 >= 0)
            {
                kernalGrid.SetIndexPixel(0, 2, pMatrix.GetIndexPixel(x - 2, y));
            }

            if (x - 1 >= 0)
            {
                kernalGrid.SetIndexPixel(1, 2, pMatrix.GetIndexPixel(x - 1, y));
            }

            kernalGrid.SetIndexPixel(2, 2, pMatrix.GetIndexPixel(x, y));

            if (x + 1 < matrixWidth)
            {
                kernalGrid.SetIndexPixel(3, 2, pMatrix.GetIndexPixel(x + 1, y));
            }

            if (x + 2 < matrixWidth)
            {
                kernalGrid.SetIndexPixel(4, 2, pMatrix.GetIndexPixel(x + 2, y));
            }

            if (x - 2 >= 0 && y + 1 < matrixHeight)
            {
                kernalGrid.SetIndexPixel(0, 3, pMatrix.GetIndexPixel(x - 2, y + 1));
            }

            if (x - 1 >= 0 && y + 1 < matrixHeight)
            {
                kernalGrid.SetIndexPixel(1, 3, pMatrix.GetIndexPixel(x - 1, y + 1));
            }

            if (y + 1 < matrixHeight)
            {
                kernalGrid.SetIndexPixel(2, 3, pMatrix.GetIndexPixel(x, y + 1));
            }

            if (x + 1 < matrixWidth && y + 1 < matrixHeight)
            {
                kernalGrid.SetIndexPixel(3, 3, pMatrix.GetIndexPixel(x + 1, y + 1));
            }

            if (x + 2 < matrixWidth && y + 1 < matrixHeight)
            {
                kernalGrid.SetIndexPixel(4, 3, pMatrix.GetIndexPixel(x + 2, y + 1));
            }

            if (x - 2 >= 0 && y + 2 < matrixHeight)
            {
                kernalGrid.SetIndexPixel(0, 4, pMatrix.GetIndexPixel(x - 2, y + 2));
            }

            if (x - 1 >= 0 && y + 2 < matrixHeight)
            {
                kernalGrid.SetIndexPixel(1, 4, pMatrix.GetIndexPixel(x - 1, y + 2));
            }

            if (y + 2 < matrixHeight)
            {
                kernalGrid.SetIndexPixel(2, 4, pMatrix.GetIndexPixel(x, y + 2));
            }

            if (x + 1 < matrixWidth && y + 2 < matrixHeight)
            {
                kernalGrid.SetIndexPixel(3, 4, pMatrix.GetIndexPixel(x + 1, y + 2));
            }

            if (x + 2 < matrixWidth && y + 2 < matrixHeight)
            {
                kernalGrid.SetIndexPixel(4, 4, pMatrix.GetIndexPixel(x + 2, y + 2));
            }
        }

        #endregion

        #region Gets a bit string to perform the 20 rules thresholding analysis with
        /// <summary>
        /// Gets a bit string to perform the 20 rules thresholding analysis with.
        /// </summary>
        /// <param name="pGrid">A 5x5 binary grid.</param>
        /// <param name="pLine">A line value.</param>
        /// <returns>A 1-0 string to perform the thresholding analysis with.</returns>
        public string GetString(Vector pGrid, int pLine)
        {
            string bitString = "";

            // The strings are built row by row. KERNAL_SEGMENT gives the 3×3 centre as 9
            // characters. VERTICAL_TOP gives rows 0–3 of columns 1–3, and VERTICAL_BOTTOM gives
            // rows 1–4; each is 12 characters. HORIZONTAL_LEFT gives columns 0–3 of rows 1–3, and
            // HORIZONTAL_RIGHT gives columns 1–4; each is also 12 characters. Any other line value
            // returns an empty string.
            if (pLine == KERNAL_SEGMENT)
            {
                bitString = "";
                for (int kernalRow = 1; kernalRow <= 3; kernalRow++)
                {
                    for (int kernalColumn = 1; kernalColumn <= 3; kernalColumn++)
                    {
                        if (pGrid.GetIndexPixel(kernalColumn, kernalRow))
                        {
                            bitString += "1";
                        }
                        else
                        {
                            bitString += "0";
                        }
                    }
                }
            }

            if (pLine == VERTICAL_TOP)
            {
                bitString = "";
                for (int topRow = 0; topRow <= 3; topRow++)
                {
                    for (int topColumn = 1; topColumn <= 3; topColumn++)
                    {
                        if (pGrid.GetIndexPixel(topColumn, topRow))
                        {
                            bitString += "1";
                        }
                        else
                        {
                            bitString += "0";
                        }
                    }
                }
            }

            if (pLine == VERTICAL_BOTTOM)
            {
                bitString = "";
                for (int vBottom = 1; vBottom <= 4; vBottom++)
                {
                    for (int vTop = 1; vTop <= 3; vTop++)
                    {
                        if (pGrid.GetIndexPixel(vTop, vBottom))
                        {
                            bitString += "1";
                        }

                        else
                        {
                            bitString += "0";
                        }
                    }
                }
            }

            if (pLine == HORIZONTAL_LEFT)
            {
                bitString = "";

                for (int hLeft = 1; hLeft <= 3; hLeft++)
                {
                    for (int hRight = 0; hRight <= 3; hRight++)
                    {
                        if (pGrid.GetIndexPixel(hRight, hLeft))
                        {
                            bitString += "1";
                        }
                        else
                        {
                            bitString += "0";
                        }
                    }
                }
            }

            if (pLine == HORIZONTAL_RIGHT)
            {
                bitString = "";
                for (int hLeftOut = 1; hLeftOut <= 3; hLeftOut++)
                {
                    for (int hRightIn = 1; hRightIn <= 4; hRightIn++)
                    {
                        if (pGrid.GetIndexPixel(hRightIn, hLeftOut))
                        {
                            bitString += "1";
                        }
                        else
                        {
                            bitString += "0";
                        }
                    }
                }
            }
            return bitString;
        }
        #endregion

        #region Performs the 5x5 matrix calculation
        /// <summary>
        /// Performs the 5x5 matrix calculation.
        /// </summary>
        /// <param name="pGrid">A 5x5 binary grid.</param>
        /// <param name="pLine">A line value.</param>
        /// <returns>An int value representing the type of line segment.</returns>
        public int CheckLine(Vector pGrid, int pLine)
        {
            bool leftBit, oneHor, twoHor, threeHor, rightBit;
            int horizontalState = 0;
            int returnValue = 0;
            
            if (pLine == HORIZONTAL_LINE)
            {
                leftBit = pGrid.GetIndexPixel(0, 2);
                oneHor = pGrid.GetIndexPixel(1, 2);
                twoHor = pGrid.GetIndexPixel(2, 2);
                threeHor = pGrid.GetIndexPixel(3, 2);
                rightBit = pGrid.GetIndexPixel(4, 2);
            }

            else
            {
                leftBit = pGrid.GetIndexPixel(2, 0);
                oneHor = pGrid.GetIndexPixel(2, 1);
                twoHor = pGrid.GetIndexPixel(2, 2);
                threeHor = pGrid.GetIndexPixel(2, 3);
                rightBit = pGrid.GetIndexPixel(2, 4);
            }

            // The five pixels run along the line through the centre. State 1 is the pattern white,
            // black, black(centre), white. State 2 is the pattern white at position one, then
            // black(centre), black, white. Anything else is state 0.
            if (!leftBit && oneHor != false && twoHor != false && !threeHor)
            {
                horizontalState = 1;
            }

            else if (!oneHor)
            {
                if (twoHor)
                {
                    if (threeHor && !rightBit)
                    {
                        horizontalState = 2;
                    }
                }
            }

            // The state maps to NOT, LEFT or RIGHT on the horizontal line, and NOT, TOP or BOTTOM
            // on the vertical line. A pLine other than those two returns 0.
            if (pLine == HORIZONTAL_LINE)
            {
                if (horizontalState == 0)
                {
                    returnValue = HORIZONTAL_NOT;
                }
            }

            if (pLine == HORIZONTAL_LINE)
            {
                if (horizontalState == 1)
                {
                    returnValue = HORIZONTAL_LEFT;
                }
            }

            if (pLine == HORIZONTAL_LINE)
            {
                if (horizontalState == 2)
                {
                    returnValue = HORIZONTAL_RIGHT;
                }
            }

            if (pLine == VERTICAL_LINE)
            {
                if (horizontalState == 0)
                {
                    returnValue = VERTICAL_NOT;
                }
            }

            if (pLine == VERTICAL_LINE)
            {
                if (horizontalState == 1)
                {
                    returnValue = VERTICAL_TOP;
                }
            }

            if (pLine == VERTICAL_LINE)
            {
                if (horizontalState == 2)
                {
                    returnValue = VERTICAL_BOTTOM;
                }
            }
            return returnValue;
        }
        #endregion

        #region Uses the 20-rule thinning analysis Boolean matrix
        /// <summary>
        /// Uses the 20-rule thinning analysis Boolean matrix.
        /// </summary>
        /// <param name="pKernal">A binary kernal string.</param>
        /// <returns>True if the Kernal matches any of the rules and false if it's not.</returns>
        public bool Run20Rules(string pKernal)
        {
            bool hadMatch = false;
            // Testing starts at rules[1] and runs through rules[20], so rules[0] is never tried.
            // It stops at the first rule that matches.
            int ruleIterator = 1;
            
            do
            {
                // Each rule is compared with the 9-character centre string from
                // GetString(KERNAL_SEGMENT). A rule longer than that makes Substring throw;
                // ThinCharacter's catch absorbs it.
                hadMatch = Matched(pKernal, rules[ruleIterator]);
                ruleIterator++;
            }

            while (!hadMatch && ruleIterator <= 20);
            return hadMatch;
        }
        #endregion

        #region Determines if the character matches the kernal pattern
        /// <summary>
        /// Determines if the character kernal string matches the string rule pattern string.
        /// </summary>
        /// <param name="pKernal">The grid kernal string.</param>
        /// <param name="pRule">The string to be matched.</param>
        /// <returns>True if it matched and false if it's not matched.</returns>
        public bool Matched(string pKernal, string pRule)
        {
            string kernalString = pKernal;
            string rule = pRule;
            char ruleChar = ' ';
            char kernalChar = ' ';
            int blackPointCounter = 0;
            int dontCareCounter = 0;
            bool matched = true;
            int arrayLength = rule.Length;

            // A rule character '1' needs a kernal '1' and a rule '0' needs a kernal '0'. A rule
            // 'X' accepts either. The names are crossed: ruleChar holds the kernal character and
            // kernalChar holds the rule character. The loop runs over the rule's length, so the
            // kernal string must be at least that long or Substring throws.
            for (int indexIterator = 0; indexIterator < arrayLength; indexIterator++)
            {
                ruleChar = char.Parse(kernalString.Substring(indexIterator, 1));
                kernalChar = char.Parse(rule.Substring(indexIterator, 1));

                // The don't-care and black-point counts are kept, but they never affect the
                // result. Only a mismatch on a '1' or '0' position returns false.
                if (kernalChar == 'X')
                {
                    dontCareCounter++;

                    if (ruleChar == '1')
                    {
                        blackPointCounter++;
                    }
                }

                if (kernalChar == '1' && ruleChar != '1'
                    || kernalChar == '0' && ruleChar != '0')
                {
                    return false;
                }
            }
            // Reached only when every fixed position matched. If the rule is empty, any kernal
            // matches.
            return matched;
        }
        #endregion

        #region Scales the bounded character down to 12 x 12
        /// <summary>
        /// Scales the bounded character down to 12 x 12.
        /// </summary>
        public void DownSample()
        {
            sampleMatrix = DownSampleCharacter(thinnedMatrix, 12);
        }

        #endregion

        #region DownSamples the character to 12x12
        /// <summary>
        /// Downsample differing sized characters down to newer sized bitmaps.
        /// </summary>
        /// <param name="pSource">The original bounded character.</param>
        /// <param name="pStride">
        /// The stride to downsample to. It should be 12 for normal purposes.
        /// </param>
        /// <returns>A sampled 1-bit matrix character.</returns>
        public Vector DownSampleCharacter(Vector pSource, int pStride)
        {
            // The source is first copied into the top-left of a square whose side is its larger
            // dimension. This keeps the aspect ratio when scaling.
            int sourceWidth = pSource.Width;
            int sourceHeight = pSource.Height;
            int countWidth = pSource.Width;

            if (countWidth      < pSource.Height)
            {
                countWidth = sourceHeight;
            }

            Vector targetVector = new Vector(countWidth, countWidth);

            for (int height = 0; height < sourceHeight; height++)
            {
                for (int width = 0; width < sourceWidth; width++)
                {
                    if (pSource.GetIndexPixel(width, height))
                    {
                        targetVector.SetIndexPixel(width, height, true);
                    }
                }
            }

            Vector returnVector = new Vector(pStride, pStride);
            int countWidthSmaller = returnVector.Width;
            int countHeightSmaller = returnVector.Height;

            // A source that already fits within pStride on both sides is copied unscaled into the
            // top-left of the pStride square. It is not enlarged.
            if (sourceWidth <= countWidthSmaller      && sourceHeight <= countHeightSmaller)
            {
                for (int yPositionReturn = 0; yPositionReturn < countWidth; yPositionReturn++)
                {
                    for (int xPositionReturn = 0; xPositionReturn < countWidth; xPositionReturn++)
                    {
                        if (targetVector.GetIndexPixel(xPositionReturn, yPositionReturn))
                        {
                            returnVector.SetIndexPixel(xPositionReturn, yPositionReturn,
                                          targetVector.GetIndexPixel(xPositionReturn, yPositionReturn));
                        }
                    }
                }

                return returnVector;
            }

            // Both steps use the square side, so cells are square. Example: side 30 with stride 12
            // gives a step of 2.5.
            double targetWidthX = (double)(countWidth / (double)countWidthSmaller);
            double targetHeightY = (double)(countWidth / (double)countHeightSmaller);
            
            for (int yPositionLoop = 0; yPositionLoop < countHeightSmaller; yPositionLoop++)
            {
                for (int xPositionLoop = 0; xPositionLoop < countWidthSmaller; xPositionLoop++)
                {
                    // A target pixel is black when any source pixel in its cell is black. This
                    // keeps thin strokes from vanishing when shrunk.
                    if (IsBlackRegion(targetVector, xPositionLoop, targetWidthX, yPositionLoop, targetHeightY))
                    {
                        returnVector.SetIndexPixel(xPositionLoop, yPositionLoop, true);
                    }
                }
            }
            return returnVector;
        }
        #endregion

        #region Determines if the current pixel is black or white in source character
        /// <summary>
        /// Determines if the current pixel is black or white in source character.
        /// </summary>
        /// <param name="pMatrix">The character bitmap.</param>
        /// <param name="pX">The current x-position in the arrays.</param>
        /// <param name="pXStep">The value to increase the position by.</param>
        /// <param name="pY">The current y-position in the arrays.</param>
        /// <param name="pYStep">The value to increase the position by.</param>
        /// <returns>True if the value was black and false if white.</returns>
        private bool IsBlackRegion(Vector pMatrix, int pX, double pXStep, int pY, double pYStep)
        {
            int x1, x2, y1, y2, numBlack;
            bool returnValue = false;
            // Cell edges use Math.Round, which rounds halves to even. With a step of 2.5, cell 0
            // covers x 0–1, cell 1 covers x 2–4 and cell 2 covers x 5–6. So adjacent cells never
            // overlap or leave a gap.
            x1 = (int)System.Math.Round(pX * pXStep);
            x2 = (int)System.Math.Round((pX * pXStep) + pXStep);
            y1 = (int)System.Math.Round(pY * pYStep);
            y2 = (int)System.Math.Round((pY * pYStep) + pYStep);
            numBlack = 0;

            for (int y = y1; y < y2; y++)
            {
                for (int x = x1; x < x2; x++)
                {
                    if (pMatrix.GetIndexPixel(x, y))
                    {
                        numBlack++;
                    }
                }
            }

            if (numBlack > 0)
            {
                returnValue = true;
            }
            else
            {
                returnValue = false;
            }

            return returnValue;
        }
        #endregion

        #region Breaks the sample matrix to remove the line that may have been top-bottom within the bitmap
        /// <summary>
        /// Breaks the sample matrix to remove the line that may have been top-bottom within the bitmap .
        /// </summary>
        /// <param name="pASCIIValue">The value to test.</param>
        /// <returns>The broken bitmap sampled matrix of the character.</returns>
        public Vector BreakSampleMatrix(
            string pASCIIValue)
        {
            int widthOfMatrix = sampleMatrix.Width;

            // A non-blank value whose trimmed text is missing from asciiValues, or appears only at
            // index 0, leaves the sample unchanged. A blank value always goes on to the row test.
            // This method changes sampleMatrix in place.
            if (pASCIIValue.Trim().Length > 0 && asciiValues.IndexOf(pASCIIValue.Trim()) <= 0)
            {
                return sampleMatrix;
            }

            int countOfPixelsOnLine = CountTopRows(sampleMatrix);

            // When the top three or more rows are all inked, row 1 is cleared across its full
            // width.
            if (countOfPixelsOnLine >= 3)
            {
                for (int forLooperPosition = 0; forLooperPosition < widthOfMatrix; forLooperPosition++)
                {
                    if (sampleMatrix.GetIndexPixel(forLooperPosition, 1))
                    {
                        sampleMatrix.SetIndexPixel(forLooperPosition, 1, false);
                    }
                }
            }

            return sampleMatrix;
        }
        #endregion

        #region Returns the Lowest Lower Case Descender value for the character matrix
        /// <summary>
        /// Returns the Lowest Lower Case Descender value for the character matrix.
        /// </summary>
        /// <returns>1 for lowercase, 0 for not.</returns>
        public int GetLLCD()
        {
            // This returns 1 when the bottom-left pixel of the bound matrix is white, and 0 when
            // it is black.
            if (!boundMatrix.GetIndexPixel(0, boundMatrix.Height - 1))
            {
                return 1;
            }

            return 0;
        }
        #endregion

        #region Prints the unbound matrix
        /// <summary>
        /// Prints out the pre-bounded 1-bit character.
        /// </summary>
        public void PrintOriginalMatrix()
        {
            originalMatrix.Print();
        }

        #endregion

        #region Prints the bound matrix
        /// <summary>
        /// Prints out the bounded 1-bit character.
        /// </summary>
        public void PrintBoundMatrix()
        {
            boundMatrix.Print();
        }

        #endregion

        #region Prints the thinned unbound matrix
        /// <summary>
        /// Prints out the thinned 1-bit unbounded character.
        /// </summary>
        public void PrintThinnedMatrix()
        {
            thinnedMatrix.Print();
        }
        #endregion

        #region Prints the sampled bound matrix
        /// <summary>
        /// Prints out the sampled 1-bit bounded character.
        /// </summary>
        public void PrintSampleMatrix()
        {
            sampleMatrix.Print();
        }
        #endregion

        #region Returns the black pixel count for a character that has been segmented horizontally
        /// <summary>
        /// Returns the black pixel count for a character that has been segmented horizontally.
        /// </summary>
        /// <param name="pVector">The vector character to test on.</param>
        /// <returns>The horizontal black pixel count.</returns>
        public int BlackCountHorizontal(Vector pVector)
        {
            int counter = 0;
            int minimumCounter = 2;
            int countingCounter = 0;
            int vectorHeight = pVector.Height;
            int vectorWidth = pVector.Width;

            // This counts runs of at least minimumCounter (2) black pixels in row-major order. The
            // run length is not reset at the end of a row, so a run ending one row can join a run
            // starting the next. A run still open at the last pixel counts only when it is exactly
            // 2 long.
            for (int heightCounter = 0; heightCounter < vectorHeight; heightCounter++)
            {
                for (int widthCounter = 0; widthCounter < vectorWidth; widthCounter++)
                {
                    if (pVector.GetIndexPixel(widthCounter, heightCounter))
                    {
                        counter++;
                    }

                    else
                    {
                        if (counter >= minimumCounter)
                        {
                            countingCounter++;
                        }

                        counter = 0;
                    }
                }
            }

            if (counter == minimumCounter)
            {
                countingCounter++;
            }

            return countingCounter;
        }
        #endregion

        #region Returns the black pixel count for the character that has been segmented
        /// <summary>
        /// Returns the black pixel count for the character that has been segmented.
        /// </summary>
        /// <param name="pArray">The character to count black pixels from.</param>
        /// <returns>The black-pixel count for the character.</returns>
        public int BlackCount(Vector pArray)
        {
            int blackPixelCounterLoop = 0;
            int widthCounterLoop = pArray.Width;
            
            for (int heightCounterLoop = pArray.Height, heightArrayCounter = 0;
                heightArrayCounter < heightCounterLoop; 
                heightArrayCounter++)
            {
                for (int widthArrayCounter = 0; widthArrayCounter < widthCounterLoop; widthArrayCounter++)
                {
                    if (pArray.GetIndexPixel(widthArrayCounter, heightArrayCounter))
                    {
                        blackPixelCounterLoop++;
                    }
                }
            }
            return blackPixelCounterLoop;
        }
        #endregion

        #region Returns the original 1bpp character representation
        /// <summary>
        /// Returns the original 1bpp character representation.
        /// </summary>
        /// <returns>A Bitmap representation of the original 1bpp character.</returns>
        public Bitmap GetOriginalBitmap()
        {
            // The bitmap comes from whichever matrix is currently stored. After ClearBitmaps that
            // is a 1×1 matrix.
            return originalMatrix.GetBitmap;
        }
        #endregion

        #region Returns the 1bpp Bounded Bitmap instead of the original 1bpp
        /// <summary>
        /// Returns the 1bpp Bounded Bitmap instead of the original 1bpp.
        /// </summary>
        /// <returns>A Bitmap representation of the bounded character.</returns>         
        public Bitmap GetBoundBitmap()
        {
            return boundMatrix.GetBitmap;
        }
        #endregion

        #region Returns the 1bpp thinned Bitmap instead of the original 1bpp
        /// <summary>
        /// Returns the 1bpp thinned Bitmap instead of the original 1bpp.
        /// </summary>
        /// <returns>A Bitmap representation of the 20-rule thinned character.</returns>         
        public Bitmap GetThinnedBitmap()
        {
            return thinnedMatrix.GetBitmap;
        }
        #endregion

        #region Returns the 1bpp sampled Bitmap instead of the sample 1bpp
        /// <summary>
        /// Returns the 1bpp sampled Bitmap instead of the sample 1bpp.
        /// </summary>
        /// <returns>A Bitmap representation of the sample character.</returns>   
        public Bitmap GetSampleBitmap()
        {
            return sampleMatrix.GetBitmap;
        }
        #endregion

        #region Gets or Sets the thinning of the character
        /// <summary>
        /// Gets or Sets the thinning of the character.
        /// </summary>
        public bool ThinCharacters
        {
            get
            {
                return thinCharacter;
            }

            set
            {
                thinCharacter = value;
            }
        }
        #endregion

        #region Gets or Sets the character's brightness value
        /// <summary>
        /// Gets or Sets the character's brightness value.
        /// </summary>
        public double Brightness
        {
            get
            {
                return brightness;
            }

            set
            {
                brightness = value;
            }
        }
        #endregion

        #region Gets or Sets the unique identifier of this character
        /// <summary>
        /// Gets or Sets the unique identifier of this character.
        /// </summary>
        public int CharacterID
        {
            get
            {
                return characterID;
            }

            set
            {
                characterID = value;
            }
        }
        #endregion

        #region Gets or Sets the identifier passed to this character from the neural network
        /// <summary>
        /// Gets or Sets the identifier passed to this character from the neural network.
        /// </summary>
        public int NeuralNetworkSampleID
        {
            get
            {
                return neuralNetworkSampleID;
            }

            set
            {
                neuralNetworkSampleID = value;
            }
        }
        #endregion

        #region Gets or Sets the type of character that this character stores, upper, lower, symbol, or numeric
        /// <summary>
        /// Gets or Sets the type of character that this character stores, upper, lower, symbol, or numeric.
        /// </summary>
        public int CharacterType
        {
            get
            {
                return characterType;
            }

            set
            {
                characterType = value;
            }
        }
        #endregion

        #region Gets or Sets the font assocaited with this character
        /// <summary>
        /// Gets or Sets the font assocaited with this character.
        /// </summary>
        public System.Drawing.Font CharacterFont
        {
            get
            {
                return characterFont;
            }

            set
            {
                characterFont = value;
            }
        }
        #endregion

        #region Gets or Sets the ASCII normalized value associated with the target-output
        /// <summary>
        /// Gets or Sets the ASCII normalized value associated with the target-output.
        /// </summary>
        public char TargetOutputASCIIValue
        {
            get
            {
                return targetOutputASCIIValue;
            }

            set
            {
                targetOutputASCIIValue = value;
            }
        }
        #endregion

        #region Gets or Sets the normalized target-output value for the neural network
        /// <summary>
        /// Gets or Sets the normalized target-output value for the neural network.
        /// </summary>
        public float TargetOutputValue
        {
            get
            {
                return targetOutputValue;
            }

            set
            {
                targetOutputValue = value;
            }
        }
        #endregion

        #region Gets or Sets the reduced stride to bound the character down when
        /// <summary>
        /// Gets or Sets the reduced stride to bound the character down when.
        /// </summary>
        public int ReducedStride
        {
            get
            {
                return reducedStride;
            }

            set
            {
                reducedStride = value;
            }
        }
        #endregion

        #region Gets or Sets the new stride of the character to sample when bound
        /// <summary>
        /// Gets or Sets the new stride of the character to sample when bound.
        /// </summary>
        public int SampleStride
        {
            get
            {
                return sampleStride;
            }

            set
            {
                sampleStride = value;
            }
        }
        #endregion

        #region Gets or Sets the Bound character matrix
        /// <summary>
        /// Gets or Sets the Bound character matrix.
        /// </summary>
        public Vector BoundMatrix
        {
            get
            {
                return boundMatrix;
            }

            set
            {
                boundMatrix = value;
            }
        }
        #endregion

        #region Gets or Sets the Bound sampled character matrix
        /// <summary>
        /// Gets or Sets the Bound sampled character matrix.
        /// </summary>
        public Vector SampleMatrix
        {
            get
            {
                return sampleMatrix;
            }

            set
            {
                sampleMatrix = value;
            }
        }
        #endregion

        #region Gets or Sets the unbound matrix of the character
        /// <summary>
        /// Gets or Sets the unbound matrix of the character.
        /// </summary>
        public Vector OriginalMatrix
        {
            get
            {
                return originalMatrix;
            }

            set
            {
                originalMatrix = value;
            }
        }
        #endregion

        #region Gets or Sets the 20-rule thinned unbound character matrix
        /// <summary>
        /// Gets or Sets the 20-rule thinned unbound character matrix.
        /// </summary>
        public Vector ThinnedMatrix
        {
            get
            {
                return thinnedMatrix;
            }

            set
            {
                thinnedMatrix = value;
            }
        }
        #endregion

        #region Gets the black pixel count of the character
        /// <summary>
        /// Gets the black pixel count of the character.
        /// </summary>
        public int CharacterBlackCount
        {
            get
            {
                return blackPixelCount;
            }
        }
        #endregion

        #region Initializes the static character type and thinning constants
        /// <summary>
        /// Initializes the static character type and thinning constants.
        /// </summary>
        static Character()
        {
            //a unique value to identify each character
            Character.nID = 1;

            //the type of character (UPPER_CASE_CHARACTER, LOWER_CASE_CHARACTER, 
            //NUMERIC_CHARACTER, SYMBOL_CHARACTER, OTHER_CHARACTER)
            Character.UPPER_CASE_CHARACTER = 0;
            Character.LOWER_CASE_CHARACTER = 1;
            Character.NUMERIC_CHARACTER = 2;
            Character.SYMBOL_CHARACTER = 3;
            Character.UNKNOWN_CHARACTER = 4;
            Character.MICR_CODE_CHARACTER = 5;

            //Thinning Static Constants
            Character.HORIZONTAL_LINE = 1;
            Character.HORIZONTAL_NOT = 2;
            Character.HORIZONTAL_LEFT = 3;
            Character.HORIZONTAL_RIGHT = 4;
            Character.VERTICAL_LINE = 5;
            Character.VERTICAL_NOT = 6;
            Character.VERTICAL_TOP = 7;
            Character.VERTICAL_BOTTOM = 8;
            Character.KERNAL_SEGMENT = 9;
        }
        #endregion
    }
}

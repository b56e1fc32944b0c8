namespace BribeDor
{
	/// <summary>
	/// The thinning patterns of Character, read row by row: '1' is ink, '0' is blank and 'X' is
	/// either. The rules are 3×3 centres (9 characters); a matching pixel is peeled from the named
	/// side while ink stays on the opposite side, so strokes thin without being cut. The end windows
	/// are 12 characters: 4 rows of 3 columns for a vertical end (VERTICAL_TOP: grid rows 0-3,
	/// VERTICAL_BOTTOM: rows 1-4) and 3 rows of 4 columns for a horizontal end (HORIZONTAL_LEFT:
	/// grid columns 0-3, HORIZONTAL_RIGHT: columns 1-4).
	/// </summary>
	public static class CharacterKernal
	{
		public const string LEFT_SIDE1 = "0X10110X1";
		public const string RIGHT_SIDE1 = "1X01101X0";
		public const string LEFT_SIDE2 = "00X0110X1";
		public const string RIGHT_SIDE2 = "X001101X0";
		public const string LEFT_SIDE3 = "0X101100X";
		public const string RIGHT_SIDE3 = "1X0110X00";
		public const string NORMALIZE_TOP1 = "000X1X111";
		public const string NORMALIZE_TOP2 = "00X011X11";
		public const string NORMALIZE_TOP3 = "X0011011X";
		public const string NORMALIZE_BOTTOM1 = "111X1X000";
		public const string NORMALIZE_BOTTOM2 = "X1101100X";
		public const string NORMALIZE_BOTTOM3 = "11X110X00";
		public const string TOP_OPENENING1 = "000110X1X";
		public const string TOP_OPENENING2 = "000011X1X";
		public const string TOP_OPENENING3 = "000111X1X";
		public const string TOP_OPENENING4 = "00X01XX11";
		public const string TOP_BOTTOM_UPPER = "000010111";
		public const string BOTTOM_TOP_LOWER = "111010000";
		public const string BOTTOM_OPENENING1 = "X1X110000";
		public const string BOTTOM_OPENENING2 = "X1X011000";
		public const string BOTTOM_OPENENING3 = "X1X111000";

		/// <summary>
		/// An end is open along its own line; the centre line of each window is what CheckLine
		/// found, so these accept every end.
		/// </summary>
		public const string OPEN_BOTTOM = "X0XX1XX1XX0X";
		public const string OPEN_LEFT = "XXXX0110XXXX";

		/// <summary>
		/// A right end on a stroke two pixels wide that runs on above and below it is kept.
		/// </summary>
		public const string OPEN_RIGHT = "011001100110";

		/// <summary>
		/// A stroke two pixels thick: the top (or left) layer is removed, the bottom (or right)
		/// layer is kept.
		/// </summary>
		public const string N_S_TOP = "000111111000";
		public const string N_S_BOTTOM = "000111111000";
		public const string N_S_LEFT = "011001100110";

		/// <summary>
		/// Ends that turn east, west, north or south-east are kept.
		/// </summary>
		public const string TOP_E = "000010011000";
		public const string TOP_WEST = "000010110000";
		public const string BOTTOM_E = "000011010000";
		public const string BOTTOM_W = "000110010000";
		public const string RIGHT_N1 = "011001100000";
		public const string RIGHT_N2 = "000001100110";
		public const string LEFT_E = "000001100000";
		public const string LEFT_SE = "000001100011";
	}
}

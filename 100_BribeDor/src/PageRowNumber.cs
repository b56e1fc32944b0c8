namespace BribeDor
{
	/// <summary>
	/// A text row of the page with its matrix, and the ink bounds found at its front (FY1..FY2)
	/// and back (BY1..BY2), in page rows.
	/// </summary>
	public class PageRowNumber
	{
		public Vector CharacterMatrix;
		public int Width;
		public int Height;
		public int Y1;
		public int FY1;
		public int FY2;
		public int BY1;
		public int BY2;
	}
}

namespace CMS.Ui.Archive.Util.MergeEngine
{
	/// <summary>
	///  Middle snake between a source and a destination range
	/// </summary>
	class MiddleSnake
	{
		public Sequence Source;
		public Sequence Destination;

		/// <summary>
		/// Filled in by the diff code that builds this snake.
		/// </summary>
		public int SES_Length;

		public MiddleSnake()
		{
			Source = new Sequence();
			Destination = new Sequence();
		}

	}
}

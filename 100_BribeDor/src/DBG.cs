namespace BribeDor
{
	/// <summary>
	/// The barcode decoder's debug holder; the decoder keeps one and reads nothing from it.
	/// </summary>
	public class DBG
	{
	}
}

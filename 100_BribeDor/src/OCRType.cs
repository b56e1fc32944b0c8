/*
 * Chooses whether recognition targets text or barcodes.
 */
namespace BribeDor
{
	public enum OCRType
	{
		Text,
		Barcode
	}
}

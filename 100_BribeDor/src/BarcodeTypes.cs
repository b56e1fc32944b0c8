/*
 * Lists the barcode symbologies a caller can choose, with All first.
 */
namespace BribeDor
{
	public enum BarcodeTypes
	{
		All,
		Codabar,
		Code128,
		Code128A,
		Code128B,
		Code128C,
		Code39,
		Code39Extended,
		Code93,
		Code93Extended,
		EAN_13,
		Interleaved2of5,
		Standard2of5,
		UPC_A
	}
}

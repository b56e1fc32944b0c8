/*
 * Lists the outcome codes of a barcode read: success, invalid or undefined barcodes, checksum
 * failures, fewer than three characters, and bad start, stop or data characters.
 */
namespace BribeDor
{
	public enum StatusCodeTypes
	{
		No_Error,
		Invalid_Barcode,
		Unable_To_Translate,
		System_Error,
		Undefined_Barcode,
		Invalid_CheckSum_Value,
		Results_Less_Than_Three_Characters,
		Invalid_Start_Stop_Characters,
		Invalid_Start_Character,
		Invalid_Stop_Character,
		Invalid_Data_Character
	}
}

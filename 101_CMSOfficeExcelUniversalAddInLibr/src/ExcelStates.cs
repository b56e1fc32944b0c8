/*
 * The Checkin, Checkout and File names serve as the button captions, and no member has the value
 * 2.
 */
namespace CMSOfficeExcelUniversalAddInLibrary
{
	public enum ExcelStates
	{
        Checkin = 0,
        Checkout = 1,
        File = 3,
        Unknown = 4
	}
}

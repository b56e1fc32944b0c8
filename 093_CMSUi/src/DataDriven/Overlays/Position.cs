/*
 * Lists three sides an overlay can sit on: left, right and top.
 */
namespace CMS.Ui.DataDriven.Overlays
{
	public enum Position
	{
		Left, Right, Top
	}
}

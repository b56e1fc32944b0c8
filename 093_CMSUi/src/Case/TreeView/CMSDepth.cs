/*
 * Lists four levels in declared order, client, case, folder and document, valued 0 to 3.
 */
namespace CMS.Ui.Case.TreeView
{
	public enum CMSDepth
	{
		Client,
		Case,
		Folder,
		Document
	}
}

/*
 * Abstracts looking up an item by its entry id, returning an untyped object.
 */
namespace CMS.Ui.Office.AddIns
{
    public interface IItemFinder
    {
        object GetItem(string entryId);
    }
}

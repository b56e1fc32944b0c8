/*
 * Handles a dropped Lotus Notes document, placing it in the folder given by the three ids.
 */
using CMS.Ui.Forms;

namespace CMS.Ui.DragAndDrop
{
	public interface ILotusNotesDragDropManager
	{
        void HandleDragDrop(LotusNotesDragDropDocument document, int fsId, int infoId, int folderId);
	}
}

using System.Collections.Generic;

using CMS.Business.DataDriven;

namespace CMS.Ui.DataDriven.Forms
{
    /// <summary>
    /// Each method returns a bool meaning whether the operation should go ahead or was handled.
    /// </summary>
    public interface IDataDrivenGridViewDragAndDropHandler
    {
        bool BeginDrag(List<IDataDrivenInfo> infos);
        bool DragOver(List<IDataDrivenInfo> infos);

        // returns true if it handles the drop and it doesn't need to be handled again.
        bool DragDrop(List<IDataDrivenInfo> infos);
    }
}

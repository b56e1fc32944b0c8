namespace CMS.Diary.Ui
{
    using CMS.Business.DataDriven;
    using CMS.Ui.MenuCommands;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// The IDiaryDetailsController abstracts access to the details pane that is usually a ListView
    /// </summary>
    public interface IDiaryDetailsController
    {
        /// <summary>
        /// Based on the All array and the selected array, build an array of ICMSMenuCommands to display in the menu bar
        /// </summary>
        List<ICMSMenuCommand> GetMenuCommands(List<IDDInfoDescriptor> all, List<IDDInfoDescriptor> selected);

        /// <summary>
        /// When a key is pressed in the details controller and the appointment is not edittable 
        /// </summary>
        void OnListViewKeyPressed(object sender, EventArgs e);
    }
}

namespace CMS.Diary.Ui
{
    using CMS.Business.Diary;
    using CMS.Ui.MenuCommands;
    using System.Collections.Generic;

    /// <summary>
    /// The IDiaryOptionsController is responsible for public folder and user folder options
    /// </summary>
    public interface IDiaryOptionsController
    {
        /// <summary>
        /// Make sure the Folders are created
        /// </summary>
        void Init();

        /// <summary>
        /// Just make the Folder menu commands
        /// </summary>
        List<ICMSMenuCommand> GetFolderMenuCommands(IDiaryUserFolder folder);
    }
}

/*
 * Menu command that tells the task list control to save its pending changes; any exception from
 * SaveChanges is logged and not shown to the user.
 */
using System;
using CMS.Ui.Images;
using CMS.Business.Util;

namespace CMS.Ui.Diary.Beta.Features.MenuCommands
{
  public class SaveTaskMenuCommand : Ui.MenuCommands.CMSMenuCommand
  {
    private TaskListViewControl taskControl = null;

    public SaveTaskMenuCommand(TaskListViewControl taskControl)
    {
      this.taskControl = taskControl;
      this.Text = TITLE;
      // Uses the same image as the modify-task command.
      this.ImageIndex = CMSImageList.Instance.ModifyReminder;
    }

    protected override void OnClick(EventArgs e)
    {
      base.OnClick(e);

      try
      {
        this.taskControl.SaveChanges();
      }
      catch (Exception ex)
      {
        CMSLogger.Logger.Error(ex);
      }
    }

    private static string TITLE = "Save Changes";
  }
}

/*
 * Menu command with a caption and image index that runs the delegate given at construction when
 * clicked.
 */
namespace CMS.Ui.Forms.Doc.Booklet
{
    using System;
    using CMS.Ui.MenuCommands;
    using CMS.Business.Util;

    public class BookletMenuCmd : CMSMenuCommand
    {
        private Action _action = null;

        public BookletMenuCmd(string name, int imageIndex, Action action)
        {
            this.Text = name;
            this.ImageIndex = imageIndex;
            _action = action;
        }

        protected override void OnClick(EventArgs e)
        {
            try
            {
                // A null action makes the click do nothing.
                if (this._action != null)
                {
                    this._action();
                }
            }
            catch (Exception ex)
            {
                // Exceptions from the action are logged and swallowed, so they do not escape the
                // click handler.
                CMSLogger.Logger.Error(ex);
            }
        }
    }
}

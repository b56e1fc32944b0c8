/*
 * Tree list view preset with two 250-pixel columns, Description and Tag, that logs instead of
 * rethrowing argument errors raised while handling a mouse press.
 */
using System;

using CMS.Ui.Forms;
using DotNetLib.Windows.Forms;
using System.Windows.Forms;
using CMS.Business.Util;

namespace CMS.Ui.Archive.Forms
{
    public class DocumentTagTreeListView : TreeListView1
    {
        public DocumentTagTreeListView()
            : base()
        {
            TreeListViewColumnHeader colDesc = new TreeListViewColumnHeader();
            colDesc.Text = "Description";
            colDesc.Width = 250;
            colDesc.Hovered = false;
            colDesc.Image = null;
            colDesc.Pressed = false;
            colDesc.Visible = true;
            Columns.Add(colDesc);

            TreeListViewColumnHeader tag = new TreeListViewColumnHeader();
            tag.Text = "Tag";
            tag.Width = 250;
            tag.Hovered = false;
            tag.Image = null;
            tag.Pressed = false;
            tag.Visible = true;
            Columns.Add(tag);

        }
        protected override void OnMouseDown(MouseEventArgs e)
        {
            try
            {
                // An ArgumentException from the base mouse handling is logged and swallowed, so
                // the press ends without the exception reaching the form.
                base.OnMouseDown(e);
            }
            catch (ArgumentException ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }
    }
}

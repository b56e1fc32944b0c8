/*
 * Menu command that renames a single selected dictation. It acts only when exactly one node is
 * selected and that node is a dictation node. A dialog is seeded with the current name. After OK,
 * the dictation is reloaded from the server, given the new name, saved with RenameDictation,
 * written back to the node and announced with an UPDATE notification. If the server copy is
 * missing, or any exception occurs, a message is shown and the node is left unchanged.
 */
using System;
using CMS.Business.Dictation;
using CMS.Ui.Dictation.TreeListView;
using System.Windows.Forms;
using CMS.Business.Domain;
using CMS.Business.Util;
using CMS.Ui.Notification;
using CMS.Business.Notification;
using CMS.Ui.Util;

namespace CMS.Ui.Dictation.MenuCommands
{
	/// <summary>
	/// RenameDictationMenuCommand
	/// </summary>
	public class RenameDictationMenuCommand : BaseMenuCommand
	{
		/// <summary>
		/// constructor
		/// </summary>
		/// <param name="innerTreeView"></param>
		public RenameDictationMenuCommand(DictationTreeListView innerTreeView)
			: base(innerTreeView)
        {
			this.Text = "Rename";
			this.ImageIndex = CMS.Ui.Images.CMSImageList.Instance.DeleteDictation;
		}

        /// <summary>
        /// The OnClick event is raised when the menu item is clicked.
        /// </summary>
        /// <param name="e">EventArgs</param>
        protected override void OnClick(EventArgs e)
        {
			// Runs only for a single selection; with zero nodes, or two or more, the click does
			// nothing.
			if (this.innerTreeView.SelectedNodes.Count != 1)
				return;

			DictationTreeListNode node = this.innerTreeView.SelectedNodes[0] as DictationTreeListNode;
			if (node == null)
				return;

			CMS.Ui.Dictation.Util.RenameDictationForm form = new CMS.Ui.Dictation.Util.RenameDictationForm();
			form.StartPosition = FormStartPosition.CenterParent;
			form.DictationName = node.Dictation.Name;

			if (form.ShowDialog() == DialogResult.Cancel)
			{
				return;
			}
			
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				// The server copy is renamed rather than the cached node data, so only the name
				// differs from what the server holds.
				DictationInfo dictation = BusinessAdapter.Instance.Dictation.GetDictationByID(node.Dictation.ID);
				if (dictation == null)
				{
					MessageBox.Show("This dictation could not be found and therefore can not be updated.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					return;
				}

				dictation.Name = form.DictationName;
				BusinessAdapter.Instance.Dictation.RenameDictation(ref dictation, Authentication.Instance.LoggedOnUser);

				// The setter redraws the row with the new name before listeners are notified.
				node.Dictation = dictation;

				EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(
					NotificationClass.DICTATION,
					NotificationType.UPDATE,
					dictation));
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
				MessageBox.Show("An unexpected problem occurred while attempting to update the Dictation.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}

			Cursor.Current = Cursors.Default;
        }
    }
}

/*
 * Menu command that opens a details window for each selected dictation. Each node's dictation is
 * first reloaded from the server by ID and stored back on the node, which refreshes the row before
 * the window is built from it. The window is modal when no MDI parent is registered, and otherwise
 * an MDI child brought to the front. Any exception is logged and reported once, which ends the
 * loop.
 */
using System;
using CMS.Ui.Dictation.TreeListView;
using CMS.Business.Dictation;
using CMS.Ui.Util;
using CMS.Business.Domain;
using CMS.Business.Util;
using CMS.Ui.Dictation.Details;
using CMS.Ui.Desktop;
using CMS.Ui.Images;
using CMS.Ui.Notification;
using CMS.Business.Notification;

namespace CMS.Ui.Dictation.MenuCommands
{
	/// <summary>
	/// OpenDictationMenuCommand
	/// </summary>
	public class OpenDictationMenuCommand : BaseMenuCommand
	{
		/// <summary>
		/// constructor
		/// </summary>
		/// <param name="innerTreeView"></param>
		public OpenDictationMenuCommand(DictationTreeListView innerTreeView)
			: base(innerTreeView)
        {
            this.Text = "Open...";
			this.ImageIndex = CMSImageList.Instance.OpenDictation;
        }

        /// <summary>
        /// The OnClick event is raised when the menu item is clicked.
        /// </summary>
        /// <param name="e">EventArgs</param>
        protected override void OnClick(EventArgs e)
        {
            try
            {
                foreach (DictationTreeListNode selectedNode in this.innerTreeView.SelectedNodes)
                {
                    if (selectedNode == null)
                        return;
                    // The setter redraws the row with the server data, and the details form then
                    // receives that same refreshed object.
                    selectedNode.Dictation = BusinessAdapter.Instance.Dictation.GetDictationByID(selectedNode.Dictation.ID);
                    DictationDetails details = DictationDetails.GetInstance(selectedNode.Dictation);
                    // In modal mode each dialog must be closed before the next selected dictation
                    // opens.
                    if (DesktopMdiParent.Instance.MdiParent == null)
                    {
                        details.ShowDialog();
                    }
                    else
                    {
                        details.MdiParent = DesktopMdiParent.Instance.MdiParent;
                        details.Show();
                        details.BringToFront();
                    }
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                System.Windows.Forms.MessageBox.Show("Failed to Open the Dictation, the reason has been logged.", DomainManager.Instance.Domain + " - Open Dictation - Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
            }
        }
    }
}

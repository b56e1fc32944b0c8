/*
 * Builds the Projects root of the project tree and fills it lazily with one child per case
 * descriptor, showing a placeholder child until Load runs.
 */
using System;
using System.Collections.Generic;
using CMS.Ui.Case.TreeNodes;
using CMS.Ui.Images;
using CMS.Ui.Plugin;
using System.Windows.Forms;
using CMS.Business.Util;
using CMS.Ui.Util;
using CMS.Ui.Case.MenuCommands;
using CMS.Business.Case;

namespace CMS.Ui.Project
{
	public class ProjectTreeNode : InfoTreeNode
	{
		public ProjectTreeNode()
		{
			Text = "Projects";
			// The placeholder gives the node an expand glyph before any cases are fetched.
			Nodes.Add("Blank");
			ImageIndex = SelectedImageIndex = CMSImageList.Instance.Clients;
		}

		public override void Load()
		{
            try
            {				
				Cursor.Current = Cursors.WaitCursor;
				TreeView.BeginUpdate();

				// Remove fake caseLoad node
				Nodes.Clear();				

				List<CMS.Business.DataDriven.ICaseInfoDescriptor> caseDescriptors = BusinessAdapter.Instance.Case.GetAllCaseDescriptors();
				foreach(CMS.Business.DataDriven.ICaseInfoDescriptor caseDescriptor in caseDescriptors)
				{
					// A descriptor that fails to build is logged and skipped, so the remaining
					// cases still load.
					try
					{
						InfoTreeNode node = CaseInstanceTreeNodeFactory.Instance.Create( this, caseDescriptor );
					}
					catch(Exception ex)
					{
						CMSLogger.Logger.Error(ex);
					}
				}
            }
            catch (Exception ex)
            {
				CMSLogger.Logger.Error(ex);
            }
			finally
			{
				// Runs even if fetching the descriptors throws, so the tree repaints and the wait
				// cursor resets.
				TreeView.EndUpdate();
				Cursor.Current = Cursors.Default;
			}
			

		}
	}
}

/*
 * Shows one data-driven record as a tree node and, on the first successful Load, fills it with
 * folders from the ENTITY model and, when ShowDocuments is true, with the record's documents.
 */
using System;
using System.Windows.Forms;
using CMS.Business.DataDriven;
using CMS.Business.Domain;
using CMS.Ui.Images;
using CMS.Business.Localisation;

namespace CMS.Ui.Scanning.Wizard.TreeView
{
	public class EntityTreeNode : BaseTreeNode
	{
		public bool ShowDocuments
		{
			get { return _showDocuments; }
			set { _showDocuments = value; }
		}
		private bool _showDocuments = true;

		public EntityTreeNode(IDDInfoDescriptor infoDes)
		{
			Text = infoDes.Name;
			Tag = infoDes;
			ImageIndex = SelectedImageIndex = CMSImageList.Instance.Contact;
		}

		override public void Load()
		{
			if (loaded)
				return;
			try
			{
				Cursor.Current = Cursors.WaitCursor;

				Nodes.Clear();
				// The folder model is always the ENTITY model, whatever model the descriptor
				// itself has.
				LoadFolders(Tag as IDDInfoDescriptor, DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.ENTITY), true);
				if (ShowDocuments)
					LoadDocuments(Tag as IDDInfoDescriptor);
				loaded = true;
			}
			catch (Exception ex)
			{
				// Errors are shown to the user and loaded stays false, so a later Load tries
				// again.
				MessageBox.Show(Local.Instance.GetText(500027, DomainManager.Instance.CaseSingular, (Tag as IDDInfoDescriptor).Name, ex.ToString()), Local.Instance.GetText(500019, DomainManager.Instance.Domain), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}

		override public void OnDoubleClick()
		{
		}
	}
}

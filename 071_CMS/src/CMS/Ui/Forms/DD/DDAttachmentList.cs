/*
 * Shows a list of attached documents, each row's Tag holding an IDDInfoDescriptor. A right-click
 * menu offers Add, and for a single selected row also Open and Remove. Add builds one descriptor
 * per document picked in a library selection dialog. Open looks the document up by its ID and
 * opens it. The control raises Dirty after a successful add or remove so the host can track
 * changes, and GetOids reads the descriptors back from the rows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using CMS.Ui.Util;
using CMS.Business.Localisation;
using CMS.Ui.Forms.Doc;
using CMS.Ui.MenuCommands;
using CMS.Business.Doc;
using CMS.Ui.Forms.Doc.Library;
using CMS.Business.DataDriven;
using CMS.Business.Domain;
using CMS.Business.Util;

namespace CMS.Ui.Forms.DD
{
	/// <summary>
	/// Summary description for DDAttachmentList.
	/// </summary>
	public class DDAttachmentList : UserControl
	{
        #region attributes
        //===========================
        private BaseListView _listView;
        /// <summary>
        /// Its header text is empty and AddOid leaves the first subitem empty, so this 30-pixel
        /// column shows no text.
        /// </summary>
        private System.Windows.Forms.ColumnHeader _iconHeader;
        private System.Windows.Forms.ColumnHeader _attachmentHeader;
        //
        private System.ComponentModel.IContainer components = null;
		#endregion

		#region events
		/// <summary>
		/// The field: target puts NonSerialized on the event's backing field, so subscribers are
		/// not part of any serialization of the control.
		/// </summary>
		[field: NonSerialized]
		public event EventHandler Dirty;
        #endregion

        #region construction
        //========================
        public DDAttachmentList()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}
        #endregion

        #region event handlers
        //========================
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad (e);

            // Releasing a mouse button over the list calls OnPopup, which reacts only to the right
            // button.
            _listView.MouseUp += new MouseEventHandler(this.OnPopup);
            
        }
        //=======================
        private void OnPopup(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Left and middle releases return here, so they only affect the list's own selection.
            if(e.Button != MouseButtons.Right)
            {
                return;
            }
            //
            PopupMenu menu=new PopupMenu();
            // Add is always offered. Open and Remove need exactly one selected row whose Tag is a
            // descriptor.
            menu.MenuCommands.Add(new DelegateMenuItem("Add Attachment", new OnMenuClick(this.OnAddAttachment)));

            if (_listView.SelectedItems.Count == 1 && _listView.SelectedItems[0].Tag is IDDInfoDescriptor)
            {
                // Open receives the descriptor because it needs the document ID. Remove receives
                // the ListViewItem itself because it deletes that row.
                menu.MenuCommands.Add(new DelegateMenuItem("Open Attachment", new OnMenuClick(this.OnOpenAttachment),
                    _listView.SelectedItems[0].Tag as IDDInfoDescriptor));
                menu.MenuCommands.Add(new DelegateMenuItem("Remove Attachment", new OnMenuClick(this.OnRemoveAttachment),
                    _listView.SelectedItems[0]));
            }

            menu.TrackPopup(this, this.PointToScreen(new Point(e.X, e.Y)));
        }        
        //======================
		protected void OnAddAttachment(Object[] args)
		{
            try
            {
                DocumentLibrarySelectionForm form = new DocumentLibrarySelectionForm();
                form.ShowFeatureLibraries = false;
                form.StartPosition = FormStartPosition.CenterParent;
                // On Cancel the method returns before raising Dirty. Any other result adds every
                // selected document.
                if (form.ShowDialog()== DialogResult.Cancel)
                    return;                

                // Each document becomes a descriptor with model id "oe.doc". Existing rows are not
                // checked, so picking an already listed document adds a second row.
                foreach (IDocumentInfo doc in form.Documents)
                    AddOid(new DataDrivenInfoDescriptor("oe.doc", doc.ID, doc.Name, doc.AccessControlList));

                //fire dirty event
                if(Dirty != null)
                    Dirty(this, new EventArgs());
            }
            
            catch (Exception e)
            {
                // If a later document fails, rows added earlier in the loop stay in the list, but
                // Dirty is not raised.
                CMSLogger.Logger.Error("Failed to add attachment",e);
                MessageBox.Show("Failed to add attachment.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
		}
        //=======================
        protected void OnOpenAttachment(Object[] args)
        {
            if(args != null && args.Length != 1 && !(args[0] is IDDInfoDescriptor))
                return;

            try
            {
                // The descriptor carries only the ID, so the full document info is fetched from
                // the master session before opening.
                IDocumentInfo attDocInfo = DocumentMgmtSessionSingleton.MasterSession.GetDocument((args[0] as IDDInfoDescriptor).ID);
                DocumentOpenHelper.OpenDocument(attDocInfo);
            }
            catch(Exception e)
            {
                CMSLogger.Logger.Error("Failed to open attachment", e);
                MessageBox.Show("Failed to open attachment.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        //======================
        protected void OnRemoveAttachment(Object[] args)
        {
            if(args != null && args.Length != 1 && !(args[0] is ListViewItem))
                return;

            try
            {
                (args[0] as ListViewItem).Remove();
                // Dirty is raised only after the row is removed without an exception.
                if(Dirty != null)
                    Dirty(this, new EventArgs());
            }
            catch(Exception e)
            {
                CMSLogger.Logger.Error("Failed to remove attachment", e);
                MessageBox.Show("Failed to remove attachment", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
       
        //=========================
        public void AddOid(IDDInfoDescriptor oid)
        {
            IDataDrivenModel ddModel = DDMdlCache.Instance.GetModel(oid.ModelId);
            // The empty first subitem fills the icon column, and the second shows the name.
            // GetOids and the popup read the descriptor back from Tag.
            ListViewItem lvItem = new ListViewItem(new String[] {String.Empty, oid.Name});
            lvItem.Tag = oid;
            _listView.Items.Add(lvItem);
        }
        //=========================
        public ICollection<IDDInfoDescriptor> GetOids()
        {
            // A new list is built on each call, in the list's current item order, so changing the
            // result does not change the control.
            List<IDDInfoDescriptor> oids = new List<IDDInfoDescriptor>();

            foreach (ListViewItem item in _listView.Items)
            {
                oids.Add(item.Tag as IDDInfoDescriptor);
            }

            return oids;
        }		   
        #endregion
        #region UI Code

        //========================
        /// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		//========================
		//========================
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            CustomItemSorter customItemSorter1 = new CustomItemSorter();
            this._listView = new BaseListView();
            this._iconHeader = new System.Windows.Forms.ColumnHeader();
            this._attachmentHeader = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // _listView
            // 
            this._listView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._iconHeader,
            this._attachmentHeader});
            customItemSorter1.Column = 0;
            customItemSorter1.Order = System.Windows.Forms.SortOrder.Ascending;
            this._listView.CustomListItemComparer = customItemSorter1;
            this._listView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._listView.FullRowSelect = true;
            this._listView.Location = new System.Drawing.Point(0, 0);
            this._listView.MenuCommandsDisplayed = false;
            this._listView.Name = "_listView";
            this._listView.PaintSortedColumnBackground = false;
            this._listView.Preferences = null;
            this._listView.Size = new System.Drawing.Size(328, 205);
            this._listView.Sorting = System.Windows.Forms.SortOrder.Descending;
            this._listView.SortingEnabled = true;
            this._listView.SortOrder = System.Windows.Forms.SortOrder.Ascending;
            this._listView.TabIndex = 0;
            this._listView.UseColumnMenuCommands = false;
            this._listView.UseCompatibleStateImageBehavior = false;
            this._listView.View = System.Windows.Forms.View.Details;
            // 
            // _iconHeader
            // 
            this._iconHeader.Text = "";
            this._iconHeader.Width = 30;
            // 
            // _attachmentHeader
            // 
            this._attachmentHeader.Text = "Attachment";
            this._attachmentHeader.Width = 355;
            // 
            // DDAttachmentList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._listView);
            this.Name = "DDAttachmentList";
            this.Size = new System.Drawing.Size(328, 205);
            this.ResumeLayout(false);
		}
		#endregion
        #endregion
    }
}

/*
 * A fixed-size dialog that lists the cases a contact is involved in, one row per case showing its
 * reference, client name and case name. Setting ContactName sets the window title. Assigning
 * Involvement refills the list from CaseContactRelationInfo entries, dropping any whose case or
 * client cannot be found or whose case the logged-on user lacks permission for. Double-clicking a
 * row opens that case's archive through OpenCaseArchiveHelper, using the relation stored in the
 * row's Tag.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using System.Collections.Generic;

using CMS.Ui.Forms;
using CMS.Ui.Util;
using CMS.Ui.Client.View;

using CMS.Util;
using CMS.Business.Client;
using CMS.Business.Contact;
using CMS.Business.Domain;
using CMS.Business.Util;
using CMS.Ui.Status;
using CMS.Business.Case;
using CMS.Business.Relations;
using CMS.Business.Security;
using CMS.Business.DataDriven;
using CMS.Ui.Controls.Archive;

namespace CMS.Ui.Controls.Contact.Util
{
    //Contact Case Involvement Viewer
    public class ContactCaseInvolvementViewer : System.Windows.Forms.Form
    {
        /// <summary>
        /// Write-only; the title combines the domain, the contact name and the singular case term.
        /// </summary>
        public String ContactName
        {
            set
            {
                this.Text = DomainManager.Instance.Domain + " - Contact - " + value + " " + DomainManager.Instance.CaseSingular + " Involvement";
            }
        }

        /// <summary>
        /// Write-only: each assignment clears the previous rows before adding new ones. Rows keep
        /// the order of the supplied list.
        /// </summary>
        public ArrayList Involvement
        {
            set
            {
                involvementListView.Items.Clear();
                foreach (CaseContactRelationInfo relation in value)
                {
                    // Null entries are skipped silently, as are the other rejected relations
                    // below, so fewer rows than entries is normal.
                    if (relation == null)
                    {
                        continue;
                    }
                    
                    // Each relation costs a case lookup, a permission check and a client lookup
                    // before a row is added.
                    ICaseInfo involvedCase = DDCaseMgmtSession.Session.GetCaseByCaseID(relation.Case.ID);
                    if (involvedCase == null)
                    {
                        continue;
                    }

                    // The permission check uses a descriptor built from the fetched case's fields,
                    // not from the relation.
                    if (!Ui.Util.BusinessAdapter.Instance.Security.HasPermission(Authentication.Instance.LoggedOnUser.ID, new CaseInfoDescriptor(involvedCase.ModelId, involvedCase.ID, involvedCase.ClientId, involvedCase.Name, involvedCase.Reference, involvedCase.Closed)))
                    {
                        continue;
                    }

                    //Get the client descriptor
                    IClientInfoDescriptor client = ClientMgmtSessionSingleton.Session.GetClientDescriptor(relation.Case.ClientId);
                    if (client == null)
                    {
                        continue;
                    }
                    
                    CMSLogger.Logger.Debug("Adding " + relation.Case.Name);

                    // The first subitem is the item's own text and holds the reference. Client and
                    // case names follow, matching the column order set up in
                    // CustomInitializeComponent.
                    ListViewItem item = new ListViewItem();
                    item.SubItems[0].Text = relation.CaseReference;
                    item.SubItems.Add(client.Name);
                    item.SubItems.Add(relation.Case.Name);

                    involvementListView.Items.Add(item);
                    // The relation is kept on the row so OnDoubleClick can reach the case ID.
                    item.Tag = relation;
                }
            }
        }

        private BaseListView involvementListView;
        private System.ComponentModel.IContainer components = null;

        public ContactCaseInvolvementViewer()
        {
            InitializeComponent();
            CustomInitializeComponent();
        }

        /// <summary>
        /// Releases the designer container when disposing, then lets the base form dispose its
        /// controls.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
        
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(544, 375);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "ContactInvolvementViewer";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "CMS - " + DomainManager.Instance.CaseSingular + " -";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Builds the list view in code after the designer setup. A width of -2 makes each column
        /// size itself to its header text, so the trailing spaces in the headers widen those
        /// columns.
        /// </summary>
        private void CustomInitializeComponent()
        {
            involvementListView = new BaseListView();
            
            involvementListView.View = View.Details;
            involvementListView.SortingEnabled = false;
            involvementListView.GridLines = true;
            involvementListView.MultiSelect = false;
            
            involvementListView.Dock = DockStyle.Fill;

            // add control to control array
            this.Controls.Add(involvementListView);

            //Initialize columns
            ColumnHeader cruid = new ColumnHeader();
            cruid.Text = "Reference   ";
            cruid.Width = -2;
            
            ColumnHeader client = new ColumnHeader();
            client.Text = "Client              ";
            client.Width = -2;
            
            ColumnHeader name = new ColumnHeader();
            name.Text = DomainManager.Instance.CaseSingular;
            name.Width = -2;

            involvementListView.Columns.AddRange(new ColumnHeader[] { cruid, client, name });

            involvementListView.DoubleClick += new EventHandler(OnDoubleClick);
        }
        
        /// <summary>
        /// Acts only when exactly one row is selected; with MultiSelect off, that is the usual
        /// case.
        /// </summary>
        protected void OnDoubleClick(object sender, EventArgs e)
        {
            if (involvementListView.SelectedItems.Count != 1)
            {
                return;
            }
            CaseContactRelationInfo caseRelationInfo = involvementListView.SelectedItems[0].Tag as CaseContactRelationInfo;
            Cursor.Current = Cursors.WaitCursor;
            OpenCaseArchiveHelper helper = new OpenCaseArchiveHelper();
            // The case descriptor is fetched again by the relation's case ID before it is opened.
            helper.Open(DDCaseMgmtSession.Session.GetCaseDescriptorById(caseRelationInfo.Case.ID));
            Cursor.Current = Cursors.Default;
        }
    }
}

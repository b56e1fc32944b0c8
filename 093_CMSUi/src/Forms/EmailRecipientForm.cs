/*
 * Shows a grid of EmailDetails rows in which the user ticks To, Cc and Bcc, or in signer mode To,
 * Cc and a signing order, and hands the ticked addresses, names and orders back as lists. Both
 * constructors build the grid in code, so it exists before a caller assigns Emails. Callers set
 * Emails before showing the form, then read To, Cc, Bcc, Names, CCNames or Order once it returns
 * OK. The grid's column layout is restored from an XML file on load and saved back on close.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using CMS.Ui.Timesheet;
using CMS.Business.Doc;
using CMS.Ui.Preference;
using CMS.Business.Relations;
using CMS.Business.Util;
using CMS.Ui.Workflow.Editors.Forms;
using CMS.Business.User;
using CMS.Business.Domain;

namespace CMS.Ui.Forms
{
    /// <summary>
    /// Dialog to allow the user to choose email recipients from a grid of relationships
    /// </summary>
    public partial class EmailRecipientForm : AutoTimesheetForm, ITimeTrackOrphan, ITimeTrackSource
    {
        /// <summary>
        /// Created in CommonInitializeComponent; every list property reads its rows from
        /// control.DataSource.
        /// </summary>
        private GridControl control = null;
        private GridView view = null;

        /// <summary>
        /// Rebuilt on each read from the bound list, so it reflects the user's ticks, in bound-list
        /// order rather than on-screen sort order. E.g. rows A (To), B (Cc) and C (To, Cc) give To
        /// = [A, C] and Cc = [B, C].
        /// </summary>
        public List<string> To => (from EmailDetails e in (control.DataSource as BindingList<EmailDetails>)
                                   where e.To
                                   select e.Email).ToList();

        public List<string> Cc => (from EmailDetails e in (control.DataSource as BindingList<EmailDetails>)
                                   where e.Cc
                                   select e.Email).ToList();

        public List<string> Bcc => (from EmailDetails e in (control.DataSource as BindingList<EmailDetails>)
                                    where e.Bcc
                                    select e.Email).ToList();

        /// <summary>
        /// The getter returns a snapshot array. The setter copies the items into a fresh
        /// BindingList and rebinds the grid, so replacing entries in the passed array afterwards
        /// does not change the grid.
        /// </summary>
        public EmailDetails[] Emails
        {
            get 
            {
                return (from EmailDetails e in (control.DataSource as BindingList<EmailDetails>)
                        select e).ToArray();
            }
            set 
            {
                BindingList<EmailDetails> list = new BindingList<EmailDetails>();
                foreach(var item in value)
                {
                    list.Add(item);
                }
                control.DataSource = list;
            }
        }
        /// <summary>
        /// Uses the same To filter and order as To, so Names[i] and Order[i] come from the same row
        /// as To[i]. CCNames pairs with Cc in the same way.
        /// </summary>
        public List<string> Names => (from EmailDetails e in (control.DataSource as BindingList<EmailDetails>)
                                     where e.To
                                     select e.Name).ToList();
        public List<string> CCNames => (from EmailDetails e in (control.DataSource as BindingList<EmailDetails>)
                                       where e.Cc
                                       select e.Name).ToList();
        public List<int?> Order => (from EmailDetails e in (control.DataSource as BindingList<EmailDetails>)
                                   where e.To
                                   select e.Order).ToList();


        /// <summary>
        /// Plain mode: a Bcc column, no Order column, and the manual-add button stays hidden.
        /// </summary>
        public EmailRecipientForm()
        {
            InitializeComponent();
            fillPanel.Controls.Clear();
            CommonInitializeComponent(false,0);
        }

        /// <summary>
        /// Signer mode: the Order column offers 1 to signersRequired and the manual-add button is
        /// shown, but there is no Bcc column.
        /// </summary>
        public EmailRecipientForm(int signersRequired)
        {
            InitializeComponent();
            CommonInitializeComponent(true,signersRequired);
        }
        /// <summary>
        /// Column field names must match EmailDetails properties for the binding to fill them.
        /// Name, Domain and Relationship are read-only, while Email stays editable. The order combo
        /// disables typing, so only listed numbers can be picked: with signersRequired = 3 it holds
        /// 1, 2 and 3, and with 0 it is empty. The title's {0} placeholder is filled with the
        /// current domain.
        /// </summary>
        private void CommonInitializeComponent(bool signerRequest, int signersRequired)
        {
            fillPanel.Controls.Clear();

            control = new GridControl();
            view = new GridView();

            control.Dock = DockStyle.Fill;
            control.MainView = view;
            control.Name = "control";
            control.Size = new Size(575, 377);
            control.TabIndex = 0;
            control.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { view });

            view.GridControl = control;
            view.Name = "view";

            // Add a check edit so the grid shows checkboxes
            RepositoryItemCheckEdit checkEdit = new RepositoryItemCheckEdit();
            control.RepositoryItems.Add(checkEdit);

            RepositoryItemComboBox comboBox = new RepositoryItemComboBox();
            comboBox.TextEditStyle = TextEditStyles.DisableTextEditor;
            if(signerRequest)
            {
                control.RepositoryItems.Add(comboBox);
                var signers = signersRequired; // значение номера подписантов в списке
                for(int i=1;i<signers+1;i++)
                {
                    comboBox.Items.Add(i);
                }

            }

            // Name column
            GridColumn column = view.Columns.AddField("Name");
            column.Visible = true;
            column.SortMode = ColumnSortMode.DisplayText;
            column.UnboundType = UnboundColumnType.String;
            column.OptionsColumn.ReadOnly = true;

            // Email column
            column = view.Columns.AddField("Email");
            column.Visible = true;
            column.SortMode = ColumnSortMode.DisplayText;
            column.UnboundType = UnboundColumnType.String;

            // Domain column
            column = view.Columns.AddField("Domain");
            column.Visible =  true;
            column.SortMode = ColumnSortMode.DisplayText;
            column.UnboundType = UnboundColumnType.String;
            column.OptionsColumn.ReadOnly = true;

            // Relationship column
            column = view.Columns.AddField("Relationship");
            column.Visible = true;
            column.SortMode = ColumnSortMode.DisplayText;
            column.UnboundType = UnboundColumnType.String;
            column.OptionsColumn.ReadOnly = true;

            //TO column
            column = view.Columns.AddField("To");
            column.Visible = true;
            column.UnboundType = UnboundColumnType.Boolean;
            column.ColumnEdit = checkEdit;

            // CC column
            column = view.Columns.AddField("Cc");
            column.Visible = true;
            column.UnboundType = UnboundColumnType.Boolean;
            column.ColumnEdit = checkEdit;

            if (signerRequest)
            {
                // order
                column = view.Columns.AddField("Order");
                column.Visible = true;
                column.UnboundType = UnboundColumnType.String;
                column.ColumnEdit = comboBox;
                addEmailManuallybutton.Visible = true;

            }
            else
            {
                // BCC column
                column = view.Columns.AddField("Bcc");
                column.Visible = true;
                column.UnboundType = UnboundColumnType.Boolean;
                column.ColumnEdit = checkEdit;                
            }
            
            fillPanel.Controls.Add(control);

            this.Text = string.Format(this.Text, DomainManager.Instance.Domain);
        }

        /// <summary>
        /// Preferences load before the layout. ForceInitialize makes the grid create its columns so
        /// RestoreLayoutFromXml has columns to match.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            base.LoadPreferences(this.Name);

            string outer = string.Format(@"{0}\{1}", PreferenceController.ConfigRoot, PreferenceController.ClientPath);
            FileSystemLayer.GetOrCreateDirectory(outer);
            
            // Name is set in the designer, so both constructors share one layout file,
            // EmailRecipientForm.View.xml.
            string fileName = string.Format("{0}.View.xml", this.Name);

            // Remove invalid characters
            foreach (char c in System.IO.Path.GetInvalidFileNameChars()) 
            { 
                fileName = fileName.Replace(c.ToString(), string.Empty);
            }

            string layoutFile = string.Format("{0}\\{1}", outer, fileName);
            try
            {
                control.ForceInitialize();
                if (FileSystemLayer.FileExists(layoutFile))
                {
                    view.RestoreLayoutFromXml(layoutFile);
                }
            }
            catch (Exception ex)
            {
                // A layout file that fails to load is logged and deleted, so the next open falls
                // back to the column setup built in code.
                CMSLogger.Logger.Error(ex);
                FileSystemLayer.TryDeleteIfExists(layoutFile);
            }
        }

        /// <summary>
        /// Builds the same path as OnLoad. The two must stay identical, or a saved layout is never
        /// found again.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);

            base.SavePreferences(this.Name);

            string outer = string.Format(@"{0}\{1}", PreferenceController.ConfigRoot, PreferenceController.ClientPath);
            FileSystemLayer.GetOrCreateDirectory(outer);
            string fileName = string.Format("{0}.View.xml", this.Name);

            // Remove invalid characters
            foreach (char c in System.IO.Path.GetInvalidFileNameChars()) 
            { 
                fileName = fileName.Replace(c.ToString(), string.Empty);
            }
            view.SaveLayoutToXml(string.Format("{0}\\{1}", outer, fileName));
        }

        /// <summary>
        /// The caller reads the selection lists after ShowDialog returns OK.
        /// </summary>
        private void OnAcceptClicked(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void OnCancelClicked(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Current rows, ticks included, are copied into a list, the new row is appended, and the
        /// whole list is rebound through the Emails setter. If the editor is cancelled, the grid is
        /// unchanged.
        /// </summary>
        private void addEmailManuallybutton_Click(object sender, EventArgs e)
        {
            List<EmailDetails> emailOrderList = Emails.ToList();
            using (var emailEditor = new EmailTextEditorForm())
            {
                DialogResult r = emailEditor.ShowDialog();

                if (r == DialogResult.OK)
                {
                    var email = emailEditor.Email;
                    var name = emailEditor.EmailName;
                    // A hand-entered address is added with no relationship and as an Other recipient.
                    EmailDetails newEmailrow = new EmailDetails(name, email, null, EmailRecipientType.Other);
                    emailOrderList.Add(newEmailrow);
                    Emails = new List<EmailDetails>(emailOrderList).ToArray();
                }
            }

          
        }
    }
}

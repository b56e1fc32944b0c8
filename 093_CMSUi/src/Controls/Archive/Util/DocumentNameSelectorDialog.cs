/*
 * A modal dialog that collects the name, template and prefix for a new document. On construction
 * it fills the template list from the first document library named "Templates" and fills the
 * prefix list in pages of 100. It then preselects a default template and seeds the name from it.
 * The "..." button runs an ID generation controller to build a name. Once that is used, OK commits
 * the generated name through the controller, and the owner later calls PostCommitName with the
 * saved item. Callers read DocumentName, Template and DocumentPrefix after the dialog returns OK.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using CMS.Ui.Forms;
using CMS.Ui.Util;
using CMS.Ui.Id.Generation;
using CMS.Ui.Timesheet;

using CMS.Business.Util;
using CMS.Business.Doc;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Archive;
using CMS.Business.Timesheet;
using CMS.Business.Archive;
using CMS.Business.Domain;
using CMS.Config;

namespace CMS.Ui.Controls.Archive.Util
{
    public class DocumentNameSelectorDialog : AutoTimesheetForm, ITimeTrackOrphan, ITimeTrackSource
    {
        private Label label1;
        private Button nameGenButton;
        private Button okBtn;
        private Button cancelBtn;
        private FileNameTextBox documentNameTxt;
        private Label label2;
        private ComboBox templateComboBox;
        private Label label3;
        private ComboBox prefixComboBox;

        /// <summary>
        /// Becomes true only after the generator dialog returns OK. From then on, okBtn_Click and
        /// PostCommitName route through the controller.
        /// </summary>
        private bool _usingDocIdGen = false;

        private IDDInfoDescriptor _infoDes = null;

        private IDGenerationController _controller = null;

        /// <summary>
        /// Surrounding whitespace is removed here, while okBtn_Click tests the raw text.
        /// </summary>
        public string DocumentName { get { return this.documentNameTxt.Text.Trim(); } }
        public IDocumentInfo Template { get { return ((DocComboItem)this.templateComboBox.SelectedItem).DocInfo; } }

        public DocumentPrefixInfo DocumentPrefix { get { return (DocumentPrefixInfo)this.prefixComboBox.SelectedItem; } }

        private Hashtable templateMappings = null;

        private ToolTip prefixToolTip = null;

        private System.ComponentModel.Container components = null;

        #region construction and initialisation
        public DocumentNameSelectorDialog( IDDInfoDescriptor infoDes )
        {
            _infoDes = infoDes;

            InitializeComponent();
            CustomInitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if( components != null )
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.nameGenButton = new System.Windows.Forms.Button();
            this.okBtn = new System.Windows.Forms.Button();
            this.cancelBtn = new System.Windows.Forms.Button();
            this.documentNameTxt = new FileNameTextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.templateComboBox = new System.Windows.Forms.ComboBox();
            this.prefixComboBox = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.SuspendLayout();

            this.label1.Location = new System.Drawing.Point( 6, 8 );
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(91, 20);
            this.label1.TabIndex = 3;
            this.label1.Text = "Document name: ";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

            this.okBtn.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.okBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.okBtn.Location = new System.Drawing.Point( 269, 104 );
            this.okBtn.Name = "okBtn";
            this.okBtn.Size = new System.Drawing.Size(75, 21);
            this.okBtn.TabIndex = 2;
            this.okBtn.Text = "&OK";
            this.okBtn.Click += new System.EventHandler(this.okBtn_Click);

            this.cancelBtn.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.cancelBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cancelBtn.Location = new System.Drawing.Point( 352, 104 );
            this.cancelBtn.Name = "cancelBtn";
            this.cancelBtn.Size = new System.Drawing.Size(75, 21);
            this.cancelBtn.TabIndex = 3;
            this.cancelBtn.Text = "&Cancel";
            this.cancelBtn.Click += new System.EventHandler(this.cancel_Click);

            this.documentNameTxt.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left ) 
                | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.documentNameTxt.Location = new System.Drawing.Point( 99, 8 );
            this.documentNameTxt.MaxLength = 145;
            this.documentNameTxt.Name = "documentNameTxt";
            this.documentNameTxt.Size = new System.Drawing.Size(295, 20);
            this.documentNameTxt.TabIndex = 1;
            this.documentNameTxt.Text = "";

            this.nameGenButton.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.nameGenButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.nameGenButton.Location = new System.Drawing.Point( 399, 8 );
            this.nameGenButton.Name = "nameGenButton";
            this.nameGenButton.Size = new System.Drawing.Size(28, 20);
            this.nameGenButton.TabIndex = 2;
            this.nameGenButton.Text = "...";
            this.nameGenButton.Click += new System.EventHandler(this.nameGenBtn_Click);

            this.label2.Location = new System.Drawing.Point( 20, 40 );
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(77, 20);
            this.label2.TabIndex = 4;
            this.label2.Text = "Template:";			
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;	

            this.templateComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.templateComboBox.Location = new System.Drawing.Point( 99, 40 );
            this.templateComboBox.Name = "templateComboBox";
            this.templateComboBox.Size = new System.Drawing.Size(223, 21);
            this.templateComboBox.TabIndex = 5;

            this.prefixComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.prefixComboBox.Location = new System.Drawing.Point( 99, 75 );
            this.prefixComboBox.Name = "prefixComboBox";
            this.prefixComboBox.Size = new System.Drawing.Size(190, 21);
            this.prefixComboBox.TabIndex = 7;

            this.label3.Location = new System.Drawing.Point( 20, 75 );
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(77, 20);
            this.label3.TabIndex = 6;
            this.label3.Text = "Prefix:";							
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;						

            this.AutoScaleBaseSize = new System.Drawing.Size( 5, 13 );
            this.ClientSize = new System.Drawing.Size( 435, 143 );
            this.Controls.Add( this.prefixComboBox );
            this.Controls.Add( this.label3 );
            this.Controls.Add( this.templateComboBox );
            this.Controls.Add( this.label2 );
            this.Controls.Add( this.documentNameTxt );
            this.Controls.Add( this.nameGenButton );
            this.Controls.Add( this.cancelBtn );
            this.Controls.Add( this.okBtn) ;
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DocumentNameSelectorDialog";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "CMS - Archive - New document";
            this.ResumeLayout(false);
        }
        #endregion 

        /// <summary>
        /// The default template is chosen before the template handler is attached, and the handler
        /// is then called once by hand so the name box is seeded. The list is sorted after loading,
        /// so index 0 is the alphabetically first template. The default name comes from the
        /// "cms.use.mytemplate" setting, or "Empty Template" when that is missing or empty. A
        /// template named "Empty Template.doc" matches because the extension is stripped. If
        /// nothing matches, index 0 stays selected. Prefixes are read 100 at a time until an empty
        /// page comes back. The first prefix is selected after its handler is wired, so the tooltip
        /// shows its name.
        /// </summary>
        private void CustomInitializeComponent()
        {
            this.AcceptButton = this.okBtn;
            this.CancelButton = this.cancelBtn;

            this.Text = DomainManager.Instance.Domain + " - " + "Import New Document";

            // add items to the template list
            this.templateMappings = new Hashtable();

            List<IDocumentInfo> templates = new List<IDocumentInfo>();

            List<IDocumentLibraryInfo> templateLibs = DocumentLibraryUtil.Instance.Session.FindByName( "Templates" );
            if( templateLibs.Count > 0 )
            {
                templates = DocumentMgmtSessionSingleton.MasterSession.GetDocuments( new DocumentLibraryInfoDescriptor( templateLibs[0] ) );
            }

            foreach( IDocumentInfo doc in templates )
            {
                this.templateComboBox.Items.Add( new DocComboItem( doc ) );
            }

            this.templateComboBox.Sorted = true;

            DocumentPrefixIterator dpi = BusinessAdapter.Instance.DocumentPrefix.GetAllDocumentPrefixes();
            ArrayList prefixes = dpi.GetNext( 100 );
            while( prefixes.Count != 0 )
            {
                foreach( DocumentPrefixInfo prefix in prefixes )
                {
                    this.prefixComboBox.Items.Add( prefix );
                }

                prefixes = dpi.GetNext( 100 );
            }

            if( this.templateComboBox.Items.Count > 0 )
            {
                this.templateComboBox.SelectedIndex = 0;                
            }

            // find the default template
            string defaultTemplateName = CMSConfigurationSettings.AppSettings[ "cms.use.mytemplate" ];
            if( defaultTemplateName == null || defaultTemplateName.Length == 0 )
            {
                defaultTemplateName = "Empty Template";
            }

            for( int i = 0; i < this.templateComboBox.Items.Count; ++i )
            {
                DocComboItem comboDocItem = (DocComboItem)this.templateComboBox.Items[i];

                if( string.Compare( FileSystemLayer.GetFileNameWithoutExtension( comboDocItem.DocInfo.Name ), defaultTemplateName ) == 0 )
                {
                    this.templateComboBox.SelectedIndex = i;
                    break;
                }
            }

            // set up tooltips
            this.prefixToolTip = new ToolTip();
            prefixToolTip.SetToolTip( this.prefixComboBox, string.Empty );

            // wire up the prefix combo
            this.prefixComboBox.SelectedIndexChanged += this.OnPrefixSelectedIndexChanged;
            if( this.prefixComboBox.Items.Count > 0 )
            {
                this.prefixComboBox.SelectedIndex = 0;
            }
            
            this.templateComboBox.SelectedIndexChanged += this.OnTemplateSelectedIndexChanged;

            this.documentNameTxt.Focus();
            OnTemplateSelectedIndexChanged( this, new EventArgs() );

            this.documentNameTxt.MaxLength = 145;
            this._controller = new IDGenerationController();
            this.nameGenButton.Enabled = this._controller.HasGenerators();
        }
        #endregion

        /// <summary>
        /// The descriptor and the current text, under the key "Name", seed the generator view. Only
        /// an OK result replaces the text and switches on generator mode. Any exception is logged
        /// and swallowed, so the dialog stays open with its name unchanged.
        /// </summary>
        private void nameGenBtn_Click( object sender, EventArgs e )
        {
            try
            {
                IIdGenerationView view = _controller.GetView();
                view.InfoDescriptor = this._infoDes;
                _controller.SetSupportedTypes( this._infoDes, typeof( IDocumentInfo ) );
                Dictionary<string, string> initialValues = new Dictionary<string, string>();
                initialValues.Add( "Name", this.documentNameTxt.Text );
                view.Initialise( initialValues );
                DialogResult result = _controller.ShowView();
                if( result != DialogResult.OK )
                {
                    return;
                }

                this.documentNameTxt.Text = _controller.ConstructGeneratedName();
                _usingDocIdGen = true;
            }
            catch( Exception ex )
            {
                CMSLogger.Logger.Error( ex );
            }
        }

        /// <summary>
        /// The owner calls this after the named item has been stored. It does nothing unless the
        /// name came from the generator.
        /// </summary>
        public void PostCommitName( IDDInfoDescriptor namedInfo )
        {
            if( this._usingDocIdGen )
            {
                this._controller.PostCommitName( namedInfo );
            }
        }

        /// <summary>
        /// The generated name is committed before the dialog closes, so the text and DocumentName
        /// reflect whatever the controller returns from the commit.
        /// </summary>
        private void okBtn_Click( object sender, System.EventArgs e )
        {
            if( string.IsNullOrEmpty( this.documentNameTxt.Text ) == true )
            {
                MessageBox.Show( this, "A document name must be entered to continue.", "New Document", MessageBoxButtons.OK, MessageBoxIcon.Information );
                return;
            }

            if( this._usingDocIdGen )
            {
                this.documentNameTxt.Text = this._controller.CommitGeneratedName();
            }

            DialogResult = DialogResult.OK;
            this.Close();
        }

        private void cancel_Click( object sender, System.EventArgs e )
        {
            DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Overwrites the name only when it is empty or still equals some template's base name, so
        /// a name the user typed is kept.
        /// </summary>
        protected void OnTemplateSelectedIndexChanged( object sender, System.EventArgs e )
        {
            // if there is nothing to do, then do nothing
            if( this.templateComboBox.Items.Count == 0 )
            {
                return;
            }

            // only change the document name if the user hasn't entered a name already
            string orgName = this.DocumentName;
            // Example: with templates "Letter.doc" and "Memo.doc", a name of "Letter" is cleared
            // for replacement here, so picking Memo sets it to "Memo". A typed "Smith contract"
            // stays as it is.
            bool nameEntered = this.DocumentName.Length != 0;

            foreach( DocComboItem doc in this.templateComboBox.Items )
            {
                if( string.Compare( FileSystemLayer.GetFileNameWithoutExtension( doc.DocInfo.Name ), orgName ) == 0 )
                {
                    nameEntered = false;
                }
            }

            // if the user has entered something else, then this isn't the first time they've chosen a template, so exit
            if( nameEntered == true )
            {
                return;
            }

            // get the template's document name
            DocComboItem selectedDocItem = (DocComboItem)this.templateComboBox.SelectedItem;

            // set the document name
            this.documentNameTxt.Text = FileSystemLayer.GetFileNameWithoutExtension( selectedDocItem.DocInfo.Name );
            this.documentNameTxt.Focus();
        }

        /// <summary>
        /// A null selection, such as when the list is empty, leaves the tooltip as it is.
        /// </summary>
        protected void OnPrefixSelectedIndexChanged( object sender, System.EventArgs e )
        {
            DocumentPrefixInfo selectedPrefixInfo = this.prefixComboBox.SelectedItem as DocumentPrefixInfo;
            if( selectedPrefixInfo == null ) { return; }

            this.prefixToolTip.SetToolTip( this.prefixComboBox, selectedPrefixInfo.Name );
        }

        /// <summary>
        /// Wraps a document so the combo shows and sorts it by its full name, extension included. A
        /// null document shows as empty text.
        /// </summary>
        private class DocComboItem
        {
            private IDocumentInfo _docInfo = null;
            public IDocumentInfo DocInfo { get { return _docInfo; } }
            public DocComboItem( IDocumentInfo docInfo ) { _docInfo = docInfo; }
            public override string ToString()
            {
                return ( _docInfo == null ? string.Empty : _docInfo.Name );
            }
        }
    }
}

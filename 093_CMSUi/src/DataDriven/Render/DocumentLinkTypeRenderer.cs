/*
 * Renders a data-driven field that links to one document and stores that document's integer ID.
 * SetValue turns an ID, a descriptor or a document into a descriptor, then updates the text box
 * and the button captions. When a value is set, Select becomes Clear and Import becomes Open. The
 * buttons and a double-click on the text box import, pick, open or clear the document. Importing
 * and picking need the owning case, client or entity, which GetInfoDes resolves from the record's
 * ID or its dependency chain.
 */
#region Using directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using CMS.Business.Util;
using CMS.Business.Domain;
using CMS.Business.Doc;
using CMS.Business.Workflow;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;
using CMS.Config;

using CMS.Ui.Forms;
using CMS.Ui.Client;
using CMS.Ui.Archive;
using CMS.Ui.Document;
using CMS.Ui.Util;
using CMS.Ui.Workflow;
using CMS.Ui.DataDriven.Forms;
using DevExpress.XtraEditors;

#endregion

namespace CMS.Ui.DataDriven.Render
{
	public class DocumentLinkTypeRenderer : ADefaultRenderer, IRendererEx
	{
		/// <summary>
		/// Config key read in Initialise; only the text "true", in any letter case, turns the flag
		/// on.
		/// </summary>
		private static string UNIVERSAL_SELECTOR = "universal.selector";

		private System.Windows.Forms.Panel panel;
		private Panel textPanel;
		private Panel buttonPanel;
		private System.Windows.Forms.Button selectButton;
		private Button openButton;
		private TextEdit textBox;
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// The currently linked document, or null when nothing is linked; the button captions and
		/// the click handlers depend on it.
		/// </summary>
		private IDocumentInfoDescriptor docInfoDes = null;
		private bool universalSelector = false;

		public DocumentLinkTypeRenderer()
		{
			InitializeComponent();
            CustomInitializeComponent();
		}

		public override event EventHandler ValueChanged;

		public override bool HasUserFocus { get { return this.textBox.EditorContainsFocus; } }

		private bool _displayOnly;

		public override bool DisplayOnly
		{
			get { return _displayOnly; }
			set
			{
				// DisplayOnly enables only the Select/Clear button, which starts disabled in
				// InitializeComponent.
				_displayOnly = value; selectButton.Enabled = !value;
			}
		}



		public override void SetValue(object value, bool notifyChanges)
		{
			// An int equal to INVALID_ID, an int with no matching document, or a value of any
			// other type all give a null descriptor, which clears the field.
			IDocumentInfoDescriptor descriptor = (value is int ? (int)value == InfoBase.INVALID_ID ?
				null : DocumentMgmtSessionSingleton.MasterSession.GetDocumentDescriptor((int)value) :
				(value is IDocumentInfoDescriptor ? (IDocumentInfoDescriptor)value :
				(value is IDocumentInfo ? DocumentMgmtSessionSingleton.MasterSession.GetDocumentDescriptor(
					((IDocumentInfo)value).ID) : null)));
			// Clearing raises ValueChanged even when the field was already empty.
			if (descriptor == null)
			{
				docInfoDes = null;
				selectButton.Text = "Select";
				openButton.Text = "Import";
				textBox.Text = string.Empty;
				if (notifyChanges && !DisplayOnly && ValueChanged != null)
				{
					ValueChanged(this, new EventArgs());
				}
				return;
			}
			// Setting the document already linked returns early, so no validation runs and no
			// ValueChanged is raised.
			if (docInfoDes != null && descriptor.ID == docInfoDes.ID)
			{
				return;
			}
			docInfoDes = descriptor;
			textBox.Text = docInfoDes.Name;
            selectButton.Text = "Clear"; 
			openButton.Text = "Open";
			RunValidation();
			if (notifyChanges && !DisplayOnly && ValueChanged != null)
			{
				ValueChanged(this, new EventArgs());
			}
		}

		public override object Value
		{
			// Returns INVALID_ID when no document is linked, so the stored value is always an int.
			get { return this.docInfoDes is IDocumentInfoDescriptor ? ((IDocumentInfoDescriptor)this.docInfoDes).ID : InfoBase.INVALID_ID; }
			set { SetValue(value, true); }
		}

		public override object CopyValue
		{
			set
			{
				Value = value;
			}
		}

		public override bool Initialise(Hashtable configAttributes)
		{
			if (!base.Initialise(configAttributes)) { return false; }

			if (configAttributes.ContainsKey(DocumentLinkTypeRenderer.UNIVERSAL_SELECTOR))
			{
				this.universalSelector = Convert.ToString(configAttributes[DocumentLinkTypeRenderer.UNIVERSAL_SELECTOR]).ToLower() == "true";
			}
			return true;
		}

		protected override Control getValueControl() { return panel; }

		public override void OnLoad()
		{
			base.OnLoad();
			// With no owning case, client or entity, nothing can be attached, so the field is
			// locked and shows a hint instead.
			if (this.GetInfoDes() == null)
			{
				this.textBox.ReadOnly = true;
				Font font = textBox.Font;
				textBox.Font = new Font(font.FontFamily, font.Size, FontStyle.Italic);
				this.textBox.Text = "Please finish creating this client/matter before adding documents";
				openButton.Enabled = selectButton.Enabled = false;
			}
		}

		private void OnSelectClicked(object sender, EventArgs e)
		{
			// The Select button acts as Clear while a document is linked and as Select otherwise.
			if (this.docInfoDes != null)
			{
				this.ClearDocument();
			}
			else
			{
				this.ImportDocument(false);
			}
		}

		private void OnOpenClicked(object sender, EventArgs e)
		{
			// Import and open are blocked in display-only mode; the double-click on the text box
			// also comes through this handler.
			if (this._displayOnly)
			{
				return;
			}

			if (this.docInfoDes == null)
			{
				this.ImportDocument(true);
			}
			else
			{
				this.OpenDocument();
			}
		}

		private void OpenDocument()
		{
			try
			{
				Cursor.Current = Cursors.WaitCursor;
				ProgressWindow window = new ProgressWindow();
				window.Text = "Opening";
				object[] args = new object[] { window,
					new List<IDocumentInfo>() {
						DocumentMgmtSessionSingleton.MasterSession.GetDocument(this.docInfoDes.ID, null)
					} };
				// OpenDocuments runs on its own STA thread and receives the progress window and a
				// one-item document list in args; the modal window blocks this UI thread
				// meanwhile.
				System.Threading.Thread thread = new System.Threading.Thread(
					new System.Threading.ParameterizedThreadStart(ExplorerDocumentAction.Instance.OpenDocuments));
				thread.SetApartmentState(System.Threading.ApartmentState.STA);
				thread.Start(args);
				window.ShowDialog();
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
				Cursor.Current = Cursors.Default;
				MessageBox.Show("Failed to open the document(s).",
					DomainManager.Instance.Domain + " - Import Document",
					MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		private void ClearDocument()
		{
			bool ok = MessageBox.Show("Are you sure you want to clear this field?",
				DomainManager.Instance.Domain, MessageBoxButtons.YesNo, MessageBoxIcon.Warning,
				MessageBoxDefaultButton.Button1) == DialogResult.Yes;
			if (ok)
			{
				// Setting INVALID_ID goes through SetValue, which resets the captions and raises
				// ValueChanged.
				this.Value = InfoBase.INVALID_ID;
			}
		}

		/// <summary>
		/// When import is true, the import dialog is used and the first imported document is taken;
		/// otherwise one document is picked from the selection dialog.
		/// </summary>
		private void ImportDocument(bool import)
		{
			IDDInfoDescriptor infoDes = null;
			infoDes = this.GetInfoDes();
			if (infoDes == null)
			{
				MessageBox.Show("Cannot import document, finish creating first.", DomainManager.Instance.Domain +
					" - Add Document", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return;
			}
			if (import)
			{
				var form = new DocumentImportForm();
				form.MultiSelect = false;
				form.InfoDes = infoDes;
				form.StartPosition = FormStartPosition.CenterParent;
				if (form.ShowDialog() == DialogResult.OK && form.Documents.Count > 0)
				{
					this.Value = form.Documents[0];
				}

				form.Dispose();
			}
			else
			{
				var form = new DocumentSelectionForm(infoDes, false, true, false, false);
				form.StartPosition = FormStartPosition.CenterParent;
				if (form.ShowDialog() == DialogResult.OK && form.SelectedDocument != null)
				{
					this.Value = form.SelectedDocument;
				}
				form.Dispose();
			}
		}

		private IDDInfoDescriptor GetInfoDes()
		{
			// Uses the first non-blank segment of the colon-separated chain; for ":12:34" that is
			// "12". int.TryParse writes 0 when parsing fails, which is why 0 is tested alongside
			// -1.
			string dependencyChain = Info == null ? null : Info.DependencyChain.Split(new char[] { ':' }).FirstOrDefault(dc => !string.IsNullOrWhiteSpace(dc));
			int dependencyId = -1;
			int.TryParse(dependencyChain, out dependencyId);

			if (Info == null || (Info.ID == -1 && (dependencyId == -1 || dependencyId == 0)))
				return null;

			// Lookup order: a case by the record's ID, then a client by that ID, then a case, a
			// client and an entity by the dependency ID. If all of these fail, a descriptor is
			// built from Info itself.
			IDDInfoDescriptor infoDes = CMS.Business.Case.DDCaseMgmtSession.Session.GetCaseDescriptorById(Info.ID);
			if (infoDes == null)
			{
				infoDes = CMS.Business.Client.ClientMgmtSession.Session.GetClientDescriptor(Info.ID);
				if (infoDes == null)
				{
					infoDes = CMS.Business.Case.DDCaseMgmtSession.Session.GetCaseDescriptorById(dependencyId);
					if (infoDes == null)
					{
						infoDes = Business.Client.ClientMgmtSession.Session.GetClientDescriptor(dependencyId);
						if (infoDes == null)
						{
							if (EntityUtil.Instance.Session.FindByPrimaryKey(KnownDataDrivenEntities.ENTITY, dependencyId) != null) //Entity
							{
								infoDes = new DataDrivenEntityInfoDescriptor(EntityUtil.Instance.Session.FindByPrimaryKey(KnownDataDrivenEntities.ENTITY, dependencyId));
							}
							else
								infoDes = null; // something else!!!
							if (infoDes == null)
							{
								infoDes = new DataDrivenInfoDescriptor(Info, false);
							}
						}
					}
				}
			}
			return infoDes;
		}

		#region Override Methods
        private void CustomInitializeComponent()
        {
            if (CMSConfigurationSettings.GetConfigBoolean("cms.renderer.fix.height", false))
            {
                this.MaximumSize = new System.Drawing.Size(ADefaultRenderer.MAX_WIDTH, this.Height);
            }
        }

		#endregion

		public string ToDisplayValue(IDataDrivenAttribute attribute, IDataDrivenInfo info)
		{
			// Used for display only: it gives the descriptor's name or looks up the name by ID,
			// and returns an empty string for anything else or for an unknown ID.
			if (attribute.Value is IDocumentInfoDescriptor)
			{
				return (attribute.Value as IDocumentInfoDescriptor).Name;
			}
			if (attribute.Value is int)
			{
				IDocumentInfoDescriptor descriptor = DocumentMgmtSessionSingleton.MasterSession.GetDocumentDescriptor((int)attribute.Value);
				return descriptor == null ? string.Empty : descriptor.Name;
			}
			return string.Empty;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if ( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.ddLabel = new System.Windows.Forms.Label();
			this.selectButton = new System.Windows.Forms.Button();
			this.openButton = new Button();
			this.textBox = new TextEdit();
			this.buttonPanel = new System.Windows.Forms.Panel();
			this.textPanel = new System.Windows.Forms.Panel();
			this.panel = new System.Windows.Forms.Panel();
			this.SuspendLayout();
			// 
			// label
			// 
			this.ddLabel.AutoSize = true;
			this.ddLabel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.ddLabel.Location = new System.Drawing.Point(8, 8);
			this.ddLabel.Name = "label";
			this.ddLabel.Size = new System.Drawing.Size(81, 13);
			this.ddLabel.TabIndex = 0;
			this.ddLabel.Text = "Label is a horse";
			this.ddLabel.TextAlign = ContentAlignment.MiddleRight;
			// 
			// textPanel
			// 
			this.textPanel.Dock = DockStyle.Fill;
			this.textPanel.Controls.Add(this.textBox);
			this.textPanel.Size = new Size(302, 20);
			// 
			// textBox
			// 
			this.textBox.Location = new System.Drawing.Point(0, 0);
			this.textBox.Name = "textBox";
			this.textBox.Size = new System.Drawing.Size(this.textPanel.Width - 5, this.textBox.Height);
			this.textBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.textBox.TabStop = true;
			this.textBox.EditValue = string.Empty;
			this.textBox.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.None;
			this.textBox.Properties.ReadOnly = true;
			this.textBox.Properties.LookAndFeel.SkinName = CMS.Ui.Forms.LookAndFeel.SkinName;
			this.textBox.Properties.LookAndFeel.UseDefaultLookAndFeel = CMS.Ui.Forms.LookAndFeel.UseDefaultLookAndFeel;
			this.textBox.Properties.LookAndFeel.UseWindowsXPTheme = CMS.Ui.Forms.LookAndFeel.UseWindowsXPTheme;
			this.textBox.BackColor = Color.White;
			this.textBox.DoubleClick += new EventHandler(OnOpenClicked);
			//
			//  buttonPanel
			//
			this.buttonPanel.Dock = DockStyle.Right;
			this.buttonPanel.Size = new Size(112, 20);
			this.buttonPanel.Controls.Add(this.openButton);
			this.buttonPanel.Controls.Add(this.selectButton);
			// 
			// openButton
			// 
			this.openButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.openButton.Location = new System.Drawing.Point(5, 0);
			this.openButton.Name = "openButton";
			this.openButton.Size = new System.Drawing.Size(51, 21);
			this.openButton.TabIndex = 1;
			this.openButton.Text = "Import";
			this.openButton.UseVisualStyleBackColor = true;
			this.openButton.Click += new System.EventHandler(this.OnOpenClicked);
			// 
			// selectButton
			// 
			this.selectButton.Anchor = AnchorStyles.Top | AnchorStyles.Right; 
			this.selectButton.Location = new System.Drawing.Point(61, 0);
			this.selectButton.Name = "selectButton";
			this.selectButton.Size = new System.Drawing.Size(51, 21);
			this.selectButton.TabIndex = 1;
			this.selectButton.Text = "Select";
			this.selectButton.Enabled = false;
			this.selectButton.UseVisualStyleBackColor = true;
			this.selectButton.Click += new System.EventHandler(this.OnSelectClicked);
			// 
			// panel
			// 
			this.panel = new Panel();
			this.panel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.panel.Location = new System.Drawing.Point(93, 0);
			this.panel.Name = "panel";
			this.panel.Size = new System.Drawing.Size(414, 20);
			this.panel.Controls.Add(this.textPanel);
			this.panel.Controls.Add(this.buttonPanel);
			// 
			// DocumentLinkTypeRenderer
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.ddLabel);
			this.Controls.Add(this.panel);
			this.Name = "DocumentLinkTypeRenderer";
			this.Size = new System.Drawing.Size(516, 28);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}

/*
 * Modal dialog for picking a single document from a library tree, with a preview of the current
 * document below it. The combo box lists the non-feature libraries the logged-on user may
 * retrieve, plus a Document Explorer entry added when InfoDes is set. Changing the combo selection
 * repoints the tree and clears the preview. Select is enabled only while exactly one document is
 * checked, and the caller reads Template from the tree's selection once the dialog closes. Form
 * and panel layout are loaded from preferences on load and saved on closing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using CMS.Business.Doc;
using CMS.Business.Domain;
using CMS.Business.Util;
using CMS.Ui.Forms.Doc;
using CMS.Ui.Preference;
using CMS.Config;
using CMS.Business.Tag.Language;
using CMS.Ui.Tag;
using CMS.Business.Tag;
using CMS.Business.DataDriven;
using CMS.Ui.Util;
using CMS.Business.DataDriven.Archive;
using CMS.Business.Security.Shared;
using CMS.Security;
using CMS.Document.Ui;

namespace CMS.Ui.Forms.Bundles
{
	public class BundleTocSelectionForm : CMSPreferenceForm
	{
		#region DocumentExplorerComboItem

		/// <summary>
		/// Combo entry for a descriptor rather than a library. The combo displays items through
		/// ToString, which supplies this entry's caption.
		/// </summary>
		private class DocumentExplorerComboItem
		{
			public override string ToString()
			{
				return this.InfoDescriptor != null ?
					String.Format("Document Explorer: {0}", this.InfoDescriptor.Name) :
					"Document Explorer";
			}

			public IDDInfoDescriptor InfoDescriptor = null;
		}

		#endregion

		private DocumentExplorerTreeView documentLibraryTreeView;
		private CMSPreferenceComboBox documentLibraryComboBox;
		private System.Windows.Forms.Panel bottomPanel;
		private System.Windows.Forms.Button acceptButton;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.Splitter splitter;
		private System.Windows.Forms.Panel fillPanel;
		private PreferenceGroupControl previewPanel;
		private CMSPreferencePanel topPanel;
		private System.ComponentModel.IContainer components = null;

		public string Title
		{
			get { return title; }
			set
			{
				title = value;
				// The caption joins the current domain and the title; the constructor sets the
				// same pattern using "Template".
				this.Text = string.Format("{0} - Select {1}", DomainManager.Instance.Domain, title);
			}
		}

		static string PREFERENCE = "oe.preference.bundle.toc";
		static string PREFERENCE_PREVIEW = "oe.preference.bundle.toc.preview";

		public IDocumentInfo Template
		{
			// Nothing is stored here; the value is whatever document the tree currently reports as
			// selected.
			get { return documentLibraryTreeView.SelectedDocument;  }
		}

		private IDDInfoDescriptor infoDes;

		public IDDInfoDescriptor InfoDes
		{
			set
			{
				// Each assignment adds a new entry and selects it. The combo is sorted, so Add
				// returns the entry's sorted index. Selecting it raises SelectedIndexChanged,
				// which points the tree at this descriptor. Assigning twice leaves two entries.
				DocumentExplorerComboItem combo = new DocumentExplorerComboItem();
				
				combo.InfoDescriptor = infoDes = value;
				documentLibraryComboBox.SelectedIndex = documentLibraryComboBox.Items.Add(combo);
			}
		}

		private bool hasTags = false;
		private bool loadingTags = false;
		private List<ITag> tags = new List<ITag>();

		private TagValueControl tagValueControl = null;
		private TextReplacementObject textReplacementObject = null;
		private bool tagsLoaded = false;
		private string title = "Template";
		private DocumentPreviewControl preview = null;

		public BundleTocSelectionForm()
		{
			InitializeComponent();

			CustomInitializeComponent();

			this.Text = string.Format("{0} - Select Template", DomainManager.Instance.Domain);
		}

		/// <summary>
		/// Builds the library picker inside topPanel: a strip holding the combo box, and the
		/// check-box tree filling the rest. The strip is added after the fill panel, so it docks
		/// first and the tree takes the space below. The local bottomPanel is a separate panel from
		/// the field of that name, which holds the buttons. Feature libraries are skipped, and so
		/// is any library whose RETRIEVE check for the logged-on user is not Allow. Finally the
		/// preview control is placed in previewPanel.
		/// </summary>
		private void CustomInitializeComponent()
		{
			Panel topPanelDocumentLibary = new Panel();
			topPanelDocumentLibary.Dock = DockStyle.Top;
			topPanelDocumentLibary.Size = new Size(100, 35);

			// bottom
			Panel bottomPanel = new Panel();
			bottomPanel.Dock = DockStyle.Fill;

			topPanel.Controls.Add(bottomPanel);
			topPanel.Controls.Add(topPanelDocumentLibary);

			// top
			this.documentLibraryComboBox = new CMSPreferenceComboBox();
			topPanelDocumentLibary.Controls.Add(this.documentLibraryComboBox);
			this.documentLibraryComboBox.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left));
			this.documentLibraryComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this.documentLibraryComboBox.FlatStyle = FlatStyle.System;
			this.documentLibraryComboBox.FormattingEnabled = true;
			this.documentLibraryComboBox.Location = new Point(0, 5);
			this.documentLibraryComboBox.Name = "documentLibraryComboBox";
			this.documentLibraryComboBox.Preferences = null;
			this.documentLibraryComboBox.Size = new Size(250, 21);
			this.documentLibraryComboBox.Sorted = true;
			this.documentLibraryComboBox.TabIndex = 1;
			this.documentLibraryComboBox.SelectedIndexChanged += new EventHandler(this.OnDocumentLibraryChanged);

			this.documentLibraryTreeView = new DocumentExplorerTreeView();
			bottomPanel.Controls.Add(this.documentLibraryTreeView);
			this.documentLibraryTreeView.CheckBoxes = true;
			this.documentLibraryTreeView.Dock = DockStyle.Fill;
			this.documentLibraryTreeView.DocumentCheck = true;
			this.documentLibraryTreeView.FolderCheck = true;
			this.documentLibraryTreeView.ImageIndex = 0;
			this.documentLibraryTreeView.InfoDes = null;
			this.documentLibraryTreeView.Location = new Point(0, 0);
			this.documentLibraryTreeView.MultiCheck = false;
			this.documentLibraryTreeView.MultiSelect = false;
			this.documentLibraryTreeView.Name = "documentLibraryTreeView";
			this.documentLibraryTreeView.SelectedImageIndex = 0;
			this.documentLibraryTreeView.Size = new Size(422, 273);
			this.documentLibraryTreeView.Sorted = true;
			this.documentLibraryTreeView.TabIndex = 2;
			this.documentLibraryTreeView.AfterCheck += new TreeViewEventHandler(OnAfterTemplateChecked);
			this.documentLibraryTreeView.AfterSelect += new TreeViewEventHandler(OnAfterTemplateSelected);

			List<IDocumentLibraryInfo> documentLibraryInfos = DocumentLibraryUtil.Instance.Session.FindAll();

			foreach (IDocumentLibraryInfo libraryInfo in documentLibraryInfos)
			{
				if (libraryInfo.IsFeature)
					continue;

				DocumentLibraryInfoDescriptor descriptor = new DocumentLibraryInfoDescriptor(libraryInfo);

				// if this plugin doesnt support this Doc Library skip
				if(SecurityContextManager.Instance.IsSupported(descriptor, new DocumentLibraryUri(descriptor), Authentication.Instance.LoggedOnUser, SecurityContextManager.SecurityAction.RETRIEVE, "Library") != SecurityContext.Allow)
					continue;

				this.documentLibraryComboBox.Items.Add(libraryInfo);
			}

			preview = new DocumentPreviewControl();
			preview.Dock = DockStyle.Fill;
			this.previewPanel.Controls.Add(preview);
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			// The descriptor and the file filter must be set before LoadLibrary so the tree loads
			// that source limited to those extensions. The filter comes from configuration, with
			// the Word and RTF list as its default.
			this.documentLibraryTreeView.InfoDes = this.infoDes;
			this.documentLibraryTreeView.Filter = CMSConfigurationSettings.GetConfigString("bundle.template.file.types", ".doc;.docx;.dot;.dotx;.rtf");
			this.documentLibraryTreeView.LoadLibrary();

			// The form and its top panel keep their preferences under two separate keys.
			base.LoadPreferences(BundleTocSelectionForm.PREFERENCE);

			this.topPanel.LoadPreferences(BundleTocSelectionForm.PREFERENCE_PREVIEW);
		}

		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			// Preferences are saved here even when a handler has set e.Cancel.
			base.OnClosing(e);
			this.topPanel.SavePreferences(BundleTocSelectionForm.PREFERENCE_PREVIEW);
			SavePreferences(BundleTocSelectionForm.PREFERENCE);
		}

		private void OnAfterTemplateChecked(object sender, TreeViewEventArgs e)
		{
			// With MultiCheck off, the count is 0 or 1, so Select is enabled only while one
			// document is checked; unchecking leaves the preview as it was.
			acceptButton.Enabled = documentLibraryTreeView.SelectedDocuments.Count == 1;

			if(documentLibraryTreeView.SelectedDocuments.Count == 1)
				SetPreview(documentLibraryTreeView.SelectedDocument);
		}

		private void OnAfterTemplateSelected(object sender, TreeViewEventArgs e)
		{
			// Selecting a node that is not a document node leaves the preview unchanged.
			DocumentExplorerTreeView.DocumentTreeNode node = e.Node as DocumentExplorerTreeView.DocumentTreeNode;

			if (node == null)
				return;

			this.SetPreview(node.Document);
		}

		private void SetPreview(IDocumentInfo documentInfo)
		{
			// A null document clears the preview and resets the caption to "Preview".
			if (documentInfo == null)
			{
				this.preview.ClearPreview(string.Empty);
				this.previewPanel.Text = "Preview";
				return;
			}

			this.previewPanel.Text = string.Format("Preview: {0}", documentInfo.Name);
			this.preview.OpenPreview(documentInfo);
		}

		private void OnDocumentLibraryChanged(object sender, EventArgs e)
		{
			try
			{
				// A library item gets a new descriptor built from it. A Document Explorer item
				// passes on its stored descriptor, which may be null. Errors are logged and not
				// rethrown.
				if(this.documentLibraryComboBox.SelectedItem is IDocumentLibraryInfo)
					this.documentLibraryTreeView.InfoDes = new DocumentLibraryInfoDescriptor( this.documentLibraryComboBox.SelectedItem as IDocumentLibraryInfo);
				else if (this.documentLibraryComboBox.SelectedItem is DocumentExplorerComboItem)
					this.documentLibraryTreeView.InfoDes = (this.documentLibraryComboBox.SelectedItem as DocumentExplorerComboItem).InfoDescriptor;
                this.preview.ClearPreview(string.Empty);
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
			}
		}

		private delegate void ThreadSafeMethod();

		private void OnCancelClicked(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		private void OnAcceptClicked(object sender, EventArgs e)
		{
			// Setting DialogResult before Close makes ShowDialog return OK, and the caller then
			// reads Template.
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		/// <summary>
		/// Fills a tag from text replacements. With no entry for the tag's name, the value comes
		/// from answers if present; otherwise the tag is returned as it is. A null list, or one
		/// with more or fewer than one item, also returns the tag unchanged. With a single
		/// replacement, an attribute found in the cached model wraps the tag in a DataDrivenTag, so
		/// the returned object may differ from the argument. Value and ValueType are then copied
		/// from the replacement.
		/// </summary>
		private ITag LoadTagFromTextReplacements(ITag tag, TextReplacementObject textReplacementObject, Dictionary<string, string> answers)
		{
			// has it bee processed
			if (!textReplacementObject.Values.ContainsKey(tag.Name))
			{
				if (answers.ContainsKey(tag.Name))
					tag.Value = answers[tag.Name]; 
				return tag;
			}

			List<TextReplacement> textList = textReplacementObject.Values[tag.Name];

			// ambiguous value don't map DD
			if (textList == null || textList.Count != 1)
				return tag;

			TextReplacement textReplacement = textList[0];

			if (textReplacement.Attribute != null && !String.IsNullOrEmpty(textReplacement.Attribute))
			{
				IDataDrivenAttributeModel attributeModel = EntityUtil.GetAttribute(textReplacement.Attribute, DDMdlCache.Instance.GetModel(textReplacement.Info.modelId), false);

				if (attributeModel != null)
				{
					tag = new DataDrivenTag(tag, textReplacement.Info, attributeModel);
					(tag as DataDrivenTag).AttributeValue = textReplacement.OriginalValue;
				}
			}

			tag.Value = textReplacement.Value;
			tag.ValueType = textReplacement.ValueType;
			return tag;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.bottomPanel = new System.Windows.Forms.Panel();
			this.acceptButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.splitter = new System.Windows.Forms.Splitter();
			this.fillPanel = new System.Windows.Forms.Panel();
			this.previewPanel = new CMS.Ui.Preference.PreferenceGroupControl();
			this.topPanel = new CMS.Ui.Preference.CMSPreferencePanel();
			this.bottomPanel.SuspendLayout();
			this.fillPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// bottomPanel
			// 
			this.bottomPanel.Controls.Add(this.acceptButton);
			this.bottomPanel.Controls.Add(this.cancelButton);
			this.bottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.bottomPanel.Location = new System.Drawing.Point(0, 525);
			this.bottomPanel.Name = "bottomPanel";
			this.bottomPanel.Size = new System.Drawing.Size(882, 44);
			this.bottomPanel.TabIndex = 0;
			// 
			// acceptButton
			// 
			this.acceptButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.acceptButton.Enabled = false;
			this.acceptButton.Location = new System.Drawing.Point(714, 9);
			this.acceptButton.Name = "acceptButton";
			this.acceptButton.Size = new System.Drawing.Size(75, 23);
			this.acceptButton.TabIndex = 1;
			this.acceptButton.Text = "Select";
			this.acceptButton.UseVisualStyleBackColor = true;
			this.acceptButton.Click += new System.EventHandler(this.OnAcceptClicked);
			// 
			// cancelButton
			// 
			this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(795, 9);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 23);
			this.cancelButton.TabIndex = 0;
			this.cancelButton.Text = "Cancel";
			this.cancelButton.UseVisualStyleBackColor = true;
			this.cancelButton.Click += new System.EventHandler(this.OnCancelClicked);
			// 
			// splitter
			// 
			this.splitter.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitter.Location = new System.Drawing.Point(0, 217);
			this.splitter.Name = "splitter";
			this.splitter.Size = new System.Drawing.Size(882, 3);
			this.splitter.TabIndex = 1;
			this.splitter.TabStop = false;
			// 
			// fillPanel
			// 
			this.fillPanel.Controls.Add(this.previewPanel);
			this.fillPanel.Controls.Add(this.splitter);
			this.fillPanel.Controls.Add(this.topPanel);
			this.fillPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.fillPanel.Location = new System.Drawing.Point(0, 0);
			this.fillPanel.Name = "fillPanel";
			this.fillPanel.Size = new System.Drawing.Size(882, 525);
			this.fillPanel.TabIndex = 1;
			// 
			// previewPanel
			// 
			this.previewPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.previewPanel.Text = "Preview";
			this.previewPanel.Location = new System.Drawing.Point(0, 220);
			this.previewPanel.Name = "previewPanel";
			this.previewPanel.Size = new System.Drawing.Size(882, 305);
			this.previewPanel.TabIndex = 2;
			// 
			// topPanel
			// 
			this.topPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.topPanel.Location = new System.Drawing.Point(0, 0);
			this.topPanel.Name = "topPanel";
			this.topPanel.Padding = new System.Windows.Forms.Padding(10);
			this.topPanel.Preferences = null;
			this.topPanel.Size = new System.Drawing.Size(882, 217);
			this.topPanel.TabIndex = 0;
			// 
			// BundleTocSelectionForm
			// 
			this.AcceptButton = this.acceptButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(882, 569);
			this.Controls.Add(this.fillPanel);
			this.Controls.Add(this.bottomPanel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			this.Name = "BundleTocSelectionForm";
			this.Text = "BundleTocSelectionForm";
			this.bottomPanel.ResumeLayout(false);
			this.fillPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}

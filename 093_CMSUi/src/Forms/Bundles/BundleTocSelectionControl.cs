/*
 * Shows one chosen document in a read-only text box, with a pick button and a Clear button, and
 * raises TemplateChanged whenever the choice changes. Picking opens BundleTocSelectionForm as a
 * modal dialog, and Ctrl+S does the same. Delete, Backspace and Clear reset the choice to null. A
 * static dictionary keyed by Title, shared by every instance, remembers the last choice so that a
 * later control with the same title restores it on load. SavePreferences and LoadPreferences
 * separately persist the chosen document's ID under a per-instance preference key.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CMS.Business.Doc;
using CMS.Business.Util;
using CMS.Business.Domain;
using DevExpress.XtraEditors;
using CMS.Ui.Preference;
using CMS.Business.DataDriven;

namespace CMS.Ui.Forms.Bundles
{
	public class BundleTocSelectionControl : System.Windows.Forms.UserControl, IPreference
	{
		#region Preference

		/// <summary>
		/// Prefix for preference keys: with instance "x", the saved key becomes
		/// "oe.ui.panel.x.templateId".
		/// </summary>
		private static string PREFERENCE_BUNDLE = "oe.ui.panel.";
		
		private Dictionary<string, object> preferences = null;
		public Dictionary<string, object> Preferences
		{
			get { return preferences; }
			set { preferences = value; }
		}


		#endregion

		private System.Windows.Forms.Button selectButton;
		private DevExpress.XtraEditors.TextEdit templateTextBox;
		private System.Windows.Forms.Button clearButton;
		private System.ComponentModel.IContainer components = null;

		public event EventHandler TemplateChanged;

		private IDocumentInfo templateInfo = null;
		private IDDInfoDescriptor infoDes = null;
		private string title = "Template";
		public string Title
		{
			get { return this.title; }
			set { this.title = value; }
		}

		/// <summary>
		/// Static, so a choice survives across controls and forms for the life of the process;
		/// controls that share a Title also share one entry.
		/// </summary>
		private static Dictionary<string, IDocumentInfo> preferenceCache = new Dictionary<string, IDocumentInfo>();
		public IDDInfoDescriptor InfoDes
		{
			get { return infoDes; }
			set { infoDes = value; }
		}
		
		public IDocumentInfo Template
		{
			get { return templateInfo; }
			set
			{
				// Assigning a document with the current document's ID does nothing: no text
				// update, no cache write, no event. Assigning null always goes through, even when
				// the value is already null, so TemplateChanged fires again.
				if(templateInfo != null && value != null && templateInfo.ID == value.ID)
					return;

				templateInfo = value;

				templateTextBox.Text = templateInfo != null ? templateInfo.Name : string.Empty;

				// The cache is written on every real change, including null, so clearing here also
				// clears what the next control with this title restores.
				preferenceCache[this.Title] = value;
				if (this.TemplateChanged != null)
					this.TemplateChanged(this, EventArgs.Empty);
			}
		}

		/// <summary>Whether the chosen template's tags are read (Tags).</summary>
		public bool HasTags { get; set; }

		/// <summary>The chosen template's tags (CMS.Business.Tag.Language), when HasTags is set and a template is chosen; else null.</summary>
		public List<CMS.Business.Tag.Language.ITag> Tags
		{
			// The tags are fetched again through the library utility on every read; they are not
			// stored.
			get { return HasTags && templateInfo != null ? CMS.Business.DataDriven.Archive.DocumentLibraryUtil.GetTags(new List<IDocumentInfo> { templateInfo }) : null; }
		}

		public BundleTocSelectionControl()
		{
			InitializeComponent();
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			// The cached document is fetched again by ID, so the control holds current data rather
			// than the object cached earlier. If the fetch returns null, the entry and the choice
			// both become null.
			if(preferenceCache.ContainsKey(this.Title) && preferenceCache[this.Title] != null)
			{
				preferenceCache[this.Title] = DocumentMgmtSessionSingleton.MasterSession.GetDocument(preferenceCache[this.Title].ID);
				Template = preferenceCache[this.Title];
				// This is needed when the setter returned early because the ID matched: it swaps
				// in the freshly fetched object and refreshes the shown name without raising
				// TemplateChanged.
				this.templateInfo = preferenceCache[this.Title];
				templateTextBox.Text = templateInfo != null ? templateInfo.Name : string.Empty;
			}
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
			this.selectButton = new System.Windows.Forms.Button();
			this.templateTextBox = new DevExpress.XtraEditors.TextEdit();
			this.clearButton = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.templateTextBox.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// selectButton
			// 
			this.selectButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.selectButton.Location = new System.Drawing.Point(197, 0);
			this.selectButton.Margin = new System.Windows.Forms.Padding(4);
			this.selectButton.Name = "selectButton";
			this.selectButton.Size = new System.Drawing.Size(29, 21);
			this.selectButton.TabIndex = 1;
			this.selectButton.TabStop = false;
			this.selectButton.Text = "...";
			this.selectButton.Click += new System.EventHandler(this.OnSelectClicked);
			// 
			// templateTextBox
			// 
			this.templateTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.templateTextBox.Location = new System.Drawing.Point(0, 0);
			this.templateTextBox.Margin = new System.Windows.Forms.Padding(4);
			this.templateTextBox.Name = "templateTextBox";
			this.templateTextBox.Properties.Appearance.BackColor = System.Drawing.SystemColors.Window;
			this.templateTextBox.Properties.Appearance.Options.UseBackColor = true;
			this.templateTextBox.Properties.LookAndFeel.SkinName = "Office 2016 Colorful";
			this.templateTextBox.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
			this.templateTextBox.Properties.ReadOnly = true;
			this.templateTextBox.Size = new System.Drawing.Size(193, 20);
			this.templateTextBox.TabIndex = 0;
			this.templateTextBox.Properties.NullValuePrompt = "Select (Ctrl+S)";
			this.templateTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnTextKeyDown);
			// 
			// clearButton
			// 
			this.clearButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.clearButton.Location = new System.Drawing.Point(228, 0);
			this.clearButton.Margin = new System.Windows.Forms.Padding(4);
			this.clearButton.Name = "clearButton";
			this.clearButton.Size = new System.Drawing.Size(41, 21);
			this.clearButton.TabIndex = 2;
			this.clearButton.TabStop = false;
			this.clearButton.Text = "Clear";
			this.clearButton.Click += new System.EventHandler(this.OnClearClicked);
			// 
			// BundleTocSelectionControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.clearButton);
			this.Controls.Add(this.templateTextBox);
			this.Controls.Add(this.selectButton);
			this.Margin = new System.Windows.Forms.Padding(4);
			this.Name = "BundleTocSelectionControl";
			this.Size = new System.Drawing.Size(271, 24);
			((System.ComponentModel.ISupportInitialize)(this.templateTextBox.Properties)).EndInit();
			this.ResumeLayout(false);
		}

		public bool SavePreferences(string instance)
		{
			DateTime startTime = DateTime.Now;

			// A fresh case-insensitive set is built on each save. It gets the templateId key only
			// when a template with a valid ID is chosen; otherwise an empty set is handed to the
			// controller.
			this.Preferences = new Dictionary<string,object>(StringComparer.OrdinalIgnoreCase);

			try
			{
				if (this.templateInfo != null && this.templateInfo.ID != InfoBase.INVALID_ID)
				{
					this.Preferences.Add(String.Format("{0}{1}.{2}", PREFERENCE_BUNDLE, instance, "templateId"), this.templateInfo.ID);
				}

				PreferenceController.Instance.SavePreferences(this.Preferences);
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Warn("Failed to save Panel preferences", ex);
			}

			CMSLogger.Logger.Debug(String.Format("Saved user preferences for {0} in {1}", instance, (new TimeSpan( DateTime.Now.Ticks - startTime.Ticks)).ToString()));
			// Returns true even when saving threw; the failure only appears as a warning in the
			// log.
			return true;
		}

		public bool LoadPreferences(string instance)
		{
			DateTime startTime = DateTime.Now;
			string preferenceName = string.Empty;

			string instancePreferencesName = String.Format("{0}{1}", PREFERENCE_BUNDLE, instance);

			this.Preferences = PreferenceController.Instance.ReadPreferences(instancePreferencesName);

			foreach (KeyValuePair<string, object> preference in this.Preferences)
			{
				try
				{
					// Only the last dot-separated segment of each key is compared, ignoring case,
					// so "oe.ui.panel.x.templateId" matches. A value that fails int.Parse is
					// caught and logged for that key alone, and the loop goes on.
					string[] key = preference.Key.Split('.');
					preferenceName = key[key.Length - 1];

					if (0 == String.Compare(preferenceName, "templateId", true))
					{
						int docId = int.Parse(preference.Value.ToString());
						if (docId != InfoBase.INVALID_ID)
						{
							// Assigning through the Template setter raises TemplateChanged and
							// updates the shared title cache.
							this.Template = CMS.Business.Doc.DocumentMgmtSessionSingleton.MasterSession.GetDocument(docId);
						}
					}
				}
				catch (Exception ex)
				{
					CMSLogger.Logger.Warn("Failed to load panel preference setting: " + preference.Key, ex);
				}
			}

			CMSLogger.Logger.Debug("Loaded user preferences for " + instance + " in " + (new TimeSpan(DateTime.Now.Ticks - startTime.Ticks)).ToString());
			return true;
		}

		private void OnTemplateTextBoxDoubleClick(object sender, EventArgs e)
		{
			OnSelectClicked(sender, e);
		}

		private void OnSelectClicked(object sender, EventArgs e)
		{
			BundleTocSelectionForm selForm = new BundleTocSelectionForm();
			selForm.Title = this.Title;
			selForm.StartPosition = FormStartPosition.CenterParent;

			selForm.InfoDes = this.infoDes;
			// The choice changes only when the dialog returns OK; Cancel or closing the window
			// keeps the current template.
			if(selForm.ShowDialog() == DialogResult.OK)
			{
				Template = selForm.Template;
			}
		}

		private void OnTextKeyDown(object sender, KeyEventArgs e)
		{
			// The text box is read-only, so these keys act as a shortcut to clear the choice.
			if (e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back)
			{
				Template = null;
			}
			else if (e.Control && e.KeyCode == System.Windows.Forms.Keys.S)
			{
				this.OnSelectClicked(sender, EventArgs.Empty);
			}
		}

		private void OnClearClicked(object sender, EventArgs e)
		{
			Template = null;
		}
	}
}

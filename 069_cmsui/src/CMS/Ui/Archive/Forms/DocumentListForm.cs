/*
 * Lists documents with the number of tags each has, taken from the dictionary assigned to
 * Documents. Assigning Documents fills the list view built by InitializeComponent and stores each
 * document in its row's Tag. Double-clicking a row reads that Tag back and opens the document, and
 * OK closes the form with DialogResult.OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using CMS.Business.Doc;
using CMS.Business.Tag.Language;
using CMS.Ui.Forms.Doc;

namespace CMS.Ui.Archive.Forms
{
	/// <summary>
	/// A dialog that lists documents together with how many tags each one has.
	/// </summary>
	public class DocumentListForm : CMS.Ui.Forms.CMSForm
	{
		private Dictionary<IDocumentInfo, List<ITag>> documents = null;
		public Dictionary<IDocumentInfo, List<ITag>> Documents
		{
			// Setting this rebuilds the list from scratch. A null value throws, and an empty
			// dictionary leaves the list empty.
			set
			{
				documents = value;
				this.listView.Items.Clear();
				foreach ( IDocumentInfo info in value.Keys )
				{
					ListViewItem item = this.listView.Items.Add( info.Name );
					// The Frequency column is the number of tags listed for the document.
					item.SubItems.Add( Convert.ToString( value[ info ].Count ) );
					// Keeping the document in Tag lets OnDocumentOpen get it back from the
					// selected row without looking it up by name.
					item.Tag = info;
				}
			}
		}
		private Panel bottom;
		private Button acceptButton;
		private ListView listView;
		private ColumnHeader documentHeader;
		private ColumnHeader usesHeader;
		private System.ComponentModel.IContainer components = null;

		public DocumentListForm()
		{
			InitializeComponent();
		}
		private void OnAcceptClicked( object sender, EventArgs e )
		{
			// A caller that used ShowDialog receives OK as the result.
			DialogResult = DialogResult.OK;
			Close();
		}
		private void OnDocumentOpen( object sender, EventArgs e )
		{
			// Double-click opens a document only when exactly one row is selected.
			if ( listView.SelectedItems.Count != 1 )
				return;

			// A row whose Tag is not a document gives null here and is ignored.
			IDocumentInfo info = listView.SelectedItems[ 0 ].Tag as IDocumentInfo;
			if ( info == null )
			{
				return;
			}

			DocumentOpenHelper.OpenDocument( info, null, false );
		}

		#region Windows Form Designer generated code

		protected override void Dispose( bool disposing )
		{
			if ( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.bottom = new System.Windows.Forms.Panel();
			this.acceptButton = new System.Windows.Forms.Button();
			this.listView = new System.Windows.Forms.ListView();
			this.documentHeader = new System.Windows.Forms.ColumnHeader();
			this.usesHeader = new System.Windows.Forms.ColumnHeader();
			this.bottom.SuspendLayout();
			this.SuspendLayout();
			// 
			// bottom
			// 
			this.bottom.Controls.Add(this.acceptButton);
			this.bottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.bottom.Location = new System.Drawing.Point(0, 345);
			this.bottom.Name = "bottom";
			this.bottom.Size = new System.Drawing.Size(513, 40);
			this.bottom.TabIndex = 0;
			// 
			// acceptButton
			// 
			this.acceptButton.Location = new System.Drawing.Point(435, 5);
			this.acceptButton.Name = "acceptButton";
			this.acceptButton.Size = new System.Drawing.Size(75, 23);
			this.acceptButton.TabIndex = 0;
			this.acceptButton.Text = "OK";
			this.acceptButton.UseVisualStyleBackColor = true;
			this.acceptButton.Click += new System.EventHandler(this.OnAcceptClicked);
			// 
			// listView
			// 
			this.listView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.documentHeader,
            this.usesHeader});
			this.listView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listView.FullRowSelect = true;
			this.listView.GridLines = true;
			this.listView.HideSelection = false;
			this.listView.Location = new System.Drawing.Point(0, 0);
			this.listView.MultiSelect = false;
			this.listView.Name = "listView";
			this.listView.Size = new System.Drawing.Size(513, 345);
			this.listView.TabIndex = 1;
			this.listView.UseCompatibleStateImageBehavior = false;
			this.listView.View = System.Windows.Forms.View.Details;
			this.listView.DoubleClick += new System.EventHandler(this.OnDocumentOpen);
			// 
			// documentHeader
			// 
			this.documentHeader.Text = "Documents";
			this.documentHeader.Width = 440;
			// 
			// usesHeader
			// 
			this.usesHeader.Text = "Frequency";
			this.usesHeader.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.usesHeader.Width = 68;
			// 
			// DocumentListForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(513, 385);
			this.Controls.Add(this.listView);
			this.Controls.Add(this.bottom);
			this.Name = "DocumentListForm";
			this.Text = "{0} - Sub-documents";
			this.bottom.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion
	}
}

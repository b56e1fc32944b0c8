/*
 * Modal picker for choosing one message from the Outlook Inbox, Deleted Items or Sent Items
 * folder. Selecting a folder shows a progress dialog while a thread-pool worker logs on to MAPI
 * and fills the message list, passing every list-view access back to the UI thread with Invoke.
 * Clicking a row previews it. Double-clicking or pressing Import saves the row's attachments to
 * the temp folder, stores the row as SelectedItem and closes with DialogResult.OK. COM references
 * held by listed rows are released whenever the list is refilled and when the form is disposed.
 */
using System;
using System.Text;
using System.ComponentModel;
using System.Collections;
using System.Threading;
using System.Windows.Forms;
using System.Reflection;
using System.Runtime.InteropServices;

using CMS.Config;
using CMS.Business.Doc;
using CMS.Business.RTF.Word;
using CMS.Business.Util;
using CMS.Ui.Forms;
using CMS.Ui.Util;
using CMS.Ui.Timesheet;

namespace CMS.Ui.OutlookAPI
{
	public class OutlookView : CMS.Ui.Forms.AutoTimesheetForm, ITimeTrackOrphan, ITimeTrackSource
	{
		private System.Windows.Forms.Panel mailPanel;
		private BaseListView mailFoldersListView;
		private System.Windows.Forms.Splitter splitter1;
		private BaseListView itemsListView;
		private System.Windows.Forms.Panel mailTextPanel;
		private System.Windows.Forms.Panel buttonPanel;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.ColumnHeader fromHeader;
		private System.Windows.Forms.ColumnHeader subjectHeader;
		private System.Windows.Forms.ColumnHeader receivedHeader;
		private System.Windows.Forms.RichTextBox messageBodyText;

		/// <summary>
		/// Null until a row is chosen. For a row backed by an Outlook item, its Attachments then
		/// hold saved temp-file paths rather than attachment names.
		/// </summary>
		public MailItem SelectedItem 
		{
			get { return this.selectedItem; }
		}

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ArrayList items = new ArrayList();

		public OutlookView()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			CustomInitializeComponent();
		}


		/// <summary>
		/// Wires the item-list events and fills the folder list with three rows, each tagged with
		/// its Outlook default-folder value, which DoImportEmails reads back. The folder-change
		/// handler is attached after those rows are added.
		/// </summary>
		private void CustomInitializeComponent()
		{
			this.mailFoldersListView.HideSelection = false;
			this.itemsListView.MultiSelect = false;

			this.itemsListView.Click += new EventHandler(OnMailItemClick);
			this.itemsListView.SelectedIndexChanged += new EventHandler(OnMailItemClick);
			this.itemsListView.DoubleClick += new EventHandler(OnMailItemSelect);

			this.itemsListView.InitialSortedColumn = 2;
			this.itemsListView.SortOrder = SortOrder.Descending;

			this.itemsListView.HideSelection = false;
			
			Microsoft.Office.Interop.Outlook.OlDefaultFolders [] folders = new Microsoft.Office.Interop.Outlook.OlDefaultFolders [] { Microsoft.Office.Interop.Outlook.OlDefaultFolders.olFolderInbox, Microsoft.Office.Interop.Outlook.OlDefaultFolders.olFolderDeletedItems, Microsoft.Office.Interop.Outlook.OlDefaultFolders.olFolderSentMail };
			
			foreach(Microsoft.Office.Interop.Outlook.OlDefaultFolders folder in folders)
			{
			string name = null;
			
			if(folder == Microsoft.Office.Interop.Outlook.OlDefaultFolders.olFolderInbox)
			name = "Inbox";
			else
			if(folder == Microsoft.Office.Interop.Outlook.OlDefaultFolders.olFolderDeletedItems)
			name = "Deleted Items";
			else
			if(folder == Microsoft.Office.Interop.Outlook.OlDefaultFolders.olFolderSentMail)
			name = "Sent Items";
			
			ListViewItem item = new ListViewItem(name);
			
			item.Tag = folder;
			
			this.mailFoldersListView.Items.Add(item);
			}

			this.mailFoldersListView.SelectedIndexChanged += new System.EventHandler(this.OnMailFolderChanged);
		}


		/// <summary>
		/// Clean up any resources being used.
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
			// After base disposal, each row's Outlook item is released through
			// Marshal.ReleaseComObject; a failure on one is ignored and the loop continues.
			base.Dispose( disposing );
			
			// Release COM objects
			foreach(ListViewItem item in this.itemsListView.Items)
			{
				MailItem mailItem = item.Tag as MailItem;
				if(mailItem != null && mailItem.OutlookMailItem != null) 
				{
					try 
					{
						Marshal.ReleaseComObject(mailItem.OutlookMailItem);
					}
					catch(Exception) {}
				}
			}

		}

		private MailItem selectedItem = null;

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(OutlookView));
			this.mailPanel = new System.Windows.Forms.Panel();
			this.mailFoldersListView = new CMS.Ui.Forms.BaseListView();
			this.itemsListView = new CMS.Ui.Forms.BaseListView();
			this.fromHeader = new System.Windows.Forms.ColumnHeader();
			this.subjectHeader = new System.Windows.Forms.ColumnHeader();
			this.receivedHeader = new System.Windows.Forms.ColumnHeader();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.mailTextPanel = new System.Windows.Forms.Panel();
			this.buttonPanel = new System.Windows.Forms.Panel();
			this.cancelButton = new System.Windows.Forms.Button();
			this.okButton = new System.Windows.Forms.Button();
			this.messageBodyText = new System.Windows.Forms.RichTextBox();
			this.mailPanel.SuspendLayout();
			this.mailTextPanel.SuspendLayout();
			this.buttonPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// mailPanel
			// 
			this.mailPanel.Controls.Add(this.mailFoldersListView);
			this.mailPanel.Controls.Add(this.itemsListView);
			this.mailPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.mailPanel.Location = new System.Drawing.Point(0, 0);
			this.mailPanel.Name = "mailPanel";
			this.mailPanel.Size = new System.Drawing.Size(702, 184);
			this.mailPanel.TabIndex = 6;
			// 
			// mailFoldersListView
			// 
			this.mailFoldersListView.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left)));
			this.mailFoldersListView.BackColor = System.Drawing.SystemColors.Window;
			this.mailFoldersListView.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.mailFoldersListView.FullRowSelect = true;
			this.mailFoldersListView.Location = new System.Drawing.Point(0, 0);
			this.mailFoldersListView.Name = "mailFoldersListView";
			this.mailFoldersListView.PaintSortedColumnBackground = false;
			this.mailFoldersListView.Size = new System.Drawing.Size(98, 184);
			this.mailFoldersListView.Sorting = System.Windows.Forms.SortOrder.Descending;
			this.mailFoldersListView.SortingEnabled = true;
			this.mailFoldersListView.SortOrder = System.Windows.Forms.SortOrder.Ascending;
			this.mailFoldersListView.TabIndex = 7;
			this.mailFoldersListView.View = System.Windows.Forms.View.SmallIcon;
			// 
			// itemsListView
			// 
			this.itemsListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.itemsListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							 this.fromHeader,
																							 this.subjectHeader,
																							 this.receivedHeader});
			this.itemsListView.FullRowSelect = true;
			this.itemsListView.GridLines = true;
			this.itemsListView.ImeMode = System.Windows.Forms.ImeMode.On;
			this.itemsListView.Location = new System.Drawing.Point(100, 0);
			this.itemsListView.MultiSelect = false;
			this.itemsListView.Name = "itemsListView";
			this.itemsListView.PaintSortedColumnBackground = false;
			this.itemsListView.Size = new System.Drawing.Size(601, 184);
			this.itemsListView.Sorting = System.Windows.Forms.SortOrder.Descending;
			this.itemsListView.SortingEnabled = true;
			this.itemsListView.SortOrder = System.Windows.Forms.SortOrder.Ascending;
			this.itemsListView.TabIndex = 6;
			this.itemsListView.View = System.Windows.Forms.View.Details;
			// 
			// fromHeader
			// 
			this.fromHeader.Text = "From";
			this.fromHeader.Width = 136;
			// 
			// subjectHeader
			// 
			this.subjectHeader.Text = "Subject";
			this.subjectHeader.Width = 333;
			// 
			// receivedHeader
			// 
			this.receivedHeader.Text = "Sent/Received";
			this.receivedHeader.Width = 128;
			// 
			// splitter1
			// 
			this.splitter1.Cursor = System.Windows.Forms.Cursors.HSplit;
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitter1.Location = new System.Drawing.Point(0, 184);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(702, 3);
			this.splitter1.TabIndex = 7;
			this.splitter1.TabStop = false;
			// 
			// mailTextPanel
			// 
			this.mailTextPanel.Controls.Add(this.messageBodyText);
			this.mailTextPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mailTextPanel.Location = new System.Drawing.Point(0, 187);
			this.mailTextPanel.Name = "mailTextPanel";
			this.mailTextPanel.Size = new System.Drawing.Size(702, 329);
			this.mailTextPanel.TabIndex = 8;
			// 
			// buttonPanel
			// 
			this.buttonPanel.Controls.Add(this.cancelButton);
			this.buttonPanel.Controls.Add(this.okButton);
			this.buttonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.buttonPanel.Location = new System.Drawing.Point(0, 465);
			this.buttonPanel.Name = "buttonPanel";
			this.buttonPanel.Size = new System.Drawing.Size(702, 51);
			this.buttonPanel.TabIndex = 9;
			// 
			// cancelButton
			// 
			this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cancelButton.Location = new System.Drawing.Point(619, 8);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 21);
			this.cancelButton.TabIndex = 6;
			this.cancelButton.Text = "&Cancel";
			this.cancelButton.Click += new System.EventHandler(this.OnCancelButtonClicked);
			// 
			// okButton
			// 
			this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.okButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.okButton.Location = new System.Drawing.Point(536, 8);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(75, 21);
			this.okButton.TabIndex = 5;
			this.okButton.Text = "&Import";
			this.okButton.Click += new System.EventHandler(this.OnOKButtonClicked);
			// 
			// messageBodyText
			// 
			this.messageBodyText.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.messageBodyText.Location = new System.Drawing.Point(0, 0);
			this.messageBodyText.Name = "messageBodyText";
			this.messageBodyText.Size = new System.Drawing.Size(702, 277);
			this.messageBodyText.TabIndex = 10;
			this.messageBodyText.Text = "";
			// 
			// OutlookView
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(702, 516);
			this.Controls.Add(this.buttonPanel);
			this.Controls.Add(this.mailTextPanel);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.mailPanel);
			this.Icon = CMS.Ui.Forms.Properties.Resources.App;
			this.Name = "OutlookView";
			this.Text = "Outlook Viewer";
			this.mailPanel.ResumeLayout(false);
			this.mailTextPanel.ResumeLayout(false);
			this.buttonPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion


		/// <summary>
		/// Runs on both Click and SelectedIndexChanged, and the latter also fires when the
		/// selection is cleared, hence the return on an empty selection. The preview lists
		/// attachment names, then a blank line, then the body.
		/// </summary>
		private void OnMailItemClick(object sender, EventArgs e)
		{
			if(this.itemsListView.SelectedItems.Count == 0)
				return;
			
			ListViewItem item = this.itemsListView.SelectedItems[0];
			MailItem mailItem = item.Tag as MailItem;
			if(mailItem == null)
				return;

			StringBuilder sb = new StringBuilder();
			if(mailItem.Attachments != null && mailItem.Attachments.Count != 0) 
			{
				sb.Append("Attachments:\n");
				foreach(string attachment in mailItem.Attachments)
				{
					sb.Append(attachment);
					sb.Append("\n");
				}
			}
			sb.Append("\n");
			sb.Append(mailItem.MessageBody);

			this.messageBodyText.Text = sb.ToString();
		}


		private void OnMailItemSelect(object sender, EventArgs e)
		{
			if(this.itemsListView.SelectedItems.Count == 0)
				return;
			
			ListViewItem item = this.itemsListView.SelectedItems[0];
			MailItem mailItem = item.Tag as MailItem;
			if(mailItem == null)
				return;

			if(mailItem.OutlookMailItem != null) 
			{
				// Store the temp paths to the attachments
				ArrayList attachments = new ArrayList(mailItem.OutlookMailItem.Attachments.Count);
				// Outlook collections are 1-based, so indices run from 1 to Count inclusive. An
				// attachment whose path cannot be built, or whose save throws, is left out of the
				// new list.
				for(int i = 1; i <= mailItem.OutlookMailItem.Attachments.Count; i++) 
				{
					Microsoft.Office.Interop.Outlook.Attachment attachment = mailItem.OutlookMailItem.Attachments[i];
					string path = GetTempAttachmentPath(FileSystemLayer.GetTempPath(), attachment.FileName);
					if(path == null)
					{
						// Skip attachment
						continue;
					}
					// A leftover file with the same name is made writable and removed before
					// SaveAsFile writes the current attachment.
					if(System.IO.File.Exists(path)) 
					{
						System.IO.File.SetAttributes(path, System.IO.FileAttributes.Normal);
						FileSystemLayer.TryDeleteIfExists(path);
					}
					try 
					{
						attachment.SaveAsFile(path);
						CMSLogger.Logger.Debug(System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + " - Created temp file '" + path + "'");
						attachments.Add(path);
					}
					catch(Exception) 
					{
						// Skip attachment
					}
				}
				mailItem.Attachments = attachments;
			}

			this.selectedItem = mailItem;
			this.DialogResult = DialogResult.OK;
			this.Close();
		}


		/// <summary>
		/// Keeps only the last name component, so '..\a.txt' becomes 'a.txt', and rejects empty,
		/// '.' and '..'. It returns null unless the combined full path starts with the full temp
		/// path plus a trailing backslash. A name that makes the path methods throw
		/// ArgumentException also yields null.
		/// </summary>
		private static string GetTempAttachmentPath(string tempPath, string fileName)
		{
			try
			{
				string name = System.IO.Path.GetFileName(fileName);
				if(String.IsNullOrEmpty(name) || name == "." || name == "..")
					return null;
				string path = FileSystemLayer.CombinePaths(tempPath, name);
				string root = System.IO.Path.GetFullPath(tempPath).TrimEnd('\\', '/') + "\\";
				if(!System.IO.Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase))
					return null;
				return path;
			}
			catch(ArgumentException)
			{
				return null;
			}
		}


		private void OnMailFolderChanged(object sender, EventArgs e)
		{
			// Only a single selected folder starts a load; ShowDialog keeps the progress window
			// modal while the worker runs.
			if(this.mailFoldersListView.SelectedItems.Count != 1)
				return;

			ProgressWindow pw = new ProgressWindow();
			pw.Text = "Reading Emails";
			ThreadPool.QueueUserWorkItem(new WaitCallback(DoImportEmails), pw);
			pw.ShowDialog();
		}

		private void DoImportEmails(object threadState)
		{
			Cursor.Current = Cursors.WaitCursor;

			IProgressCallback callback = threadState as IProgressCallback;
			
			if(callback == null)
				return;
			
			Microsoft.Office.Interop.Outlook.Application applicationObject = new Microsoft.Office.Interop.Outlook.Application();
			Microsoft.Office.Interop.Outlook.NameSpace namespaceObject = applicationObject.GetNamespace("MAPI");
			namespaceObject.Logon(null, null, true, true);
			Microsoft.Office.Interop.Outlook.OlDefaultFolders folderType = Microsoft.Office.Interop.Outlook.OlDefaultFolders.olFolderInbox;
			// The worker thread reads the selected folder's tag through Invoke on the UI thread.
			this.Invoke(new MethodInvoker(delegate { folderType = (Microsoft.Office.Interop.Outlook.OlDefaultFolders)this.mailFoldersListView.SelectedItems[0].Tag; }));
			Microsoft.Office.Interop.Outlook.MAPIFolder folderObject = namespaceObject.GetDefaultFolder(folderType);
			
			try 
			{
				// Each previous row's COM reference is released before the list is cleared.
				// BeginUpdate here is paired with EndUpdate in the finally block.
				this.Invoke(new MethodInvoker(delegate
				{
				this.itemsListView.BeginUpdate();

				// Release COM objects
				foreach(ListViewItem item in this.itemsListView.Items)
				{
					MailItem mailItem = item.Tag as MailItem;
					if(mailItem != null && mailItem.OutlookMailItem != null) 
					{
						try 
						{
							Marshal.ReleaseComObject(mailItem.OutlookMailItem);
						}
						catch(Exception) {}
					}
				}

				this.itemsListView.Items.Clear();
				}));
				int i = 0;
				// Progress begins at 0 of the folder's item count, then steps to 1, 2 and so on as
				// each item is fetched. An abort returns early, but the finally block still ends
				// the list update and the progress callback.
				callback.Begin(i++, folderObject.Items.Count);
				for(int index = 1; index <= folderObject.Items.Count; index++) 
				{
					object item = folderObject.Items[index];
					callback.StepTo(i++);
					if(callback.IsAborting)
						return;
					if(item is Microsoft.Office.Interop.Outlook.MailItem) 
					{
						Microsoft.Office.Interop.Outlook.MailItem mailItem = item as Microsoft.Office.Interop.Outlook.MailItem;

						// Wrap mail item
						MailItem mItem = new MailItem(mailItem.SenderName, mailItem.To, mailItem.Subject, mailItem.Body, mailItem.ReceivedTime);
						mItem.OutlookMailItem = mailItem;
						ArrayList attachments = new ArrayList(mailItem.Attachments.Count);
						for(int j = 1; j <= mailItem.Attachments.Count; j++) 
						{
							attachments.Add(mailItem.Attachments[j].FileName);
						}
						mItem.Attachments = attachments;

						// Each row is added through its own Invoke. listViewItem is a new local
						// for each message, so each delegate adds its own row.
						ListViewItem listViewItem = new ListViewItem(mailItem.SenderName);
						listViewItem.SubItems.Add(mailItem.Subject);
						listViewItem.SubItems.Add(mailItem.ReceivedTime.ToString(DateTimeUtil.DATE_FORMAT));
						listViewItem.Tag = mItem;
						this.Invoke(new MethodInvoker(delegate { this.itemsListView.Items.Add(listViewItem); }));
					}
				}

			}
			finally 
			{
				this.Invoke(new MethodInvoker(delegate { this.itemsListView.EndUpdate(); }));
				callback.End();
				Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// Import acts like a double-click: with no selected row, nothing happens and the form
		/// stays open.
		/// </summary>
		private void OnOKButtonClicked(object sender, System.EventArgs e)
		{
			OnMailItemSelect(this, new EventArgs());
		}

		private void OnCancelButtonClicked(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}
	}
}

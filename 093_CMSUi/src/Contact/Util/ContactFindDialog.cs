/*
 * Searches the contact nodes of a supplied tree view for a lower-cased substring of the name or
 * company, and steps forward or backward through the matches, selecting and scrolling to each one.
 * The constructor walks the tree once and keeps a snapshot list of contact nodes. Both find
 * buttons walk that list from one shared cursor, contactIndex, so Find and Find Prev carry on from
 * each other's last match. Running off either end asks whether to wrap round. Going through the
 * rest of the list without a hit puts the cursor back to its -2 start state.
 */
namespace CMS.Ui.Contact.Util
{
	using System;
	using System.Collections;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using CMS.Business.DataDriven;
	using CMS.Ui.Controls.Contact.TreeNodes;
	using CMS.Ui.Forms.Properties;


	public class ContactFindDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox findText;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox findOnText;
		private System.Windows.Forms.Panel fixBottomPanel;
		private System.Windows.Forms.Button findButton;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.Button findPrevButton;

		/// <summary>
		/// Trimmed and lower-cased on read so it compares with lower-cased contact text; "  Smith "
		/// reads back as "smith".
		/// </summary>
		public string FindWhat
		{
			get { return findText.Text.Trim().ToLower(); }
			set { findText.Text = value; }
		}

		/// <summary>
		/// The combo box accepts typed text, so any text other than the four listed items falls
		/// back to Name, as does an unknown enum value in the setter.
		/// </summary>
		public FindContactOn FindOn
		{
			get
			{
				FindContactOn result = FindContactOn.Name;
				if (findOnText.Text=="Name")
				{
					result = FindContactOn.Name ;
				}
				else if(findOnText.Text=="Company")
				{
					result = FindContactOn.Organisation;
				}
				else if(findOnText.Text=="Address")
				{
					result = FindContactOn.Address;
				}
				else if(findOnText.Text=="Phone")
				{
					result = FindContactOn.Phone;
				}
	
				return result;
			}
			set
			{				
				switch(value)
				{
					case  FindContactOn.Name :
						findOnText.Text = "Name";
						break;

					case  FindContactOn.Organisation :
						findOnText.Text = "Company";
						break;

					case  FindContactOn.Address :
						findOnText.Text = "Address";
						break;

					case  FindContactOn.Phone :
						findOnText.Text = "Phone";
						break;

					default:
						findOnText.Text = "Name";
						break;
				}
			}
		}

		public enum FindContactOn : int
		{
			Name = 0,
			Organisation = 1,
			Address = 2,
			Phone = 3,
		}

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.TreeView innerTreeView = null;
		/// <summary>
		/// Snapshot of the contact nodes in tree order, taken only in the constructor; nodes added
		/// to the tree later are not searched.
		/// </summary>
		private ArrayList			contacts		= null;
		/// <summary>
		/// Shared cursor: -2 means no search is under way, and 0..Count-1 is the last match. Count
		/// or -1 means a run went past an end and the user declined to wrap round.
		/// </summary>
		private int					contactIndex	= -2;

		/// <summary>
		/// Only the subtree under the first root node is collected, so the tree must already have a
		/// root node when the dialog is built.
		/// </summary>
		public ContactFindDialog(System.Windows.Forms.TreeView innerTreeView)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this.innerTreeView	= innerTreeView;

			//Search buttons
			this.AcceptButton	= findButton;
			this.CancelButton   = cancelButton;

			contacts = new ArrayList();

			FindContacts(this.innerTreeView.Nodes[0], contacts);

			CMS.Business.Util.CMSLogger.Logger.Debug("Contact Count:" + contacts.Count.ToString());
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ContactFindDialog));
			this.label1 = new System.Windows.Forms.Label();
			this.findText = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.findOnText = new System.Windows.Forms.ComboBox();
			this.fixBottomPanel = new System.Windows.Forms.Panel();
			this.findPrevButton = new System.Windows.Forms.Button();
			this.findButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.fixBottomPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(56, 20);
			this.label1.TabIndex = 0;
			this.label1.Text = "Look For:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// findText
			// 
			this.findText.Location = new System.Drawing.Point(68, 16);
			this.findText.Name = "findText";
			this.findText.Size = new System.Drawing.Size(136, 20);
			this.findText.TabIndex = 1;
			this.findText.Text = "";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(212, 16);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(24, 20);
			this.label2.TabIndex = 2;
			this.label2.Text = "In:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// findOnText
			// 
			this.findOnText.Items.AddRange(new object[] {
															"Name",
															"Company",
															"Address",
															"Phone"});
			this.findOnText.Location = new System.Drawing.Point(244, 16);
			this.findOnText.MaxDropDownItems = 4;
			this.findOnText.Name = "findOnText";
			this.findOnText.Size = new System.Drawing.Size(184, 21);
			this.findOnText.TabIndex = 3;
			this.findOnText.Text = "Name";
			// 
			// fixBottomPanel
			// 
			this.fixBottomPanel.Controls.Add(this.findPrevButton);
			this.fixBottomPanel.Controls.Add(this.findButton);
			this.fixBottomPanel.Controls.Add(this.cancelButton);
			this.fixBottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.fixBottomPanel.Location = new System.Drawing.Point(0, 46);
			this.fixBottomPanel.Name = "fixBottomPanel";
			this.fixBottomPanel.Size = new System.Drawing.Size(432, 48);
			this.fixBottomPanel.TabIndex = 7;
			// 
			// findPrevButton
			// 
			this.findPrevButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.findPrevButton.Location = new System.Drawing.Point(175, 8);
			this.findPrevButton.Name = "findPrevButton";
			this.findPrevButton.Size = new System.Drawing.Size(75, 21);
			this.findPrevButton.TabIndex = 2;
			this.findPrevButton.Text = "&Find Prev";
			this.findPrevButton.Click += new System.EventHandler(this.findPrevButton_Click);
			// 
			// findButton
			// 
			this.findButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.findButton.Location = new System.Drawing.Point(258, 8);
			this.findButton.Name = "findButton";
			this.findButton.Size = new System.Drawing.Size(75, 21);
			this.findButton.TabIndex = 1;
			this.findButton.Text = "&Find";
			this.findButton.Click += new System.EventHandler(this.findButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(341, 8);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 21);
			this.cancelButton.TabIndex = 0;
			this.cancelButton.Text = "&Close";
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
			// 
			// ContactFindDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(432, 94);
			this.Controls.Add(this.fixBottomPanel);
			this.Controls.Add(this.findOnText);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.findText);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Icon = CMS.Ui.Forms.Properties.Resources.App;
			this.Name = "ContactFindDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Contact Search";
			this.fixBottomPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Searches forward from one past the last match, or from 0 on the first click, which also
		/// relabels the button. Example with 3 contacts and a match at 2: the next click moves the
		/// cursor to 3 and asks to start again. Yes restarts at 0; No leaves it at 3, so the next
		/// click asks again through the second branch.
		/// </summary>
		private void findButton_Click(object sender, System.EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;

			try
			{
				string     findWhat = FindWhat;
				FindContactOn findOn = FindOn;

				// Blank or whitespace-only text is rejected before the cursor moves.
				if (findWhat.Length == 0)
				{
					MessageBox.Show(this, "Search information must be entered to continue.", CMS.Business.Domain.DomainManager.Instance.Domain + " - " + "Find Contact", MessageBoxButtons.OK, MessageBoxIcon.Information);
					Cursor.Current = Cursors.Default;
					return;
				}			
			
				if (contacts.Count==0)
				{
					MessageBox.Show(this, "No Contacts were found. Please ensure Contacts have been entered.", CMS.Business.Domain.DomainManager.Instance.Domain + " - " + "Find Contact", MessageBoxButtons.OK, MessageBoxIcon.Information);
					Cursor.Current = Cursors.Default;
					return;
				}

				if (contactIndex == -2)
				{
					contactIndex = 0;
					findButton.Text = "Find Next";
				}
				else if (contactIndex > contacts.Count - 1)
				{
					if (MessageBox.Show("No more contacts can be found with details relating to '" + FindWhat + "'. Do you wish to start again?" ,"CMS - Delete Contact Category",MessageBoxButtons.YesNo,MessageBoxIcon.Warning) == DialogResult.Yes)
					{
						contactIndex = 0;
					}
					else
					{
						return;   
					}
				}
				else
				{
					contactIndex++;
					if (contactIndex > contacts.Count - 1)
					{
						if (MessageBox.Show("No more contacts can be found with details relating to '" + FindWhat + "'. Do you wish to start again?" ,"CMS - Delete Contact Category",MessageBoxButtons.YesNo,MessageBoxIcon.Warning) == DialogResult.Yes)
						{
							contactIndex = 0;
						}
						else
						{
							return;   
						}						

					}
				}
		
				// The loop returns on the first match, leaving the cursor on it so the next click
				// resumes one past it.
				for (; contactIndex < contacts.Count; contactIndex++)
				{
					var contactNode = contacts[contactIndex] as ContactTreeNode;

					if (MatchContact(findWhat,findOn,contactNode))
					{
						return;
					}
				}

				MessageBox.Show(this, "No Contacts were found with details relating to '" + FindWhat + "'. Please ensure the correct information has been entered.", CMS.Business.Domain.DomainManager.Instance.Domain + " - " + "Find Contact", MessageBoxButtons.OK, MessageBoxIcon.Information);
				// The next click starts a fresh search from 0; the button keeps its Find Next
				// label.
				contactIndex = -2;
				Cursor.Current = Cursors.Default;
			}
			catch(Exception exp)
			{
				// A failure while loading or comparing a contact is logged and reported; the
				// cursor keeps the position it had reached.
				CMS.Business.Util.CMSLogger.Logger.Error(exp);
				MessageBox.Show(this, "An error occurred while attempting to find Contacts", CMS.Business.Domain.DomainManager.Instance.Domain + " - " + "Find Contact", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}			
		}

		/// <summary>
		/// Mirrors findButton_Click, walking toward 0: the first click starts at the last contact,
		/// and later clicks start one before the last match. Declining the wrap-round leaves the
		/// cursor at -1, so the next click asks again through the final branch.
		/// </summary>
		private void findPrevButton_Click(object sender, System.EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;

			string     findWhat = FindWhat;
			FindContactOn findOn = FindOn;

			if (findWhat.Length == 0)
			{
				MessageBox.Show(this, "Search information must be entered to continue.", CMS.Business.Domain.DomainManager.Instance.Domain + " - " + "Find Client", MessageBoxButtons.OK, MessageBoxIcon.Information);
				Cursor.Current = Cursors.Default;
			}			
			else if (contacts.Count==0)
			{
				MessageBox.Show(this, "No Contacts were found. Please ensure Contacts have been entered.", CMS.Business.Domain.DomainManager.Instance.Domain + " - " + "Find Contact", MessageBoxButtons.OK, MessageBoxIcon.Information);
				Cursor.Current = Cursors.Default;
			}
			else
			{
				if (contactIndex == -2)
				{
					contactIndex = contacts.Count -1;
				}
				else if (contactIndex > -1)
				{
					contactIndex--;
					if (contactIndex <= -1)
					{
						if (MessageBox.Show("No more contacts can be found with details relating to '" + FindWhat + "'. Do you wish to start again?" ,"CMS - Delete Contact Category",MessageBoxButtons.YesNo,MessageBoxIcon.Warning) == DialogResult.Yes)
						{
							contactIndex = contacts.Count - 1;
						}
						else
						{
							return;   
						}						

					}
				}
				else
				{
					if (MessageBox.Show("No more contacts can be found with details relating to '" + FindWhat + "'. Do you wish to start again?" ,"CMS - Delete Contact Category",MessageBoxButtons.YesNo,MessageBoxIcon.Warning) == DialogResult.Yes)
					{
						contactIndex = contacts.Count - 1;
					}
					else
					{
						return;   
					}
				}			
	
				for (; contactIndex >= 0; contactIndex--)
				{
					var contactNode = contacts[contactIndex] as ContactTreeNode;

					if (MatchContact(findWhat,findOn,contactNode))
					{
						return;
					}
				}

				MessageBox.Show(this, "No Contacts were found with details relating to '" + FindWhat + "'. Please ensure the correct information has been entered.", CMS.Business.Domain.DomainManager.Instance.Domain + " - " + "Find Contact", MessageBoxButtons.OK, MessageBoxIcon.Information);
				contactIndex = -2;
				Cursor.Current = Cursors.Default;
			}
		}

		private void cancelButton_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		/// <summary>
		/// Depth-first walk in display order that does not descend below a contact node, so a
		/// contact nested under another contact is not collected.
		/// </summary>
		private void FindContacts(TreeNode parentNode, ArrayList contacts)
		{		
			foreach(TreeNode treeNode in parentNode.Nodes)
			{			
				if (treeNode is ContactTreeNode)
				{
					contacts.Add(treeNode);					
				}
				else
				{
					FindContacts(treeNode,contacts);
				}				
			}
		}

		/// <summary>
		/// Selecting and scrolling to the node is how a match is shown to the user. A null node or
		/// null contact, or a record that does not reload as an IContactInfo, gives false.
		/// </summary>
		private bool MatchContact(string findWhat, FindContactOn findOn, ContactTreeNode contactTreeNode)
		{
			bool result = false;

			if (contactTreeNode == null)
			{
				return false;
			}
			
			if (contactTreeNode.Contact == null)
			{
				return false;
			}
			
			if (CMS.Business.DataDriven.EntityUtil.Instance.FindByPrimaryKey(KnownDataDrivenEntities.CONTACT,contactTreeNode.Contact.ID, null) is CMS.Business.Contact.IContactInfo contact)
			{
				switch (findOn)
				{
					case FindContactOn.Organisation :
						
						string companyName = (contact as IDataDrivenInfo)[KnownContactAttributeRoles.COMPANY]?.Value as string;
						// A missing or non-string company value is treated as empty and does not
						// match.
						companyName = (companyName ?? string.Empty).ToLower();

						if (companyName.IndexOf(findWhat) != -1 )
						{
							innerTreeView.SelectedNode = contactTreeNode;
							contactTreeNode.EnsureVisible();
							result = true;
						}
						break;
					
					case FindContactOn.Address:
				
					break;

					case FindContactOn.Phone:

					break;

					// Compares the name held on the tree node's contact, not the reloaded record,
					// though the reload above must still succeed.
					case FindContactOn.Name:
					default:

						if (contactTreeNode.Contact.Name.ToLower().IndexOf(findWhat) != -1 )
						{
							innerTreeView.SelectedNode = contactTreeNode;
							contactTreeNode.EnsureVisible();
							result = true;
						}
						break;
				}
			}
			return result;
		}
	}
}

/*
 * Modal dialog for picking offline clients with check boxes, showing the name, reference and
 * address of the highlighted client below the list. Callers fill ClientRange first and may then
 * pre-check entries through SelectedClients. After OK they read SelectedClients back; OK is
 * accepted only with at least one client checked.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using CMS.Business.Client;
using CMS.Ui.Forms;
using CMS.Ui.Images;

namespace CMS.Ui.Client.Util
{
	public class OfflineClientSelectorDialog : System.Windows.Forms.Form
	{
		#region Data
		private BaseTreeView _innerTreeView							= null;
		private System.Windows.Forms.Button _okBtn;
		private System.Windows.Forms.Button _cancelBtn;
		private System.ComponentModel.IContainer _components;
		private System.Windows.Forms.GroupBox _clientGroupBox;
		private System.Windows.Forms.ColumnHeader _nameColumnHeader;
		private System.Windows.Forms.ColumnHeader _valueColumnHeader;
		private PropertiesListView _propertiesListView;
		private System.Windows.Forms.Splitter _splitter1;
		#endregion

		#region Public Properties

		public ArrayList ClientRange
		{
			set
			{
				// Appends to any nodes already there. Each node's Tag holds its client, and the
				// other members rely on that.
				foreach ( IClientInfo client in value )
				{
					TreeNode node = new TreeNode( client.ToString() );
					node.Tag = client;
					node.ImageIndex = node.SelectedImageIndex = CMSImageList.Instance.Client;
					_innerTreeView.Nodes.Add( node );
				}
			}
		}

		public ArrayList SelectedClients
		{
			set
			{
				// Matches by ID against nodes already added, so it must follow ClientRange;
				// clients not in the list are ignored.
				foreach ( IClientInfo client in value )
				{
					foreach ( TreeNode node in _innerTreeView.Nodes )
					{
						if ( ((IClientInfo)node.Tag).ID == client.ID )
						{
							node.Checked = true;
							break;
						}
					}
				}
			}

			get
			{
				// Returns the Tags of checked nodes in the tree's sorted order.
				ArrayList selectedClients = new ArrayList();
				foreach ( TreeNode node in _innerTreeView.Nodes )
				{
					if ( node.Checked )
					{
						selectedClients.Add( node.Tag );
					}
				}
				return selectedClients;
			}
		}
		#endregion

		#region	Constructors
		public OfflineClientSelectorDialog()
		{
			InitializeComponent();
			CustomInitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( _components != null )
					_components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion

		void InitializeComponent()
		{
			this._components								= new System.ComponentModel.Container();
			this._okBtn										= new System.Windows.Forms.Button();
			this._cancelBtn									= new System.Windows.Forms.Button();
			this._clientGroupBox							= new System.Windows.Forms.GroupBox();
			this.SuspendLayout();
			//
			// okBtn
			//
			this._okBtn.Anchor								= ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this._okBtn.Location							= new System.Drawing.Point(300, 337);
			this._okBtn.Name								= "okBtn";
			this._okBtn.Size								= new System.Drawing.Size(45, 22);
			this._okBtn.TabIndex							= 3;
			this._okBtn.Text								= "&OK";
			this._okBtn.Click								+= new System.EventHandler(this.okBtn_Click);
			//
			// cancelBtn
			//
			this._cancelBtn.Anchor							= ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this._cancelBtn.Location						= new System.Drawing.Point(354, 337);
			this._cancelBtn.Name							= "cancelBtn";
			this._cancelBtn.Size							= new System.Drawing.Size(59, 22);
			this._cancelBtn.TabIndex						= 4;
			this._cancelBtn.Text							= "&Cancel";
			this._cancelBtn.Click							+= new System.EventHandler(this.cancelBtn_Click);
			//
			// _clientGroupBox
			//
			this._clientGroupBox.Anchor						= ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this._clientGroupBox.Location					= new System.Drawing.Point(0, 0);
			this._clientGroupBox.Name						= "clientGroupBox";
			this._clientGroupBox.Size						= new System.Drawing.Size(418, 326);
			this._clientGroupBox.TabIndex					= 5;
			this._clientGroupBox.TabStop					= false;
			this._clientGroupBox.Text						= "Clients";
			//
			// OfflineClientSelectorDialog
			//
			this.AutoScaleBaseSize							= new System.Drawing.Size(5, 13);
			this.ClientSize									= new System.Drawing.Size(418, 364);
			this.Controls.Add(this._clientGroupBox);
			this.Controls.Add(this._cancelBtn);
			this.Controls.Add(this._okBtn);
			this.FormBorderStyle							= System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name										= "OfflineClientSelectorDialog";
			this.StartPosition								= System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "CMS - Offline Client Selector";
			this.ResumeLayout(false);

		}
		/// <summary>
		/// Adds the tree, then the splitter, then the properties list to the group box. Docking
		/// lays out the last one added first, so the list sits at the bottom, the splitter above
		/// it, and the fill-docked tree takes the rest. Enter and Escape are bound to OK and
		/// Cancel.
		/// </summary>
		void CustomInitializeComponent()
		{
			this.SuspendLayout();
			this._innerTreeView								= new BaseTreeView();
			this._splitter1									= new System.Windows.Forms.Splitter();
			this._nameColumnHeader							= new System.Windows.Forms.ColumnHeader();
			this._valueColumnHeader							= new System.Windows.Forms.ColumnHeader();
			this._propertiesListView						= new PropertiesListView();

			// 
			// splitter1
			// 
			this._splitter1.Cursor							= System.Windows.Forms.Cursors.HSplit;
			this._splitter1.Dock							= System.Windows.Forms.DockStyle.Bottom;
			this._splitter1.Location						= new System.Drawing.Point(0, 450);
			this._splitter1.Name							= "splitter1";
			this._splitter1.Size							= new System.Drawing.Size(288, 3);
			this._splitter1.TabIndex						= 4;
			this._splitter1.TabStop							= false;
			this._nameColumnHeader.Text						= "Name";
			this._nameColumnHeader.Width					= 100;
			this._valueColumnHeader.Text					= "Value";
			this._valueColumnHeader.Width					= -2;
			//
			// propertiesListView
			//
			this._propertiesListView.Columns.AddRange		(new System.Windows.Forms.ColumnHeader[] {
																this._nameColumnHeader,
																this._valueColumnHeader});
			this._propertiesListView.Dock					= System.Windows.Forms.DockStyle.Bottom;
			this._propertiesListView.FullRowSelect			= true;
			this._propertiesListView.GridLines				= true;
			this._propertiesListView.Location				= new System.Drawing.Point(0, 453);
			this._propertiesListView.Name					= "propertiesListView";
			this._propertiesListView.Size					= new System.Drawing.Size(288, 92);
			this._propertiesListView.TabIndex				= 3;
			this._propertiesListView.View					= System.Windows.Forms.View.Details;

			// 
			// treeview
			// 
			this._innerTreeView.Dock						= System.Windows.Forms.DockStyle.Fill;
			this._innerTreeView.Sorted						= true;
			this._innerTreeView.CheckBoxes					= true;
			this._innerTreeView.AfterSelect					+= new System.Windows.Forms.TreeViewEventHandler( OnClientSelect );
			this._innerTreeView.ImageList					= CMSImageList.Instance.Icons;

			this._clientGroupBox.Controls.Add(this._innerTreeView);
			this._clientGroupBox.Controls.Add(this._splitter1);
			this._clientGroupBox.Controls.Add(this._propertiesListView);


			this.AcceptButton = this._okBtn;
			this.CancelButton = this._cancelBtn;			
            this.ResumeLayout( false );

		}
		#region Event Handlers
		private void OnClientSelect( object sender, TreeViewEventArgs e )
		{
			// get the node
			_propertiesListView.Items.Clear();
			// The Tag must be an IClientInfo; its fields are shown as name/value rows.
			IClientInfo client = ( this._innerTreeView.SelectedNode.Tag ) as IClientInfo;
			this._propertiesListView.Items.Add( new ListViewItem( new string[] { "Name", client.Name } ) );
			this._propertiesListView.Items.Add( new ListViewItem( new string[] { "Reference", client.Reference } ) );
            this._propertiesListView.Items.Add( new ListViewItem( new string[] { "Address", client.ShortAddress } ) );
		}

		private void okBtn_Click( object sender, System.EventArgs e )
		{
			if ( SelectedClients.Count == 0 )
			{
				MessageBox.Show
					(
					"At least one Client must be selected from the list to continue.",
					"CMS - Offline Client Selector",
					MessageBoxButtons.OK,
					MessageBoxIcon.Asterisk
					);
			}
			else
			{
				this.DialogResult						= DialogResult.OK;
				this.Close();
			}
		}

		private void cancelBtn_Click( object sender, System.EventArgs e )
		{
			this.DialogResult							= DialogResult.Cancel;
			this.Close();
		}
		#endregion
	}

}

/*
 * A WinForms dialog that lists booklet templates, shows the selected one's structure and
 * properties, and, unless opened read-only, lets the user add, rename and delete templates; in
 * read-only mode it acts as a picker whose choice is read from SelectedTemplate. SetController
 * must be called before the form loads, because OnLoad asks the controller for the templates and
 * builds the tree from them under a single "Default" folder node. Selecting a template binds a new
 * BookletController to the right-hand BundleTreeControl and shows the template in the property
 * grid. Dirty events from that controller feed _dirty, which decides whether OK or a template
 * switch saves structure changes. BTDummyInfoDescriptor supplies the descriptor, with ID -1, that
 * the booklet controller is given.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;

using CMS.Business.Booklet;
using CMS.Business.DataDriven;
using CMS.Business.Domain;
using CMS.Business.Util;
using CMS.Ui.Doc.Booklet;
using CMS.Ui.Controls;
using CMS.Ui.Controls.Dialog;
using CMS.Ui.Images;
using CMS.Ui.Util;

namespace CMS.Ui.Forms.Doc.Booklet
{
	public class BookletTemplateEditor : CMSTitleForm, IBookletTemplateEditorView
	{
		private System.Windows.Forms.TreeView _bookTemplateTreeView;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.SplitContainer _mainSplitContainer;
		private System.Windows.Forms.Splitter splitter2;
		private System.Windows.Forms.PropertyGrid _propertyGrid;
		private System.Windows.Forms.SplitContainer bookPropSplitContainer;
		private System.Windows.Forms.ToolStripContainer _templateToolStripContainer;
		private System.Windows.Forms.ToolStrip toolStrip2;
		private System.Windows.Forms.ToolStripButton _addTemplateButton;
		private System.Windows.Forms.ToolStripButton _deleteTemplateButton;
		private BundleTreeControl _bookletTreeControl;
		private IBookletTemplateEditorController _controller = null;
		/// <summary>
		/// Folder nodes keyed case-insensitively; ConstructTemplateTree only uses the "Default"
		/// key, so this holds at most one entry, which stops repeated calls from adding duplicate
		/// folders.
		/// </summary>
		private Dictionary<string, TreeNode> _catTreeNodes = new Dictionary<string, TreeNode>( StringComparer.OrdinalIgnoreCase );
		/// <summary>
		/// Set only from the booklet tree controller's DirtyEvent and reset to false whenever a new
		/// template is selected.
		/// </summary>
		private bool _dirty = false;
		private bool _readOnly = false;
		/// <summary>
		/// Null until a template node is selected; callers read it through SelectedTemplate after
		/// the dialog closes.
		/// </summary>
		private IBooklet _selectedTemplate = null;
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// When readOnly is true, OnLoad disables add, delete and the property grid, and the
		/// booklet tree opens in ReadOnly state.
		/// </summary>
		public BookletTemplateEditor( bool readOnly )
		{
			InitializeComponent();
			_readOnly = readOnly;
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad( e );

			try
			{
                // If no controller was set, the exception is caught below and logged, and a
                // message is shown, but the form stays open with an empty tree.
                if (_controller == null)
                {
                    throw new Business.Exceptions.CMSException("Not initialised as no controller has been set");
                }

				this.Text = DomainManager.Instance.Domain + " - " + EDITOR_NAME;
				buttonControl.SetButton2("OK");
				buttonControl.SetButton3("Cancel");
				this.CancelButton = buttonControl.GetButton3();

				titlePanel.Title = EDITOR_NAME;
				if( _readOnly == false )
				{
					titlePanel.Description = string.Format("Define and manage {0} Templates. These templates can then be applied to the creation of a new {0}.", DomainManager.Instance.CompoundDocument );
				}
				else
				{
					titlePanel.Description = string.Format( "Please select the template from which to create the {0}.", DomainManager.Instance.CompoundDocument );
					_addTemplateButton.Enabled = false;
					_deleteTemplateButton.Enabled = false;
					_propertyGrid.Enabled = false;
				}

				buttonControl.SetButton2ClickHandler
                (
					new EventHandler (this.acceptButton_Click )
                );

				// The selection and property-change handlers are attached only after loading
				// succeeds, so a failure while loading leaves them unattached.
				List<IBooklet> bookTemplateList = _controller.GetTemplates();
				ConstructTemplateTree( bookTemplateList );

				_bookTemplateTreeView.ExpandAll();
				_bookTemplateTreeView.AfterSelect += new TreeViewEventHandler( _bookTemplateTreeView_AfterSelect );
				_propertyGrid.PropertyValueChanged += new PropertyValueChangedEventHandler( _propertyGrid_PropertyValueChanged );
			}
			catch( Exception ex )
			{
				CMSLogger.Logger.Error( ex );
				MessageBox.Show( this, "Failed to load Template Editor", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
		}

		private void _bTreeControl_DirtyEvent(object sender, CMS.Events.DirtyEventArgs e)
		{
			_dirty = e.Dirty;
		}



		private void _bTreeControl_RenameEvent(object sender, CMS.Events.RenameEventArgs e)
		{
		}


		public IBooklet SelectedTemplate
		{
			get
			{
				return _selectedTemplate;
			}
		}


		#region IBookletTemplateEditorView Members

		/// <summary>
		/// Links both ways: the controller receives this view so it can call back into
		/// AddNewBookletTemplate.
		/// </summary>
		public void SetController( IBookletTemplateEditorController controller )
		{
			_controller = controller;
			_controller.SetView( this );
		}


		/// <summary>
		/// Wraps the single template in a list so ConstructTemplateTree appends it under the
		/// existing Default folder instead of rebuilding the tree.
		/// </summary>
		public void AddNewBookletTemplate( IBooklet bookTemplate )
		{
			try
			{
				List<IBooklet> bookTemplateList = new List<IBooklet>();
				bookTemplateList.Add( bookTemplate );
				ConstructTemplateTree( bookTemplateList );
			}
			catch( Exception ex )
			{
				CMSLogger.Logger.Error( ex );
				MessageBox.Show( this, "Failed to add new template.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
			}
		}

		#endregion

		/// <summary>
		/// The dialog closes with OK only if both saves succeed; on failure the error is logged, a
		/// message is shown and the dialog stays open.
		/// </summary>
		private void acceptButton_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Structure changes are saved only when dirty; _dirty can only become true through
				// DirtyEvent from a controller attached on selection, so Controller is set
				// whenever this runs.
				if( _dirty ) _bookletTreeControl.Controller.Save();
				_controller.Save();
				this.DialogResult = System.Windows.Forms.DialogResult.OK;
				this.Close();
			}
			catch( Exception ex )
			{
				CMSLogger.Logger.Error( ex );
				MessageBox.Show( this, "Failed to save template changes.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
			}
		}

		/// <summary>
		/// No tree node is added here; AddNewBookletTemplate is the method in this class that
		/// appends one.
		/// </summary>
		private void _addTemplateButton_Click(object sender, EventArgs e)
		{
			_controller.AddNewTemplate( "New Template", string.Empty, "Default" );
		}

		private void _bookTemplateTreeView_AfterSelect(object sender, TreeViewEventArgs e)
		{
			// Null and folder nodes both clear the property grid and leave the booklet tree and
			// _selectedTemplate unchanged.
			if( e.Node == null )
			{
				_propertyGrid.SelectedObject = null;
				return;
			}

			if( ( e.Node.Tag is IBooklet ) == false )
			{
				_propertyGrid.SelectedObject = null;
				return;
			}

			// Answering No discards unsaved changes to the previous template, because its
			// controller is replaced below and _dirty is reset.
			if( _dirty )
			{
				if( DialogResult.Yes == MessageBox.Show( "Do you want to save changes to current template?", DomainManager.Instance.Domain, MessageBoxButtons.YesNo, MessageBoxIcon.Question ) )
				{
					SaveChanges();
				}
			}

			// A new controller is created for every selection and given the placeholder
			// descriptor, the template, a state of TemplateEditing or ReadOnly, null and -1.
			IBookletController bController = new BookletController();
			_bookletTreeControl.Controller = bController;
			BookletControlState controlState = BookletControlState.TemplateEditing;
			if( _readOnly == true )
			{
				controlState = BookletControlState.ReadOnly;
			}
			bController.SetView(_bookletTreeControl, new BTDummyInfoDescriptor(), e.Node.Tag as IBooklet, controlState, null, -1 );
			_bookletTreeControl.Controller.DirtyEvent += new CMS.Events.DirtyEventHandler( _bTreeControl_DirtyEvent );
			_bookletTreeControl.Controller.RenameEvent += new CMS.Events.RenameEventHandler( _bTreeControl_RenameEvent );

			_propertyGrid.SelectedObject = e.Node.Tag as IBooklet;
			_selectedTemplate = e.Node.Tag as IBooklet;
			_dirty = false;
		}

		private void SaveChanges()
		{
			_bookletTreeControl.Controller.Save();
		}


		private void _propertyGrid_PropertyValueChanged( object s, PropertyValueChangedEventArgs e )
		{
			GridItem changedItem = e.ChangedItem;

			TreeNode selectedTreeNode = _bookTemplateTreeView.SelectedNode;
			if( selectedTreeNode == null )
			{
				// This can not be right! No node was selected and a value changed. Should never see this!
				Debug.Assert( false );
				return;
			}

			// The display name is compared case-insensitively, so only an edit to Name renames the
			// tree node.
			if( string.Compare( changedItem.PropertyDescriptor.DisplayName, "Name", true ) == 0 )
			{
				selectedTreeNode.Text = ( selectedTreeNode.Tag as IBooklet ).Name;
			}

			// Each property change is persisted at once with the logged-on user's ID, independent
			// of the OK button.
			BookletMgmtSessionSingleton.Instance.UpdateBooklet( selectedTreeNode.Tag as IBooklet, Authentication.Instance.LoggedOnUser.ID );
		}

		private void _deleteTemplateButton_Click(object sender, EventArgs e)
		{
			try
			{
				TreeNode selectedNode = _bookTemplateTreeView.SelectedNode;
				if( selectedNode == null ) return;

				DialogResult result = MessageBox.Show( this, "Are you sure you want to delete this template?", DomainManager.Instance.Domain, MessageBoxButtons.YesNo, MessageBoxIcon.Question );
				if( result == DialogResult.No ) return;

				// The node is removed only after DeleteBooklet returns; any exception is logged
				// without a message to the user and the node stays.
				BookletMgmtSessionSingleton.Instance.DeleteBooklet( (selectedNode.Tag as IBooklet).ID, Authentication.Instance.LoggedOnUser.ID );
				selectedNode.Remove();

			}
			catch( Exception ex )
			{
				CMSLogger.Logger.Error( ex );
			}
		}

		/// <summary>
		/// Appends without clearing; for example, loading three templates yields one Default folder
		/// with three children, and a later add puts a fourth under the same folder.
		/// </summary>
		private void ConstructTemplateTree( List<IBooklet> bookTemplateList )
		{
			foreach( IBooklet bt in bookTemplateList )
			{
				TreeNode catTreeNode = null;
				if( _catTreeNodes.ContainsKey( "Default" ) )
					catTreeNode = _catTreeNodes["Default"];
				if( catTreeNode == null )
				{
					catTreeNode = new TreeNode( "Default" );
					catTreeNode.ImageIndex = CMSImageList.Instance.Folder;
					_catTreeNodes.Add( "Default", catTreeNode );
					_bookTemplateTreeView.Nodes.Add( catTreeNode );
				}

				TreeNode newNode = new TreeNode( bt.Name );
				newNode.Tag = bt;
				newNode.ImageIndex = CMSImageList.Instance.DOCDocument;
				catTreeNode.Nodes.Add( newNode );
			}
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
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BookletTemplateEditor));
			this._bookTemplateTreeView = new System.Windows.Forms.TreeView();
			this._mainSplitContainer = new System.Windows.Forms.SplitContainer();
			this.bookPropSplitContainer = new System.Windows.Forms.SplitContainer();
			this._templateToolStripContainer = new System.Windows.Forms.ToolStripContainer();
			this.toolStrip2 = new System.Windows.Forms.ToolStrip();
			this._addTemplateButton = new System.Windows.Forms.ToolStripButton();
			this._deleteTemplateButton = new System.Windows.Forms.ToolStripButton();
			this._propertyGrid = new System.Windows.Forms.PropertyGrid();
			this.splitter2 = new System.Windows.Forms.Splitter();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this._bookletTreeControl = new BundleTreeControl();
			this.dialogPanel.SuspendLayout();
			this._mainSplitContainer.Panel1.SuspendLayout();
			this._mainSplitContainer.Panel2.SuspendLayout();
			this._mainSplitContainer.SuspendLayout();
			this.bookPropSplitContainer.Panel1.SuspendLayout();
			this.bookPropSplitContainer.Panel2.SuspendLayout();
			this.bookPropSplitContainer.SuspendLayout();
			this._templateToolStripContainer.ContentPanel.SuspendLayout();
			this._templateToolStripContainer.TopToolStripPanel.SuspendLayout();
			this._templateToolStripContainer.SuspendLayout();
			this.toolStrip2.SuspendLayout();
			this.SuspendLayout();
			// 
			// titlePanel
			// 
			this.titlePanel.Margin = new System.Windows.Forms.Padding(3);
			this.titlePanel.Size = new System.Drawing.Size(885, 72);
			// 
			// buttonControl
			// 
			this.buttonControl.Location = new System.Drawing.Point(0, 594);
			this.buttonControl.Size = new System.Drawing.Size(885, 55);
			// 
			// dialogPanel
			// 
			this.dialogPanel.Controls.Add(this.splitter1);
			this.dialogPanel.Controls.Add(this._mainSplitContainer);
			this.dialogPanel.Padding = new System.Windows.Forms.Padding(3);
			this.dialogPanel.Size = new System.Drawing.Size(885, 522);
			// 
			// _bookTemplateTreeView
			// 
			this._bookTemplateTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
			this._bookTemplateTreeView.Location = new System.Drawing.Point(0, 0);
			this._bookTemplateTreeView.Name = "_bookTemplateTreeView";
			this._bookTemplateTreeView.Size = new System.Drawing.Size(228, 243);
			this._bookTemplateTreeView.TabIndex = 0;
			// 
			// _mainSplitContainer
			// 
			this._mainSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this._mainSplitContainer.Location = new System.Drawing.Point(3, 3);
			this._mainSplitContainer.Name = "_mainSplitContainer";
			// 
			// _mainSplitContainer.Panel1
			// 
			this._mainSplitContainer.Panel1.Controls.Add(this.bookPropSplitContainer);
			this._mainSplitContainer.Panel1.Controls.Add(this.splitter2);
			// 
			// _mainSplitContainer.Panel2
			// 
			this._mainSplitContainer.Panel2.Controls.Add(this._bookletTreeControl);
			this._mainSplitContainer.Size = new System.Drawing.Size(879, 516);
			this._mainSplitContainer.SplitterDistance = 231;
			this._mainSplitContainer.TabIndex = 2;
			// 
			// bookPropSplitContainer
			// 
			this.bookPropSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.bookPropSplitContainer.Location = new System.Drawing.Point(3, 0);
			this.bookPropSplitContainer.Name = "bookPropSplitContainer";
			this.bookPropSplitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// bookPropSplitContainer.Panel1
			// 
			this.bookPropSplitContainer.Panel1.Controls.Add(this._templateToolStripContainer);
			// 
			// bookPropSplitContainer.Panel2
			// 
			this.bookPropSplitContainer.Panel2.Controls.Add(this._propertyGrid);
			this.bookPropSplitContainer.Size = new System.Drawing.Size(228, 516);
			this.bookPropSplitContainer.SplitterDistance = 268;
			this.bookPropSplitContainer.TabIndex = 3;
			// 
			// _templateToolStripContainer
			// 
			// 
			// _templateToolStripContainer.BottomToolStripPanel
			// 
			this._templateToolStripContainer.BottomToolStripPanelVisible = false;
			// 
			// _templateToolStripContainer.ContentPanel
			// 
			this._templateToolStripContainer.ContentPanel.Controls.Add(this._bookTemplateTreeView);
			this._templateToolStripContainer.ContentPanel.Size = new System.Drawing.Size(228, 243);
			this._templateToolStripContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			// 
			// _templateToolStripContainer.LeftToolStripPanel
			// 
			this._templateToolStripContainer.LeftToolStripPanelVisible = false;
			this._templateToolStripContainer.Location = new System.Drawing.Point(0, 0);
			this._templateToolStripContainer.Name = "_templateToolStripContainer";
			// 
			// _templateToolStripContainer.RightToolStripPanel
			// 
			this._templateToolStripContainer.RightToolStripPanelVisible = false;
			this._templateToolStripContainer.Size = new System.Drawing.Size(228, 268);
			this._templateToolStripContainer.TabIndex = 1;
			this._templateToolStripContainer.Text = "toolStripContainer2";
			// 
			// _templateToolStripContainer.TopToolStripPanel
			// 
			this._templateToolStripContainer.TopToolStripPanel.Controls.Add(this.toolStrip2);
			// 
			// toolStrip2
			// 
			this.toolStrip2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.toolStrip2.Dock = System.Windows.Forms.DockStyle.None;
			this.toolStrip2.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._addTemplateButton,
            this._deleteTemplateButton});
			this.toolStrip2.Location = new System.Drawing.Point(3, 0);
			this.toolStrip2.Name = "toolStrip2";
			this.toolStrip2.Size = new System.Drawing.Size(49, 25);
			this.toolStrip2.TabIndex = 0;
			// 
			// _addTemplateButton
			// 
			this._addTemplateButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this._addTemplateButton.Image = ((System.Drawing.Image)(resources.GetObject("_addTemplateButton.Image")));
			this._addTemplateButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._addTemplateButton.Name = "_addTemplateButton";
			this._addTemplateButton.Size = new System.Drawing.Size(23, 22);
			this._addTemplateButton.Text = "Add Template";
			this._addTemplateButton.ToolTipText = "Add a new template";
			this._addTemplateButton.Click += new System.EventHandler(this._addTemplateButton_Click);
			// 
			// _deleteTemplateButton
			// 
			this._deleteTemplateButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this._deleteTemplateButton.Image = ((System.Drawing.Image)(resources.GetObject("_deleteTemplateButton.Image")));
			this._deleteTemplateButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._deleteTemplateButton.Name = "_deleteTemplateButton";
			this._deleteTemplateButton.Size = new System.Drawing.Size(23, 22);
			this._deleteTemplateButton.Text = "Delete Template";
			this._deleteTemplateButton.ToolTipText = "Delete a template";
			this._deleteTemplateButton.Click += new System.EventHandler(this._deleteTemplateButton_Click);
			// 
			// _propertyGrid
			// 
			this._propertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this._propertyGrid.Location = new System.Drawing.Point(0, 0);
			this._propertyGrid.Name = "_propertyGrid";
			this._propertyGrid.Size = new System.Drawing.Size(228, 244);
			this._propertyGrid.TabIndex = 4;
			// 
			// splitter2
			// 
			this.splitter2.Location = new System.Drawing.Point(0, 0);
			this.splitter2.Name = "splitter2";
			this.splitter2.Size = new System.Drawing.Size(3, 516);
			this.splitter2.TabIndex = 2;
			this.splitter2.TabStop = false;
			// 
			// splitter1
			// 
			this.splitter1.Location = new System.Drawing.Point(3, 3);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(3, 516);
			this.splitter1.TabIndex = 3;
			this.splitter1.TabStop = false;
			// 
			// _bookletTreeControl
			// 
			this._bookletTreeControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this._bookletTreeControl.Location = new System.Drawing.Point(0, 0);
			this._bookletTreeControl.Name = "_bookletTreeControl";
			this._bookletTreeControl.Size = new System.Drawing.Size(644, 516);
			this._bookletTreeControl.TabIndex = 0;
			// 
			// BookletTemplateEditor
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(885, 649);
			this.Name = "BookletTemplateEditor";
			this.Text = "BookletTemplateEditor";
			this.dialogPanel.ResumeLayout(false);
			this._mainSplitContainer.Panel1.ResumeLayout(false);
			this._mainSplitContainer.Panel2.ResumeLayout(false);
			this._mainSplitContainer.ResumeLayout(false);
			this.bookPropSplitContainer.Panel1.ResumeLayout(false);
			this.bookPropSplitContainer.Panel2.ResumeLayout(false);
			this.bookPropSplitContainer.ResumeLayout(false);
			this._templateToolStripContainer.ContentPanel.ResumeLayout(false);
			this._templateToolStripContainer.TopToolStripPanel.ResumeLayout(false);
			this._templateToolStripContainer.TopToolStripPanel.PerformLayout();
			this._templateToolStripContainer.ResumeLayout(false);
			this._templateToolStripContainer.PerformLayout();
			this.toolStrip2.ResumeLayout(false);
			this.toolStrip2.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Static, so the name is built once from CompoundDocument when the type is initialised.
		/// </summary>
		private static string EDITOR_NAME = DomainManager.Instance.CompoundDocument + " Template Editor";
	}

	// The booklet controller requires an IDDInfoDescriptor on construction,
	// so templates are shown with this placeholder descriptor.
	class BTDummyInfoDescriptor : IDDInfoDescriptor
	{
		/// <summary>
		/// ID returns -1 and AccessControlList is readable; every other getter and setter in this
		/// class throws NotImplementedException, so this descriptor only works where callers read
		/// just these.
		/// </summary>
		public int ID
		{
			get
			{
				return -1; 
			}
			set
			{
				throw new NotImplementedException();
			}
		}

		public string ModelId
		{
			get
			{
				throw new NotImplementedException();
			}
			set
			{
				throw new NotImplementedException();
			}
		}

		public string Name
		{
			get
			{
				throw new NotImplementedException();
			}
			set
			{
				throw new NotImplementedException();
			}
		}

		/// <summary>
		/// The private setter is never called in this class, so the list stays null.
		/// </summary>
		public Business.Security.Shared.AccessControlList AccessControlList { get; private set; }

		public Dictionary<string, object> SummaryAttributes
		{
			get
			{
				throw new NotImplementedException();
			}
			set
			{
				throw new NotImplementedException();
			}
		}
	}
}

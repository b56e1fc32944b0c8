/*
 * Shows one search hit as a row: an icon, a clickable name, a linked breadcrumb path, an
 * HTML-capable abstract and an optional check box. Setting SearchResult fills each part, picks the
 * icon and resizes the row, and Clear empties the row again. The mouse and keyboard handlers all
 * work from the stored result. They raise the panel events, switch the selection colours, open the
 * item through the action registered for its descriptor type, or show a context menu built by
 * SearchUiController. DisableAllPopUpMenuOptions turns off most of that input.
 * TextBoxWithScrollLeft is a rich text box with its vertical scroll bar on the left.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;

using CMS.Business.Search;
using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Business.Domain;
using CMS.Search;
using CMS.Business.Util;
using CMS.Security;
using CMS.Business;
using CMS.Ui.Document;
using CMS.Ui.MenuCommands;
using CMS.Ui.Doc;
using CMS.Ui.Forms;
using CMS.Ui.Diary.Contact;
using CMS.Ui.Images;
using CMS.Ui.SnapIn;
using CMS.Ui.Navigator;
using CMS.Ui.GroupAction;

using CMS.Ui.Archive.Beta.MenuCommands;
using DevExpress.Utils;

namespace CMS.Ui.Search
{
	/// <summary>
	/// Control to store and display search results information.
	/// </summary>
	public partial class SearchResultsLabel : UserControl
	{
        /// <summary>
        /// Raised by the Selected setter on both selecting and deselecting, provided a result is
        /// set. Deselect does not raise it.
        /// </summary>
        [field: NonSerializedAttribute] public event Action<IDDInfoDescriptor> ResultSelectedEvent;
        /// <summary>
        /// Raised from OnCheckChanged with the result's descriptor and the new check state.
        /// </summary>
        [field: NonSerializedAttribute] public event ListSearchPanel.ItemCheckedEventHandler ItemCheckChanged;
        [field: NonSerializedAttribute] public event ListSearchPanel.ItemEventHandler LabelClicked;
        [field: NonSerializedAttribute] public event ListSearchPanel.ItemEventHandler LabelDoubleClicked;

        /// <summary>
        /// When false, a left click on the name still raises LabelClicked and selects the row, but
        /// does not open the item.
        /// </summary>
        public bool LinkClickActionEnabled { get { return linkClickActionEnabled; } set { linkClickActionEnabled = value; } }

        /// <summary>
        /// CONFIGURED keeps the open type registered for each descriptor type. Any other value
        /// replaces it in PerformResultOpen for every item, including folders and libraries.
        /// </summary>
        public SearchResultOpenActionType ActionType { get { return actionType; } set { actionType = value; } }

		/// <summary>
		/// Enabled is the stored flag, and the setter ties visibility to it. The constructor sets
		/// it to false, so the box starts hidden.
		/// </summary>
		public bool CheckBoxes
		{
			get { return _checkBox.Enabled; }
			set { _checkBox.Visible = _checkBox.Enabled = value;  }
		}

        public bool DisableAllPopUpMenuOptions
        {
            get { return _disableAllPopUpMenuOptions; }
            set { _disableAllPopUpMenuOptions = value; }
        }

		/// <summary>
		/// With check boxes off, the getter returns false and the setter always unchecks the box,
		/// whatever value is passed.
		/// </summary>
		public bool Checked
		{
			get { return CheckBoxes && _checkBox.Checked; }
			set { _checkBox.Checked = CheckBoxes & value; }
		}

		#region DefaultColor

        Color _defaultColor = Color.White;
		/// <summary>
		/// The setter repaints the control and all three labels at once. The new colour is also
		/// what Deselect, Clear and a false Selected restore.
		/// </summary>
		public Color DefaultColor 
		{
			get { return _defaultColor; }
			set
			{
				_defaultColor = value;
                this.BackColor = value;
                _pathLabel.BackColor = value;
                _descriptionLabel.BackColor = value;
                _nameLabel.BackColor = value;
			}
		}

        /// <summary>
        /// Restores the default colours without going through the Selected setter, so
        /// ResultSelectedEvent is not raised.
        /// </summary>
        public void Deselect()
        {
            this.BackColor = _defaultColor;
            _descriptionLabel.BackColor = _defaultColor;
            _pathLabel.BackColor = _defaultColor;
            _nameLabel.BackColor = _defaultColor;
            _selected = false;
        }
        #endregion
        bool _disableAllPopUpMenuOptions = false;
		#region Selected

		bool _selected = false;
        /// <summary>
        /// Light blue highlight shared by the control and all three labels while the row is
        /// selected.
        /// </summary>
        readonly Color _selectedColor = Color.FromArgb( 206, 228, 249 );

		public bool Selected
		{
			get { return _selected; }
			set
			{
				// Any exception from recolouring or from an event handler is logged and not
				// rethrown, so the caller's click handling carries on.
				try
				{
					_selected = value;
					this.BackColor = _selected ? _selectedColor : _defaultColor;
                    _descriptionLabel.BackColor = _selected ? _selectedColor : _defaultColor;
                    _pathLabel.BackColor = _selected ? _selectedColor : _defaultColor;
                    _nameLabel.BackColor = _selected ? _selectedColor : _defaultColor;
                    if( _result != null && ResultSelectedEvent != null )
                    {
                        ResultSelectedEvent( _result.InfoDes );
                    }
				}
				catch ( Exception exception )
				{
					CMSLogger.Logger.Error( exception );
				}
			}
		}
        #endregion
        #region Clear

        /// <summary>
        /// After this call _result is null, so every input handler returns early until SearchResult
        /// is set again.
        /// </summary>
        public void Clear()
		{
			_nameLabel.Text = string.Empty;
			_pathLabel.Text = string.Empty;
 
            _pathLabel.Links.Clear();
            this._descriptionLabel.Text = string.Empty;
			_pictureBox.Image = null;
			_pictureBox.Visible = false;
			_result = null;
			// Only the control and description backgrounds are reset here. The name and path
			// labels keep their colour, and _selected is left as it was.
			this.BackColor = _defaultColor;
            _descriptionLabel.BackColor = _defaultColor;
			Refresh();
		}
		#endregion

		#region SearchResult

	    ISearchResult _result;
		/// <summary>
		/// The value must not be null, because its InfoDes and Abstract are read directly.
		/// </summary>
		public ISearchResult SearchResult
		{
			get { return _result; }
			set
			{
				_result = value;
				_pictureBox.Visible = true;
				// Documents show DocumentHelper's title-or-name form. Contacts with an empty name
				// fall back to the company name. Every other type shows the raw name.
				_nameLabel.Text = value.InfoDes.Name;
				if( value.InfoDes is IDocumentInfoDescriptor )
				{
					_nameLabel.Text = DocumentHelper.DocumentTitleOrName( value.InfoDes.Name );
				} 
				else if( value.InfoDes is IContactInfoDescriptor && string.IsNullOrEmpty( value.InfoDes.Name ) )
				{
					_nameLabel.Text = ( value.InfoDes as IContactInfoDescriptor ).CompanyName;
				}

                //description
                _descriptionLabel.AllowHtmlString = true;
                _descriptionLabel.Text = value.Abstract;
				//path
                PopulatePath( value.Path );
				SetIcon( value.InfoDes );

                // For example, with the path label at Y=30 and height 13 and the description at
                // Y=44 and height 20, spacing is 44-(30+13)=1 and the height becomes 43+20+2=65.
                // With an empty abstract, the description height is 0 and minheight is 26, so
                // spacing is 44-56=-12, which is clamped to 0, and the height becomes 56.
                int minheight = _pathLabel.Height;
                if( string.IsNullOrEmpty( value.Abstract ) )
                {
                    this._descriptionLabel.Height = 0;
                    minheight = minheight + minheight;
                }
                int spacing = _descriptionLabel.Location.Y - ( _pathLabel.Location.Y + minheight );
                if( spacing < 0 )
                {
                    spacing = 0;
                }
                this.Height = ( _pathLabel.Location.Y + minheight ) + _descriptionLabel.Height + ( spacing ) * 2 ;
			}
		}

        /// <summary>
        /// The first matching branch wins: cases, then clients, then documents, shortcuts and
        /// contacts by model id, then any cached model with an "icon" attribute. If nothing
        /// matches, or any lookup throws, the image is left as it was.
        /// </summary>
        void SetIcon( IDDInfoDescriptor infoDes )
        {
            try
            {
                if( infoDes is ICaseInfoDescriptor )
                {
                    ICaseInfoDescriptor case_info_descriptor = infoDes as ICaseInfoDescriptor;
                    if( case_info_descriptor.Closed )
                    {
                        _pictureBox.Image = CMSImageList.Instance.Icons.Images[CMSImageList.Instance.CloseCase];
                    } 
                    else
                    {
                        _pictureBox.Image = CMSImageList.Instance.Icons.Images[CMSImageList.Instance.Case];
                    }
                } 
                else if( infoDes is IClientInfoDescriptor )
                {
                    if( ( infoDes as IClientInfoDescriptor ).Closed )
                    {
                        _pictureBox.Image = CMSImageList.Instance.Icons.Images[CMSImageList.Instance.ArchiveClient];
                    } 
                    else
                    {
                        _pictureBox.Image = CMSImageList.Instance.Icons.Images[CMSImageList.Instance.Client];
                    }
                } 
                else if( string.Compare( infoDes.ModelId, KnownDataDrivenEntities.DOCUMENT, true ) == 0 )
                {
                    _pictureBox.Image = CMSImageList.Instance.Icons.Images[CMS.Ui.Doc.Images.DocumentImageUtil.GetImageIndex( infoDes.Name )];
                }
                else if( string.Compare( infoDes.ModelId, KnownDataDrivenEntities.DOCUMENT_SHORTCUT, true ) == 0 )
                {
                    _pictureBox.Image = CMSImageList.Instance.Icons.Images[CMS.Ui.Doc.Images.DocumentImageUtil.GetShortcutImageIndex( infoDes.Name )];
                }
                else if( infoDes.ModelId == KnownDataDrivenEntities.CONTACT )
                {
                    _pictureBox.Image = CMSImageList.Instance.Icons.Images[CMSImageList.Instance.Contact];
                } 
                else if( DDMdlCache.Instance.GetModel( infoDes.ModelId ) != null )
                {
                    IDataDrivenModel mdl = DDMdlCache.Instance.GetModel( infoDes.ModelId );
                    string icon = mdl.Attributes.GetString( "icon" );
                    
                    if( !string.IsNullOrEmpty( icon ) )
                    {
                        _pictureBox.Image = CMSImageList.Instance.Icons.Images[CMSImageList.Instance.SnapInIcon( icon )];
                    }
                }
            }
            catch( System.Exception )
            {
 
            }   
        }
        #endregion

        #region Label construction for showing the search results in the multline label

        /// <summary>
        /// Created in the constructor rather than in InitializeComponent. Its starting position and
        /// the description's starting position are saved in the two fields below so that
        /// PopulatePath can restore them.
        /// </summary>
        LinkLabel _pathLabel = null;
        Point _originalPathLabelLocation = new Point( 0, 0 );
        Point _originalDesLabelLocation = new Point( 0, 0 );
        SearchResultOpenActionType actionType = SearchResultOpenActionType.CONFIGURED;
        private bool linkClickActionEnabled = true;

        public SearchResultsLabel()
        {
            // Must come first: it creates the name label, picture box and check box that the
            // following lines configure.
            InitializeComponent();
            CheckBoxes = false;
            this.AutoSize = true;

            _nameLabel.AutoSize = true;
            _nameLabel.Margin = new Padding( 0, 0, 0, 0 );
            _nameLabel.Text = string.Empty; 
            _nameLabel.Font = new Font( _nameLabel.Font.FontFamily, 10.0f );
            _pictureBox.Margin = new Padding( 0,0,0,0 );


            _pathLabel = new LinkLabel();
            // The path label starts half the name label's width to the right of the name label,
            // and 10 pixels below the name label's height.
            _pathLabel.Location = new Point( _nameLabel.Location.X + _nameLabel.Width / 2, _nameLabel.Height + 10 );
            _originalPathLabelLocation = _pathLabel.Location;
            _pathLabel.Width = this.Width;
            _pathLabel.LinkClicked += OnPathLinkClicked ;
            _pathLabel.AutoSize = true;
            
            // The description label is declared in the designer part but not created there, so it
            // is built and added here. Anything touching _descriptionLabel must run after this.
            this._descriptionLabel = new DevExpress.XtraEditors.LabelControl();
            this._descriptionLabel.Cursor = Cursors.Default;
            this._descriptionLabel.Margin = new Padding( 0, 0, 0, 0 );
            this._descriptionLabel.BackColor = _defaultColor;
            this._descriptionLabel.Font = new Font( _descriptionLabel.Font.FontFamily, 5.0f );
            this._descriptionLabel.Location = new Point( _pathLabel.Location.X, _pathLabel.Location.Y + _pathLabel.Height + 1 );
            _originalDesLabelLocation = _descriptionLabel.Location;
            // This 9pt font in the name label's family replaces the 5pt font set a few lines
            // above.
            this._descriptionLabel.Font = new Font( _nameLabel.Font.Name, 9.0f );
            this._descriptionLabel.Name = "DesLabel";
            this._descriptionLabel.Text = string.Empty;
            this._descriptionLabel.Width = this.Width - 2;
            this._descriptionLabel.Height = this.Height + 25;
            _descriptionLabel.UseMnemonic = false;
            this._descriptionLabel.Appearance.TextOptions.WordWrap = WordWrap.NoWrap;
             
            Controls.Add( _pathLabel );
            Controls.Add( this._descriptionLabel );
            // Double-click and mouse-up are wired on the control, the name label and the
            // description label. The path label gets only LinkClicked, so its right clicks are
            // handled by OnPathLinkClicked.
            this.DoubleClick += OnDoubleClick;
            this.MouseUp += OnMouseUp;
            this._descriptionLabel.MouseUp += OnMouseUp;
            this._nameLabel.MouseUp += OnMouseUp;
            this._nameLabel.DoubleClick += OnDoubleClick;
            this._nameLabel.LinkClicked += OnLinkClicked;
            this._nameLabel.UseMnemonic = false;
            this._descriptionLabel.DoubleClick += OnDoubleClick;
            // OnCheckChanged, in the designer part, reads SearchResult.InfoDes, so a result should
            // be set before the box can be toggled.
            this._checkBox.CheckedChanged += OnCheckChanged;
        }


        /// <summary>
        /// Sizes the sending RichTextBox to the rectangle its content asks for. Senders of any
        /// other type are ignored.
        /// </summary>
        private void OnDescriptionContentResized( object sender, ContentsResizedEventArgs e )
        {
            RichTextBox rtxtbox = sender as RichTextBox;
            if( rtxtbox != null )
            {
                rtxtbox.Size = new Size( e.NewRectangle.Width, e.NewRectangle.Height );
                rtxtbox.ClientSize = new Size( e.NewRectangle.Width, e.NewRectangle.Height );
            }
        }

        void PopulatePath( ISearchPath path )
        {
            // With no path text, the path label is hidden and the description moves up into its
            // place. Otherwise both labels go back to their saved starting positions.
            if( path == null || string.IsNullOrEmpty( path.DisplayPath ) )
            {
                this._descriptionLabel.Location = _originalPathLabelLocation;
                _pathLabel.Visible = false;
                _pathLabel.Text = string.Empty;
            } 
            else
            {
                _pathLabel.Text = path.DisplayPath;
                this._descriptionLabel.Location = _originalDesLabelLocation;
                _pathLabel.Location = _originalPathLabelLocation;

                _pathLabel.Visible = true;
            }

            // The links are rebuilt even when the label is hidden, as long as path itself is not
            // null.
            _pathLabel.Links.Clear();
            if( path == null )
            {
                return;
            }
            // Each part becomes a link over its own characters, and start skips one extra
            // character between parts. For example, parts of length 7 and 5 give links covering
            // 0–6 and 8–12. The link data carries the part so that OnPathLinkClicked can read it
            // back.
            int start = 0;
            foreach( ISearchPathPart part in path.Parts )
            {
                LinkLabel.Link link = new LinkLabel.Link( start, part.PartDisplayName.Length, part );
                this._pathLabel.Links.Add( link );
                start += part.PartDisplayName.Length + 1;
            }
        }
        #endregion
       
        #region OnPathLinkClicked
        /// <summary>
        /// A left click opens the part's descriptor. A right click shows that descriptor's menu one
        /// pixel right of the cursor. Parts without an Oid do nothing.
        /// </summary>
        void OnPathLinkClicked( object sender, LinkLabelLinkClickedEventArgs e )
        {
            try
            {
                if( _disableAllPopUpMenuOptions )
                {
                    return;
                }
                ISearchPathPart part = e.Link.LinkData as ISearchPathPart;
                if( part == null || part.Oid == null )
                {
                    return;
                }

                if( e.Button == MouseButtons.Left )
                {
                    PerformResultOpen( part.Oid );
                } 
                else if( e.Button == MouseButtons.Right )
                {
                    Point pt = new Point( MousePosition.X + 1, MousePosition.Y );
                    DisplayMenuCommands( this, pt, SearchUiController.GetMenuCommands( part.Oid ) );
                }
            }
            catch( Exception exception )
            {
                CMSLogger.Logger.Error( exception );
            }
        }
        #endregion

        #region PerformResultOpen
        /// <summary>
        /// The action and the open type are looked up by descriptor type. Folders and libraries
        /// always open at their location. Any other type falls back to the model of the oid
        /// passed in.
        /// </summary>
        void PerformResultOpen( IDDInfoDescriptor oid )
        {
            try
            {
                ISearchResultOpenAction openAction = null;
                // PROPERTIES is used only if no branch below sets a type. When no action is found
                // at all, nothing is executed.
                SearchResultOpenActionType openActionType = SearchResultOpenActionType.PROPERTIES;
                if( oid is ICaseInfoDescriptor )
                {
                    openAction = SearchResultOpenActionsManager.Instance.Action( DefaultInfoTypes.Instance.CaseType );
                    openActionType = SearchResultOpenActionsManager.Instance.GetActionType( DefaultInfoTypes.Instance.CaseType );
                } 
                else if( oid is IClientInfoDescriptor )
                {
                    openAction = SearchResultOpenActionsManager.Instance.Action( DefaultInfoTypes.Instance.ClientType );
                    openActionType = SearchResultOpenActionsManager.Instance.GetActionType( DefaultInfoTypes.Instance.ClientType );
                } 
                else if( oid is IDocumentInfoDescriptor )
                {
                    openAction = SearchResultOpenActionsManager.Instance.Action( DefaultInfoTypes.Instance.DocumentType );
                    openActionType = SearchResultOpenActionsManager.Instance.GetActionType( DefaultInfoTypes.Instance.DocumentType );
                } 
                else if( oid is IFolderInfoDescriptor )
                {
                    openAction = SearchResultOpenActionsManager.Instance.Action( "Document_Folder" );
                    openActionType = SearchResultOpenActionType.LOCATION;
                } 
                else if( oid is CMS.Business.DataDriven.Archive.IDocumentLibraryInfoDescriptor )
                {
                    openAction = SearchResultOpenActionsManager.Instance.Action( "LIBRARY" );
                    openActionType = SearchResultOpenActionType.LOCATION;
                } 
                else
                {
                    IDataDrivenModel mdl = DDMdlCache.Instance.GetModel( oid.ModelId );
                    if( mdl != null )
                    {
                        openAction = SearchResultOpenActionsManager.Instance.Action( mdl.ModelName );
                        openActionType = SearchResultOpenActionsManager.Instance.GetActionType( mdl.ModelName );
                    }
                }

                // Any fixed ActionType overrides the type chosen above, even the LOCATION type set
                // for folders and libraries.
                if( actionType != SearchResultOpenActionType.CONFIGURED )
                {
                    openActionType = ActionType;
                }


                if( openAction != null )
                {
                    openAction.Execute( oid, openActionType );
                }
            }
            catch( Exception error )
            {
                CMSLogger.Logger.Error( error );
                // Failures from lookup or execution are logged and reported to the user in a
                // warning box titled with the domain name.
                MessageBox.Show( "An error occurred opening this item", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Warning );
            }
        }
        #endregion

        #region INPUT HANDLERS
        /// <summary>
        /// Unlike the other input handlers, this one does not check DisableAllPopUpMenuOptions.
        /// Order matters: listeners hear of the click before the item opens, and the row is
        /// selected last, which also raises ResultSelectedEvent.
        /// </summary>
        void OnLinkClicked( object sender, LinkLabelLinkClickedEventArgs e )
        {
            if( _result == null || e.Button != MouseButtons.Left )
            {
                return;
            }

            if( null != LabelClicked )
            {
                LabelClicked( this._result.InfoDes );
            }

            if( linkClickActionEnabled )
            {
                PerformResultOpen( this._result.InfoDes );        
            }

            Selected = true;
        }

		/// <summary>
		/// When options are disabled, base.OnKeyUp is skipped too, so KeyUp subscribers are not
		/// notified either.
		/// </summary>
		protected override void OnKeyUp( KeyEventArgs e )
		{
            if( _disableAllPopUpMenuOptions )
            {
                return;
            }
            base.OnKeyUp( e );
            if( _result == null ) 
                return;
			if( Keys.Return == e.KeyCode )
			{
				PerformResultOpen( _result.InfoDes );
			}
			if( e.Control && e.Alt && e.KeyCode == Keys.I )
			{
				StringBuilder data = new StringBuilder();
				data.Append( _result.InfoDes.ID );
				data.Append( ":" );
				data.Append( _result.InfoDes.ModelId );
				MessageBox.Show( data.ToString(), DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk );
			}
		}

		/// <summary>
		/// Raises LabelDoubleClicked, opens the item, then selects the row. OnMouseUp ignores
		/// events whose click count is not 1, so a double click does not also toggle the selection.
		/// </summary>
		void OnDoubleClick( object sender, EventArgs e )
		{
            if( _disableAllPopUpMenuOptions )
            {
                return;
            }

            if( _result == null ) return;

            if( null != LabelDoubleClicked )
            {
                LabelDoubleClicked( this._result.InfoDes );
            }
			
            PerformResultOpen( _result.InfoDes );
            Selected = true;
        }

        void OnMouseUp( object sender, MouseEventArgs e )
        {
            if( _disableAllPopUpMenuOptions )
            {
                return;
            }

            if( _result == null || e.Clicks != 1)
                return;

            try
            {
                // A left click toggles the selection. A right click only ever selects, then shows
                // the menu at the cursor's screen position, worked out from the control that was
                // clicked.
                if( e.Button == MouseButtons.Left )
                {
                    Selected = !_selected;
                } 
                else if( e.Button == MouseButtons.Right )
                {
                    if( true != _selected )
                        Selected = true;

                    if( _result == null )
                        return;

                    Point pt = (sender as Control).PointToScreen( new Point( e.X, e.Y ) );
                    DisplayMenuCommands(sender as Control, pt, SearchUiController.GetMenuCommands( _result.InfoDes ) );
                }
            }
            catch( Exception exception )
            {
                CMSLogger.Logger.Error( exception );
            }
        }

        /// <summary>
        /// A new popup menu is built for each call from the command list passed in.
        /// </summary>
        void DisplayMenuCommands( Control control, Point point, List<ICMSMenuCommand> menuCommands )
        {
            PopupMenu menu = new PopupMenu();
            menu.MenuCommands.AddRange( menuCommands );
            menu.TrackPopup( control, point );
        }
        #endregion
    }

    /// <summary>
    /// Moves the vertical scroll bar to the left by adding WS_EX_LEFTSCROLLBAR to the window's
    /// extended style.
    /// </summary>
    public class TextBoxWithScrollLeft : RichTextBox
    {
        private const int GWL_EXSTYLE = -20;
        private const int WS_EX_LEFTSCROLLBAR = 0x00004000;
        [System.Runtime.InteropServices.DllImport( "user32", CharSet = System.Runtime.InteropServices.CharSet.Auto ) ]
        public static extern int GetWindowLong( IntPtr hWnd, int nIndex );
        [System.Runtime.InteropServices.DllImport( "user32" )]
        public static extern int SetWindowLong( IntPtr hWnd, int nIndex, int dwNewLong );

        protected override void OnHandleCreated( EventArgs e )
        {
            // The style is applied whenever a handle is created, so it survives if the handle is
            // recreated.
            base.OnHandleCreated( e );
            this.AdjustStyles();
        }
        private void AdjustStyles()
        {
            int dwExStyle = GetWindowLong( this.Handle, GWL_EXSTYLE );
            dwExStyle |= WS_EX_LEFTSCROLLBAR;
            SetWindowLong( this.Handle, GWL_EXSTYLE, dwExStyle );
        }
    }
}

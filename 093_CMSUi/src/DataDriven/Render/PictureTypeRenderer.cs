/*
 * Shows a picture inside a form field, with Add and Clear buttons that let the user load an image
 * file or remove it, and exposes the picture as JPEG-encoded bytes. Initialise reads the size mode
 * and the picture dimensions from the configuration attributes and resizes the panels to match.
 * Add and Clear both go through SetImage, which replaces the picture editor. They then re-run
 * SetLocations and raise ValueChanged. The Value getter re-encodes whatever image is currently
 * shown.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using CMS.Business.Domain;
using CMS.Business.Util;
using CMS.Ui.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace CMS.Ui.DataDriven.Render
{
	public class PictureTypeRenderer : ADefaultRenderer 
	{
		/// <summary>
		/// Configuration attribute keys read by Initialise.
		/// </summary>
		private static readonly string SIZE_MODE = "size.mode";
		private static readonly string PICTURE_WIDTH = "picture.width";
		private static readonly string PICTURE_HEIGHT = "picture.height";
		private System.Windows.Forms.Panel topPanel;
		private System.Windows.Forms.Panel valuePanel;
		private System.Windows.Forms.Panel fillPanel;
		private DevExpress.XtraEditors.PictureEdit pictureEdit;
		private System.Windows.Forms.Panel rightPanel;
		private System.Windows.Forms.Button addButton;
		private System.Windows.Forms.Button clearButton;
		/// <summary>
		/// Kept in a field so that each editor rebuilt by SetImage reuses the configured size mode.
		/// </summary>
		private PictureSizeMode sizeMode = PictureSizeMode.Zoom;
		
		private System.ComponentModel.IContainer components = null;

		protected delegate void ThreadSafeMethod( object[] args );

		public PictureTypeRenderer(): base() {
			InitializeComponent();
		}

		public override bool Initialise(Hashtable configAttributes) {
			if ( !base.Initialise( configAttributes ) ) {
				return false;
			}

			// The text must name a PictureSizeMode member, such as "Zoom", or Enum.Parse throws.
			if ( configAttributes.ContainsKey( SIZE_MODE ) && !string.IsNullOrEmpty( configAttributes[SIZE_MODE] as string ) ) {
				sizeMode = pictureEdit.Properties.SizeMode = ( PictureSizeMode ) Enum.Parse( typeof( PictureSizeMode ), ( string ) configAttributes[SIZE_MODE] );
			}

			// Defaults to the current panel size, so a missing or non-numeric height or width
			// leaves that dimension as it is.
			int height = fillPanel.Height;
			int width = fillPanel.Width;

			if ( configAttributes.ContainsKey( PICTURE_HEIGHT ) && !string.IsNullOrEmpty( configAttributes[PICTURE_HEIGHT] as string ) ) {
				try {
					height = Convert.ToInt32( configAttributes[PICTURE_HEIGHT] );
				} catch ( Exception ) { }
			}

			if ( configAttributes.ContainsKey( PICTURE_WIDTH ) && !string.IsNullOrEmpty( configAttributes[PICTURE_WIDTH] as string ) ) {
				try {
					width = Convert.ToInt32( configAttributes[PICTURE_WIDTH] );
				} catch ( Exception ) { }
			}

			// Only the height is copied to valuePanel; its width stays under the control of its
			// docking.
			if ( height != pictureEdit.Height || width != pictureEdit.Width ) {
				fillPanel.Size = new Size( width, height );
				valuePanel.Size = new Size( valuePanel.Width, height );
			}

			return true;
		}

		public override event System.EventHandler ValueChanged;

		/// <summary>
		/// The argument is not read; the event fires only while notifying changes and not in
		/// display-only mode.
		/// </summary>
		public void InvokeValueChanged( object many ) {
            if (notifyingChanges && !displayOnly && (ValueChanged != null))
                ValueChanged(this, EventArgs.Empty);
		}

		/// <summary>
		/// Display-only mode is the same thing as the button column being hidden.
		/// </summary>
		public override bool DisplayOnly {
			get {
				return !rightPanel.Visible;
			}
			set {
				rightPanel.Visible = !value;
			}
		}

		public override void SetValue( object value, bool notifyChanges ) {
		}

		public override object Value {
			get {
				// With no picture the value is an empty array, not null.
				if ( pictureEdit.Image == null ) {
					return new byte[0];
				}

				MemoryStream stream = new MemoryStream();
				// The image is re-encoded as JPEG whatever format the file had.
				pictureEdit.Image.Save( stream, ImageFormat.Jpeg );

				return stream.ToArray();
			}
			set {
				SetValue( value, true );
			}
		}

		public override object CopyValue {
			set {
				// A null copy leaves the current picture in place.
				if ( value != null ) {
					Value = value;
				}
			}
		}

		private void ThreadSafeSetImage( object[] args ) {
			// Passes the image only when there is exactly one argument and it is an Image;
			// otherwise it clears the picture.
			SetImage( ( args.Length == 1 && args[0] is Image ) ? args[0] as Image : null );
		}

		protected override Control getValueControl() {
			return valuePanel;
		}

		private void OnAddClicked( object sender, System.EventArgs e ) {
			// Double-clicking the picture also leads here, so this guard stops display-only fields
			// from opening the dialog.
			if ( DisplayOnly ) { return; }

			OpenFileDialog dialog = new OpenFileDialog();
			dialog.Title = string.Format( "{0} - Select Picture", DomainManager.Instance.Domain );
			dialog.Multiselect = false;
			dialog.CheckFileExists = true;
			dialog.CheckPathExists = true;
			dialog.Filter = "Image Files|*.jpg;*.gif;*.bmp;*.png;*.jpeg;*.tif;*.tiff|All Files|*.*";
			if ( dialog.ShowDialog() == DialogResult.Cancel ) {
				return;
			}

			try {
				SetImage( Image.FromFile( dialog.FileName ) );
			} catch ( Exception ex ) {
				CMSLogger.Logger.Error( ex );
				MessageBox.Show( string.Format( "The picture '{0}' could not be displayed", dialog.FileName ), DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk );
				return;
			}
			SetLocations( Width );
            // Raised whether or not notifyingChanges is set.
            if (ValueChanged != null) ValueChanged(this, EventArgs.Empty);
		}

		private void OnClearClicked( object sender, System.EventArgs e ) {
			SetImage( null );
			SetLocations( Width );
		    if (ValueChanged != null) ValueChanged(this, EventArgs.Empty);
		}

		private void SetImage( Image image ) {
			// The old image is disposed before the editor is discarded.
			if ( pictureEdit.Image != null ) {
				pictureEdit.Image.Dispose();
				pictureEdit.DoubleClick -= new System.EventHandler( this.OnAddClicked );
				pictureEdit.Image = null;
			}

			fillPanel.Controls.Clear();

			// A new editor replaces the old one in fillPanel rather than the image being swapped
			// in place.
			pictureEdit = new PictureEdit();
			pictureEdit.Dock = DockStyle.Fill;
			pictureEdit.Properties.SizeMode = sizeMode;
			fillPanel.Controls.Add( pictureEdit );

			pictureEdit.Image = image;
		}

		protected override void Dispose( bool disposing ) {
			if ( disposing && components != null ) {
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>

		private void InitializeComponent() {
            this.topPanel = new System.Windows.Forms.Panel();
            this.ddLabel = new System.Windows.Forms.Label();
            this.valuePanel = new System.Windows.Forms.Panel();
            this.fillPanel = new System.Windows.Forms.Panel();
            this.pictureEdit = new DevExpress.XtraEditors.PictureEdit();
            this.rightPanel = new System.Windows.Forms.Panel();
            this.addButton = new System.Windows.Forms.Button();
            this.clearButton = new System.Windows.Forms.Button();
            this.topPanel.SuspendLayout();
            this.valuePanel.SuspendLayout();
            this.fillPanel.SuspendLayout();
            this.rightPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // topPanel
            // 
            this.topPanel.Controls.Add(this.ddLabel);
            this.topPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.topPanel.Location = new System.Drawing.Point(0, 0);
            this.topPanel.Name = "topPanel";
            this.topPanel.Size = new System.Drawing.Size(516, 25);
            this.topPanel.TabIndex = 0;
            // 
            // label
            // 
            this.ddLabel.Location = new System.Drawing.Point(3, 2);
            this.ddLabel.Name = "ddLabel";
            this.ddLabel.Size = new System.Drawing.Size(100, 20);
            this.ddLabel.TabIndex = 0;
            this.ddLabel.Text = "This is the Label";
            this.ddLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // valuePanel
            // 
            this.valuePanel.Controls.Add(this.fillPanel);
            this.valuePanel.Controls.Add(this.rightPanel);
            this.valuePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.valuePanel.Location = new System.Drawing.Point(0, 25);
            this.valuePanel.Name = "valuePanel";
            this.valuePanel.Size = new System.Drawing.Size(516, 303);
            this.valuePanel.TabIndex = 1;
            // 
            // fillPanel
            // 
            this.fillPanel.Controls.Add(this.pictureEdit);
            this.fillPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fillPanel.Location = new System.Drawing.Point(0, 0);
            this.fillPanel.Name = "fillPanel";
            this.fillPanel.Size = new System.Drawing.Size(457, 303);
            this.fillPanel.TabIndex = 4;
            // 
            // pictureEdit
            // 
            this.pictureEdit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureEdit.Location = new System.Drawing.Point(0, 0);
            this.pictureEdit.Name = "pictureEdit";
            this.pictureEdit.Size = new System.Drawing.Size(457, 303);
            this.pictureEdit.TabIndex = 3;
            this.pictureEdit.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
            this.pictureEdit.DoubleClick += new System.EventHandler(this.OnAddClicked);
            // 
            // rightPanel
            // 
            this.rightPanel.Controls.Add(this.addButton);
            this.rightPanel.Controls.Add(this.clearButton);
            this.rightPanel.Dock = System.Windows.Forms.DockStyle.Right;
            this.rightPanel.Location = new System.Drawing.Point(457, 0);
            this.rightPanel.Name = "rightPanel";
            this.rightPanel.Size = new System.Drawing.Size(59, 303);
            this.rightPanel.TabIndex = 3;
            // 
            // addButton
            // 
            this.addButton.Location = new System.Drawing.Point(6, 6);
            this.addButton.Name = "addButton";
            this.addButton.Size = new System.Drawing.Size(50, 23);
            this.addButton.TabIndex = 0;
            this.addButton.Text = "Add";
            this.addButton.UseVisualStyleBackColor = true;
            this.addButton.Click += new System.EventHandler(this.OnAddClicked);
            // 
            // clearButton
            // 
            this.clearButton.Location = new System.Drawing.Point(6, 31);
            this.clearButton.Name = "clearButton";
            this.clearButton.Size = new System.Drawing.Size(50, 23);
            this.clearButton.TabIndex = 0;
            this.clearButton.Text = "Clear";
            this.clearButton.UseVisualStyleBackColor = true;
            this.clearButton.Click += new System.EventHandler(this.OnClearClicked);
            // 
            // Render
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.valuePanel);
            this.Controls.Add(this.topPanel);
            this.Name = "PictureTypeRenderer";
            this.Size = new System.Drawing.Size(516, 328);
            this.topPanel.ResumeLayout(false);
            this.valuePanel.ResumeLayout(false);
            this.fillPanel.ResumeLayout(false);
            this.rightPanel.ResumeLayout(false);
            this.ResumeLayout(false);

		}
	}
}

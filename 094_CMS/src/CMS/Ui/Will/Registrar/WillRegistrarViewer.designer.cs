namespace CMS.Ui.Will.Registrar
{
    partial class WillRegistrarViewer
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        protected System.ComponentModel.IContainer components = null;
        private CMS.Ui.Forms.PropertiesListView propertiesListView;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.ColumnHeader nameColumnHeader;
        private System.Windows.Forms.ColumnHeader valueColumnHeader;
        protected WillTreeView innerTreeView;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            if ( disposing )
            {
                if ( components != null )
                {
                    components.Dispose();
                }

                if ( willEventCookie != -1 ) CMS.Ui.Util.BusinessAdapter.Instance.Notification.Unregister( willEventCookie );
                if ( clientEventCookie != -1 ) CMS.Ui.Util.BusinessAdapter.Instance.Notification.Unregister( clientEventCookie );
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
            this.propertiesListView = new CMS.Ui.Forms.PropertiesListView();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.nameColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.valueColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.innerTreeView = new CMS.Ui.Will.Registrar.WillTreeView();
            this.SuspendLayout();
            // 
            // propertiesListView
            // 
            this.propertiesListView.Columns.AddRange( new System.Windows.Forms.ColumnHeader[] {
            this.nameColumnHeader,
            this.valueColumnHeader} );
            this.propertiesListView.FullRowSelect = true;
            this.propertiesListView.Location = new System.Drawing.Point( 0, 404 );
            this.propertiesListView.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.propertiesListView.GridLines = true;
            this.propertiesListView.Name = "propertiesListView";
            this.propertiesListView.Size = new System.Drawing.Size( 280, 100 );
            this.propertiesListView.TabIndex = 3;
            this.propertiesListView.View = System.Windows.Forms.View.Details;
            // 
            // nameColumnHeader
            // 
            this.nameColumnHeader.Text = "Name";
            this.nameColumnHeader.Width = 100;
            // 
            // valueColumnHeader
            // 
            this.valueColumnHeader.Text = "Value";
            this.valueColumnHeader.Width = -2;
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitter1.Location = new System.Drawing.Point( 0, 401 );
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size( 280, 3 );
            this.splitter1.TabIndex = 1;
            this.splitter1.TabStop = false;
            // 
            // innerTreeView
            // 
            this.innerTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.innerTreeView.ImageIndex = -1;
            this.innerTreeView.Location = new System.Drawing.Point( 0, 0 );
            this.innerTreeView.Name = "innerTreeView";
            this.innerTreeView.SelectedImageIndex = -1;
            this.innerTreeView.Size = new System.Drawing.Size( 10, 10 );
            this.innerTreeView.Sorted = true;
            this.innerTreeView.TabIndex = 2;
            // 
            // WillRegistrarViewer
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size( 5, 13 );
            this.ClientSize = new System.Drawing.Size( 280, 501 );
            this.Controls.Add( this.innerTreeView );
            this.Controls.Add( this.splitter1 );
            this.Controls.Add( this.propertiesListView );
            this.Name = "WillRegistrarViewer";
            this.Text = "CMS - Will Registry";
            this.ResumeLayout( false );

        }

        #endregion
    }
}

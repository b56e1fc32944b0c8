using System;
using CMS.Ui.Tools;
using CMS.Ui.Desktop;

namespace CMS.Ui.Forms.Navigator {
    /// <summary>Panel hosting the navigator control beneath a search box.</summary>
    public class NavigatorPanel : System.Windows.Forms.UserControl {

        /// <summary>
        /// Raises Search and ClearSearch, which are routed to a UiSearchEventHelper created in
        /// InitializeComponent.
        /// </summary>
        private SearchTextBox _searchTextBox;

        private NavigatorControl navControl = null;

        public NavigatorPanel(NavigatorControl navControl) {
            // Must be stored before InitializeComponent, which docks this control and adds it to
            // Controls.
            this.navControl = navControl;
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.SuspendLayout();


            //Navigator Control
            this.navControl.Dock = System.Windows.Forms.DockStyle.Fill;


            //Search Box
            _searchTextBox = new SearchTextBox();
            _searchTextBox.Dock = System.Windows.Forms.DockStyle.Top;
            _searchTextBox.Location = new System.Drawing.Point(0, 0);
            _searchTextBox.Name = "_searchTextBox";
            _searchTextBox.Size = new System.Drawing.Size(540, 23);
            _searchTextBox.TabIndex = 1;
            UiSearchEventHelper searchEventHelper = new UiSearchEventHelper(true, _searchTextBox);
            _searchTextBox.Search += new EventHandler(searchEventHelper.OnSearch);
            _searchTextBox.ClearSearch += new EventHandler(searchEventHelper.OnClearSearch);
            _searchTextBox.ShowOptions = true;


            //Panel
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.navControl);
            this.Controls.Add(this._searchTextBox);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    } // Class
} // Namespace

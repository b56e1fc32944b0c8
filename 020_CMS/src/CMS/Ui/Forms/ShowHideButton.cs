/*
 * Implements a button that flips a show/hide state on each click, switching the ImageList image
 * between index 0 and 1 and raising ShowClicked or HideClicked. Setting IsShowing in code raises
 * the same events, but setting the value it already has raises nothing.
 */
using System;
using System.ComponentModel;

namespace CMS.Ui.Forms
{
    public class ShowHideButton : System.Windows.Forms.Button
    {
        #region Events

        [field: NonSerialized]
        public event System.EventHandler ShowClicked;

        [field: NonSerialized]
        public event System.EventHandler HideClicked;
        #endregion

        #region property isshowing

        /// <summary>
        /// Setting this from code fires the same events as a click.
        /// </summary>
        public bool IsShowing
        {
            get
            {
                return isShowing;
            }
            set
            {
                if (isShowing == value)
                {
                    return;
                }

                isShowing = value;

                this.ImageIndex = isShowing ? 1 : 0;

                if (isShowing && ShowClicked != null)
                {
                    ShowClicked(this, EventArgs.Empty);
                }
                else if (!isShowing && HideClicked != null)
                {
                    HideClicked(this, EventArgs.Empty);
                }
            }
        }

        #endregion

        #region Member variables

        bool isShowing = false;

        private System.Windows.Forms.ImageList imageList;
        private System.ComponentModel.IContainer components = null;

        #endregion

        public ShowHideButton()
        {
            InitializeComponent();
            // IsShowing is set to false while the field is already false, so no event fires during
            // construction.
            CustomInitializeComponent();
         }

        private void CustomInitializeComponent()
        {
            this.Text = string.Empty;
            this.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.ImageList = this.imageList;
           
            IsShowing = false;
            this.ImageIndex = isShowing ? 1 : 0;
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            // base.OnClick runs first, so Click subscribers see the old state before ShowClicked
            // or HideClicked fires.
            IsShowing = !IsShowing;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code


        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ShowHideButton));
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.White;
            this.imageList.Images.SetKeyName(0, "RefineSearchShow.bmp");
            this.imageList.Images.SetKeyName(1, "RefineSearchHide.bmp");
            this.imageList.Images.SetKeyName(2, "Show");
            this.imageList.Images.SetKeyName(3, "Hide");
            this.ResumeLayout(false);
        }
        #endregion
    }
}

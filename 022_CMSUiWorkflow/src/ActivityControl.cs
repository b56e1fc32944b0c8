/*
 * Draws one workflow activity as a titled tile that the workflow designer places in its row.
 * Selection is tracked by which background image is showing, and the image loaded at construction
 * means unselected. A press on the tile or its label deselects every sibling tile, selects this
 * one and tells the designer. A right press also gives the designer the screen point and this
 * tile, so it can raise its popup.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CMS.Ui.Workflow
{
    public class ActivityControl : System.Windows.Forms.UserControl
    {
        Image normalImage = null;
        Image selectedImage = null;

        WorkflowDesigner designer = null;

        public bool Selected
        {
            get
            {
                // Reference comparison: any background other than the image captured in the
                // constructor counts as selected.
                return !(this.BackgroundImage == normalImage);
            }
            set
            {
                Image selected = normalImage;
                

                if (value)
                {
                    // The selected image is taken from a throwaway ActivitySelectedControl the
                    // first time any selection happens, then reused.
                    if(selectedImage == null)
                    {
                        ActivitySelectedControl control = new ActivitySelectedControl();
                        selectedImage = control.BackgroundImage;
                    }
                    selected = selectedImage;
                    // Only selecting notifies the designer; setting false leaves the designer's
                    // SelectedActivity as it was.
                    if (designer != null)
                        designer.SelectedActivity = this;
                }

                this.BackgroundImage = selected;

                titleLabel.Image = selected;
            }
        }

        string duration = string.Empty;
        public virtual string Duration
        {
            get
            {
                return duration;
            }
            set
            {
                duration = value;
            }
        }

        public override string Text
        {
            get
            {
                return titleLabel.Text;
            }
            set
            {
                titleLabel.Text = value;
            }
        }

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label titleLabel;

        public ActivityControl()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            // Must follow InitializeComponent so the resource background becomes the unselected
            // reference that Selected compares against.
            normalImage = this.BackgroundImage;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // The title label covers much of the tile, so presses on child controls are routed
            // here too; OnMouseDown covers the tile itself.
            foreach(System.Windows.Forms.Control c in this.Controls)
            {
                c.MouseDown += new MouseEventHandler(OnActivityMouseDown);
            }
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);

            // Assumes the tile already sits in a parent; clearing every sibling tile first keeps
            // at most one tile selected.
            foreach (System.Windows.Forms.Control c in this.Parent.Controls)
            {
                if(c is ActivityControl)
                {
                    (c as ActivityControl).Selected = false;
                }
            }

            this.Selected = true;
        }

        private void OnActivityMouseDown(object sender, MouseEventArgs e)
        {
            this.OnClick(new EventArgs());

            if (e.Button == MouseButtons.Right && Designer != null && sender is System.Windows.Forms.Control)
            {
                // The point is converted to screen space and must be stored before PopupActivity
                // is set, because that setter raises the popup using it.
                designer.PopupCoordinates = (sender as System.Windows.Forms.Control).PointToScreen(new System.Drawing.Point(e.X, e.Y));
                this.Designer.PopupActivity = this;
            }
        }

        public WorkflowDesigner Designer
        {
            get
            {
                return designer;
            }
            set
            {
                designer = value;
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            OnActivityMouseDown(this, e);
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

		#region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ActivityControl));
            this.titleLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // titleLabel
            // 
            this.titleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.titleLabel.Image = ((System.Drawing.Image)(resources.GetObject("titleLabel.Image")));
            this.titleLabel.Location = new System.Drawing.Point(15, 41);
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.Size = new System.Drawing.Size(109, 40);
            this.titleLabel.TabIndex = 1;
            this.titleLabel.Text = "Activity Name";
            this.titleLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.titleLabel.Click += new System.EventHandler(this.titleLabel_Click);
            // 
            // ActivityControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.Controls.Add(this.titleLabel);
            this.Name = "ActivityControl";
            this.Size = new System.Drawing.Size(136, 120);
            this.ResumeLayout(false);

        }
		#endregion

        private void titleLabel_Click(object sender, EventArgs e)
        {
            OnClick(e);
        }

    }
}

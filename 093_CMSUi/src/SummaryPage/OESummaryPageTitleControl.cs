using System.Drawing;
using System.Windows.Forms;

namespace CMS.Ui.SummaryPage
{
    /// <summary>
    /// This component provides a common title control to match with 
    /// Evolve Domino UI look feel
    /// </summary>
    public class OESummaryPageTitleControl : UserControl
    {
        #region Members

        /// <summary>
        /// Options button anchored bottom-right; the Options text is set in
        /// CustomInitializeComponent.
        /// </summary>
        private System.Windows.Forms.Button btnOptions;
        /// <summary>
        /// Panel docked to fill the control; it holds the title label and the Options button.
        /// </summary>
        private System.Windows.Forms.Panel pnlFill;
        /// <summary>
        /// Label at the top left of the panel that shows the title text.
        /// </summary>
        private System.Windows.Forms.Label lblTitleText;

        #endregion

        #region Properties

        /// <summary>
        /// Options button
        /// </summary>
        internal Button OptionsButton
        {
            // Exposed internally so the page that owns it can attach its click handler.
            get
            {
                return this.btnOptions;
            }
        }

        /// <summary>
        /// Display Panel
        /// </summary>
        internal Panel DisplayPanel
        {
            // Exposed internally so callers can reach the fill panel.
            get
            {
                return this.pnlFill;
            }
        }

        /// <summary>
        /// Title label
        /// </summary>
        internal Label TitleLabel
        {
            // Exposed internally so callers can set the title text.
            get
            {
                return this.lblTitleText;
            }
        }

        #endregion

        #region Constructor
        /// <summary>
        /// Default constructor
        /// </summary>
        public OESummaryPageTitleControl()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // Replaces the designer's placeholder button text.
            CustomInitializeComponent();
        }

        /// <summary>
        /// Custom component initializing
        /// </summary>
        private void CustomInitializeComponent()
        {
            this.btnOptions.Text = "Options";
        }
        #endregion

        #region Component Designer generated code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is never assigned in InitializeComponent, so only base.Dispose releases
            // the child controls.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			this.btnOptions = new System.Windows.Forms.Button();
			this.pnlFill = new System.Windows.Forms.Panel();
			this.lblTitleText = new System.Windows.Forms.Label();
			this.pnlFill.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnOptions
			// 
			this.btnOptions.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOptions.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnOptions.Location = new System.Drawing.Point(274, 79);
			this.btnOptions.Name = "btnOptions";
			this.btnOptions.Size = new System.Drawing.Size(75, 23);
			this.btnOptions.TabIndex = 0;
			this.btnOptions.Text = "button1";
			this.btnOptions.UseVisualStyleBackColor = true;
			// 
			// pnlFill
			// 
			this.pnlFill.Controls.Add(this.lblTitleText);
			this.pnlFill.Controls.Add(this.btnOptions);
			this.pnlFill.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlFill.Location = new System.Drawing.Point(0, 0);
			this.pnlFill.Name = "pnlFill";
			this.pnlFill.Size = new System.Drawing.Size(368, 115);
			this.pnlFill.TabIndex = 1;
			// 
			// lblTitleText
			// 
			this.lblTitleText.AutoSize = true;
			this.lblTitleText.Location = new System.Drawing.Point(17, 10);
			this.lblTitleText.Name = "lblTitleText";
			this.lblTitleText.Size = new System.Drawing.Size(35, 13);
			this.lblTitleText.TabIndex = 1;
			this.lblTitleText.Text = "label1";
			// 
			// OESummaryPageTitleControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.pnlFill);
			this.Name = "OESummaryPageTitleControl";
			this.Size = new System.Drawing.Size(368, 115);
			this.pnlFill.ResumeLayout(false);
			this.pnlFill.PerformLayout();
			this.ResumeLayout(false);

		}
        #endregion

        #endregion
    }
}

/*
 * Integer renderer built on StringTypeRenderer, reusing its textBox and currentEditValue. The box
 * is masked to at most ten digits and right-aligned, and values are converted to Int32 on the way
 * in and out.
 */
using System;
using System.ComponentModel;

namespace CMS.Ui.DataDriven.Render
{
    public class IntTypeRenderer : StringTypeRenderer
    {
		private System.ComponentModel.IContainer components = null;

        public IntTypeRenderer()
            : base()
        {
            this.InitializeComponent();
        }

        public override object Value
        {
            get
            {                
                // Convert.ToInt32 turns a null currentEditValue into 0.
                return Convert.ToInt32(this.currentEditValue);
            }
            set
            {
                if (value == null)
                {
                    return;
                }

                Int32 test = 0;
                // Values that Convert.ToInt32 cannot handle, such as "abc", are ignored and the
                // current number stays.
                try
                {
                    test = Convert.ToInt32(value);
                }
                catch (Exception)
                {
                    return;
                }

                // A value equal to the box's current number is not written again.
                if (test < Int32.MinValue || test > Int32.MaxValue ||
                    test == Convert.ToInt32(this.textBox.EditValue))
                {
                    return;
                }

                this.textBox.EditValue = this.currentEditValue = test;
            }
        }

        public override object CopyValue
        {
            set
            {
                // Copying goes through the same conversion and checks as the Value setter.
                this.Value = value;
            }
        }

		protected override void Dispose( bool disposing )
		{
			if( disposing && (this.components != null) )
			{
				this.components.Dispose();
			}
			base.Dispose( disposing );
		}

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // textBox
            // 
            this.textBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox.Location = new System.Drawing.Point(93, 4);
            this.textBox.Name = "textBox";
            this.textBox.Size = new System.Drawing.Size(414, 20);
            this.textBox.TabIndex = 1;
            this.textBox.EditValue = 0;
            this.textBox.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.textBox.Properties.Mask.EditMask = "##########";
            this.textBox.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.textBox.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.textBox.Text = "0";
            // 
            // IntTypeRenderer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "IntTypeRenderer";
            this.Size = new System.Drawing.Size(516, 28);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

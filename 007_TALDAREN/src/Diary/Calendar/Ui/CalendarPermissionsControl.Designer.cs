namespace CMS.Diary.Calendar.Ui
{
    partial class CalendarPermissionsControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this._lblName = new System.Windows.Forms.Label();
            this._lblPermissions = new System.Windows.Forms.Label();
            this._lblRemove = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // _lblName
            // 
            this._lblName.AutoSize = true;
            this._lblName.Location = new System.Drawing.Point(21, 0);
            this._lblName.Name = "label1";
            this._lblName.Size = new System.Drawing.Size(35, 13);
            this._lblName.TabIndex = 0;
            this._lblName.Text = "Name";
            // 
            // _lblPermissions
            // 
            this._lblPermissions.AutoSize = true;
            this._lblPermissions.Location = new System.Drawing.Point(158, 0);
            this._lblPermissions.Name = "label2";
            this._lblPermissions.Size = new System.Drawing.Size(62, 13);
            this._lblPermissions.TabIndex = 1;
            this._lblPermissions.Text = "Permissions";
            // 
            // _lblRemove
            // 
            this._lblRemove.AutoSize = true;
            this._lblRemove.Location = new System.Drawing.Point(325, 0);
            this._lblRemove.Name = "label3";
            this._lblRemove.Size = new System.Drawing.Size(47, 13);
            this._lblRemove.TabIndex = 2;
            this._lblRemove.Text = "Remove";
            // 
            // CalendarPermissionsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._lblRemove);
            this.Controls.Add(this._lblPermissions);
            this.Controls.Add(this._lblName);
            this.Name = "CalendarPermissionsControl";
            this.Size = new System.Drawing.Size(408, 56);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

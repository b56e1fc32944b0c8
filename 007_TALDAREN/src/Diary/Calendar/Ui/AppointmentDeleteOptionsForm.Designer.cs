using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CMS.Diary.Calendar.Ui
{
    partial class AppointmentDeleteOptionsForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AppointmentDeleteOptionsForm));
            _gbDeleteOptions = new System.Windows.Forms.GroupBox();
            _rdoDoNotDelete = new System.Windows.Forms.RadioButton();
            _rdoCreateStandalone = new System.Windows.Forms.RadioButton();
            _rdoDeleteExceptions = new System.Windows.Forms.RadioButton();
            _lblDeleteOptions = new System.Windows.Forms.Label();
            _btnOK = new System.Windows.Forms.Button();
            _gbDeleteOptions.SuspendLayout();
            this.SuspendLayout();
            // 
            // _gbDeleteOptions
            // 
            _gbDeleteOptions.Controls.Add(_rdoDoNotDelete);
            _gbDeleteOptions.Controls.Add(_rdoCreateStandalone);
            _gbDeleteOptions.Controls.Add(_rdoDeleteExceptions);
            _gbDeleteOptions.Location = new System.Drawing.Point(13, 39);
            _gbDeleteOptions.Name = "_gbDeleteOptions";
            _gbDeleteOptions.Size = new System.Drawing.Size(594, 96);
            _gbDeleteOptions.TabIndex = 0;
            _gbDeleteOptions.TabStop = false;
            _gbDeleteOptions.Text = "Delete Options";
            // 
            // _rdoDoNotDelete
            // 
            _rdoDoNotDelete.AutoSize = true;
            _rdoDoNotDelete.Location = new System.Drawing.Point(23, 65);
            _rdoDoNotDelete.Name = "_rdoDoNotDelete";
            _rdoDoNotDelete.Size = new System.Drawing.Size(168, 17);
            _rdoDoNotDelete.TabIndex = 2;
            _rdoDoNotDelete.TabStop = true;
            _rdoDoNotDelete.Text = "Do not delete the appointment";
            _rdoDoNotDelete.UseVisualStyleBackColor = true;
            // 
            // _rdoCreateStandalone
            // 
            _rdoCreateStandalone.AutoSize = true;
            _rdoCreateStandalone.Location = new System.Drawing.Point(23, 42);
            _rdoCreateStandalone.Name = "_rdoCreateStandalone";
            _rdoCreateStandalone.Size = new System.Drawing.Size(246, 17);
            _rdoCreateStandalone.TabIndex = 1;
            _rdoCreateStandalone.TabStop = true;
            _rdoCreateStandalone.Text = "Create standalone appointments for exceptions";
            _rdoCreateStandalone.UseVisualStyleBackColor = true;
            // 
            // _rdoDeleteExceptions
            // 
            _rdoDeleteExceptions.AutoSize = true;
            _rdoDeleteExceptions.Location = new System.Drawing.Point(23, 19);
            _rdoDeleteExceptions.Name = "_rdoDeleteExceptions";
            _rdoDeleteExceptions.Size = new System.Drawing.Size(110, 17);
            _rdoDeleteExceptions.TabIndex = 0;
            _rdoDeleteExceptions.TabStop = true;
            _rdoDeleteExceptions.Text = "Delete exceptions";
            _rdoDeleteExceptions.UseVisualStyleBackColor = true;
            // 
            // _lblDeleteOptions
            // 
            _lblDeleteOptions.AutoSize = true;
            _lblDeleteOptions.Location = new System.Drawing.Point(22, 9);
            _lblDeleteOptions.Name = "_lblDeleteOptions";
            _lblDeleteOptions.Size = new System.Drawing.Size(35, 13);
            _lblDeleteOptions.TabIndex = 1;
            _lblDeleteOptions.Text = "label1";
            // 
            // _btnOK
            // 
            _btnOK.Location = new System.Drawing.Point(532, 148);
            _btnOK.Name = "_btnOK";
            _btnOK.Size = new System.Drawing.Size(75, 23);
            _btnOK.TabIndex = 2;
            _btnOK.Text = "OK";
            _btnOK.UseVisualStyleBackColor = true;
            // 
            // AppointmentDeleteOptionsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(619, 183);
            this.Controls.Add(_btnOK);
            this.Controls.Add(_lblDeleteOptions);
            this.Controls.Add(_gbDeleteOptions);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "AppointmentDeleteOptionsForm";
            this.Text = "Appointment Delete Options";
            _gbDeleteOptions.ResumeLayout(false);
            _gbDeleteOptions.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private GroupBox _gbDeleteOptions;
        private RadioButton _rdoDoNotDelete;
        private RadioButton _rdoCreateStandalone;
        private RadioButton _rdoDeleteExceptions;
        private Label _lblDeleteOptions;
        private Button _btnOK;
    }
}

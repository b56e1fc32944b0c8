using System.Drawing;
using System.Windows.Forms;
namespace CMS.Ui.Forms
{
    partial class TagFormatOptionsPanel
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.boldButton = new System.Windows.Forms.CheckBox();
            this.italicButton = new System.Windows.Forms.CheckBox();
            this.underlineButton = new System.Windows.Forms.CheckBox();
            this.strikeButton = new System.Windows.Forms.CheckBox();
            this.mandatoryButton = new System.Windows.Forms.CheckBox();
            this.ifButton = new System.Windows.Forms.CheckBox();
            this.choiceButton = new System.Windows.Forms.CheckBox();
            this.foreachButton = new System.Windows.Forms.CheckBox();
            this.tableButton = new System.Windows.Forms.CheckBox();
            this.andButton = new System.Windows.Forms.CheckBox();
            this.orButton = new System.Windows.Forms.CheckBox();
            this.whenButton = new System.Windows.Forms.CheckBox();
            this.sumButton = new System.Windows.Forms.CheckBox();
            this.questionButton = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // boldButton
            // 
            this.boldButton.Appearance = System.Windows.Forms.Appearance.Button;
            this.boldButton.Font = new System.Drawing.Font("Cambria", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.boldButton.Location = new System.Drawing.Point(0, 0);
            this.boldButton.Name = "boldButton";
            this.boldButton.Size = new System.Drawing.Size(24, 24);
            this.boldButton.TabIndex = 0;
            this.boldButton.Tag = "b";
            this.boldButton.Text = "B";
            this.boldButton.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.boldButton.UseVisualStyleBackColor = true;
            // 
            // italicButton
            // 
            this.italicButton.Appearance = System.Windows.Forms.Appearance.Button;
            this.italicButton.BackColor = System.Drawing.SystemColors.Control;
            this.italicButton.Font = new System.Drawing.Font("Cambria", 9.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.italicButton.Location = new System.Drawing.Point(23, 0);
            this.italicButton.Name = "italicButton";
            this.italicButton.Size = new System.Drawing.Size(24, 24);
            this.italicButton.TabIndex = 1;
            this.italicButton.Tag = "i";
            this.italicButton.Text = "I";
            this.italicButton.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.italicButton.UseVisualStyleBackColor = true;
            // 
            // underlineButton
            // 
            this.underlineButton.Appearance = System.Windows.Forms.Appearance.Button;
            this.underlineButton.BackColor = System.Drawing.SystemColors.Control;
            this.underlineButton.Font = new System.Drawing.Font("Cambria", 9.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.underlineButton.Location = new System.Drawing.Point(46, 0);
            this.underlineButton.Name = "underlineButton";
            this.underlineButton.Size = new System.Drawing.Size(24, 24);
            this.underlineButton.TabIndex = 2;
            this.underlineButton.Tag = "u";
            this.underlineButton.Text = "U";
            this.underlineButton.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.underlineButton.UseVisualStyleBackColor = true;
            // 
            // strikeButton
            // 
            this.strikeButton.Appearance = System.Windows.Forms.Appearance.Button;
            this.strikeButton.BackColor = System.Drawing.SystemColors.Control;
            this.strikeButton.Font = new System.Drawing.Font("Cambria", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline | System.Drawing.FontStyle.Strikeout))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.strikeButton.Location = new System.Drawing.Point(69, 0);
            this.strikeButton.Name = "strikeButton";
            this.strikeButton.Size = new System.Drawing.Size(32, 24);
            this.strikeButton.TabIndex = 3;
            this.strikeButton.Tag = "s";
            this.strikeButton.Text = "abc";
            this.strikeButton.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.strikeButton.UseVisualStyleBackColor = true;
            // 
            // mandatoryButton
            // 
            this.mandatoryButton.Appearance = System.Windows.Forms.Appearance.Button;
            this.mandatoryButton.Font = new System.Drawing.Font("Cambria", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mandatoryButton.Location = new System.Drawing.Point(100, 0);
            this.mandatoryButton.Name = "mandatoryButton";
            this.mandatoryButton.Size = new System.Drawing.Size(24, 24);
            this.mandatoryButton.TabIndex = 4;
            this.mandatoryButton.Tag = "m";
            this.mandatoryButton.Text = "M";
            this.mandatoryButton.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.mandatoryButton.UseVisualStyleBackColor = true;
            // 
            // ifButton
            // 
            this.ifButton.Appearance = System.Windows.Forms.Appearance.Button;
            this.ifButton.Font = new System.Drawing.Font("Cambria", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ifButton.Location = new System.Drawing.Point(163, 0);
            this.ifButton.Name = "ifButton";
            this.ifButton.Size = new System.Drawing.Size(24, 24);
            this.ifButton.TabIndex = 6;
            this.ifButton.Tag = "m";
            this.ifButton.Text = "if";
            this.ifButton.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.ifButton.UseVisualStyleBackColor = true;
            // 
            // choiceButton
            // 
            this.choiceButton.Appearance = System.Windows.Forms.Appearance.Button;
            this.choiceButton.Font = new System.Drawing.Font("Cambria", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.choiceButton.Location = new System.Drawing.Point(186, 0);
            this.choiceButton.Name = "choiceButton";
            this.choiceButton.Size = new System.Drawing.Size(53, 24);
            this.choiceButton.TabIndex = 7;
            this.choiceButton.Tag = "m";
            this.choiceButton.Text = "choice";
            this.choiceButton.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.choiceButton.UseVisualStyleBackColor = true;
            // 
            // foreachButton
            // 
            this.foreachButton.Appearance = System.Windows.Forms.Appearance.Button;
            this.foreachButton.Font = new System.Drawing.Font("Cambria", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.foreachButton.Location = new System.Drawing.Point(353, 0);
            this.foreachButton.Name = "foreachButton";
            this.foreachButton.Size = new System.Drawing.Size(61, 24);
            this.foreachButton.TabIndex = 10;
            this.foreachButton.Tag = "m";
            this.foreachButton.Text = "foreach";
            this.foreachButton.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.foreachButton.UseVisualStyleBackColor = true;
            // 
            // tableButton
            // 
            this.tableButton.Appearance = System.Windows.Forms.Appearance.Button;
            this.tableButton.Font = new System.Drawing.Font("Cambria", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tableButton.Location = new System.Drawing.Point(413, 0);
            this.tableButton.Name = "tableButton";
            this.tableButton.Size = new System.Drawing.Size(50, 24);
            this.tableButton.TabIndex = 11;
            this.tableButton.Tag = "m";
            this.tableButton.Text = "Table";
            this.tableButton.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.tableButton.UseVisualStyleBackColor = true;
            // 
            // andButton
            // 
            this.andButton.Appearance = System.Windows.Forms.Appearance.Button;
            this.andButton.BackColor = System.Drawing.SystemColors.Control;
            this.andButton.Font = new System.Drawing.Font("Cambria", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.andButton.Location = new System.Drawing.Point(462, 0);
            this.andButton.Name = "andButton";
            this.andButton.Size = new System.Drawing.Size(39, 24);
            this.andButton.TabIndex = 12;
            this.andButton.Tag = "u";
            this.andButton.Text = "And";
            this.andButton.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.andButton.UseVisualStyleBackColor = true;
            // 
            // orButton
            // 
            this.orButton.Appearance = System.Windows.Forms.Appearance.Button;
            this.orButton.BackColor = System.Drawing.SystemColors.Control;
            this.orButton.Font = new System.Drawing.Font("Cambria", 9.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.orButton.Location = new System.Drawing.Point(500, 0);
            this.orButton.Name = "orButton";
            this.orButton.Size = new System.Drawing.Size(30, 24);
            this.orButton.TabIndex = 13;
            this.orButton.Tag = "";
            this.orButton.Text = "Or";
            this.orButton.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.orButton.UseVisualStyleBackColor = true;
            // 
            // whenButton
            // 
            this.whenButton.Appearance = System.Windows.Forms.Appearance.Button;
            this.whenButton.Font = new System.Drawing.Font("Cambria", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.whenButton.Location = new System.Drawing.Point(306, 0);
            this.whenButton.Name = "whenButton";
            this.whenButton.Size = new System.Drawing.Size(48, 24);
            this.whenButton.TabIndex = 9;
            this.whenButton.Tag = "";
            this.whenButton.Text = "when";
            this.whenButton.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.whenButton.UseVisualStyleBackColor = true;
            // 
            // sumButton
            // 
            this.sumButton.Appearance = System.Windows.Forms.Appearance.Button;
            this.sumButton.Font = new System.Drawing.Font("Cambria", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sumButton.Location = new System.Drawing.Point(123, 0);
            this.sumButton.Name = "sumButton";
            this.sumButton.Size = new System.Drawing.Size(41, 24);
            this.sumButton.TabIndex = 5;
            this.sumButton.Tag = "";
            this.sumButton.Text = "sum";
            this.sumButton.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.sumButton.UseVisualStyleBackColor = true;
            // 
            // questionButton
            // 
            this.questionButton.Appearance = System.Windows.Forms.Appearance.Button;
            this.questionButton.Font = new System.Drawing.Font("Cambria", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.questionButton.Location = new System.Drawing.Point(238, 0);
            this.questionButton.Name = "questionButton";
            this.questionButton.Size = new System.Drawing.Size(69, 24);
            this.questionButton.TabIndex = 8;
            this.questionButton.Tag = "m";
            this.questionButton.Text = "question";
            this.questionButton.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.questionButton.UseVisualStyleBackColor = true;
            // 
            // TagFormatOptionsPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.questionButton);
            this.Controls.Add(this.sumButton);
            this.Controls.Add(this.whenButton);
            this.Controls.Add(this.orButton);
            this.Controls.Add(this.andButton);
            this.Controls.Add(this.tableButton);
            this.Controls.Add(this.foreachButton);
            this.Controls.Add(this.choiceButton);
            this.Controls.Add(this.ifButton);
            this.Controls.Add(this.mandatoryButton);
            this.Controls.Add(this.strikeButton);
            this.Controls.Add(this.underlineButton);
            this.Controls.Add(this.italicButton);
            this.Controls.Add(this.boldButton);
            this.MinimumSize = this.Size;
            this.Name = "TagFormatOptionsPanel";
            this.Size = new System.Drawing.Size(531, 150);
            this.ResumeLayout(false);
        }

        #endregion

        private CheckBox boldButton;
        private CheckBox italicButton;
        private CheckBox underlineButton;
        private CheckBox strikeButton;
        private CheckBox mandatoryButton;
        private CheckBox ifButton;
        private CheckBox choiceButton;
        private CheckBox foreachButton;
        private CheckBox tableButton;
        private CheckBox andButton;
        private CheckBox orButton;
        private CheckBox whenButton;
        private CheckBox sumButton;
        private CheckBox questionButton;

    }
}

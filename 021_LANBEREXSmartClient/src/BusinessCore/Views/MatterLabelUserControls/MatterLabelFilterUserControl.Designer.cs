namespace LANBEREX.SmartClient.BusinessCore.Views.MatterLabelUserControls
{
    partial class MatterLabelFilterUserControl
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
            this.matterLabelIncludesFilterComponent = new LANBEREX.SmartClient.BusinessCore.Views.MatterLabelUserControls.MatterLabelFilterComponent("Matter Labels (Inc.)");
            this.matterLabelExcludesFilterComponent = new LANBEREX.SmartClient.BusinessCore.Views.MatterLabelUserControls.MatterLabelFilterComponent("Matter Labels (Excl.)");
            this.SuspendLayout();
            // 
            // matterLabelIncludesFilterComponent
            // 
            this.matterLabelIncludesFilterComponent.LabelSelectionChangedHandler = null;
            this.matterLabelIncludesFilterComponent.Location = new System.Drawing.Point(4, 4);
            this.matterLabelIncludesFilterComponent.Name = "matterLabelIncludesFilterComponent";
            this.matterLabelIncludesFilterComponent.Size = new System.Drawing.Size(361, 25);
            this.matterLabelIncludesFilterComponent.TabIndex = 0;
            // 
            // matterLabelExcludesFilterComponent
            // 
            this.matterLabelExcludesFilterComponent.LabelSelectionChangedHandler = null;
            this.matterLabelExcludesFilterComponent.Location = new System.Drawing.Point(4, 30);
            this.matterLabelExcludesFilterComponent.Name = "matterLabelExcludesFilterComponent";
            this.matterLabelExcludesFilterComponent.Size = new System.Drawing.Size(361, 24);
            this.matterLabelExcludesFilterComponent.TabIndex = 1;
            // 
            // MatterLabelFilterUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.matterLabelExcludesFilterComponent);
            this.Controls.Add(this.matterLabelIncludesFilterComponent);
            this.Name = "MatterLabelFilterUserControl";
            this.Size = new System.Drawing.Size(355, 60);
            this.ResumeLayout(false);

        }

        #endregion

        private MatterLabelFilterComponent matterLabelIncludesFilterComponent;
        private MatterLabelFilterComponent matterLabelExcludesFilterComponent;
    }
}

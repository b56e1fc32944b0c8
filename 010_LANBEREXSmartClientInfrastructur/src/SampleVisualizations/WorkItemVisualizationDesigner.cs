/*
 * Designer half of WorkItemVisualization: it places the WorkItem tree and the property grid in the
 * two panels of a split container, wires the tree's AfterSelect handler, and disposes designer
 * components along with the control.
 */
namespace SampleVisualizations
{
    partial class WorkItemVisualization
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
            // components stays null unless the designer adds container-owned components, hence the
            // check.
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
            this.workItemTree = new System.Windows.Forms.TreeView();
            this.splitter = new System.Windows.Forms.SplitContainer();
            this.propertyGrid1 = new System.Windows.Forms.PropertyGrid();
            this.splitter.Panel1.SuspendLayout();
            this.splitter.Panel2.SuspendLayout();
            this.splitter.SuspendLayout();
            this.SuspendLayout();
            // 
            // workItemTree
            // 
            this.workItemTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.workItemTree.Location = new System.Drawing.Point(0, 0);
            this.workItemTree.Name = "workItemTree";
            this.workItemTree.Size = new System.Drawing.Size(349, 453);
            this.workItemTree.TabIndex = 0;
            this.workItemTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.workItemTree_AfterSelect);
            // 
            // splitter
            // 
            this.splitter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitter.Location = new System.Drawing.Point(0, 0);
            this.splitter.Name = "splitter";
            // 
            // splitter.Panel1
            // 
            this.splitter.Panel1.Controls.Add(this.workItemTree);
            // 
            // splitter.Panel2
            // 
            this.splitter.Panel2.Controls.Add(this.propertyGrid1);
            this.splitter.Size = new System.Drawing.Size(535, 453);
            this.splitter.SplitterDistance = 349;
            this.splitter.TabIndex = 1;
            // 
            // propertyGrid1
            // 
            this.propertyGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyGrid1.Location = new System.Drawing.Point(0, 0);
            this.propertyGrid1.Name = "propertyGrid1";
            this.propertyGrid1.Size = new System.Drawing.Size(182, 453);
            this.propertyGrid1.TabIndex = 0;
            // 
            // WorkItemVisualization
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.splitter);
            this.Margin = new System.Windows.Forms.Padding(8);
            this.Name = "WorkItemVisualization";
            this.Size = new System.Drawing.Size(535, 453);
            this.splitter.Panel1.ResumeLayout(false);
            this.splitter.Panel2.ResumeLayout(false);
            this.splitter.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Filled and read by the other half of this partial class.
        /// </summary>
        private System.Windows.Forms.TreeView workItemTree;
        private System.Windows.Forms.SplitContainer splitter;
        private System.Windows.Forms.PropertyGrid propertyGrid1;
    }
}

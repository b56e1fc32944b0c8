/*
 * Dialog for creating a dashboard page: the user types a page name and ticks widgets in a
 * two-level tree grouped by category. The constructor builds the tree from the widget plugins
 * supported for the logged-on user, and each widget node carries its plugin in Tag. Once the
 * dialog returns OK, the caller reads PageName and CheckedWidgets; OK is reached only with a
 * non-empty name.
 */
using CMS.Business.Domain;
using CMS.Business.Plugin;
using CMS.Business.Util;
using CMS.Ui.Util;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Forms;

namespace CMS.Dashboard.Ui
{
    public class DashboardNewPageForm : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label lblPageName;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnSave;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Returns the raw text box text without trimming; only emptiness is checked before OK.
        /// </summary>
        public String PageName
        {
            get
            {
                return textBox1.Text;
            }
        }

        /// <summary>
        /// Collects ticked widget nodes under every category node, in tree order; a category node's
        /// own check state is never read.
        /// </summary>
        public List<IDashboardWidget> CheckedWidgets
        {
            get
            {
                var l = new List<IDashboardWidget>();
                foreach (TreeListNode node in treeView.Nodes)
                {
                    foreach (TreeListNode child in node.Nodes)
                    {
                        if (child.Checked == false)
                        {
                            continue;
                        }
                        l.Add(child.Tag as IDashboardWidget);
                    }                    
                }
                return l;
            }
        }

        TreeList treeView = null;

        public DashboardNewPageForm()
        {
            // Must run first, because the panel and buttons used below are created there.
            InitializeComponent();

            treeView = new TreeList();
            treeView.OptionsMenu.EnableNodeMenu = false;
            treeView.OptionsView.ShowColumns = false;
            treeView.OptionsView.ShowHorzLines = false;
            treeView.OptionsView.ShowVertLines = false;
            treeView.OptionsView.ShowIndicator = false;
            treeView.OptionsView.ShowCheckBoxes = true;
            treeView.Dock = DockStyle.Fill;
            panel1.Controls.Add(treeView);

            // The single column's FieldName matches the Name value set on each node below.
            var col = treeView.Columns.Add();
            col.Visible = true;
            col.OptionsColumn.AllowEdit = false;
            col.Caption = "Name";
            col.FieldName = "Name";

            btnClose.Click += OnCancelClick;
            btnSave.Click += OnSaveClick;

            PluginManager pluginManager = new PluginManager();
            pluginManager.InterfacePlugin = true;
            pluginManager.PluginType = typeof(IDashboardWidget);
            List<IDashboardWidget> plugins = pluginManager.GetPlugins().Cast<IDashboardWidget>().
                Where(w => w.IsSupported(Authentication.Instance.LoggedOnUser)).
                ToList();

            //Hierarchify
            var dict =  plugins.GroupBy(x => x.Category).ToDictionary(x => x.Key, x => x.ToList());


            // Plugins are grouped by Category, so each category becomes a parent node with its
            // widgets as children.
            foreach(var pair in dict)
            {
                var n = treeView.AppendNode(pair.Key, null);
                n.SetValue("Name", pair.Key);

                foreach(var child in pair.Value)
                {
                    // The widget plugin is both the node data and its Tag, which CheckedWidgets
                    // reads back.
                    var c = treeView.AppendNode(child, n);
                    c.SetValue("Name", child.Name);
                    c.Tag = child;
                }
            }

            treeView.ExpandAll();
        }

        /// <summary>
        /// An empty name keeps the dialog open with a warning; any other text, including only
        /// spaces, closes it with OK.
        /// </summary>
        private void OnSaveClick(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(textBox1.Text))
            {
                MessageBox.Show("Please enter a page name", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                return;
            }

            this.DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Closing with Cancel makes the caller discard the dialog's input.
        /// </summary>
        private void OnCancelClick(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            Close();
        }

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DashboardNewPageForm));
            this.lblPageName = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblPageName
            // 
            this.lblPageName.AutoSize = true;
            this.lblPageName.Location = new System.Drawing.Point(13, 13);
            this.lblPageName.Name = "lblPageName";
            this.lblPageName.Size = new System.Drawing.Size(63, 13);
            this.lblPageName.TabIndex = 0;
            this.lblPageName.Text = "Page Name";
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(94, 10);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(319, 20);
            this.textBox1.TabIndex = 1;
            // 
            // panel1
            // 
            this.panel1.Location = new System.Drawing.Point(4, 41);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(409, 199);
            this.panel1.TabIndex = 2;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.Location = new System.Drawing.Point(338, 246);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 3;
            this.btnClose.Text = "Cancel";
            this.btnClose.UseVisualStyleBackColor = true;
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSave.Location = new System.Drawing.Point(257, 246);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 4;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = true;
            // 
            // DashboardNewPageForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(423, 278);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.lblPageName);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "DashboardNewPageMenuCommand";
            this.Text = "New Page";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}

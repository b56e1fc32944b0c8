/*
 * Edits the charts of a report in a dialog. Setting Report builds a column list and a model
 * attribute tree for a ReportChartListView docked in the form, then loads the report's charts into
 * it. The Save button stays disabled until the chart list raises ChartChanged. Reading Report
 * copies the edited charts back, sorts each chart's columns, and ties hidden chart columns to the
 * report's own columns, adding any the report lacks. Report must be set before it is read, since
 * the getter works on the stored report.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CMS.Business.Reports;

namespace CMS.Ui.Reports.Forms
{
    public class ReportGraphBuilderForm : Form
    {
        private IReportInfo reportInfo = null;
        public IReportInfo Report
        {
            get
            {
                reportInfo.Charts = reportChartListView.Charts;
                foreach (IReportChart chart in reportInfo.Charts)
                {
                    // Sorting with ReportColumnComparer happens before the loop, so the
                    // replacements below keep the sorted positions.
                    chart.Columns.Sort(new ReportColumnComparer());
                    for (int i = 0; i < chart.Columns.Count; i++)
                    {
                        IReportColumn column = chart.Columns[i];
                        // For each hidden chart column, the report's columns are searched for a
                        // non-empty Attribute equal to it, ignoring case. A match replaces the
                        // chart entry so both lists share one object; otherwise the hidden column
                        // is appended to the report's columns. For example, a hidden column on
                        // "amount" is swapped for a report column on "Amount".
                        if (column.IsHidden)
                        {
                            bool found = false;
                            foreach (IReportColumn refColumn in reportInfo.Columns)
                            {
                                if (!string.IsNullOrEmpty(refColumn.Attribute) && String.Compare(refColumn.Attribute, column.Attribute, true) == 0)
                                {
                                    chart.Columns[i] = refColumn;
                                    found = true;
                                    break;
                                }
                            }
                            if (!found)
                                reportInfo.Columns.Add(column);
                        }
                    }
                }
                return reportInfo;
            }
            set
            {
                reportInfo = value;

                // This column list is not added to the form's controls; it only carries the
                // report's columns to the chart list view. Setting its Columns also sorts
                // reportInfo.Columns in place.
                ReportColumnIndexListView reportColumns = new ReportColumnIndexListView();
                reportChartListView.ReportColumns = reportColumns;
                reportColumns.Columns = reportInfo.Columns;

                ModelAttributesTreeView modelColumns = new ModelAttributesTreeView();
                // The attribute models are derived from the report's model ids.
                modelColumns.AttributeModels = ReportBuilderFormDepreciated.CalculateAttributeModels(reportInfo.ModelIds);
                reportChartListView.ModelColumns = modelColumns;

                reportChartListView.Clear();
                reportChartListView.Charts = reportInfo.Charts;

                // Save is disabled after the charts load, so any ChartChanged raised while loading
                // does not leave it enabled.
                acceptButton.Enabled = false;
            }
        }

        private ReportChartListView reportChartListView = null;

        private System.ComponentModel.IContainer components = null;
        private Panel bottomPanel;
        private Button acceptButton;
        private Button cancelButton;
        private Panel fillPanel;

        public ReportGraphBuilderForm()
        {
            InitializeComponent();

            // Created in code rather than by the designer and docked into fillPanel; its
            // ChartChanged enables Save.
            reportChartListView = new ReportChartListView();
            reportChartListView.Dock = DockStyle.Fill;
            reportChartListView.ChartChanged += new EventHandler(OnDirty);
            fillPanel.Controls.Add(reportChartListView);
        }

        void OnDirty(object sender, EventArgs e)
        {
            acceptButton.Enabled = true;
        }

        void OnAcceptClicked(object sender, EventArgs e)
        {
            // Setting DialogResult before Close makes ShowDialog return OK to the caller.
            DialogResult = DialogResult.OK;
            Close();
        }

        void OnCancelClicked(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        protected override void OnLoad(EventArgs e)
        {
            // The designer title holds a {0} placeholder, which is filled here with the current
            // domain.
            this.Text = string.Format(this.Text, CMS.Business.Domain.DomainManager.Instance.Domain);
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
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
            this.bottomPanel = new System.Windows.Forms.Panel();
            this.cancelButton = new System.Windows.Forms.Button();
            this.acceptButton = new System.Windows.Forms.Button();
            this.fillPanel = new System.Windows.Forms.Panel();
            this.bottomPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // bottomPanel
            // 
            this.bottomPanel.Controls.Add(this.acceptButton);
            this.bottomPanel.Controls.Add(this.cancelButton);
            this.bottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.bottomPanel.Location = new System.Drawing.Point(0, 388);
            this.bottomPanel.Name = "bottomPanel";
            this.bottomPanel.Size = new System.Drawing.Size(595, 40);
            this.bottomPanel.TabIndex = 0;
            // 
            // cancelButton
            // 
            this.cancelButton.Location = new System.Drawing.Point(508, 4);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 0;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.OnCancelClicked);
            // 
            // acceptButton
            // 
            this.acceptButton.Location = new System.Drawing.Point(427, 4);
            this.acceptButton.Name = "acceptButton";
            this.acceptButton.Size = new System.Drawing.Size(75, 23);
            this.acceptButton.TabIndex = 1;
            this.acceptButton.Text = "Save";
            this.acceptButton.UseVisualStyleBackColor = true;
            this.acceptButton.Click += new System.EventHandler(this.OnAcceptClicked);
            // 
            // fillPanel
            // 
            this.fillPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fillPanel.Location = new System.Drawing.Point(0, 0);
            this.fillPanel.Name = "fillPanel";
            this.fillPanel.Size = new System.Drawing.Size(595, 388);
            this.fillPanel.TabIndex = 1;
            // 
            // ReportGraphBuilderForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(595, 428);
            this.Controls.Add(this.fillPanel);
            this.Controls.Add(this.bottomPanel);
            this.Name = "ReportGraphBuilderForm";
            this.Text = "{0} - Report Graph Builder";
            this.bottomPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}

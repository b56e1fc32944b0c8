/*
 * Shows a dialog listing the options of a multiple-choice branch request as checkboxes and hands
 * the checked option keys back through Choices. Assigning Request fills the title, the prompt and
 * the list, and it sets the accept button's first state. From then on, OnOptionChecked enables the
 * button and sets its caption by the request's Cardinality each time a box changes. Request must
 * be assigned before any box can be checked, because OnOptionChecked reads requestInfo without a
 * null check. After ShowDialog returns OK, the caller reads Choices.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using CMS.Business.Util;
using CMS.Business.Workflow.Requests;
using CMS.Ui.Forms;
using CMS.Business.Domain;

namespace CMS.Ui.Workflow.Editors.Forms
{


  public class BranchMultipleChoiceForm : CMSForm
  {
    private BranchMultipleChoiceActivityRequestInfo requestInfo = null;

    public BranchMultipleChoiceActivityRequestInfo Request
    {
      get { return this.requestInfo; }
      set
      {
        this.requestInfo = value;
        // The designer sets Text to "{0} - Multiple Choice - {1}", so this call fills in the
        // domain and the source object name. A second assignment of Request finds no placeholders
        // left and leaves the title as it is.
        this.Text = string.Format (this.Text, DomainManager.Instance.Domain, this.requestInfo.SourceObject.Name);
        // Only ZeroOrMore can accept with nothing checked; the other two stay disabled until
        // OnOptionChecked sees a valid count.
        acceptButton.Enabled = this.requestInfo.Cardinality == BranchMultipleChoiceOptions.ZeroOrMore;
        if (this.requestInfo.Cardinality == BranchMultipleChoiceOptions.ZeroOrMore)
          acceptButton.Text = "None";
        string rule = string.Empty;
        switch (this.requestInfo.Cardinality)
        {
          case BranchMultipleChoiceOptions.OneOrMore: rule = "Note that you must select at least one."; break;
          case BranchMultipleChoiceOptions.ZeroOrMore: rule = "Note that it is possible to select none."; break;
          case BranchMultipleChoiceOptions.OnlyOne: rule = "Note that you may only select one option."; break;
        }
        StringBuilder message = new StringBuilder ();
        message.AppendFormat ("Please select from the following options. {0}", rule);
        message.AppendLine ();
        message.AppendLine ();
        message.AppendLine (this.requestInfo.Name);
        this.titleLabel.Text = message.ToString ();
        // Fits the top panel to the auto-sized label plus a 16 pixel margin. For example, a label
        // at Y=9 that is 52 high gives a panel 77 high.
        this.topPanel.Size = new System.Drawing.Size (this.topPanel.Width, this.titleLabel.Location.Y + this.titleLabel.Height + 16);
        this.optionsListView.Items.Clear ();
        foreach (int key in this.requestInfo.Options.Keys)
        {
          // Option keys are shown one-based, so key 0 appears as "1". The raw key is kept in Tag,
          // and Choices reads it back from there.
          ListViewItem item = this.optionsListView.Items.Add ((key + 1).ToString ());
          item.SubItems.Add (this.requestInfo.Options[key]);
          item.Tag = key;
        }
      }
    }
    /// <summary>
    /// Returns the Tag keys of the checked rows in CheckedItems order, or an empty list when
    /// nothing is checked.
    /// </summary>
    public List<int> Choices
    {
      get
      {
        List<int> choices = new List<int> ();
        foreach (ListViewItem item in this.optionsListView.CheckedItems)
        {
          choices.Add ((int)item.Tag);
        }
        return choices;
      }
    }
    

    #region Form Generated Code

    public BranchMultipleChoiceForm():base()
    {
      InitializeComponent ();
      CustomInitializeComponent ();
    }

    void CustomInitializeComponent()
    {
      this.optionsListView.ItemChecked += new ItemCheckedEventHandler (OnOptionChecked);
    }

    /// <summary>
    /// Runs after the check state has changed, so CheckedItems.Count already includes e.Item.
    /// </summary>
    void OnOptionChecked(object sender, ItemCheckedEventArgs e)
    {
      switch (this.requestInfo.Cardinality)
      {
        // it must be checked
        case BranchMultipleChoiceOptions.OneOrMore:
          this.acceptButton.Enabled = this.optionsListView.CheckedItems.Count > 0;
          this.acceptButton.Text = "OK";
          break;
        // it can only be one or none
        case BranchMultipleChoiceOptions.OnlyOne:
          // The enabled state here uses the count from before the other boxes are unchecked. Each
          // uncheck below raises ItemChecked again and recomputes it. Checking a second box gives
          // a count of 2, which disables the button; unchecking the first box re-enters with a
          // count of 1 and enables it.
          this.acceptButton.Enabled = this.optionsListView.CheckedItems.Count == 1;
          if (e.Item.Checked)
          {
            foreach (ListViewItem item in this.optionsListView.CheckedItems)
            {
              // we uncheck it right away
              if (item != e.Item && item.Checked)
                item.Checked = false;
            }
          }
          if (this.acceptButton.Enabled)
            this.acceptButton.Text = "OK";
          break;
        // it can be zero
        case BranchMultipleChoiceOptions.ZeroOrMore:
          // The button stays enabled for ZeroOrMore and only its caption switches between None and
          // OK.
          this.acceptButton.Text = this.optionsListView.CheckedItems.Count == 0 ? "None" : "OK";
          break;
      }
    }

    void OnAcceptClicked(object sender, EventArgs e)
    {
      // The cancel button also has DialogResult.Cancel set in the designer, so Esc and the Cancel
      // button end the dialog the same way.
      this.DialogResult = DialogResult.OK;
      this.Close ();
    }

    void OnCancelClicked(object sender, EventArgs e)
    {
      this.DialogResult = DialogResult.Cancel;
      this.Close ();
    }

    /// <summary>
    ///  Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose ();
      }
      base.Dispose (disposing);
    }

    /// <summary>
    ///  Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager (typeof (BranchMultipleChoiceForm));
      this.bottomPanel = new System.Windows.Forms.Panel ();
      this.acceptButton = new System.Windows.Forms.Button ();
      this.cancelButton = new System.Windows.Forms.Button ();
      this.topPanel = new System.Windows.Forms.Panel ();
      this.titleLabel = new System.Windows.Forms.Label ();
      this.fillPanel = new System.Windows.Forms.Panel ();
      this.optionsListView = new System.Windows.Forms.ListView ();
      this.numberHeader = new System.Windows.Forms.ColumnHeader ();
      this.titleHeader = new System.Windows.Forms.ColumnHeader ();
      this.bottomPanel.SuspendLayout ();
      this.topPanel.SuspendLayout ();
      this.fillPanel.SuspendLayout ();
      this.SuspendLayout ();
      // 
      // bottomPanel
      // 
      this.bottomPanel.Controls.Add (this.acceptButton);
      this.bottomPanel.Controls.Add (this.cancelButton);
      this.bottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.bottomPanel.Location = new System.Drawing.Point (0, 237);
      this.bottomPanel.Name = "bottomPanel";
      this.bottomPanel.Size = new System.Drawing.Size (475, 39);
      this.bottomPanel.TabIndex = 0;
      // 
      // acceptButton
      // 
      this.acceptButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.acceptButton.Location = new System.Drawing.Point (307, 6);
      this.acceptButton.Name = "acceptButton";
      this.acceptButton.Size = new System.Drawing.Size (75, 23);
      this.acceptButton.TabIndex = 1;
      this.acceptButton.Text = "OK";
      this.acceptButton.UseVisualStyleBackColor = true;
      this.acceptButton.Click += new System.EventHandler (this.OnAcceptClicked);
      // 
      // cancelButton
      // 
      this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.cancelButton.Location = new System.Drawing.Point (388, 6);
      this.cancelButton.Name = "cancelButton";
      this.cancelButton.Size = new System.Drawing.Size (75, 23);
      this.cancelButton.TabIndex = 0;
      this.cancelButton.Text = "Cancel";
      this.cancelButton.UseVisualStyleBackColor = true;
      this.cancelButton.Click += new System.EventHandler (this.OnCancelClicked);
      // 
      // topPanel
      // 
      this.topPanel.Controls.Add (this.titleLabel);
      this.topPanel.Dock = System.Windows.Forms.DockStyle.Top;
      this.topPanel.Location = new System.Drawing.Point (0, 0);
      this.topPanel.Name = "topPanel";
      this.topPanel.Size = new System.Drawing.Size (475, 45);
      this.topPanel.TabIndex = 1;
      // 
      // titleLabel
      // 
      this.titleLabel.AutoSize = true;
      this.titleLabel.Location = new System.Drawing.Point (12, 9);
      this.titleLabel.MaximumSize = new System.Drawing.Size (1000, 1000);
      this.titleLabel.Name = "titleLabel";
      this.titleLabel.Size = new System.Drawing.Size (450, 40);
      this.titleLabel.TabIndex = 0;
      this.titleLabel.Text = "Label";
      // 
      // fillPanel
      // 
      this.fillPanel.Controls.Add (this.optionsListView);
      this.fillPanel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.fillPanel.Location = new System.Drawing.Point (0, 45);
      this.fillPanel.Name = "fillPanel";
      this.fillPanel.Size = new System.Drawing.Size (475, 192);
      this.fillPanel.TabIndex = 2;
      // 
      // optionsListView
      // 
      this.optionsListView.CheckBoxes = true;
      this.optionsListView.Columns.AddRange (new System.Windows.Forms.ColumnHeader[] {
            this.numberHeader,
            this.titleHeader});
      this.optionsListView.Dock = System.Windows.Forms.DockStyle.Fill;
      this.optionsListView.FullRowSelect = true;
      this.optionsListView.GridLines = true;
      this.optionsListView.HideSelection = false;
      this.optionsListView.Location = new System.Drawing.Point (0, 0);
      this.optionsListView.Name = "optionsListView";
      this.optionsListView.Size = new System.Drawing.Size (475, 192);
      this.optionsListView.TabIndex = 0;
      this.optionsListView.UseCompatibleStateImageBehavior = false;
      this.optionsListView.View = System.Windows.Forms.View.Details;
      // 
      // numberHeader
      // 
      this.numberHeader.Text = "Option";
      this.numberHeader.Width = 50;
      // 
      // titleHeader
      // 
      this.titleHeader.Text = "Title";
      this.titleHeader.Width = 420;
      // 
      // BranchMultipleChoiceForm
      // 
      this.AcceptButton = this.acceptButton;
      this.AutoScaleDimensions = new System.Drawing.SizeF (6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.cancelButton;
      this.ClientSize = new System.Drawing.Size (475, 276);
      this.Controls.Add (this.fillPanel);
      this.Controls.Add (this.topPanel);
      this.Controls.Add (this.bottomPanel);
      this.Name = "BranchMultipleChoiceForm";
      this.Text = "{0} - Multiple Choice - {1}";
      this.bottomPanel.ResumeLayout (false);
      this.topPanel.ResumeLayout (false);
      this.topPanel.PerformLayout ();
      this.fillPanel.ResumeLayout (false);
      this.ResumeLayout (false);

    }

    private IContainer components = null;
    private Panel bottomPanel;
    /// <summary>
    /// Its Enabled and Text are not fixed: the Request setter and OnOptionChecked set both
    /// according to Cardinality.
    /// </summary>
    private System.Windows.Forms.Button acceptButton;
    private System.Windows.Forms.Button cancelButton;
    private Panel topPanel;
    private Label titleLabel;
    private Panel fillPanel;
    private ListView optionsListView;
    private ColumnHeader numberHeader;
    private ColumnHeader titleHeader;

    #endregion
  }

}

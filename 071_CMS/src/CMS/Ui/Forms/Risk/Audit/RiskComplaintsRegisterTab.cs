/*
 * Provides a risk-window tab that lists customer complaint records in a data-driven summary list
 * view. Construction builds a panel docked to fill the tab, with the list view inside it. The view
 * is connected to the "custcomplaint" model on the first OnEnter only. Visibility requires READ
 * permission on that model for the logged-on user, followed by a configuration flag. The save path
 * resets the base tab's dirty flag without writing any records.
 */
using System;
using System.Windows.Forms;

using CMS.Business.Domain;
using CMS.DataDriven.Ui.Forms;
using CMS.Config;
using CMS.Ui.DataDriven;
using CMS.Business.DataDriven;
using CMS.Business.Util;
using CMS.Business.Security.Shared;
using CMS.Ui.Util;
using CMS.Ui.Forms.Util;

namespace CMS.Ui.Forms.Risk.Audit
{
  /// <summary>
  ///   Shows the customer complaints register within the risk window
  /// </summary>
  public class RiskComplaintsRegisterTab : CMS.Ui.Risk.ARiskTab
  {
    private Panel _centerPanel;

    //---------------------------------------------------------------------------------------------------------
    // Data Driven Controls
    //---------------------------------------------------------------------------------------------------------
    private bool _loaded = false;
    /// <summary>
    /// Never assigned by InitializeComponent, so it remains null and Dispose does nothing with it.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Filled on first entry by a controller initialised with the complaint model.
    /// </summary>
    private DescriptorSummaryListView _custComplaintListView;

    //---------------------------------------------------------------------------------------------------------
    // Constructors and Destructors
    //---------------------------------------------------------------------------------------------------------

    public RiskComplaintsRegisterTab()
    {
      InitializeComponent();
    }

    //---------------------------------------------------------------------------------------------------------
    // Public Methods
    //---------------------------------------------------------------------------------------------------------

    public override bool Initialise()
    {
      return true;
    }
    public override bool Enabled()
    {
      try
      {
        // A failed model lookup or permission call lands in the catch, which logs the error and
        // returns false so the tab stays hidden.
        IDataDrivenModel ddmdl = DDMdlCache.Instance.GetModel("custcomplaint");
        if (!RoleController.Instance.HasPermission(ddmdl.ModelName, new string[] { "READ" }, Authentication.Instance.LoggedOnUser.ID))
        {
          return false;
        }
      }
      catch (Exception ex)
      {
        CMSLogger.Logger.Error(string.Format("Cannot load Risk Complaints tab as no model found for role {0}", "custcomplaint"), ex);
        return false;
      }

      // Reached only with READ permission; "cms.risk.complaint.tab" then gates the tab, with true
      // supplied as its default.
      return CMSConfigurationSettings.GetConfigBoolean("cms.risk.complaint.tab", true);
    }
    public override string GetTabName()
    {
      return "Complaints Register";
    }
    public override string GetTabTooltip()
    {
      return "This tab contains options to define and edit Customer Complaints within the system";
    }
    public override string GetTabDescription()
    {
      return "This tab contains options to define and edit Customer Complaints within the system";
    }
    public override CMS.Ui.Risk.RiskTabType GetRiskTabType()
    {
      return CMS.Ui.Risk.RiskTabType.CustomProduct;
    }

    public override bool SaveOptions()
    {
      // A tab with no pending changes reports success immediately.
      if (!dirty) return true;

      try
      {
        // Resetting the flag is all the save performs; IsDirty afterwards reports the tab clean.
        dirty = false;
        return true;
      }
      catch (Exception ex)
      {
        CMSLogger.Logger.Error(ex);
        return false;
      }
    }
    private void PerformSaveIfRequired() // Throws exceptions
    {
      if (IsDirty())
      {
        // Shows a Yes/No question captioned with the current domain; only Yes triggers
        // SaveOptions.
        if ( 
          MessageBox.Show(this, "Would you like to save existing changes?",
            DomainManager.Instance.Domain,
            MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
        {
          SaveOptions();
        }
      }
    }

    /// <summary>
    /// SetView must precede Initialise so the controller has a view to populate from the model;
    /// each call creates a fresh controller.
    /// </summary>
    private void CustomInitializeComponent()
    {
      IDescriptorSummaryController _custComplaintListViewController = new DescriptorSummaryController();
        _custComplaintListViewController.SetView(_custComplaintListView);
        CMS.Business.DataDriven.IDataDrivenModel custClaimModel = DDMdlCache.Instance.GetModel("custcomplaint");
        _custComplaintListViewController.Initialise(custClaimModel);
    }


    protected override void OnEnter(EventArgs e)
    {
      base.OnEnter(e);

      // Guards against rebinding the view every time focus returns to the tab.
      if (_loaded)
        return;

      try
      {
        CustomInitializeComponent();
      }
      catch (Exception ex)
      {
        CMSLogger.Logger.Error("Failed to initialise UserListOptionsTab.", ex);
      }
      // Marked loaded whether or not binding succeeded, so an error is not retried until a new tab
      // instance is created.
      _loaded = true;
    }



    private void acceptButton_Click(object sender, EventArgs e)
    {
      // Saves directly when dirty, skipping the confirmation that PerformSaveIfRequired asks for.
      if (IsDirty())
      {
        SaveOptions();
      }
    }

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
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
      this._centerPanel = new System.Windows.Forms.Panel();
      CMS.Ui.Forms.CustomItemSorter customItemSorter1 = new CMS.Ui.Forms.CustomItemSorter();
      this._custComplaintListView = new CMS.DataDriven.Ui.Forms.DescriptorSummaryListView();
      this._centerPanel.SuspendLayout();
      this.SuspendLayout();
      // 
      // _centerPanel
      // 
      this._centerPanel.Controls.Add(this._custComplaintListView);
      this._centerPanel.Dock = System.Windows.Forms.DockStyle.Fill;
      this._centerPanel.Location = new System.Drawing.Point(0, 72);
      this._centerPanel.Name = "_centerPanel";
      this._centerPanel.Size = new System.Drawing.Size(731, 380);
      this._centerPanel.TabIndex = 9;
      // 
      // _lqAuditListView
      // 
      customItemSorter1.Column = 0;
      customItemSorter1.Order = System.Windows.Forms.SortOrder.Ascending;
      this._custComplaintListView.CustomListItemComparer = customItemSorter1;
      this._custComplaintListView.Dock = System.Windows.Forms.DockStyle.Fill;
      this._custComplaintListView.FullRowSelect = true;
      this._custComplaintListView.Location = new System.Drawing.Point(0, 0);
      this._custComplaintListView.MenuCommandsDisplayed = false;
      this._custComplaintListView.Name = "_lqAuditListView";
      this._custComplaintListView.PaintSortedColumnBackground = false;
      this._custComplaintListView.Preferences = null;
      this._custComplaintListView.Size = new System.Drawing.Size(731, 380);
      this._custComplaintListView.SortingEnabled = false;
      this._custComplaintListView.TabIndex = 0;
      this._custComplaintListView.UseColumnMenuCommands = false;
      this._custComplaintListView.UseCompatibleStateImageBehavior = false;
      this._custComplaintListView.View = System.Windows.Forms.View.Details;
      // 
      // RiskAuditTab
      // 
      this.Controls.Add(this._centerPanel);
      this.Name = "RiskAuditTab";
      this.Size = new System.Drawing.Size(660, 309);
      this._centerPanel.ResumeLayout(false);
      this.ResumeLayout(false);

    }
    #endregion
  }
}

/*
 * Provides a risk-window tab that lists customer claim records through a data-driven summary list
 * view. The designer code builds a docked panel holding the list view at construction. The list is
 * bound to the "custclaim" model only the first time the tab is entered, when OnEnter calls
 * CustomInitializeComponent. Enabled shows the tab only if the logged-on user has READ permission
 * on that model and a configuration switch allows it. Saving only clears the dirty flag inherited
 * from the base tab.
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
  ///   Shows the customer claims register within the risk window
  /// </summary>
  public class RiskClaimsRegisterTab : CMS.Ui.Risk.ARiskTab
  {
    private Panel _centerPanel;

    //---------------------------------------------------------------------------------------------------------
    // Data Driven Controls
    //---------------------------------------------------------------------------------------------------------
    private bool _loaded = false;
    /// <summary>
    /// Stays null because the designer code never creates a container, so Dispose skips it.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// The controller binds this view to the claim model on first entry.
    /// </summary>
    private DescriptorSummaryListView _custClaimsListView;

    //---------------------------------------------------------------------------------------------------------
    // Constructors and Destructors
    //---------------------------------------------------------------------------------------------------------

    public RiskClaimsRegisterTab()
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
        // Any exception from the model lookup or the permission check is logged and hides the tab
        // instead of propagating.
        IDataDrivenModel ddmdl = DDMdlCache.Instance.GetModel("custclaim");
        if (!RoleController.Instance.HasPermission(ddmdl.ModelName, new string[] { "READ" }, Authentication.Instance.LoggedOnUser.ID))
        {
          return false;
        }
      }
      catch (Exception ex)
      {
        CMSLogger.Logger.Error(string.Format("Cannot load Risk Claims tab as no model found for role {0}", "custclaim"), ex);
        return false;
      }

      // With permission granted, the configuration key still decides; true is passed as its
      // default.
      return CMSConfigurationSettings.GetConfigBoolean("cms.risk.claims.tab", true);
    }
    public override string GetTabName()
    {
      return "Claims Register";
    }
    public override string GetTabTooltip()
    {
      return "This tab contains options to define and edit Customer Claims within the system";
    }
    public override string GetTabDescription()
    {
      return "This tab contains options to define and edit Customer Claims within the system";
    }
    public override CMS.Ui.Risk.RiskTabType GetRiskTabType()
    {
      return CMS.Ui.Risk.RiskTabType.CustomProduct;
    }

    public override bool SaveOptions()
    {
      // A clean tab returns true at once, so callers treat it as a successful save.
      if (!dirty) return true;

      try
      {
        // Clearing the flag is the whole save step; the list view is not touched here.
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
        // The prompt uses the current domain as its caption; answering No leaves the tab dirty.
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
    /// Attaches the view before initialising the controller with the model; it builds a new
    /// controller per call, so it should run once, which OnEnter enforces.
    /// </summary>
    private void CustomInitializeComponent()
    {
      IDescriptorSummaryController _custClaimsListViewController = new DescriptorSummaryController();
        _custClaimsListViewController.SetView(_custClaimsListView);
        CMS.Business.DataDriven.IDataDrivenModel custClaimModel = DDMdlCache.Instance.GetModel("custclaim");
        _custClaimsListViewController.Initialise(custClaimModel);
    }


    protected override void OnEnter(EventArgs e)
    {
      base.OnEnter(e);

      // Binding happens once per tab instance, and later entries reuse the populated view.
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
      // Set even when initialisation threw, so a failed bind is logged once and not retried on
      // re-entry.
      _loaded = true;
    }


    private void acceptButton_Click(object sender, EventArgs e)
    {
      // Uses the same dirty check as PerformSaveIfRequired but saves without asking.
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
      this._custClaimsListView = new CMS.DataDriven.Ui.Forms.DescriptorSummaryListView();
      this._centerPanel.SuspendLayout();
      this.SuspendLayout();
      // 
      // _centerPanel
      // 
      this._centerPanel.Controls.Add(this._custClaimsListView);
      this._centerPanel.Dock = System.Windows.Forms.DockStyle.Fill;
      this._centerPanel.Location = new System.Drawing.Point(0, 72);
      this._centerPanel.Name = "_centerPanel";
      this._centerPanel.Size = new System.Drawing.Size(731, 380);
      this._centerPanel.TabIndex = 9;
      // 
      // _claimListView
      // 
      customItemSorter1.Column = 0;
      customItemSorter1.Order = System.Windows.Forms.SortOrder.Ascending;
      this._custClaimsListView.CustomListItemComparer = customItemSorter1;
      this._custClaimsListView.Dock = System.Windows.Forms.DockStyle.Fill;
      this._custClaimsListView.FullRowSelect = true;
      this._custClaimsListView.Location = new System.Drawing.Point(0, 0);
      this._custClaimsListView.MenuCommandsDisplayed = false;
      this._custClaimsListView.Name = "_claimListView";
      this._custClaimsListView.PaintSortedColumnBackground = false;
      this._custClaimsListView.Preferences = null;
      this._custClaimsListView.Size = new System.Drawing.Size(731, 380);
      this._custClaimsListView.SortingEnabled = false;
      this._custClaimsListView.TabIndex = 0;
      this._custClaimsListView.UseColumnMenuCommands = false;
      this._custClaimsListView.UseCompatibleStateImageBehavior = false;
      this._custClaimsListView.View = System.Windows.Forms.View.Details;
      // 
      // ClaimTab
      // 
      this.Controls.Add(this._centerPanel);
      this.Name = "ClaimTab";
      this.Size = new System.Drawing.Size(660, 309);
      this._centerPanel.ResumeLayout(false);
      this.ResumeLayout(false);

    }
    #endregion
  }
}

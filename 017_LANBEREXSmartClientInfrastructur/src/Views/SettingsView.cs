/*
 * Shows a settings dialog. On the left is a nav bar of groups and links. On the right is a panel
 * that hosts one settings page at a time. The presenter is injected through the Presenter setter,
 * which must run before OnLoad because OnLoad calls the presenter without a null check. UpdateView
 * builds groups and links from the item tree, selects the first link and shows its page. Switching
 * pages can prompt the user to save the current page, and the switch is cancelled if that save
 * fails. Save commits the active page, and Close hands control back to the presenter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using LANBEREX.SmartClient.Infrastructure.CABDevExpress.Workspaces;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraLayout;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using DevExpress.XtraNavBar;

namespace LANBEREX.SmartClient.Infrastructure.Module.Views
{
    [SmartPart]
    public class SettingsView : BaseView, ISettingsView
    {
        /// <summary>
        /// Holds the page currently displayed. It is compared by reference to skip reloading the
        /// same page, and it is the page Commit is called on.
        /// </summary>
        private ISettingsItemView activeItem = null;
        private List<ISettingsItemView> activatedItems;
        SettingsViewPresenter _presenter;

        private IContainer components = null;
        private LayoutControl layoutControl1;
        private PanelControl containerPanel;
        private LayoutControlGroup layoutControlGroup1;
        private LayoutControlItem layoutControlItem2;
        private SplitterItem splitterItem1;
        private XtraNavBarWorkspace navBarControl;
        private LayoutControlItem layoutControlItem1;
        private NavBarItem servicesNavBarItem;
        private PanelControl panelControl1;
        private LabelControl pageTitleLabel;
        private PanelControl settingItemsPanel;
        private NavBarItem navBarItem1;
        private NavBarItem navBarItem2;
        private LabelControl imageLabelControl;
        private NavBarItem navBarItem3;
        private PanelControl panelControl2;
        private SimpleButton simpleButton2;
        private SimpleButton saveButton;
        private PanelControl panelControl3;

        /// <summary>
        /// Initializes a new instance of the <see cref="SettingsView"/> class.
        /// </summary>
        public SettingsView()
        {
            InitializeComponent();
            activatedItems = new List<ISettingsItemView>();
        }

        /// <summary>
        /// Setter for DI
        /// </summary>
        [CreateNew]
        public SettingsViewPresenter Presenter
        {
            set
            {
                // The View is assigned before the workspace is registered. The nav bar is then
                // added to the presenter's work item under the given name.
                _presenter = value;
                _presenter.View = this;
                _presenter.WorkItem.Workspaces.Add(navBarControl, "W:SettingsViewWorkspace");
            }
        }
       
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // In the designer no presenter is injected, so calling it here would dereference null.
            if (!DesignMode)
            {
                _presenter.OnViewReady();
            }
        }

        /// <summary>
        /// Loads the settings view items.
        /// </summary>
        /// <param name="settingsViewItems">List of SettingsViewItems.</param>
        public void LoadSettingsViewItems(IList<SettingsViewItem> settingsViewItems)
        {
            // Only delegates to the presenter; the view builds nothing in this method.
            _presenter.LoadSettingsViewItems(settingsViewItems);
        }

        /// <summary>
        /// Updates the view.
        /// </summary>
        /// <param name="settingsViewItems">The SettingsViewItems.</param>
        public void UpdateView(IList<SettingsViewItem> settingsViewItems)
        {
            PopulateTree(settingsViewItems, null);

            settingItemsPanel.Dock = DockStyle.Fill;
            if (navBarControl.Groups.Count > 0)
            {
                navBarControl.Groups[0].Expanded = true;
                // Flattens the links of all groups in group order and picks the first one.
                // Example: if group A has no links and group B has links x and y, x is selected.
                navBarControl.SelectedLink = navBarControl.Groups.Cast<NavBarGroup>().SelectMany(ng => ng.ItemLinks.Cast<NavBarItemLink>()).FirstOrDefault();

                if (navBarControl.SelectedLink != null)
                {
                    // The link's Tag holds the SettingsViewItem assigned in PopulateTree.
                    ShowSettingsViewItem((SettingsViewItem)navBarControl.SelectedLink.Item.Tag);
                }
            }
        }

        /// <summary>
        /// Populates the tree.
        /// </summary>
        /// <param name="settingsViewItems">The SettingsViewItem.</param>
        /// <param name="parent">The parent.</param>
        private void PopulateTree(IList<SettingsViewItem> settingsViewItems, NavBarGroup parent)
        {
            // Builds only two levels. Top-level items become groups, sorted by OrderIndex. Their
            // children become links in list order. The link branch never recurses, so deeper
            // descendants are not added.
            if (parent == null)
            {
                foreach (SettingsViewItem vi in settingsViewItems.OrderBy(vi => vi.OrderIndex))
                {
                    NavBarGroup ng = navBarControl.Groups.Add();
                    ng.Caption = vi.Name;
                    // The group Tag stores the SmartPart, while each link Tag stores the item
                    // itself. Only link tags are read when a page is shown.
                    ng.Tag = vi.SmartPart;
                    ng.LargeImage = vi.Glyph;

                    if (vi.ChildItems.Count > 0)
                    {
                        PopulateTree(vi.ChildItems, ng);
                    }

                    ng.Expanded = true;
                }
            }
            else
            {
                foreach (SettingsViewItem vi in settingsViewItems)
                {
                    NavLinkCollection nlc = parent.ItemLinks;

                    var defaultItem = new NavBarItem();
                    defaultItem.Caption = vi.Name;
                    defaultItem.Tag = vi;

                    nlc.Add(defaultItem);
                }
            }
        }

        /// <summary>
        /// Shows the settings view item.
        /// </summary>
        /// <param name="settingsViewItem">The SettingsViewItem.</param>
        private void ShowSettingsViewItem(SettingsViewItem settingsViewItem)
        {
            // Clicking the link of the page already shown does nothing, so its edits are kept.
            if (settingsViewItem.SmartPart == activeItem)
            {
                return;
            }
            
            // Prompts only when the active page is a BaseView with HasChanges. If the user answers
            // No, the switch continues without committing. If the user answers Yes and the commit
            // returns false or throws, the method returns and the current page stays displayed.
            if (activeItem != null && activeItem is BaseView
                && ((BaseView)activeItem).HasChanges
                && _presenter.ShowMessageDialog("Changes have been made to this page. Do you want to save it?", "Save Changes?", MessageBoxButtons.YesNo, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
            {
                try
                {
                    if (!CommitActivePage())
                    {
                        return;
                    }
                }
                catch
                {
                    return;
                }
            }

            // An item without a SmartPart leaves both the displayed page and activeItem unchanged.
            if (settingsViewItem.SmartPart != null)
            {
                Control smartpart = (Control)settingsViewItem.SmartPart;
                pageTitleLabel.Text = settingsViewItem.Name;
                // Uses the parent's glyph when the item has none.
                imageLabelControl.Appearance.Image = settingsViewItem.Glyph ?? settingsViewItem.Parent?.Glyph;
                // Clearing removes the previous page from the panel, so only one page is hosted at
                // a time.
                settingItemsPanel.Controls.Clear();
                settingItemsPanel.Controls.Add(smartpart);
                smartpart.Dock = DockStyle.Fill;
                smartpart.BringToFront();
                smartpart.Visible = true;

                // activeItem changes only for pages implementing ISettingsItemView. For any other
                // control it still refers to the previous page. LoadSettings runs every time the
                // page is shown.
                if (smartpart is ISettingsItemView)
                {
                    activeItem = (ISettingsItemView)smartpart;
                    ((ISettingsItemView)smartpart).LoadSettings();
                }
            }
        }

        /// <summary>
        /// Handles the LinkClicked event of the navBarControl control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DevExpress.XtraNavBar.NavBarLinkEventArgs"/> instance containing the event data.</param>
        private void navBarControl_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            ShowSettingsViewItem((SettingsViewItem)e.Link.Item.Tag);
        }

        /// <summary>
        /// Handles the Click event of the saveButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void saveButton_Click(object sender, EventArgs e)
        {
            // The result is ignored. On failure the page simply stays as it is, with its edits.
            CommitActivePage();
        }

        /// <summary>
        /// Commits the active page.
        /// </summary>
        /// <returns></returns>
        private bool CommitActivePage()
        {
            // Validates the child controls of the whole view. If that fails, nothing is committed.
            if (!ValidateChildren())
            {
                return false;
            }

            // When no page is active, this check is skipped and the method still reports success.
            if (activeItem != null)
            {
                if (!activeItem.Commit())
                {
                    return false;
                }
                // The confirmation appears only after the page's Commit returned true.
                _presenter.ShowMessageDialog("The current option page has been saved.", Application.ProductName, MessageBoxButtons.OK);
            }

            // Clears this view's own change flag, not the page's.
            HasChanges = false;
            return true;
        }

        /// <summary>
        /// Handles the Click event of the simpleButton2 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void simpleButton2_Click(object sender, EventArgs e)
        {
            // Closing is left to the presenter.
            _presenter.OnCloseView();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The presenter was created for this view through [CreateNew], so it is disposed along
            // with the view.
            if (disposing)
            {
                if (_presenter != null)
                {
                    _presenter.Dispose();
                }
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Lays out the nav bar at the left, then a draggable splitter, then the container. The
        /// container holds a gradient header with an icon and a title at the top, and a Save/Close
        /// bar at the bottom. In the middle is settingItemsPanel, which hosts the pages.
        /// </summary>
        private void InitializeComponent()
        {
            layoutControl1 = new LayoutControl();
            navBarControl = new XtraNavBarWorkspace();
            servicesNavBarItem = new NavBarItem();
            navBarItem1 = new NavBarItem();
            navBarItem2 = new NavBarItem();
            navBarItem3 = new NavBarItem();
            containerPanel = new PanelControl();
            settingItemsPanel = new PanelControl();
            panelControl2 = new PanelControl();
            panelControl3 = new PanelControl();
            simpleButton2 = new SimpleButton();
            saveButton = new SimpleButton();
            panelControl1 = new PanelControl();
            imageLabelControl = new LabelControl();
            pageTitleLabel = new LabelControl();
            layoutControlGroup1 = new LayoutControlGroup();
            layoutControlItem2 = new LayoutControlItem();
            splitterItem1 = new SplitterItem();
            layoutControlItem1 = new LayoutControlItem();
            ((ISupportInitialize)ValidationProvider).BeginInit();
            ((ISupportInitialize)ErrorProvider).BeginInit();
            ((ISupportInitialize)layoutControl1).BeginInit();
            layoutControl1.SuspendLayout();
            ((ISupportInitialize)navBarControl).BeginInit();
            ((ISupportInitialize)containerPanel).BeginInit();
            containerPanel.SuspendLayout();
            ((ISupportInitialize)settingItemsPanel).BeginInit();
            ((ISupportInitialize)panelControl2).BeginInit();
            panelControl2.SuspendLayout();
            ((ISupportInitialize)panelControl3).BeginInit();
            ((ISupportInitialize)panelControl1).BeginInit();
            panelControl1.SuspendLayout();
            ((ISupportInitialize)layoutControlGroup1).BeginInit();
            ((ISupportInitialize)layoutControlItem2).BeginInit();
            ((ISupportInitialize)splitterItem1).BeginInit();
            ((ISupportInitialize)layoutControlItem1).BeginInit();
            SuspendLayout();
            // 
            // layoutControl1
            // 
            layoutControl1.Controls.Add(navBarControl);
            layoutControl1.Controls.Add(containerPanel);
            layoutControl1.Dock = DockStyle.Fill;
            layoutControl1.Location = new Point(0, 0);
            layoutControl1.Margin = new Padding(3, 4, 3, 4);
            layoutControl1.Name = "layoutControl1";
            layoutControl1.Root = layoutControlGroup1;
            layoutControl1.Size = new Size(1069, 746);
            layoutControl1.TabIndex = 7;
            layoutControl1.Text = "layoutControl1";
            // 
            // navBarControl
            // 
            navBarControl.BackColor = Color.White;
            navBarControl.ContentButtonHint = null;
            navBarControl.Items.AddRange(new NavBarItem[] { servicesNavBarItem, navBarItem1, navBarItem2, navBarItem3 });
            navBarControl.LinkSelectionMode = LinkSelectionModeType.OneInGroup;
            navBarControl.Location = new Point(12, 12);
            navBarControl.Margin = new Padding(3, 4, 3, 4);
            navBarControl.Name = "navBarControl";
            navBarControl.OptionsNavPane.ExpandedWidth = 227;
            navBarControl.OptionsNavPane.ShowExpandButton = false;
            navBarControl.Size = new Size(227, 722);
            navBarControl.TabIndex = 8;
            navBarControl.Text = "Communication";
            navBarControl.LinkClicked += new NavBarLinkEventHandler(navBarControl_LinkClicked);
            // 
            // servicesNavBarItem
            // 
            servicesNavBarItem.Caption = "Services";
            servicesNavBarItem.Name = "servicesNavBarItem";
            // 
            // navBarItem1
            // 
            navBarItem1.AppearanceHotTracked.BackColor = Color.FromArgb(255, 128, 0);
            navBarItem1.AppearanceHotTracked.Options.UseBackColor = true;
            navBarItem1.Caption = "navBarItem1";
            navBarItem1.Name = "navBarItem1";
            // 
            // navBarItem2
            // 
            navBarItem2.Caption = "navBarItem2";
            navBarItem2.Name = "navBarItem2";
            // 
            // navBarItem3
            // 
            navBarItem3.Caption = "navBarItem3";
            navBarItem3.Name = "navBarItem3";
            // 
            // containerPanel
            // 
            containerPanel.BorderStyle = BorderStyles.NoBorder;
            containerPanel.Controls.Add(settingItemsPanel);
            containerPanel.Controls.Add(panelControl2);
            containerPanel.Controls.Add(panelControl1);
            containerPanel.Location = new Point(251, 10);
            containerPanel.Margin = new Padding(3, 4, 3, 4);
            containerPanel.Name = "containerPanel";
            containerPanel.Size = new Size(808, 726);
            containerPanel.TabIndex = 7;
            // 
            // settingItemsPanel
            // 
            settingItemsPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            settingItemsPanel.BorderStyle = BorderStyles.NoBorder;
            settingItemsPanel.Location = new Point(16, 74);
            settingItemsPanel.Margin = new Padding(3, 4, 3, 4);
            settingItemsPanel.Name = "settingItemsPanel";
            settingItemsPanel.Size = new Size(773, 577);
            settingItemsPanel.TabIndex = 2;
            // 
            // panelControl2
            // 
            panelControl2.BorderStyle = BorderStyles.NoBorder;
            panelControl2.Controls.Add(panelControl3);
            panelControl2.Controls.Add(simpleButton2);
            panelControl2.Controls.Add(saveButton);
            panelControl2.Dock = DockStyle.Bottom;
            panelControl2.Location = new Point(0, 663);
            panelControl2.Margin = new Padding(3, 4, 3, 4);
            panelControl2.Name = "panelControl2";
            panelControl2.Size = new Size(808, 63);
            panelControl2.TabIndex = 2;
            // 
            // panelControl3
            // 
            panelControl3.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            panelControl3.Location = new Point(3, 8);
            panelControl3.Margin = new Padding(3, 4, 3, 4);
            panelControl3.Name = "panelControl3";
            panelControl3.Size = new Size(798, 2);
            panelControl3.TabIndex = 3;
            // 
            // simpleButton2
            // 
            simpleButton2.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            simpleButton2.Location = new Point(692, 18);
            simpleButton2.Margin = new Padding(3, 4, 3, 4);
            simpleButton2.Name = "simpleButton2";
            simpleButton2.Size = new Size(87, 28);
            simpleButton2.TabIndex = 0;
            simpleButton2.Text = "Close";
            simpleButton2.Click += new EventHandler(simpleButton2_Click);
            // 
            // saveButton
            // 
            saveButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            saveButton.Appearance.Font = new Font("Tahoma", 8.25F, FontStyle.Bold);
            saveButton.Appearance.Options.UseFont = true;
            saveButton.Location = new Point(598, 18);
            saveButton.Margin = new Padding(3, 4, 3, 4);
            saveButton.Name = "saveButton";
            saveButton.Size = new Size(87, 28);
            saveButton.TabIndex = 0;
            saveButton.Text = "&Save";
            saveButton.Click += new EventHandler(saveButton_Click);
            // 
            // panelControl1
            // 
            panelControl1.Appearance.BackColor = Color.LightSlateGray;
            panelControl1.Appearance.BackColor2 = Color.White;
            panelControl1.Appearance.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.BackwardDiagonal;
            panelControl1.Appearance.Options.UseBackColor = true;
            panelControl1.BorderStyle = BorderStyles.NoBorder;
            panelControl1.ContentImageAlignment = ContentAlignment.MiddleLeft;
            panelControl1.Controls.Add(imageLabelControl);
            panelControl1.Controls.Add(pageTitleLabel);
            panelControl1.Dock = DockStyle.Top;
            panelControl1.Location = new Point(0, 0);
            panelControl1.LookAndFeel.Style = LookAndFeelStyle.Flat;
            panelControl1.LookAndFeel.UseDefaultLookAndFeel = false;
            panelControl1.Margin = new Padding(3, 4, 3, 4);
            panelControl1.Name = "panelControl1";
            panelControl1.Size = new Size(808, 57);
            panelControl1.TabIndex = 1;
            // 
            // imageLabelControl
            // 
            imageLabelControl.AutoSizeMode = LabelAutoSizeMode.None;
            imageLabelControl.Location = new Point(3, 0);
            imageLabelControl.Margin = new Padding(3, 4, 3, 4);
            imageLabelControl.Name = "imageLabelControl";
            imageLabelControl.Size = new Size(55, 57);
            imageLabelControl.TabIndex = 1;
            // 
            // pageTitleLabel
            // 
            pageTitleLabel.Appearance.Font = new Font("Tahoma", 12F, FontStyle.Bold);
            pageTitleLabel.Appearance.ForeColor = Color.Black;
            pageTitleLabel.Appearance.Options.UseFont = true;
            pageTitleLabel.Appearance.Options.UseForeColor = true;
            pageTitleLabel.Location = new Point(65, 14);
            pageTitleLabel.Margin = new Padding(3, 4, 3, 4);
            pageTitleLabel.Name = "pageTitleLabel";
            pageTitleLabel.Size = new Size(84, 19);
            pageTitleLabel.TabIndex = 0;
            pageTitleLabel.Text = "Page Title";
            // 
            // layoutControlGroup1
            // 
            layoutControlGroup1.CustomizationFormText = "layoutControlGroup1";
            layoutControlGroup1.Items.AddRange(new BaseLayoutItem[] { layoutControlItem2, splitterItem1, layoutControlItem1 });
            layoutControlGroup1.Name = "layoutControlGroup1";
            layoutControlGroup1.Size = new Size(1069, 746);
            layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            layoutControlItem2.Control = containerPanel;
            layoutControlItem2.CustomizationFormText = "layoutControlItem2";
            layoutControlItem2.Location = new Point(241, 0);
            layoutControlItem2.Name = "layoutControlItem2";
            layoutControlItem2.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            layoutControlItem2.Size = new Size(808, 726);
            layoutControlItem2.TextSize = new Size(0, 0);
            layoutControlItem2.TextVisible = false;
            // 
            // splitterItem1
            // 
            splitterItem1.AllowHotTrack = true;
            splitterItem1.CustomizationFormText = "splitterItem1";
            splitterItem1.Location = new Point(231, 0);
            splitterItem1.Name = "splitterItem1";
            splitterItem1.Size = new Size(10, 726);
            // 
            // layoutControlItem1
            // 
            layoutControlItem1.Control = navBarControl;
            layoutControlItem1.CustomizationFormText = "layoutControlItem1";
            layoutControlItem1.Location = new Point(0, 0);
            layoutControlItem1.Name = "layoutControlItem1";
            layoutControlItem1.Size = new Size(231, 726);
            layoutControlItem1.TextSize = new Size(0, 0);
            layoutControlItem1.TextVisible = false;
            // 
            // SettingsView
            // 
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            Controls.Add(layoutControl1);
            Margin = new Padding(5);
            Name = "SettingsView";
            Size = new Size(1069, 746);
            ((ISupportInitialize)ValidationProvider).EndInit();
            ((ISupportInitialize)ErrorProvider).EndInit();
            ((ISupportInitialize)layoutControl1).EndInit();
            layoutControl1.ResumeLayout(false);
            ((ISupportInitialize)navBarControl).EndInit();
            ((ISupportInitialize)containerPanel).EndInit();
            containerPanel.ResumeLayout(false);
            ((ISupportInitialize)settingItemsPanel).EndInit();
            ((ISupportInitialize)panelControl2).EndInit();
            panelControl2.ResumeLayout(false);
            ((ISupportInitialize)panelControl3).EndInit();
            ((ISupportInitialize)panelControl1).EndInit();
            panelControl1.ResumeLayout(false);
            panelControl1.PerformLayout();
            ((ISupportInitialize)layoutControlGroup1).EndInit();
            ((ISupportInitialize)layoutControlItem2).EndInit();
            ((ISupportInitialize)splitterItem1).EndInit();
            ((ISupportInitialize)layoutControlItem1).EndInit();
            ResumeLayout(false);
        }

        #endregion
    }
}

/*
 * Hosts dashboard modules as documents in a DevExpress WindowsUI view and drives the ribbon
 * commands that save, secure and delete layouts, add and hide widgets, and reload data. OnLoad
 * asks the registry for modules, adds each one as a document keyed in _modules, fills the widget
 * gallery, and activates the dashboard whose caption matches the last one stored in the user
 * config. Activating or leaving a document runs ShowDocument, which loads the module's layout
 * through EnsureLayout when needed and sets ribbon visibility and enabled state from permissions.
 * A background loop reloads the active module's data every 15 minutes on the UI thread until the
 * control is disposed. Most handlers act through ActiveModule, which resolves the view's active
 * document through _modules.
 */
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Domain.Constants;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Library;
using LANBEREX.Infrastructure.Library.Configuration;
using LANBEREX.Infrastructure.Resources;
using LANBEREX.Infrastructure.Security;
using LANBEREX.SmartClient.Infrastructure.Interface.Configurations;
using LANBEREX.SmartClient.Infrastructure.Interface.Constants;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Interface.Views;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking2010.Views;
using DevExpress.XtraBars.Docking2010.Views.WindowsUI;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using IxmeVex.Infrastructure.Client.Interface.Dashboard;
using IxmeVex.Infrastructure.Client.Properties;
using IxmeVex.Infrastructure.Interface.Constants;
using IxmeVex.Infrastructure.Interface.Dashboard;
using IxmeVex.Infrastructure.Interface.Security;
using System;
using Task = System.Threading.Tasks.Task;
using Document = DevExpress.XtraBars.Docking2010.Views.WindowsUI.Document;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

using IDashboardModule = IxmeVex.Infrastructure.Client.Interface.Dashboard.IDashboardModule;
using ActionCatalogService = LANBEREX.SmartClient.Infrastructure.Library.Services.ActionCatalogService;

namespace IxmeVex.Infrastructure.Client.Views
{
    [SmartPart]
    public class DashboardView : LANBEREX.SmartClient.Infrastructure.Library.Views.BaseView
    {
        // Like soft refresh, refresh data every 15 minutes
        private const int RefreshIntervalInMs = 15 * 60 * 1000;


        /// <summary>
        /// Pairs a module with its stored layout; Layout stays null until EnsureLayout fetches it,
        /// and it is never fetched for a module whose LayoutId is 0.
        /// </summary>
        private class ModuleState
        {
            public IDashboardModule Module { get; set; }
            public DashboardLayoutData Layout { get; set; }
        }

        /// <summary>
        /// Each document created by AddModule maps to its module state; QueryControl, ActiveModule
        /// and the ribbon handlers all look documents up here.
        /// </summary>
        private IDictionary<Document, ModuleState> _modules;
        /// <summary>
        /// Set by OnClosing so that ShowDocument stops changing the ribbon and activating documents
        /// once closing has started.
        /// </summary>
        private bool formClosing;

        [ServiceDependency]
        public IActionCatalogService ActionCatalog { get; set; }

        [ServiceDependency]
        public IDashboardRegistry Registry { get; set; }

        /// <summary>
        /// Re-read on every access, so it can return a different module, or null, on either side of
        /// an await. It is null when nothing is active or the active document was not added through
        /// AddModule.
        /// </summary>
        private ModuleState ActiveModule
        {
            get
            {
                if (windowsUIView.ActiveDocument == null)
                {
                    return null;
                }

                var doc = (Document)windowsUIView.ActiveDocument;
                if (!_modules.ContainsKey(doc))
                {
                    return null;
                }

                return _modules[doc];
            }
        }

        public DashboardView()
        {
            InitializeComponent();

            _modules = new Dictionary<Document, ModuleState>();

            // The loop's only exit is cancellation of this source, which the Disposed handler
            // below triggers.
            var cts = new CancellationTokenSource();
            // The refresh loop waits on a thread-pool thread and reloads only the active document's
            // module on the UI thread. It ends when the token is cancelled, because Task.Delay then throws.
            Task.Run(async () =>
            {
                while (true)
                {
                    await Task.Delay(RefreshIntervalInMs, cts.Token);
                    // Invoke runs ReloadData on the UI thread and returns its Task as object.
                    // Awaiting that task means the next 15-minute delay starts only after the load
                    // has finished.
                    await (Task)Invoke(new Func<Task>(ReloadData));
                }
            });
            // Cancelling wakes the pending Task.Delay with a TaskCanceledException, which ends the
            // loop.
            Disposed += delegate { cts.Cancel(); };
        }

        protected override async void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Hands the dashboard ribbon page to the work item's UI extension site, so the page is
            // shown by that site and not by this control's own layout.
            WorkItem.UIExtensionSites["ContextualMainMenu"].Add(dashboardRibbonPage);

            // Layout is suspended so that adding many documents does not trigger a relayout for
            // each one.
            SuspendLayout();
            foreach (var module in Registry.CreateModules())
            {
                AddModule(module);
            }

            ResumeLayout();

            // The gallery item's Value carries the widget id, which
            // widgetsGalleryBarItem_GalleryItemClick reads back. Widgets without an icon get
            // Resources.Widget_16.
            var galleryItems = Registry.FindWidgets().Select(w =>
            {
                return new GalleryItem()
                {
                    Caption = w.DisplayName,
                    Value = w.Id,
                    Image = w.Icon == null ? Resources.Widget_16 : w.Icon,
                };
            }).ToArray();

            var widgetsGroup = new GalleryItemGroup() { Caption = "Widgets" };
            widgetsGroup.Items.AddRange(galleryItems);
            widgetsGalleryBarItem.Gallery.Groups.AddRange(new GalleryItemGroup[]
            {
                widgetsGroup
            });

            // This guard is needed because the else branch calls First, which throws on an empty
            // dictionary.
            if (_modules.Count > 0)
            {
                var config = await LoadConfig();

                // The stored caption is matched against document captions. If several documents
                // share that caption, the first match in _modules enumeration is activated. An
                // empty or unmatched caption falls back to the first document.
                if (!string.IsNullOrEmpty(config.LastUsedDashboardCaption) && _modules.Where(m => m.Key.Caption == config.LastUsedDashboardCaption).Any())
                {
                    var module = _modules.Where(m => m.Key.Caption == config.LastUsedDashboardCaption).First().Key;
                    windowsUIView.ActivateDocument(module);
                }
                else
                {
                    windowsUIView.ActivateDocument(_modules.Keys.First());
                }
            }
        }

        /// <summary>
        /// Only records the flag. e.Cancel is not touched, so closing goes ahead.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            formClosing = true;
        }

        /// <summary>
        /// Header uses HTML-style markup, which is drawn because the tabbed group has
        /// AllowHtmlDrawHeaders enabled. Caption holds the plain title used to match the last-used
        /// dashboard. The module is registered in _modules after EndInit. Save-as passes activate
        /// true so the new copy opens at once.
        /// </summary>
        private void AddModule(IDashboardModule module, bool activate = false)
        {
            var doc = (Document)windowsUIView.AddDocument((Control)module, null);
            doc.BeginInit();
            doc.Header = $"<color=white><size=16>{module.Title}</size><br><size=8>{module.Subtitle}</size></color>";
            doc.Caption = module.Title;
            if (module.Image != null)
            {
                doc.Image = module.Image;
            }
            doc.ControlName = module.GetType().Name;
            mainTabbedGroup.Items.Add(doc);
            doc.EndInit();

            _modules[doc] = new ModuleState { Module = module };

            if (activate)
            {
                windowsUIView.ActivateDocument(doc);
            }
        }

        private void WindowsUIView_QueryControl(object sender, QueryControlEventArgs e)
        {
            // Get an event argument that contains information about the document
            // whose content should be created 
            Document doc = (Document)e.Document;
            // Obtain the document's context object and use it to create a control 
            // that displays this object and is bound to this object's members.
            Control control = (Control)_modules[doc].Module;
            // Assign this control to the QueryControlEventArgs.Control property 
            // so that it's displayed within the specified document's window. 
            e.Control = control;
        }

        private void WindowsUIView_NavigationBarsShowing(object sender, NavigationBarsCancelEventArgs e)
        {
            // Cancel the action to prevent navigation bars from being displayed; 
            e.Cancel = e.ContentContainer == mainTabbedGroup;
        }

        private void WindowsUIView_QueryStartupContentContainer(object sender, QueryContentContainerEventArgs e)
        {
            // Provide a content container to display in the TabbedLayout
            e.ContentContainer = mainTabbedGroup;

            // Set the root item header content
            mainTabbedGroup.Caption = BDIdentity.GetCurrent().Employee.Entity.FullName;
        }

        private async void WindowsUIView_DocumentActivate(object sender, DocumentEventArgs e)
        {
            await ShowDocument((Document)e.Document);
        }

        /// <summary>
        /// Unchecking fires customiseBarCheckItem_CheckedChanged. That handler re-runs ShowDocument
        /// and turns CustomiseMode off on whatever module is active at that moment.
        /// </summary>
        private async void WindowsUIView_DocumentDeactivated(object sender, DocumentEventArgs e)
        {
            if (customiseBarCheckItem.Checked)
            {
                customiseBarCheckItem.Checked = false;
            }
        }

        /// <summary>
        /// Sets the ribbon for doc. Both ribbon groups are hidden when there is nothing usable.
        /// Otherwise visibility and the enabled state of the buttons follow the permissions
        /// computed against the module's layout.
        /// </summary>
        private async Task ShowDocument(Document doc)
        {
            if (Disposing || formClosing)
            {
                return;
            }

            if (ActiveModule == null || doc == null || !_modules.ContainsKey(doc))
            {
                dashboardPageGroup.Visible = widgetsPageGroup.Visible = false;
                return;
            }

            // The check is repeated after this await because the active document can change while
            // the layout loads.
            await EnsureLayout();

            if (ActiveModule == null)
            {
                dashboardPageGroup.Visible = widgetsPageGroup.Visible = false;
                return;
            }

            // The two expressions are evaluated against the loaded layout and feed the manage and
            // delete flags below.
            var manageLayoutExp = SecurityExpressions.HasPermissions(2L, false);
            var deleteLayoutExp = SecurityExpressions.HasPermissions(4L, false);
            // Manage is allowed when the dashboard permission is granted, when no layout exists
            // yet (an unsaved module), or when the manage expression passes. For delete, && binds
            // tighter than ||, so it is granted OR (layout exists AND the expression passes). An
            // unsaved module without the permission can therefore be managed but not deleted.
            var allowWidgetManageLayout = new DashboardPermission(true).IsGranted() || ActiveModule.Layout == null
                || manageLayoutExp.Invoke(ActiveModule.Layout);
            var allowWidgetDeleteLayout = new DashboardPermission(true).IsGranted() || ActiveModule.Layout != null
                && deleteLayoutExp.Invoke(ActiveModule.Layout);


            // Both groups appear only for modules that support customising and when at least one
            // of the two rights holds.
            dashboardPageGroup.Visible = widgetsPageGroup.Visible = ActiveModule.Module.SupportCustomise &&
                (allowWidgetManageLayout || allowWidgetDeleteLayout);

            deleteBarButtonItem.Enabled = allowWidgetDeleteLayout;
            customiseBarCheckItem.Enabled = allowWidgetManageLayout;

            // Delete Widget stays disabled outside customise mode, matching its tooltip.
            deleteWidgetBarButtonItem.Enabled = allowWidgetManageLayout && customiseBarCheckItem.Checked;
            // The drop-down holding Sample Data is offered only to users who can manage the
            // layout.
            refreshBarButton.ButtonStyle = allowWidgetManageLayout ? BarButtonStyle.DropDown : BarButtonStyle.Default;


            // ModuleState does not override Equals, so comparing it to a Document is false. This
            // branch therefore runs on every call that reaches it and stores doc's caption as the
            // last used dashboard.
            if (!ActiveModule.Equals(doc))
            {
                windowsUIView.ActivateDocument(doc);
                UpdateLastUsedDashboard(doc.Caption);
            }
        }

        /// <summary>
        /// Reads the merged config, changes only the caption, and writes it back to user scope on a
        /// thread-pool thread under the same key LoadConfig reads.
        /// </summary>
        private async void UpdateLastUsedDashboard(string caption)
        {
            var config = await LoadConfig();
            config.LastUsedDashboardCaption = caption;

            await Task.Run(() => this.ConfigurationService.SaveConfig(ConfigScopeType.User, "config://LANBEREX.SmartClient.Infrastructure/InfrastructureConfig", "Global", ConfigurationUtils.Pack(config)));
        }
        /// <summary>
        /// Looks in user scope first and then organization scope. Unpack errors are swallowed. The
        /// result is never null: a new InfrastructureConfig is returned when nothing is found or
        /// unpacking fails. There is no await, so this completes synchronously on the caller's
        /// thread.
        /// </summary>
        private async Task<InfrastructureConfig> LoadConfig()
        {
            var defaultData = null as InfrastructureConfig;
            var configData = this.ConfigurationService.GetConfig(ConfigScopeType.User, "config://LANBEREX.SmartClient.Infrastructure/InfrastructureConfig", "Global");
            if (configData == null)
            {
                configData = this.ConfigurationService.GetConfig(ConfigScopeType.Organization, "config://LANBEREX.SmartClient.Infrastructure/InfrastructureConfig", "Global");
            }
            try
            {
                if (configData != null)
                {
                    defaultData = ConfigurationUtils.Unpack<InfrastructureConfig>(configData.ConfigData);
                }

            }
            catch
            {
                // We don't care if unpack fails
            }

            if (defaultData == null)
            {
                defaultData = new InfrastructureConfig();
            }

            return defaultData;
        }

        /// <summary>
        /// The button stays disabled while the load runs. The finally block re-enables it even if
        /// LoadData throws.
        /// </summary>
        private async void refreshBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                refreshBarButton.Enabled = false;
                await ReloadData();
            }
            finally
            {
                refreshBarButton.Enabled = true;
            }
        }

        /// <summary>
        /// Shared by the refresh button and the timed loop. It returns without work when no
        /// document is active or the document is not in _modules.
        /// </summary>
        private async Task ReloadData()
        {
            var activeDoc = (Document)windowsUIView.ActiveDocument;
            if (activeDoc == null)
            {
                return;
            }

            var activeModule = _modules.GetValueOrDefault(activeDoc);
            if (activeModule == null)
            {
                return;
            }

            await activeModule.Module.LoadData();
        }

        /// <summary>
        /// The early returns still pass through finally, so the button is always re-enabled.
        /// </summary>
        private async void sampleDataBarButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                sampleDataBarButton.Enabled = false;
                var activeDoc = (Document)windowsUIView.ActiveDocument;
                if (activeDoc == null)
                {
                    return;
                }

                var activeModule = _modules.GetValueOrDefault(activeDoc);
                if (activeModule == null)
                {
                    return;
                }

                await activeModule.Module.ShowSampleData();
            }
            finally
            {
                sampleDataBarButton.Enabled = true;
            }
        }

        private void widgetsGalleryBarItem_GalleryItemClick(object sender, GalleryItemClickEventArgs e)
        {
            // The gallery item's Value was set from the widget id in OnLoad. The widget is created
            // with a null second argument and added to the active module.
            var widgetId = (string)e.Item.Value;
            var widget = Registry.CreateWidget(widgetId, null);
            ActiveModule.Module.AddWidget(widget);
        }

        private void deleteWidgetBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            ActiveModule.Module.HideSelectedWidgets();
        }

        /// <summary>
        /// ShowDocument is not awaited. It runs until its first incomplete await, and CustomiseMode
        /// is then set from the new check state.
        /// </summary>
        private void customiseBarCheckItem_CheckedChanged(object sender, ItemClickEventArgs e)
        {
            ShowDocument((Document)windowsUIView.ActiveDocument);

            ActiveModule.Module.CustomiseMode = customiseBarCheckItem.Checked;
            // Sets Delete Widget from the check state alone, replacing the value ShowDocument
            // computed from the manage permission.
            deleteWidgetBarButtonItem.Enabled = customiseBarCheckItem.Checked;
        }

        private void windowsUIView_NavigatedFrom(object sender, NavigationEventArgs e)
        {
            // Refreshes the ribbon for the document being navigated from. The call is not awaited.
            ShowDocument(e.Document);
        }

        /// <summary>
        /// Opens the layout dialog modally. On OK, it saves the module's current config through the
        /// registry. For save-as-new, it also sets permissions on the new record and opens it as a
        /// new document.
        /// </summary>
        private async void SaveBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            await EnsureLayout();

            var module = ActiveModule.Module;
            var saveAsView = WorkItem.SmartParts.AddNew<DashboardLayoutView>();

            var layout = (DashboardLayoutInfo)ActiveModule.Layout;
            // A module that has never been saved has no layout, so a new one is built from its
            // ModuleId and LayoutId.
            if (layout == null)
            {
                layout = new DashboardLayoutInfo()
                {
                    ModuleId = module.ModuleId,
                    LayoutID = module.LayoutId,
                };
            }

            saveAsView.LoadLayout(layout);

            // The icon wraps a native handle from GetHicon and is disposed once the modal Show
            // call returns.
            var saveAsIcon = Icon.FromHandle(Resources.SaveAs_16.GetHicon());
            WorkItem.Workspaces[WorkspaceNames.ModalWindows]
                .Show(saveAsView, new WindowSmartPartInfo()
                {
                    Title = "Layout",
                    Modal = true,
                    Width = saveAsView.Width,
                    Height = saveAsView.Height,
                    Icon = saveAsIcon
                });
            saveAsIcon.Dispose();

            if (saveAsView.DialogResult != DialogResult.OK)
            {
                return;
            }

            // For save-as-new, LayoutID is zeroed only while the config copy is built, then
            // restored below so the loaded layout keeps its id.
            var originalLayoutId = layout.LayoutID;
            if (saveAsView.SaveAsNew)
            {
                layout.LayoutID = 0;
            }

            var config = new DashboardLayoutData()
            {
                LayoutID = layout.LayoutID,
                ACLGuid = layout.ACLGuid,
                Description = layout.Description,
                Name = layout.Name,
                Subtitle = layout.Subtitle,
                ModuleId = layout.ModuleId,
                Data = module.SaveConfig(),
            };
            layout.LayoutID = originalLayoutId;
            var ID = Registry.SaveLayout(module, config);
            // The id returned by the registry replaces the one in config, so ManagePermission and
            // CreateModule see the saved record's id.
            config.LayoutID = ID;

            if (saveAsView.SaveAsNew)
            {
                ManagePermission(module, config);

                // The original document stays open on the original layout, and the copy is added
                // and activated as a separate document.
                var newModule = Registry.CreateModule(module.ModuleId, ID);
                AddModule(newModule, true);
            }
        }

        /// <summary>
        /// Fetches the layout at most once per module, on a thread-pool thread. The state is
        /// captured before the await, so the result lands on the module that asked for it even if
        /// the active document changes meanwhile.
        /// </summary>
        private async Task EnsureLayout()
        {
            if (ActiveModule.Layout == null && ActiveModule.Module.LayoutId != 0)
            {
                var activeModule = ActiveModule;
                var data = await Task.Run(() => Registry.GetLayout(ActiveModule.Module.LayoutId));
                activeModule.Layout = data;
            }
        }

        private async void PermissionBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (ActiveModule.Module == null)
            {
                return;
            }

            await EnsureLayout();
            ManagePermission(ActiveModule.Module, ActiveModule.Layout);
        }

        /// <summary>
        /// Does nothing when there is no layout, which is the case for a module that has never been
        /// saved.
        /// </summary>
        public void ManagePermission(IDashboardModule module, IAccessControlledResource layout)
        {
            if (layout == null)
            {
                return;
            }

            // Recorded before the ACL action runs, so the check below reflects whether the layout
            // had an ACL on entry.
            bool isNew = layout.ACLGuid == null || layout.ACLGuid == Guid.Empty;

            ActionCatalog.Execute("O:Infrastructure.ManageACL", WorkItem, this, new ACLConfigTarget
            {
                Resource = layout,
                Operations = typeof(DashboardLayoutPermission)
            });

            // Only layout data that had no ACL on entry is saved again through the registry after
            // the ACL action.
            if (layout is DashboardLayoutData && isNew)
            {
                Registry.SaveLayout(module, (DashboardLayoutData)layout);
            }
        }

        private async void DeleteLayoutBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            // A module with no stored layout has nothing to delete, so the handler returns.
            await EnsureLayout();
            if (ActiveModule == null)
            {
                return;
            }
            else if (ActiveModule.Layout == null)
            {
                return;
            }

            await Task.Run(() => Registry.DeleteLayout(ActiveModule.Module.LayoutId));

            // The document is removed from both the tabbed group and the view, and then the first
            // remaining document, if any, is activated.
            mainTabbedGroup.Items.Remove((Document)windowsUIView.ActiveDocument);
            windowsUIView.RemoveDocument((Control)ActiveModule.Module);

            var doc = windowsUIView.Documents.FirstOrDefault();
            if (doc != null)
            {
                windowsUIView.ActivateDocument(doc);
            }
        }

        /// <summary>
        /// Disposing components also disposes the document manager, the view and the popup menu
        /// created with it. base.Dispose raises Disposed, which cancels the refresh loop.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private IContainer components;
        private DevExpress.XtraBars.Docking2010.DocumentManager documentManager;
        private WindowsUIView windowsUIView;
        private TabbedGroup mainTabbedGroup;
        public RibbonControl ribbonControl;
        public BarButtonItem permissionBarButtonItem;
        private BarButtonItem saveBarButtonItem;
        private BarButtonItem deleteBarButtonItem;
        private RibbonGalleryBarItem widgetsGalleryBarItem;
        private BarCheckItem customiseBarCheckItem;
        public RibbonPageGroup dashboardPageGroup;
        private RibbonPageGroup widgetsPageGroup;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox layoutComboBox;
        private RibbonPage dashboardRibbonPage;
        private BarButtonItem refreshBarButton;
        private RibbonPageGroup dataRibbonPageGroup;
        private BarButtonItem sampleDataBarButton;
        /// <summary>
        /// Drop-down of the refresh button holding the Sample Data item; ShowDocument switches it
        /// off by setting the button style to Default.
        /// </summary>
        private PopupMenu refreshPopupMenu;
        private BarButtonItem deleteWidgetBarButtonItem;

        /// <summary>
        /// Wires the view's events to the handlers above. Both the Layout and Widgets groups start
        /// hidden until ShowDocument decides. The "[User Name]" caption is replaced when the
        /// startup container is queried.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            DevExpress.Skins.SkinPaddingEdges skinPaddingEdges1 = new DevExpress.Skins.SkinPaddingEdges();
            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip2 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem2 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem2 = new DevExpress.Utils.ToolTipItem();
            this.documentManager = new DevExpress.XtraBars.Docking2010.DocumentManager(this.components);
            this.windowsUIView = new WindowsUIView(this.components);
            this.mainTabbedGroup = new TabbedGroup(this.components);
            this.ribbonControl = new RibbonControl();
            this.permissionBarButtonItem = new BarButtonItem();
            this.saveBarButtonItem = new BarButtonItem();
            this.deleteBarButtonItem = new BarButtonItem();
            this.widgetsGalleryBarItem = new RibbonGalleryBarItem();
            this.customiseBarCheckItem = new BarCheckItem();
            this.refreshBarButton = new BarButtonItem();
            this.refreshPopupMenu = new PopupMenu(this.components);
            this.sampleDataBarButton = new BarButtonItem();
            this.deleteWidgetBarButtonItem = new BarButtonItem();
            this.dashboardRibbonPage = new RibbonPage();
            this.dataRibbonPageGroup = new RibbonPageGroup();
            this.dashboardPageGroup = new RibbonPageGroup();
            this.widgetsPageGroup = new RibbonPageGroup();
            this.layoutComboBox = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            ((ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((ISupportInitialize)(this.documentManager)).BeginInit();
            ((ISupportInitialize)(this.windowsUIView)).BeginInit();
            ((ISupportInitialize)(this.mainTabbedGroup)).BeginInit();
            ((ISupportInitialize)(this.ribbonControl)).BeginInit();
            ((ISupportInitialize)(this.refreshPopupMenu)).BeginInit();
            ((ISupportInitialize)(this.layoutComboBox)).BeginInit();
            this.SuspendLayout();
            // 
            // documentManager
            // 
            this.documentManager.ContainerControl = this;
            this.documentManager.View = this.windowsUIView;
            this.documentManager.ViewCollection.AddRange(new DevExpress.XtraBars.Docking2010.Views.BaseView[] {
            this.windowsUIView});
            // 
            // windowsUIView
            // 
            this.windowsUIView.AppearanceCaption.Font = new Font("Segoe UI", 11F);
            this.windowsUIView.AppearanceCaption.Options.UseFont = true;
            this.windowsUIView.ContentContainers.AddRange(new IContentContainer[] {
            this.mainTabbedGroup});
            this.windowsUIView.TabbedGroupProperties.TileColumnCount = 1;
            this.windowsUIView.UseSplashScreen = DevExpress.Utils.DefaultBoolean.False;
            this.windowsUIView.QueryStartupContentContainer += new QueryContentContainerEventHandler(this.WindowsUIView_QueryStartupContentContainer);
            this.windowsUIView.NavigationBarsShowing += new NavigationBarsCancelEventHandler(this.WindowsUIView_NavigationBarsShowing);
            this.windowsUIView.NavigatedFrom += new NavigationEventHandler(this.windowsUIView_NavigatedFrom);
            this.windowsUIView.DocumentActivated += new DocumentEventHandler(this.WindowsUIView_DocumentActivate);
            this.windowsUIView.DocumentDeactivated += new DocumentEventHandler(this.WindowsUIView_DocumentDeactivated);
            this.windowsUIView.QueryControl += new QueryControlEventHandler(this.WindowsUIView_QueryControl);
            // 
            // mainTabbedGroup
            // 
            this.mainTabbedGroup.AppearanceHeaderButton.Hovered.BackColor = Color.FromArgb(70, 164, 190);
            this.mainTabbedGroup.AppearanceHeaderButton.Hovered.ForeColor = Color.FromArgb(200, 200, 200);
            this.mainTabbedGroup.AppearanceHeaderButton.Hovered.Options.UseBackColor = true;
            this.mainTabbedGroup.AppearanceHeaderButton.Hovered.Options.UseForeColor = true;
            this.mainTabbedGroup.AppearanceHeaderButton.Hovered.Options.UseTextOptions = true;
            this.mainTabbedGroup.AppearanceHeaderButton.Hovered.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.mainTabbedGroup.AppearanceHeaderButton.Normal.BackColor = Color.FromArgb(70, 158, 165);
            this.mainTabbedGroup.AppearanceHeaderButton.Normal.ForeColor = Color.FromArgb(254, 254, 254);
            this.mainTabbedGroup.AppearanceHeaderButton.Normal.Options.UseBackColor = true;
            this.mainTabbedGroup.AppearanceHeaderButton.Normal.Options.UseForeColor = true;
            this.mainTabbedGroup.AppearanceHeaderButton.Normal.Options.UseTextOptions = true;
            this.mainTabbedGroup.AppearanceHeaderButton.Normal.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.mainTabbedGroup.AppearanceHeaderButton.Pressed.BackColor = Color.FromArgb(70, 104, 165);
            this.mainTabbedGroup.AppearanceHeaderButton.Pressed.ForeColor = Color.FromArgb(254, 254, 254);
            this.mainTabbedGroup.AppearanceHeaderButton.Pressed.Options.UseBackColor = true;
            this.mainTabbedGroup.AppearanceHeaderButton.Pressed.Options.UseForeColor = true;
            this.mainTabbedGroup.AppearanceHeaderButton.Pressed.Options.UseTextOptions = true;
            this.mainTabbedGroup.AppearanceHeaderButton.Pressed.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.mainTabbedGroup.Caption = "[User Name]";
            this.mainTabbedGroup.Name = "mainTabbedGroup";
            this.mainTabbedGroup.Properties.AllowHtmlDrawHeaders = DevExpress.Utils.DefaultBoolean.True;
            this.mainTabbedGroup.Properties.HeaderOffset = -12;
            this.mainTabbedGroup.Properties.HeaderStyle = DevExpress.XtraBars.Docking2010.Views.WindowsUI.HeaderStyle.Tabs;
            this.mainTabbedGroup.Properties.Margin = new System.Windows.Forms.Padding(-8, -56, 10, 30);
            this.mainTabbedGroup.Properties.TileSize = 140;
            // 
            // ribbonControl
            // 
            this.ribbonControl.ApplicationButtonText = null;
            this.ribbonControl.ExpandCollapseItem.Id = 0;
            this.ribbonControl.Items.AddRange(new BarItem[] {
            this.ribbonControl.ExpandCollapseItem,
            this.permissionBarButtonItem,
            this.saveBarButtonItem,
            this.deleteBarButtonItem,
            this.widgetsGalleryBarItem,
            this.customiseBarCheckItem,
            this.refreshBarButton,
            this.sampleDataBarButton,
            this.deleteWidgetBarButtonItem,
            this.ribbonControl.SearchEditItem});
            this.ribbonControl.Location = new Point(0, 0);
            this.ribbonControl.MaxItemId = 16;
            this.ribbonControl.Name = "ribbonControl";
            this.ribbonControl.Pages.AddRange(new RibbonPage[] {
            this.dashboardRibbonPage});
            this.ribbonControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.layoutComboBox});
            this.ribbonControl.ShowApplicationButton = DevExpress.Utils.DefaultBoolean.False;
            this.ribbonControl.ShowPageHeadersMode = ShowPageHeadersMode.Show;
            this.ribbonControl.ShowToolbarCustomizeItem = false;
            this.ribbonControl.Size = new Size(813, 122);
            this.ribbonControl.Toolbar.ShowCustomizeItem = false;
            this.ribbonControl.ToolbarLocation = RibbonQuickAccessToolbarLocation.Hidden;
            // 
            // permissionBarButtonItem
            // 
            this.permissionBarButtonItem.Caption = "Permissions";
            this.permissionBarButtonItem.Id = 1;
            this.permissionBarButtonItem.ImageOptions.Image = Resources.ACL_32;
            this.permissionBarButtonItem.Name = "permissionBarButtonItem";
            this.permissionBarButtonItem.RibbonStyle = RibbonItemStyles.All;
            this.permissionBarButtonItem.ItemClick += new ItemClickEventHandler(this.PermissionBarButtonItem_ItemClick);
            // 
            // saveBarButtonItem
            // 
            this.saveBarButtonItem.Caption = "Save";
            this.saveBarButtonItem.Id = 2;
            this.saveBarButtonItem.ImageOptions.LargeImage = Resources.Save_32;
            this.saveBarButtonItem.Name = "saveBarButtonItem";
            this.saveBarButtonItem.ItemClick += new ItemClickEventHandler(this.SaveBarButtonItem_ItemClick);
            // 
            // deleteBarButtonItem
            // 
            this.deleteBarButtonItem.Caption = "Delete Layout";
            this.deleteBarButtonItem.Id = 3;
            this.deleteBarButtonItem.ImageOptions.Image = Resources.Remove_16;
            this.deleteBarButtonItem.ImageOptions.LargeImage = Resources.Remove_32;
            this.deleteBarButtonItem.Name = "deleteBarButtonItem";
            this.deleteBarButtonItem.ItemClick += new ItemClickEventHandler(this.DeleteLayoutBarButtonItem_ItemClick);
            // 
            // widgetsGalleryBarItem
            // 
            this.widgetsGalleryBarItem.Caption = "Widgets";
            this.widgetsGalleryBarItem.Gallery.Appearance.ItemCaptionAppearance.Disabled.Options.UseTextOptions = true;
            this.widgetsGalleryBarItem.Gallery.Appearance.ItemCaptionAppearance.Disabled.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.widgetsGalleryBarItem.Gallery.Appearance.ItemCaptionAppearance.Hovered.Options.UseTextOptions = true;
            this.widgetsGalleryBarItem.Gallery.Appearance.ItemCaptionAppearance.Hovered.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.widgetsGalleryBarItem.Gallery.Appearance.ItemCaptionAppearance.Normal.Options.UseTextOptions = true;
            this.widgetsGalleryBarItem.Gallery.Appearance.ItemCaptionAppearance.Normal.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.widgetsGalleryBarItem.Gallery.Appearance.ItemCaptionAppearance.Pressed.Options.UseTextOptions = true;
            this.widgetsGalleryBarItem.Gallery.Appearance.ItemCaptionAppearance.Pressed.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.widgetsGalleryBarItem.Gallery.ItemImageLocation = DevExpress.Utils.Locations.Left;
            skinPaddingEdges1.Top = 4;
            this.widgetsGalleryBarItem.Gallery.ItemTextPadding = skinPaddingEdges1;
            this.widgetsGalleryBarItem.Gallery.ShowItemText = true;
            this.widgetsGalleryBarItem.Id = 7;
            this.widgetsGalleryBarItem.Name = "widgetsGalleryBarItem";
            this.widgetsGalleryBarItem.GalleryItemClick += new GalleryItemClickEventHandler(this.widgetsGalleryBarItem_GalleryItemClick);
            // 
            // customiseBarCheckItem
            // 
            this.customiseBarCheckItem.Caption = "Customise";
            this.customiseBarCheckItem.Id = 9;
            this.customiseBarCheckItem.ImageOptions.Image = Resources.Customise_32;
            this.customiseBarCheckItem.Name = "customiseBarCheckItem";
            this.customiseBarCheckItem.RibbonStyle = RibbonItemStyles.Large;
            this.customiseBarCheckItem.CheckedChanged += new ItemClickEventHandler(this.customiseBarCheckItem_CheckedChanged);
            // 
            // refreshBarButton
            // 
            this.refreshBarButton.ButtonStyle = BarButtonStyle.DropDown;
            this.refreshBarButton.Caption = "Refresh";
            this.refreshBarButton.DropDownControl = this.refreshPopupMenu;
            this.refreshBarButton.Id = 13;
            this.refreshBarButton.ImageOptions.Image = Resources.Refresh_32;
            this.refreshBarButton.Name = "refreshBarButton";
            this.refreshBarButton.RibbonStyle = RibbonItemStyles.All;
            toolTipTitleItem1.Text = "Refresh";
            toolTipItem1.LeftIndent = 6;
            toolTipItem1.Text = "Have all the widgets check for any new data available.";
            superToolTip1.Items.Add(toolTipTitleItem1);
            superToolTip1.Items.Add(toolTipItem1);
            this.refreshBarButton.SuperTip = superToolTip1;
            this.refreshBarButton.ItemClick += new ItemClickEventHandler(this.refreshBarButtonItem_ItemClick);
            // 
            // refreshPopupMenu
            // 
            this.refreshPopupMenu.ItemLinks.Add(this.sampleDataBarButton);
            this.refreshPopupMenu.Name = "refreshPopupMenu";
            this.refreshPopupMenu.Ribbon = this.ribbonControl;
            // 
            // sampleDataBarButton
            // 
            this.sampleDataBarButton.Caption = "Sample Data";
            this.sampleDataBarButton.Id = 14;
            this.sampleDataBarButton.ImageOptions.Image = Resources.SampleData_32;
            this.sampleDataBarButton.ImageOptions.LargeImage = Resources.SampleData_32;
            this.sampleDataBarButton.Name = "sampleDataBarButton";
            this.sampleDataBarButton.RibbonStyle = RibbonItemStyles.All;
            this.sampleDataBarButton.ItemClick += new ItemClickEventHandler(this.sampleDataBarButton_ItemClick);
            // 
            // deleteWidgetBarButtonItem
            // 
            this.deleteWidgetBarButtonItem.Caption = "Delete Widget";
            this.deleteWidgetBarButtonItem.Enabled = false;
            this.deleteWidgetBarButtonItem.Id = 15;
            this.deleteWidgetBarButtonItem.ImageOptions.Image = Resources.Remove_16;
            this.deleteWidgetBarButtonItem.ImageOptions.LargeImage = Resources.Remove_32;
            this.deleteWidgetBarButtonItem.Name = "deleteWidgetBarButtonItem";
            toolTipTitleItem2.Text = "Delete Selected Widget";
            toolTipItem2.LeftIndent = 6;
            toolTipItem2.Text = "Enter Customise screen to use this feature";
            superToolTip2.Items.Add(toolTipTitleItem2);
            superToolTip2.Items.Add(toolTipItem2);
            this.deleteWidgetBarButtonItem.SuperTip = superToolTip2;
            this.deleteWidgetBarButtonItem.ItemClick += new ItemClickEventHandler(this.deleteWidgetBarButtonItem_ItemClick);
            // 
            // dashboardRibbonPage
            // 
            this.dashboardRibbonPage.Groups.AddRange(new RibbonPageGroup[] {
            this.dataRibbonPageGroup,
            this.dashboardPageGroup,
            this.widgetsPageGroup});
            this.dashboardRibbonPage.Name = "dashboardRibbonPage";
            this.dashboardRibbonPage.Text = "Dashboard";
            // 
            // dataRibbonPageGroup
            // 
            this.dataRibbonPageGroup.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.dataRibbonPageGroup.ItemLinks.Add(this.refreshBarButton);
            this.dataRibbonPageGroup.Name = "dataRibbonPageGroup";
            this.dataRibbonPageGroup.Text = "Data";
            // 
            // dashboardPageGroup
            // 
            this.dashboardPageGroup.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.dashboardPageGroup.ItemLinks.Add(this.saveBarButtonItem, true);
            this.dashboardPageGroup.ItemLinks.Add(this.permissionBarButtonItem);
            this.dashboardPageGroup.ItemLinks.Add(this.deleteBarButtonItem);
            this.dashboardPageGroup.Name = "dashboardPageGroup";
            this.dashboardPageGroup.Text = "Layout";
            this.dashboardPageGroup.Visible = false;
            // 
            // widgetsPageGroup
            // 
            this.widgetsPageGroup.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.widgetsPageGroup.ItemLinks.Add(this.customiseBarCheckItem);
            this.widgetsPageGroup.ItemLinks.Add(this.deleteWidgetBarButtonItem);
            this.widgetsPageGroup.ItemLinks.Add(this.widgetsGalleryBarItem);
            this.widgetsPageGroup.Name = "widgetsPageGroup";
            this.widgetsPageGroup.Text = "Widgets";
            this.widgetsPageGroup.Visible = false;
            // 
            // layoutComboBox
            // 
            this.layoutComboBox.AutoHeight = false;
            this.layoutComboBox.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.layoutComboBox.Name = "layoutComboBox";
            // 
            // DashboardView
            // 
            this.Appearance.BackColor = Color.White;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new SizeF(7F, 16F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.ribbonControl);
            this.Name = "DashboardView";
            this.Size = new Size(813, 459);
            ((ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((ISupportInitialize)(this.documentManager)).EndInit();
            ((ISupportInitialize)(this.windowsUIView)).EndInit();
            ((ISupportInitialize)(this.mainTabbedGroup)).EndInit();
            ((ISupportInitialize)(this.ribbonControl)).EndInit();
            ((ISupportInitialize)(this.refreshPopupMenu)).EndInit();
            ((ISupportInitialize)(this.layoutComboBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}

/*
 * Base dashboard view that holds a list of widgets, fills them with data from providers, and saves
 * or restores their arrangement in a DevExpress LayoutControl as JSON. Widgets join through
 * AddWidget or RestoreConfigToLayoutControl, and both set the widget's ParentModule to this
 * module. LoadData and ShowSampleData mark widgets as loading, fetch data through each widget's
 * own provider or one built by the injected Registry, and pass the result to SetData. Saving and
 * restoring share DashboardModuleLayout, so both directions must keep its fields aligned.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.XtraBars.Docking2010.Views.WindowsUI;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Newtonsoft.Json;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using IxmeVex.Infrastructure.Client.Interface.Dashboard;
using IxmeVex.Infrastructure.Interface.Services;

namespace IxmeVex.Infrastructure.Client.Interface.Views
{
  [SmartPart]
  public partial class DashboardModule : BaseView, ISupportNavigation, IDashboardModule
  {
    /// <summary>
    /// The internal widget list; RestoreConfigToLayoutControl replaces it, and Widgets exposes it
    /// only as a copy.
    /// </summary>
    IList<IDashboardWidget> _widgets;
    /// <summary>
    /// Null until OnLoad runs; while it is null, LoadWidgetData applies data on whichever thread
    /// resumes after the await.
    /// </summary>
    SynchronizationContext _uiContext;

    public DashboardModule()
    {
      InitializeComponent();

      _widgets = new List<IDashboardWidget>();
      // Defaults the title to the runtime class name, so a subclass shows its own name until it
      // sets another.
      Title = this.GetType().Name;
      Subtitle = "";
    }

    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);
      // OnLoad runs on the UI thread, so this captures the context used to post widget updates
      // back to that thread.
      _uiContext = SynchronizationContext.Current;
    }

    public string ModuleId { get; set; }
    public long LayoutId { get; set; }
    public virtual string Title { get; set; }
    public virtual string Subtitle { get; set; }
    public virtual Image Image { get { return null; } }

    public virtual void OnNavigatedFrom(INavigationArgs args)
    {
    }

    public virtual void OnNavigatedTo(INavigationArgs args)
    {
    }

    public virtual void RestoreConfig(string config)
    {
    }

    public virtual string SaveConfig()
    {
      return null;
    }

    public async Task LoadData()
    {
      await LoadWidgetData(_widgets);
    }

    public async Task LoadData(IDashboardWidget widget)
    {
      // Wraps the single widget in an array so it follows the same loading and error path as the
      // full list.
      await LoadWidgetData(new IDashboardWidget[] { widget });
    }

    /// <summary>
    /// Every widget is flagged as loading before any fetch begins. The fetches then run one after
    /// another, not in parallel. A widget with no DataProvider gets one from the registry keyed by
    /// WidgetId, falling back to its type's full name. A failing fetch clears that widget's loading
    /// flag and the loop goes on to the others; the first failure is thrown once all have run.
    /// </summary>
    protected async Task LoadWidgetData(IList<IDashboardWidget> widgets)
    {
      foreach (var w in widgets)
      {
        w.IsLoading = true;
      }

      Exception error = null;
      foreach (var widget in widgets)
      {
        try
        {
          var dataProvider = widget.DataProvider;
          if (dataProvider == null)
            dataProvider = Registry.CreateDataProvider(widget.WidgetId ?? widget.GetType().FullName);
          var data = await dataProvider.GetData(widget.GetConfig());

          if (_uiContext != null)
          {
            // Post does not wait for the callback, so the finally block below clears IsLoading
            // before SetData runs on the UI thread.
            _uiContext.Post(a =>
            {
              widget.SetData(data);
            }, null);
          }
          else
          {
            widget.SetData(data);
          }
        }
        catch (Exception ex)
        {
          // Only the first exception is kept; later ones are dropped.
          error = error ?? ex;
        }
        finally
        {
          widget.IsLoading = false;
        }
      }

      // ExceptionDispatchInfo rethrows that first error with its original stack trace.
      if (error != null)
        System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(error).Throw();
    }

    /// <summary>
    /// Uses the same provider lookup as LoadWidgetData but calls GetSampleData and applies the
    /// result directly, without posting to the UI context. There is no catch, so the first failure
    /// ends the loop and propagates once its finally block has cleared that widget's flag.
    /// </summary>
    public async Task ShowSampleData()
    {
      foreach (var w in _widgets)
      {
        w.IsLoading = true;
      }

      foreach (var widget in _widgets)
      {
        try
        {
          var dataProvider = widget.DataProvider;
          if (dataProvider == null)
            dataProvider = Registry.CreateDataProvider(widget.WidgetId ?? widget.GetType().FullName);
          var data = await dataProvider.GetSampleData(widget.GetConfig());
          widget.SetData(data);
        }
        finally
        {
          widget.IsLoading = false;
        }
      }
    }

    public virtual bool SupportCustomise { get { return true; } }
    public virtual bool CustomiseMode { get; set; }

    public virtual void SeedLayout()
    {
    }

    /// <summary>
    /// Injected by CompositeUI; provider and widget lookups need it set before any load or restore.
    /// </summary>
    [ServiceDependency]
    public IDashboardRegistry Registry { get; set; }

    [ServiceDependency]
    public IActionCatalogService ActionCatalog { get; set; }

    /// <summary>
    /// List.Add accepts the same widget twice, and RemoveWidget removes only one occurrence per
    /// call.
    /// </summary>
    public virtual void AddWidget(IDashboardWidget widget)
    {
      _widgets.Add(widget);
      widget.ParentModule = this;
    }

    public virtual void RemoveWidget(IDashboardWidget widget)
    {
      if (widget != null)
      {
        _widgets.Remove(widget);
        widget.ParentModule = null;
      }
    }

    public virtual void HideSelectedWidgets()
    {
    }

    public virtual IList<IDashboardWidget> Widgets
    {
      get
      {
        // Returns a copy, so a caller that changes it does not alter the module's list.
        return _widgets.ToList();
      }
    }

    protected void RestoreConfigToLayoutControl(string configSrc, DevExpress.XtraLayout.LayoutControl layoutControl)
    {
      // The old widgets are dropped at the start. If the config has no Widgets list, the layout
      // control keeps its existing items.
      _widgets = new List<IDashboardWidget>();
      var config = JsonConvert.DeserializeObject<DashboardModuleLayout>(configSrc);

      layoutControl.SuspendLayout();

      if (config.Widgets != null)
      {
        // Clears the control and installs a fresh root group with no border or caption to hold the
        // added items.
        layoutControl.Clear();
        layoutControl.Root = new DevExpress.XtraLayout.LayoutControlGroup()
        {
          EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.False,
          GroupBordersVisible = false,
          Name = "Root",
          TextVisible = false
        };

        foreach (var widgetLayout in config.Widgets)
        {
          if (widgetLayout.WidgetId != null)
          {
            // A failure while creating or placing one widget is swallowed, so the remaining
            // widgets still load.
            try
            {
              var widget = Registry.CreateWidget(widgetLayout.WidgetId, widgetLayout.InstanceId);
              widget.ParentModule = this;

              // A blank saved caption leaves the widget's own caption in place.
              if (!string.IsNullOrWhiteSpace(widgetLayout.Caption))
                widget.Caption = widgetLayout.Caption;

              widget.SetConfig(widgetLayout.Config);

              // The widget joins _widgets before its layout item is built. If building or adding
              // the item throws, the widget stays in the list without a layout item.
              _widgets.Add(widget);

              // Naming the item by InstanceId ties it to the instance id that
              // SaveConfigFromLayoutControl writes from w.Id.
              var item = new DevExpress.XtraLayout.LayoutControlItem()
              {
                Name = widgetLayout.InstanceId,
                TextVisible = false,
                Control = (Control)(object)widget,
                Padding = new DevExpress.XtraLayout.Utils.Padding(10)
              };
              layoutControl.AddItem(item);
            }
            catch
            { }
          }
        }
      }

      if (config.Layout != null)
      {
        try
        {
          // Applies the saved arrangement once all items exist; if the stream fails to apply, the
          // items stay as they were added.
          layoutControl.RestoreLayoutFromStream(new MemoryStream(config.Layout));
        }
        catch { }
      }

      layoutControl.ResumeLayout();

      // This task is not awaited, so the method returns while fetches are still running, and their
      // errors surface only on that task.
      LoadWidgetData(_widgets);
    }

    protected string SaveConfigFromLayoutControl(DevExpress.XtraLayout.LayoutControl layoutControl)
    {
      // The layout is captured as bytes; JSON.NET writes a byte array as a base64 string.
      MemoryStream stream = new MemoryStream();
      layoutControl.SaveLayoutToStream(stream);

      // ModuleId is set to the class's full name, not the ModuleId property. A null _widgets
      // yields a null Widgets list, which restore treats as leaving the layout control unchanged.
      var config = new DashboardModuleLayout()
      {
        Widgets = _widgets?.Select(w => new DashboardWidgetLayout()
        {
          InstanceId = w.Id.ToString(),
          Caption = w.Caption,
          WidgetId = w.WidgetId,
          Config = w.GetConfig()
        }).ToList(),
        Layout = stream.ToArray(),
        ModuleId = this.GetType().FullName
      };

      return JsonConvert.SerializeObject(config);
    }
  }
}

/*
 * Shows one data-driven record in a WinForms panel and keeps its attributes and their renderer
 * controls in step in both directions. The record's attribute groups go into a group style
 * (tabbed, or the older look), which holds one panel per group. Setting DataDrivenInfo builds
 * those panels once. A group's data is loaded only when InitialiseAttributeGroup runs for it:
 * missing values are fetched, one-to-one child attributes are merged into one flat list, renderers
 * are registered and values are pushed in. User edits pass through OnRendererValueChanged, which
 * mirrors duplicate renderers, may warn about fields a visibility rule will clear, and writes
 * values back to the attributes; changes made to attributes elsewhere come back through
 * DataDrivenAttributeChangedHandler on the UI thread. Dirty and clean state drives the accept and
 * cancel buttons and the title, and a notification sink raises CancelClicked when a record being
 * edited is deleted elsewhere.
 */
namespace CMS.Ui.DataDriven.Forms
{
  using System;
  using System.Collections;
  using System.Collections.Concurrent;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Drawing;
  using System.Threading;
  using System.Data;
  using System.Windows.Forms;
  using System.Text;
  using System.Linq;

  using CMS.Business.Client;
  using CMS.Business.DataDriven;
  using CMS.Business.Domain;
  using CMS.Business.Notification;
  using CMS.Business.Util;
  using CMS.Business.Security.Shared;
  using CMS.Config;
  using CMS.Ui.DataDriven.Render;
  using CMS.Ui.Forms;
  using CMS.Ui.Notification;
  using CMS.Ui.Util;

  using log4net;

  /// <summary>
  /// Holds the record in ddInfo and shares renderers, mergedAttributes, childToParentAttributeMap
  /// and attributeNameToInfo among its methods. Most members assume CustomInitializeComponent has
  /// set groupStyle and that a record has been assigned.
  /// </summary>
  public class DataDrivenControlEx : CMSPanel
  {
    public const int Timeout = 3000;
    public static readonly string CANCEL_TEXT = "Cancel";
    public static readonly string CLOSE_TEXT = "Close";
	public static readonly char[] QUOTATIONS = new char[] { '"', '\'', '`', '´', '‘', '’', '“', '”' };
	
    public static readonly string MERGE_MODELS = "cms.merge.models";

    /// <summary>
    /// Static, so the whole process shares it across every instance. Each entry holds the CATEGORY
    /// and INSTANCE pair chosen for one configSessionKey, and the DataDrivenInfo setter adds
    /// entries under fresh keys.
    /// </summary>
    public static Dictionary<Guid, AttributeProperties> CONFIG_SESSIONS = new Dictionary<Guid, AttributeProperties>();

    /// <summary>
    /// The {0} placeholder takes the attribute's display name when RunValidation formats its
    /// messages, so "Phone" gives "An invalid value for 'Phone' has been provided...".
    /// </summary>
    protected const string DEFAULT_ERROR_STRING = "An invalid value for '{0}' has been provided. Please correct this before attempting to continue.";

    /// <summary>
    /// Listens for server notifications about the record shown and reacts only when the control is
    /// dirty and the notified object is that same record.
    /// </summary>
    protected class EventSink : UiEventSink
    {
      private DataDrivenControlEx control = null;
      /// <summary>
      /// A cookie of -1 means not registered; Register and Unregister both test it so that neither
      /// runs twice against the notification service.
      /// </summary>
      private int cookie = -1;
      private int ddInfoId = -1;

      public EventSink(DataDrivenControlEx control, SynchronizationContext context) : base(context)
      {
        this.control = control;
      }

      /// <summary>
      /// Any earlier registration is dropped first, so at most one is live per sink when a new
      /// record is assigned.
      /// </summary>
      public void Register(IDataDrivenInfo ddInfo)
      {
        if (cookie != -1)
        {
          Unregister();
        }

        // The category is picked in order: case info gives CASE, client info gives CLIENT, a model
        // named like the contact entity (compared case-insensitively) gives CONTACT, and anything
        // else uses the model's own name.
        string category = ddInfo is CMS.Business.DataDriven.Case.IDataDrivenCaseInfo ? NotificationClass.CASE.ToString() :
                          ddInfo is CMS.Business.Client.IClientInfo ? NotificationClass.CLIENT.ToString() :
                          ddInfo != null && string.Compare(ddInfo.Model.ModelName, KnownDataDrivenEntities.CONTACT, true) == 0 ? NotificationClass.CONTACT.ToString() :
                          ddInfo.Model.ModelName;

        cookie = BusinessAdapter.Instance.Notification.Register(this, category, NotificationType.ALL);
        // The ID is stored so that later events can be matched against the record that was
        // registered.
        ddInfoId = ddInfo.ID;
      }

      public void Unregister()
      {
        if (cookie == -1)
        {
          return;
        }
        BusinessAdapter.Instance.Notification.Unregister(cookie);
        cookie = -1;
      }

      /// <summary>
      /// Pulls an ID from the event object, which may be a bare int, a descriptor or an info.
      /// Events for other records, or for any record while nothing is dirty, return early.
      /// </summary>
      public override void OnUiEvent(ObjectEventArgs e)
      {
        try
        {
          int objId = InfoBase.INVALID_ID;
          if (e.EventObject is int)
          {
            objId = (int)e.EventObject;
          }
          else if (e.EventObject is IDDInfoDescriptor)
          {
            objId = (e.EventObject as IDDInfoDescriptor).ID;
          }
          else if (e.EventObject is IInfo)
          {
            objId = (e.EventObject as IInfo).ID;
          }

          // A known ID must equal the registered one and the control must be dirty; otherwise the
          // event has no bearing on unsaved edits.
          if (objId != InfoBase.INVALID_ID && (!control.IsDirty || objId != ddInfoId))
          {
            return;
          }

          // When no ID could be read, the object is converted to an info so that its own ID can be
          // checked in the test below.
          IDataDrivenInfo ddInfo = ConvertUtil.ToInfo(e.EventObject) as IDataDrivenInfo;
          if (ddInfo == null)
          {
            return;
          }

          // Check if the item is flagged as invalid, but only after checking if it is dirty
          if (objId == InfoBase.INVALID_ID && (!control.IsDirty || ddInfo.ID != ddInfoId))
          {
            return;
          }

          switch (e.EventType)
          {
            case NotificationType.DELETE:
              // The deleting user's name is looked up from e.UserID for the message, and raising
              // CancelClicked afterwards lets the owner close the view; UPDATE is received but
              // changes nothing.
              MessageBox.Show(string.Format("{0} has been deleted by {1}. This window will now close.", ddInfo.Name, BusinessAdapter.Instance.User.GetUserByID(e.UserID).FriendlyName), string.Format("{0} - {1} Deleted", DomainManager.Instance.Domain, ddInfo.Name), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
              control.CancelClicked(this, EventArgs.Empty);
              break;
            case NotificationType.UPDATE:
              break;
          }
        }
        catch (Exception ex)
        {
          // Errors are logged rather than thrown because this runs inside the notification
          // callback.
          CMSLogger.Logger.Error(ex);
        }
      }
    }

    public class RendererChangedHandler
    {
      private Dictionary<IRenderer, bool> effectedRenderers = null;

      /// <summary>
      /// Sets every renderer key in effectedRenderers to true.
      /// </summary>
      public void Run()
      {
        foreach (IRenderer renderer in effectedRenderers.Keys)
        {
          effectedRenderers[renderer] = true;
        }
      }
    }

    /// <summary>
    /// Passes changes made to record attributes outside the UI back onto the matching renderer,
    /// moving the work onto the control's UI thread when the change comes from another thread.
    /// </summary>
    public class DataDrivenAttributeChangedHandler : IDataDrivenAttributeChangedSink
    {
      [NonSerialized]
      private DataDrivenControlEx control = null;

      public DataDrivenControlEx Control
      {
        get { return control; }
        set { control = value; }
      }

      public DataDrivenAttributeChangedHandler(DataDrivenControlEx control)
      {
        this.control = control;
      }

      /// <summary>
      /// Returns quietly when the control is gone or disposed, so late notifications after closing
      /// do nothing.
      /// </summary>
      public void OnDataDrivenAttributeChanged(DataDrivenAttribute changedAttribute, object oldValue)
      {
        if (control == null || control.IsDisposed)
        {
          return;
        }

        try
        {
          // While the info is inside a BeginUpdate/EndUpdate batch (Updating), changes are ignored
          // so a batch does not redraw a renderer once per attribute.
          if (control.DataDrivenInfo is ADataDrivenInfo && (control.DataDrivenInfo as ADataDrivenInfo).Updating	||
              control.DataDrivenInfo is Business.DataDriven.Case.DataDrivenCaseInfo && (control.DataDrivenInfo as Business.DataDriven.Case.DataDrivenCaseInfo).Updating)
          {
            return;
          }

          CMSLogger.Logger.DebugFormat("  Attribute {0} has changed ", changedAttribute.Model.Name);

          // Renderers are keyed by the attribute model name, so only the first renderer registered
          // under that name receives the value here.
          IRenderer renderer = control.renderers[changedAttribute.Model.Name] as IRenderer;
          if (renderer == null)
          {
            return;
          }

          // Renderer and attribute travel together in one object array because ThreadSafeInvoke
          // takes a single argument.
          object rendererAndAttribute = new object[] { renderer, changedAttribute };

          if (!control.InvokeRequired && control.Handle != IntPtr.Zero)
          {
            control._OnDataDrivenAttributeChanged(rendererAndAttribute);
          }
	        else if (control.InvokeRequired)
          {
            // Invoke waits for the UI thread, so the notifying thread carries on only after the
            // renderer has been updated.
            control.Invoke(new ThreadSafeInvoke(control._OnDataDrivenAttributeChanged), rendererAndAttribute);
          }
		    }
        catch (Exception ex)
        {
          CMSLogger.Logger.Error(ex);
        }
      }
    }

    protected bool warnOnClose = true;
    public bool WarnOnClose
    {
      get { return warnOnClose; }
      set { warnOnClose = value; }
    }

    /// <summary>
    /// Maps an attribute model name to the first renderer created for it across all initialised
    /// panels; renderers for the same name in later panels go into mirrorRenderers. With its
    /// default comparer this Hashtable matches keys case-sensitively.
    /// </summary>
    protected Hashtable renderers = new Hashtable();

    public Hashtable Renderers
    {
      get { return renderers; }
    }

    /// <summary>
    /// Extra renderers that show an attribute already held in renderers. OnRendererValueChanged
    /// copies a value typed into any one of them to the others and to the primary.
    /// </summary>
    protected Dictionary<string, List<IRenderer>> mirrorRenderers = new Dictionary<string, List<IRenderer>>(StringComparer.CurrentCultureIgnoreCase);

    protected List<DataDrivenAttributeGroup> groups = new List<DataDrivenAttributeGroup>();
    /// <summary>
    /// Filled by RenderAttributeGroup together with panelsToGroups, so each group maps to exactly
    /// one panel and back.
    /// </summary>
    protected Dictionary<DataDrivenAttributeGroup, DataDrivenPanel> groupsToPanels = new Dictionary<DataDrivenAttributeGroup, DataDrivenPanel>();
    protected Dictionary<DataDrivenPanel, DataDrivenAttributeGroup> panelsToGroups = new Dictionary<DataDrivenPanel, DataDrivenAttributeGroup>();
    /// <summary>
    /// Set to the first group by DynamicInitializeComponent and to the selected group on every
    /// GroupChanged; SetValues() works on it.
    /// </summary>
    protected DataDrivenAttributeGroup currentAttributeGroup = null;

    protected bool dirty = false;
    /// <summary>
    /// Holds, for each renderer, the tick stamp of its most recent edit.
    /// _PerformAsyncRenderValueUpdate removes the entry before it writes the value back and
    /// compares stamps to decide whether a newer edit needs another pass.
    /// </summary>
    protected ConcurrentDictionary<IRenderer, long> updateQueue = new ConcurrentDictionary<IRenderer, long>();
    protected bool offlineMode = false;

    /// <summary>
    /// Set by SetClean so that SetDirty does nothing until the update queue drains or a caller
    /// clears it through IgnoreDirtyEvent.
    /// </summary>
    protected bool ignoreDirtyEvent = false;
    public bool IgnoreDirtyEvent
    {
      get { return ignoreDirtyEvent; }
      set { ignoreDirtyEvent = value; }
    }

    protected string acceptText = "Save";
    protected string cancelText = "Close";

    protected IDataDrivenInfo ddInfo = null;

    protected EventSink eventSink = null;

    [field: NonSerialized]
    public virtual event EventHandler AcceptClicked;
    [field: NonSerialized]
    public virtual event EventHandler CancelClicked;
    [field: NonSerialized]
    public virtual event EventHandler TitleChanged;
    [field: NonSerialized]
    public virtual event EventHandler InitialisationCompleted;
    [field: NonSerialized]
    public virtual event SizeEventHandler MinimumSizeChanged;
    [field: NonSerialized]
    public virtual event EventHandler DirtyEvent;

    [field: NonSerialized]
    public event EventHandler ButtonsChanged;

    public bool AutoDraw
    {
      get { return groupStyle.AutoDraw; }
      set { groupStyle.AutoDraw = value; }
    }

    protected bool showCloseButton = true;
    public bool ShowCloseButton
    {
      get { return showCloseButton; }
      set
      {
        showCloseButton = value;
        if (groupStyle != null && groupStyle.CancelButton != null)
        {
          groupStyle.CancelButton.Enabled = groupStyle.CancelButton.Visible = showCloseButton;
        }
      }
    }

    protected bool showButtons = true;
    public bool ShowButtons
    {
      set
      {
        showButtons = value;
        if (groupStyle != null)
        {
          groupStyle.ShowButtons = showButtons;
        }
      }
    }

    protected DataDrivenAttributeChangedHandler dataDrivenAttributeChangedHandler = null;
    protected DataDrivenAttributeChangeManager changemanager = null;
    protected string titleText = DomainManager.Instance.Domain;

    /// <summary>
    /// Maps each attribute merged in from a one-to-one child record to the parent attribute whose
    /// OneToManyCollection holds that child.
    /// </summary>
    protected Dictionary<IDataDrivenAttribute, IDataDrivenAttribute> childToParentAttributeMap = new Dictionary<IDataDrivenAttribute, IDataDrivenAttribute>();
    /// <summary>
    /// The flat list of the record's own attributes followed by merged child attributes. The
    /// Attributes getter builds it lazily, and GetAttribute and ResetValues read it directly.
    /// </summary>
    protected List<IDataDrivenAttribute> mergedAttributes = null;
    /// <summary>
    /// Maps an attribute name to the info that owns it: the main record, or the child record of a
    /// one-to-one link. Panels and renderers use it to read and write the right object.
    /// </summary>
    protected Dictionary<string, IDataDrivenInfo> attributeNameToInfo = null;
    protected Stack<RendererChangedHandler> updates = new Stack<RendererChangedHandler>();

    /// <summary>
    /// While true, OnRendererValueChanged skips the visibility warning. It is set for the duration
    /// of one confirmed change so that renderers reset during that change do not prompt again.
    /// </summary>
    protected bool warnBeforePossibleVisibilityChange = false;

    protected bool displayOnly = false;

    /// <summary>
    /// Shows the record without letting it be edited; the panels built afterwards take it on.
    /// </summary>
    public bool DisplayOnly
    {
      get { return displayOnly; }
      set { displayOnly = value; }
    }

    /// <summary>
    /// When set, the next change event from this renderer is swallowed and the field cleared;
    /// change events from any other renderer are dropped while it stays set.
    /// </summary>
    protected IRenderer ignoreRendererChangeEvent = null;
    /// <summary>
    /// Groups whose data has already been loaded; InitialiseAttributeGroup adds a group here before
    /// loading it.
    /// </summary>
    protected List<DataDrivenAttributeGroup> initialisedGroups = new List<DataDrivenAttributeGroup>();

    protected IDataDrivenGroupStyle groupStyle = null;

    public List<DataDrivenPanel> DataDrivenPanels
    {
      get { return groupStyle.Panels; }
    }

    protected DataDrivenModelEventSink modelEventSink = null;

    /// <summary>
    /// Once the server reports a model change, saving is refused for the rest of this control's
    /// life.
    /// </summary>
    protected bool modelEventDetected = false;

    /// <summary>
    /// FeatureName is virtual and read here, during base construction, so an override must not
    /// depend on fields a derived constructor sets.
    /// </summary>
    public DataDrivenControlEx()
    {
      InitializeComponent();

      // With no server reachable the permission check is skipped, so offline the control stays
      // editable unless a record lock applies later.
      offlineMode = !BusinessAdapter.Instance.Ping;

      modelEventSink = new DataDrivenModelEventSink(SynchronizationContext.Current);
      modelEventSink.ModelChanged += new DataDrivenModelEventSink.DataDrivenModelEventHandler(OnModelChanged);

      bool canUpdate = true;
      if (!offlineMode && !string.IsNullOrEmpty(FeatureName))
      {
        canUpdate = RoleController.Instance.HasPermission(FeatureName, new string[] { "UPDATE" }, Authentication.Instance.LoggedOnUser.ID);
      }

      // Example: FeatureName set and the UPDATE permission missing gives displayOnly true; an
      // empty FeatureName always gives false.
      displayOnly = !string.IsNullOrEmpty(FeatureName) && !canUpdate;

      // groupStyle is created here, and nearly every other member reads it, so this call must stay
      // last in the constructor.
      CustomInitializeComponent();
    }

    /// <summary>
    /// Turns off the accept button and sets the flag that AcceptButton_Click checks before saving.
    /// </summary>
    private void OnModelChanged(object sender, ModelChangeEvent args)
    {
      modelEventDetected = true;
      AcceptButton.Enabled = false;
    }

    /// <summary>
    /// Setting true runs SetDirty and setting false runs SetClean, so the assignment also updates
    /// the buttons and the title, and both do nothing when displayOnly.
    /// </summary>
    public bool IsDirty
    {
      get { return dirty; }
      set
      {
        if (value) { SetDirty(); }
        else { SetClean(); }
      }
    }

    public virtual string FeatureName { get; set; }

    public string AcceptText
    {
      set { acceptText = value; }
    }

    public string CancelText
    {
      set { cancelText = value; }
    }

    protected bool asyncRenderUpdateValue = true;

    public Button AcceptButton
    {
      get { return groupStyle.AcceptButton; }
    }

    public Button CancelButton
    {
      get { return groupStyle.CancelButton; }
    }

    public bool Initialised
    {
      get { return groupStyle.Initialized; }
    }

    public virtual IDataDrivenModel DataDrivenModel
    {
      get { return ddInfo == null ? null : ddInfo.Model; }
    }

    public virtual IDataDrivenInfo DataDrivenInfo
    {
      // GetValues is a hook that does nothing by default; a subclass can use it to copy control
      // state into ddInfo before the record is handed out.
      get
      {
        if (!IsDisposed)
        {
          GetValues();
        }
        return ddInfo;
      }
      // Null and assignment after disposal are ignored. The first assignment builds the panels; a
      // later one rebinds the existing renderers to the new record through ResetValues.
      set
      {
        if (IsDisposed || value == null)
        {
          return;
        }

        // Client and case records get a fresh session key on every assignment, so a new
        // configuration entry is created below.
        if (value is IClientInfo || value is Business.DataDriven.Case.IDataDrivenCaseInfo)
        {
          configSessionKey = Guid.NewGuid();
        }

        // A BusinessTypeContext record with no session key yet is configured as the contact
        // entity.
        if (configSessionKey == Guid.Empty && value.ModelId == "BusinessTypeContext")
        {
          configSessionKey = Guid.NewGuid();
          Dictionary<string, string> attributes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
          attributes[ADefaultRenderer.CATEGORY] = KnownDataDrivenEntities.CONTACT;
          attributes[ADefaultRenderer.INSTANCE] = KnownDataDrivenEntities.CONTACT;
          CONFIG_SESSIONS[configSessionKey] = new AttributeProperties(attributes);
        }

        // Other new keys take CATEGORY and INSTANCE from the model's attributes, falling back to
        // ModelId; a model "Invoice" without them gets "Invoice" for both.
        if (configSessionKey != Guid.Empty && !CONFIG_SESSIONS.ContainsKey(configSessionKey))
        {
          Dictionary<string, string> attributes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
          attributes[ADefaultRenderer.CATEGORY] = value.Model.Attributes.ContainsKey(ADefaultRenderer.CATEGORY) ? value.Model.Attributes[ADefaultRenderer.CATEGORY] : value.ModelId;
          attributes[ADefaultRenderer.INSTANCE] = value.Model.Attributes.ContainsKey(ADefaultRenderer.INSTANCE) ? value.Model.Attributes[ADefaultRenderer.INSTANCE] : value.ModelId;
          CONFIG_SESSIONS[configSessionKey] = new AttributeProperties(attributes);
        }

        // A record that was already set means panels and renderers exist and only their values
        // need replacing.
        bool initialised = ddInfo != null;
        ddInfo = value;
        // Display-only never turns off again once set: a lock-down on the new record adds to it,
        // and nothing here clears it.
        displayOnly = displayOnly || InfoSecurityLockdown.Instance.IsLockedDown(ddInfo.ModelId, ddInfo.ID);

        // Panels are built only while the group style reports it has not been initialised, so a
        // later record reuses the same panels and renderers.
        if (!this.Initialised)
        {
          groupStyle.Model = DDMdlCache.Instance.GetModel(ddInfo.ModelId);
          groupStyle.ShowButtons = showButtons;
          DynamicInitializeComponent(ddInfo);
        }

        ddInfo.RegisterForChanges();
        if (initialised)
        {
          ResetValues();
        }

        // The sink is created once and re-registered for each record; UnregisterFromChanges clears
        // it, which is why it can be null here.
        if (eventSink == null)
        {
          eventSink = new EventSink(this, SynchronizationContext.Current);
        }

        eventSink.Register(ddInfo);
      }
    }

    private List<string> attributeSubset = null;
    public List<string> AttributeSubset
    {
      get { return attributeSubset; }
      // An empty list is stored as null, so both empty and null mean no filter.
      set { attributeSubset = value == null || value.Count == 0 ? null : value; }
    }
    private List<string> attributeExcludeSubset = null;

    public List<string> AttributeExcludeSubset
    {
      get { return attributeExcludeSubset; }
      set { attributeExcludeSubset = value == null || value.Count == 0 ? null : value; }
    }

    public string TitleText
    {
      get { return titleText; }
      set { titleText = value; }
    }

    /// <summary>
    /// Caches the model's groups on first use, then returns a copy so callers may change it without
    /// touching the cache.
    /// </summary>
    public List<DataDrivenAttributeGroup> AttributeGroups
    {
      get
      {
        if (groups == null || groups.Count == 0)
        {
          groups = groupStyle.ModelGroups(ddInfo.Model);
        }

        List<DataDrivenAttributeGroup> attributeGroups = new List<DataDrivenAttributeGroup>(groups);

        // With a subset, only groups holding at least one named attribute are kept. Example:
        // subset ["Phone"] with groups General (holding Phone) and Notes gives [General]; if no
        // group matches, all groups are returned.
        if (attributeSubset != null)
        {
          List<IDataDrivenAttributeModel> attributeModels = new List<IDataDrivenAttributeModel>();

          IDataDrivenAttribute myChild = EntityUtil.GetAggregatedEntityAttribute(ddInfo);
          // Names missing from the main model are looked up in the aggregated child: the info
          // itself, or the first entry of a non-empty collection.
          IDataDrivenInfo asInfo = myChild != null
                                   ? ( myChild.Value is IDataDrivenInfo ? myChild.Value as IDataDrivenInfo
                                       : myChild.Value is OneToManyCollection && (myChild.Value as OneToManyCollection).Count > 0   ? (myChild.Value as OneToManyCollection)[0]
                                       : null )
                                   : null;

          foreach (string attributeName in attributeSubset)
          {
            IDataDrivenAttributeModel model = EntityUtil.GetAttribute(attributeName, DataDrivenModel, false);
            if (model != null)
            {
              attributeModels.Add(model);
            }
            else if (asInfo?.Model != null)
            {
              model = EntityUtil.GetAttribute(attributeName, asInfo.Model, false);
              if (model != null)
              {
                attributeModels.Add(model);
              }
            }
          }

          List<DataDrivenAttributeGroup> tmpGroups = new List<DataDrivenAttributeGroup>();
          foreach (DataDrivenAttributeGroup group in attributeGroups)
          {
            foreach (IDataDrivenAttributeModel ddAttribute in attributeModels)
            {
              if (group.DDAttributes.Contains(ddAttribute))
              {
                tmpGroups.Add(group);
                break;
              }
            }
          }

          if (tmpGroups.Count > 0)
          {
            attributeGroups = tmpGroups;
          }
        }

        return attributeGroups;
      }
    }

    public List<DataDrivenAttributeGroup> InitialisedAttributeGroups
    {
      get { return initialisedGroups; }
    }

    /// <summary>
    /// Each call appends only attributes not yet in the list, so repeated calls are cheap and keep
    /// the order already built.
    /// </summary>
    public List<IDataDrivenAttribute> Attributes
    {
      get
      {
        if (mergedAttributes == null)
        {
          mergedAttributes = new List<IDataDrivenAttribute>();
          attributeNameToInfo = new Dictionary<string, IDataDrivenInfo>();
        }

        foreach (IDataDrivenAttribute attribute in ddInfo.Attributes)
        {
          if (mergedAttributes.Contains(attribute))
          {
            continue;
          }

          mergedAttributes.Add(attribute);
          attributeNameToInfo[attribute.Model.Name] = ddInfo;

          // For a one-to-one attribute, the child record's attributes are merged into the flat
          // list right after it so they show as fields of the parent.
          if (EntityUtil.IsOneToOneAttribute(ddInfo, attribute))
          {
            OneToManyCollection otmCollection = attribute.Value as OneToManyCollection;
            IDataDrivenInfo asInfo = null;
            // With no child yet, one is created from the UI control's MODEL setting and stored as
            // a one-item collection. If that fails the parent stays in the list, but no child
            // fields are merged.
            if (otmCollection == null || otmCollection.Count == 0)
            {
              asInfo = DDMdlCache.Instance.MakeInstance(attribute.Model.UiControl.Attributes[OneToManyConstants.MODEL] as string, true);
              if (asInfo == null)
              {
                continue;
              }

              // The new child copies AUTOPOPULATE values from the parent and inherits its
              // dependency chain before it is attached.
              asInfo = AutoPopulate(asInfo, ddInfo);
              asInfo.DependencyChain = EntityUtil.AddToDependencyChain(ddInfo.DependencyChain, ddInfo);

              otmCollection = new OneToManyCollection(InfoBase.INVALID_ID);
              otmCollection.Add(asInfo as IDataDrivenOneToManyInfo);
              attribute.Value = otmCollection;
            }
            else
            {
              asInfo = otmCollection[0];
            }

            mergedAttributes.AddRange((attribute.Value as OneToManyCollection)[0].Attributes);
            foreach (IDataDrivenAttribute a in (attribute.Value as OneToManyCollection)[0].Attributes)
            {
              childToParentAttributeMap[a] = attribute;
              attributeNameToInfo[a.Model.Name] = asInfo;

              // Each child is mapped to its parent and owning info before restacking, so the maps
              // are complete whatever order the list ends up in.
              RestackAttributes(attribute, a);
            }
          }
        }

        return mergedAttributes;
      }
    }

    /// <summary>
    /// Moves attributes that share the child's name and come after the parent to the end of
    /// mergedAttributes, so GetAttribute's first-match scan finds an earlier same-named attribute
    /// first. Mandatory attributes are never moved.
    /// </summary>
    private void RestackAttributes(IDataDrivenAttribute parent, IDataDrivenAttribute child)
    {
      if (EntityUtil.IsAttribute(EntityUtil.MANDATORY_ATTRIBUTES, child))
      {
        return;
      }

      List<IDataDrivenAttribute> attributes = new List<IDataDrivenAttribute>();
      bool restack = true;

      // restack turns false once the parent is reached, so only entries after the parent are
      // collected; entries before it keep their place.
      foreach (IDataDrivenAttribute attribute in mergedAttributes)
      {
        if (attribute == parent)
        {
          restack = false;
        }
        else
        {
          if (!restack)
          {
            if (attribute != child && EntityUtil.IsAttribute(child.Model.Name, attribute))
            {
              attributes.Add(attribute);
            }
          }
        }
      }

      foreach (IDataDrivenAttribute a in attributes)
      {
        mergedAttributes.Remove(a);
        mergedAttributes.Add(a);
      }
    }

    protected Guid configSessionKey = Guid.Empty;
    public Guid ConfigSessionKey
    {
      get { return configSessionKey; }
      set { configSessionKey = value; }
    }

    /// <summary>
    /// Loads the current group and fills its renderers, then refreshes the title and formulas,
    /// which both depend on the values just set.
    /// </summary>
    protected void SetValues()
    {
      SetValues(currentAttributeGroup);
      SetTitle();
      SetFormulas();
    }

    /// <summary>
    /// Creates every group's panel up front but loads no data; InitialiseAttributeGroup loads a
    /// group's data when that group is selected.
    /// </summary>
    protected virtual void DynamicInitializeComponent(IDataDrivenInfo ddInfo)
    {
      try
      {
        SuspendLayout();
        groups = AttributeGroups;

        groupStyle.BeginUpdate();

        for (int i = 0; i < groups.Count; i++)
        {
          DataDrivenPanel panel = RenderAttributeGroup(groups[i]);
          groupStyle.AddGroup(groups[i], panel);
          panel.DirtyEvent += new EventHandler(OnRendererValueChanged);
          if (i == 0)
          {
            currentAttributeGroup = groups[i];
          }
        }

        groupStyle.EndUpdate();

        if (InitialisationCompleted != null)
        {
          InitialisationCompleted(this, EventArgs.Empty);
        }
      }
      finally
      {
        ResumeLayout();
      }
    }

    /// <summary>
    /// A group with ClassName uses its own panel type, and all other groups get the standard
    /// attribute panel. Both end up in the two group/panel maps.
    /// </summary>
    private DataDrivenPanel RenderAttributeGroup(DataDrivenAttributeGroup group)
    {
      DataDrivenPanel panel = null;
      if (!string.IsNullOrEmpty(group.ClassName))
      {
        panel = group.GetClass() as DataDrivenPanel;
        if (panel != null)
        {
          panel.DisplayOnly = DisplayOnly;
          panel.Description = group.Description;
        }
      }
      else
      {
        // The shared attributeNameToInfo map is passed in, so the panel sees later updates the
        // control makes to it.
        panel = new DataDrivenAttributePanel(group, this, DisplayOnly, attributeNameToInfo, attributeSubset, attributeExcludeSubset);
        panel.VisibleChanged += OnDataDrivenAttributePanelVisibilityChanged;
      }

      groupsToPanels[group] = panel;
      panelsToGroups[panel] = group;
      return panel;
    }

    /// <summary>
    /// True only once the group has been marked initialised and also has a panel.
    /// </summary>
    protected bool AttributeGroupInitialised(DataDrivenAttributeGroup group)
    {
      return group != null && initialisedGroups.Contains(group) && groupsToPanels.ContainsKey(group);
    }

    /// <summary>
    /// On the first call for a group this loads and wires its data; on later calls it only redraws
    /// the panel and reapplies its formulas. It returns the group's standard panel, or null for a
    /// custom-class panel.
    /// </summary>
    public virtual DataDrivenAttributePanel InitialiseAttributeGroup(DataDrivenAttributeGroup group)
    {
      if (AttributeGroupInitialised(group))
      {
        DataDrivenAttributePanel panel = groupsToPanels[group] as DataDrivenAttributePanel;
        if (panel != null)
        {
          panel.Draw(groupStyle.PanelSize);
          SetFormulas(panel);
        }
        return groupsToPanels[group] as DataDrivenAttributePanel;
      }

      // The group is marked before loading because SetValues() near the end calls back into this
      // method for the current group, and the mark sends that call down the redraw-only branch.
      initialisedGroups.Add(group);
      if (!string.IsNullOrEmpty(group.ClassName) && groupsToPanels.ContainsKey(group))
      {
        groupsToPanels[group].Load(ddInfo, group.Attributes);
      }
      else
      {
        List<string> attributesToPopulate = new List<string>();

        List<IDataDrivenAttribute> attributes = Attributes;

        // Only saved records can have attributes left out of the first fetch; a new record has
        // nothing on the server to load.
        if (ddInfo.ID != InfoBase.INVALID_ID)
        {
          List<string> unstripableAttributes = new List<string>();

          // Gathers, for every attribute in the group, the attributes it needs to be shown:
          // unstripable ones and its dependents, each resolved against the model of the info that
          // owns the attribute.
          foreach (IDataDrivenAttributeModel attribute in group.DDAttributes)
          {
            IDataDrivenModel model = attributeNameToInfo.ContainsKey(attribute.Name) ? attributeNameToInfo[attribute.Name].Model : ddInfo.Model;
            EntityUtil.AddUnstripableAttributes(attribute, ref unstripableAttributes, model);
            unstripableAttributes.AddRange(EntityUtil.GetDependents(attribute, model));
          }

          // A needed attribute already present with a non-null value is not fetched again; the
          // rest are loaded in a single server call.
          foreach (string unstripableAttribute in unstripableAttributes.Distinct<string>())
          {
            bool alreadyInModel = false;

            foreach (IDataDrivenAttribute attribute in attributes)
            {
              if (attribute.Value != null && EntityUtil.IsAttribute(unstripableAttribute, attribute))
              {
                alreadyInModel = true;
                break;
              }
            }

            if (!alreadyInModel)
            {
              attributesToPopulate.Add(unstripableAttribute);
            }
          }
        }

        if (attributesToPopulate.Count != 0)
        {
          // Fetches the record by primary key, loading only the listed attribute names.
          IDataDrivenInfo newDDInfo = EntityUtil.Instance.FindByPrimaryKey(ddInfo.Model.ID, ddInfo.ID, attributesToPopulate);

          foreach (string attributeName in attributesToPopulate)
          {
            IDataDrivenAttribute attribute = EntityUtil.GetAttribute(attributeName, ddInfo);
            if (attribute == null)
            {
              continue;
            }

            if (attribute != null && EntityUtil.IsAttribute(attributesToPopulate, attribute))
            {
              attribute.Value = newDDInfo.AttributePairs[attributeName].Value;
            }
            else
            {
              attribute = (ddInfo.AttributePairs[attributeName] = newDDInfo.AttributePairs[attributeName]);
            }

            // Applies only to merged one-to-one attributes flagged many-to-many in the UI whose
            // target model differs from this record's model.
            if (attribute.Model.Attributes.GetBoolean(OneToManyConstants.ONE_TO_ONE, false) &&
                attribute.Model.Attributes.GetBoolean(OneToManyConstants.MERGE_ATTRIBUTES, true) &&
                attribute.Model.UiControl != null &&
                attribute.Model.UiControl.Attributes.ContainsKey(OneToManyConstants.MANY_TO_MANY) &&
                string.Compare(Convert.ToString(attribute.Model.UiControl.Attributes[OneToManyConstants.MANY_TO_MANY]), bool.TrueString, true) == 0 &&
                attribute.Model.UiControl.Attributes.ContainsKey(OneToManyConstants.MODEL) &&
                string.Compare(Convert.ToString(attribute.Model.UiControl.Attributes[OneToManyConstants.MODEL]), ddInfo.ModelId, true) != 0)
            {
              // The freshly loaded child's attributes replace same-named entries already in the
              // merged list; names with no entry are only mapped to the child info.
              if (attribute.Value as OneToManyCollection != null && (attribute.Value as OneToManyCollection).Count != 0)
              {
                IDataDrivenInfo asInfo = (attribute.Value as OneToManyCollection)[0];

                foreach (IDataDrivenAttribute oneToOneAttribute in (attribute.Value as OneToManyCollection)[0].Attributes)
                {
                  attributeNameToInfo[oneToOneAttribute.Model.Name] = asInfo;

                  IDataDrivenAttribute oldMergedAttribute = null;

                  foreach (IDataDrivenAttribute mergedAttribute in mergedAttributes)
                  {
                    if (EntityUtil.IsAttribute(oneToOneAttribute.Model.Name, mergedAttribute))
                    {
                      oldMergedAttribute = mergedAttribute;
                      break;
                    }
                  }

                  if (oldMergedAttribute != null)
                  {
                    mergedAttributes.Remove(oldMergedAttribute);

                    childToParentAttributeMap.Remove(oldMergedAttribute);

                    mergedAttributes.Add(oneToOneAttribute);
                    childToParentAttributeMap[oneToOneAttribute] = attribute;

                    RestackAttributes(attribute, oneToOneAttribute);
                  }
                }
              }
            }
          }

          if (Attributes.Count == 0)
          {
            CMSLogger.Logger.Warn("There's zero attributes");
          }
        }

        DataDrivenAttributePanel panel = groupsToPanels.ContainsKey(group) ? groupsToPanels[group] as DataDrivenAttributePanel : null;
        if (panel != null)
        {
          panel.AttributeNameToInfo = attributeNameToInfo;
          panel.InitializeData();
          panel.Draw(groupStyle.PanelSize);

          // The first panel to show an attribute owns its primary renderer. Later panels showing
          // the same name add a mirror renderer, which starts with the primary's current value.
          foreach (string rendererKey in panel.Renderers.Keys)
          {
            if (renderers.ContainsKey(rendererKey))
            {
              if (!mirrorRenderers.ContainsKey(rendererKey))
              {
                mirrorRenderers[rendererKey] = new List<IRenderer>();
              }

              IRenderer mirrorRenderer = panel.Renderers[rendererKey] as IRenderer;

              mirrorRenderers[rendererKey].Add(mirrorRenderer);

              mirrorRenderer.SetValue((renderers[rendererKey] as IRenderer).Value, false);
            }
            else
            {
              renderers[rendererKey] = panel.Renderers[rendererKey];
            }
          }
          
          // In display-only mode renderers are never subscribed, so edits cannot reach the record.
          if (!this.DisplayOnly)
          {
            this.RegisterForChanges(panel.Renderers);
          }
        }

        // Fills the renderers just registered; OnLoad then runs on each standard renderer after
        // its value is in place.
        SetValues();
        if (panel != null)
        {
          foreach (string rendererKey in panel.Renderers.Keys)
          {
            if (panel.Renderers[rendererKey] is ADefaultRenderer)
            {
              (panel.Renderers[rendererKey] as ADefaultRenderer).OnLoad();
            }
          }
        }
      }

      return groupsToPanels[group] as DataDrivenAttributePanel;
    }

    public void RegisterForChanges()
    {
      RegisterForChanges(renderers);
    }

    /// <summary>
    /// Subscribes the given renderers' ValueChanged to OnRendererValueChanged and adds every merged
    /// attribute to the change manager. That manager sends outside changes to
    /// DataDrivenAttributeChangedHandler, and it is created together with the handler on first use.
    /// </summary>
    public void RegisterForChanges(Hashtable renderers)
    {
      foreach (IRenderer renderer in renderers.Values)
      {
        renderer.ValueChanged += new EventHandler(OnRendererValueChanged);
        if (renderer is ADefaultRenderer)
        {
          (renderer as ADefaultRenderer).RegisterForChanges();
        }
      }

      if (changemanager == null)
      {
        changemanager = new DataDrivenAttributeChangeManager();
        dataDrivenAttributeChangedHandler = new DataDrivenAttributeChangedHandler(this);
      }

      // The foreach casts each merged attribute to DataDrivenAttribute, so the list is expected to
      // hold only that type.
      foreach (DataDrivenAttribute attribute in Attributes)
      {
        changemanager.Add(attribute, dataDrivenAttributeChangedHandler);
      }
    }

    /// <summary>
    /// Undoes RegisterForChanges for every known renderer, drops the change manager, and
    /// unregisters the notification sink.
    /// </summary>
    public void UnregisterFromChanges()
    {
      foreach (IRenderer renderer in renderers.Values)
      {
        renderer.ValueChanged -= new EventHandler(OnRendererValueChanged);
        if (renderer is ADefaultRenderer)
        {
          (renderer as ADefaultRenderer).UnregisterFromChanges();
        }
      }

      if (changemanager != null)
      {
        changemanager.Clear();
      }
      changemanager = null;

      if (eventSink != null)
      {
        eventSink.Unregister();
        eventSink = null;
      }
    }

    /// <summary>
    /// Keeps the group style's view of a panel, such as its tab, in step with whether the panel is
    /// visible.
    /// </summary>
    private void OnDataDrivenAttributePanelVisibilityChanged(object sender, EventArgs e)
    {
      DataDrivenAttributePanel panel = sender as DataDrivenAttributePanel;
      if (panel == null)
      {
        return;
      }

      groupStyle.SetVisibility(panel, panel.Visible);
    }

    private DataDrivenAttributePanel SelectedAttributePanel
    {
      get { return groupStyle == null ? null : groupStyle.SelectedAttributePanel; }
    }

    /// <summary>
    /// Puts focus on the editable, visible renderer with the lowest TabIndex in the selected panel;
    /// on a tie the first one found wins.
    /// </summary>
    public void SetFocus()
    {
      DataDrivenAttributePanel panel = SelectedAttributePanel;
      if (panel == null)
      {
        return;
      }

      int tabIndex = int.MaxValue;
      IRenderer selectedRenderer = null;
      foreach (IRenderer renderer in panel.VisibleRenderers)
      {
        if (renderer.DisplayOnly || !(renderer is ADefaultRenderer))
        {
          continue;
        }

        // The TabIndex used comes from the nearest ancestor of the value control (or the control
        // itself) that is a renderer, since that control sits in the panel's tab order.
        Control direct = (renderer as ADefaultRenderer).ValueControl;
        while (direct != null && !(direct is IRenderer))
        {
          direct = direct.Parent == null ? null : direct.Parent;
        }

        if (direct == null || !direct.Visible)
        {
          continue;
        }

        if (direct.TabIndex < tabIndex)
        {
          tabIndex = direct.TabIndex;
          selectedRenderer = renderer;
        }
      }

      if (selectedRenderer != null)
      {
        (selectedRenderer as ADefaultRenderer).ValueControl.Select();
      }
    }

    /// <summary>
    /// Runs when the user picks another group, which is what triggers lazy loading of that group's
    /// data.
    /// </summary>
    private void OnAttributeGroupChanged(object sender, DataDrivenAttributeGroup group)
    {
      try
      {
        SuspendLayout();

        currentAttributeGroup = group;
        InitialiseAttributeGroup(currentAttributeGroup);
      }
      finally
      {
        ResumeLayout();
      }
    }

    private void OnGroupMinimumSizeChanged(object sender, Size size)
    {
      if (MinimumSizeChanged != null)
      {
        MinimumSizeChanged(sender, size);
      }
    }

    protected delegate void ThreadSafeInvoke(object data);
    /// <summary>
    /// Runs on the UI thread with the renderer and attribute packed by
    /// DataDrivenAttributeChangedHandler.
    /// </summary>
    private void _OnDataDrivenAttributeChanged(object data)
    {
      object[] rendererAndAttribute = data as object[];
      if (rendererAndAttribute == null || rendererAndAttribute.Length != 2)
      {
        return;
      }

      IRenderer renderer = rendererAndAttribute[0] as IRenderer;
      if (renderer == null)
      {
        return;
      }

      ADefaultRenderer defaultRenderer = renderer as ADefaultRenderer;
      // A renderer the user is typing into is left alone so an outside change does not overwrite
      // input in progress.
      if (defaultRenderer != null && defaultRenderer.HasUserFocus)
      {
        return;
      }

      IDataDrivenAttribute changedAttribute = rendererAndAttribute[1] as IDataDrivenAttribute;
      if (changedAttribute == null)
      {
        return;
      }

      object oldValue = renderer.Value;
      object newValue = changedAttribute.Value;

      // This is a reference comparison, so only the same object or two nulls stop the update here;
      // two equal boxed numbers still go through.
      if (oldValue == newValue)
      {
        return;
      }

      // The renderer is assumed to be a Control; if it lives on another thread, the set is
      // marshalled there.
      if ((renderer as Control).InvokeRequired)
      {
        (renderer as Control).Invoke(new ThreadSafeInvoke(_AsyncRendererInvokeUpdate), new object[] { new object[] { renderer, changedAttribute, oldValue, newValue } });
      }
      else
      {
        _AsyncRendererInvokeUpdate(new object[] { renderer, changedAttribute, oldValue, newValue });
      }
    }

    /// <summary>
    /// Sets the renderer to the attribute's new value; a disposed control or a badly shaped
    /// argument is ignored.
    /// </summary>
    private void _AsyncRendererInvokeUpdate(object data)
    {
      if (IsDisposed)
      {
        return;
      }

      object[] rendererAndValues = data as object[];
      if (rendererAndValues == null || rendererAndValues.Length != 4)
      {
        return;
      }

      IRenderer renderer = rendererAndValues[0] as IRenderer;
      IDataDrivenAttribute changedAttribute = rendererAndValues[1] as IDataDrivenAttribute;
      object oldValue = rendererAndValues[2];
      object newValue = rendererAndValues[3];

      CMSLogger.Logger.DebugFormat("  Setting Renderer {0} after Attribute {1} was changed ", renderer.Label, changedAttribute.Model.Name);

      renderer.SetValue(newValue, false);
    }

    /// <summary>
    /// Writes one renderer's value back to its attribute. It may run on a worker thread and uses
    /// updateQueue to tell whether newer edits need another pass.
    /// </summary>
    private void _PerformAsyncRenderValueUpdate(object sender)
    {
      IRenderer renderer = sender as IRenderer;
      if (renderer == null)
      {
        return;
      }

      long queuedTicks = 0L;
      // A missing entry means another pass already handled this edit, so this one exits without
      // writing.
      if (!updateQueue.TryRemove(renderer, out queuedTicks))
      {
        CMSLogger.Logger.DebugFormat("  Update no longer in queue for {0}", renderer.Label);
        return;
      }

      try
      {
        // Only ADataDrivenInfo and case records are written back; the loop stops at the first
        // merged attribute whose primary renderer is this one.
        if (!IsDisposed && (ddInfo is ADataDrivenInfo || ddInfo is Business.DataDriven.Case.IDataDrivenCaseInfo))
        {
          foreach (DataDrivenAttribute attribute in Attributes)
          {
            if (!renderers.ContainsKey(attribute.Model.Name) || !renderers[attribute.Model.Name].Equals(renderer))
            {
              continue;
            }

            Func<IRenderer, object> getValue = r => r.Value;
            // The value is read on the renderer's own thread through Invoke, because this method
            // may run on a worker thread.
            attribute.Value = (renderer as Control).InvokeRequired ? (renderer as Control).Invoke(getValue, renderer) : renderer.Value;

            // A merged child attribute is also written into the first child info of the parent's
            // collection. The parent then gets a new collection object holding the same items.
            if (childToParentAttributeMap.ContainsKey(attribute))
            {
              if (ddInfo is ADataDrivenInfo)
              {
                IDataDrivenAttribute parentAttribute = childToParentAttributeMap[attribute];
                OneToManyCollection otmCollection = new OneToManyCollection((parentAttribute.Value as OneToManyCollection).FKId);
                otmCollection.AddRange(parentAttribute.Value as OneToManyCollection);

                ADefaultRenderer parentRenderer = renderers.ContainsKey(parentAttribute.Model.Name) ? renderers[parentAttribute.Model.Name] as ADefaultRenderer : null;
                bool suspended = false;
                // The parent renderer's events are suspended while its collection is replaced so
                // that the change does not loop back as a new edit.
                if (parentRenderer != null && !parentRenderer.DisplayOnly)
                {
                  parentRenderer.SuspendEvents = true;
                  suspended = true;
                }

                CMSLogger.Logger.DebugFormat("  Setting Parent Attribute {0} based on change to {1}", attribute.Model.Name, renderer.Label);
                IDataDrivenInfo childInfo = otmCollection[0];
                childInfo[attribute.Model.Name].Value = attribute.Value;
                parentAttribute.Value = otmCollection;

                if (suspended)
                {
                  parentRenderer.SuspendEvents = false;
                }
              }
            }
            else if (childToParentAttributeMap.ContainsValue(attribute) && attribute.Value is OneToManyCollection && (attribute.Value as OneToManyCollection).Count == 1)
            {
              // When the changed attribute is itself a one-to-one parent with exactly one child,
              // every merged child attribute is refreshed from that child. This is done inside an
              // update batch so the copies do not raise one change per field.
              CMSLogger.Logger.DebugFormat("  Refreshing Parent object for {0}", renderer.Label);
              IDataDrivenInfo oneToOneInfo = (attribute.Value as OneToManyCollection)[0];
              try
              {
                if (oneToOneInfo is ADataDrivenInfo)
                {
                  (oneToOneInfo as ADataDrivenInfo).BeginUpdate();
                }

                foreach (IDataDrivenAttribute child in childToParentAttributeMap.Keys)
                {
                  if (childToParentAttributeMap[child] == attribute)
                  {
                    IDataDrivenAttribute source = EntityUtil.GetAttribute(child.Model.Name, oneToOneInfo);
                    if (source != null)
                    {
                      child.Value = source.Value;
                    }
                  }
                }
              }
              catch (Exception ex)
              {
                CMSLogger.Logger.Error(ex);
              }
              finally
              {
                if (oneToOneInfo is ADataDrivenInfo)
                {
                  (oneToOneInfo as ADataDrivenInfo).EndUpdate();
                }
              }
            }

            // Title and formulas are recalculated after each write because both may depend on the
            // value just stored.
            SetTitle();
            SetFormulas();
            break;
          }
        }

        // The entry was removed at the start of this pass, so an entry here means the value
        // changed again while the pass ran. Only a stamp with latestTicks greater than
        // queuedTicks triggers a trailing re-run; otherwise the stale entry is dropped here.
        long latestTicks = 0L;
        if (updateQueue.TryGetValue(renderer, out latestTicks))
        {
          if (latestTicks > queuedTicks)
          {
            CMSLogger.Logger.DebugFormat("  Firing Trailing Events for {0}", renderer.Label);
            _PerformAsyncRenderValueUpdate(renderer);
          }
          else
          {
            updateQueue.TryRemove(renderer, out latestTicks);
          }
        }

        // When no edits remain queued, the dirty guard is lifted and the control is marked dirty,
        // so a burst of edits marks it dirty only once.
        if (updateQueue.Count == 0)
        {
          CMSLogger.Logger.DebugFormat("  No more queue items after {0}", renderer.Label);
          ignoreDirtyEvent = false;
          SetDirty(true);
        }
      }
      catch (Exception ex)
      {
        CMSLogger.Logger.Error(ex);
      }
    }

    /// <summary>
    /// Works out which other visible fields a proposed value would hide, and returns each of those
    /// renderers with the model default it should be reset to, ordered by attribute position.
    /// </summary>
    protected Dictionary<IRenderer, object> PreCalculateVisibility(IRenderer changedRenderer)
    {
      Dictionary<string, bool> preCalculatedVisibilities = new Dictionary<string, bool>();
      Dictionary<IRenderer, object> renderersToMirror = new Dictionary<IRenderer, object>();

      IDataDrivenAttribute changedAttribute = null;
      // The changed attribute is found through the renderer's key; a renderer without a key gives
      // an empty result.
      foreach (string r in renderers.Keys)
      {
        if (renderers[r] == changedRenderer)
        {
          changedAttribute = GetAttribute(r);
          break;
        }
      }

      if (changedAttribute == null)
      {
        return renderersToMirror;
      }

      Dictionary<int, List<object>> visibilityList = new Dictionary<int, List<object>>();

      foreach (string rendererName in renderers.Keys)
      {
        // Visualisation renderers are skipped, and only fields with a "visibility" UI setting that
        // are visible right now are checked; these renderers are expected to be ADefaultRenderer.
        if (renderers[rendererName] is IVisualisationRenderer)
        {
          continue;
        }

        IRenderer renderer = renderers[rendererName] as IRenderer;
        if (renderer == null || renderer == changedRenderer)
        {
          continue;
        }

        IDataDrivenAttribute attribute = GetAttribute(rendererName);
        if (attribute == null || attribute.Model.UiControl == null || attribute.Model.UiControl.Attributes == null || !attribute.Model.UiControl.Attributes.ContainsKey("visibility"))
        {
          continue;
        }

        bool visibility = (renderer as ADefaultRenderer).ValueControl.Visible;
        if (!visibility)
        {
          continue;
        }

        string visibilityExpression = attribute.Model.UiControl.Attributes["visibility"].ToString();

        // Each distinct expression is evaluated once against the proposed value, and the result is
        // shared by all fields using that expression.
        if (!preCalculatedVisibilities.ContainsKey(visibilityExpression))
        {
          try
          {
            preCalculatedVisibilities[visibilityExpression] = CalculationEngine.Instance.CalculateBoolean(visibilityExpression, DataDrivenInfo, changedAttribute, changedRenderer.Value);
          }
          catch (Exception ex)
          {
            // An expression that fails is treated as visible, so the field is neither reported nor
            // reset.
            preCalculatedVisibilities[visibilityExpression] = true;
            CMSLogger.Logger.Error(ex);
          }
        }

        if (!preCalculatedVisibilities[visibilityExpression])
        {
          object defaultValue = EntityUtil.ToDefaultValue(attribute.Model);
          object currentValue = renderer.Value;

          // A hidden field is reported only when its value differs from the model default; a null
          // current value never counts.
          if (defaultValue != currentValue && currentValue != null && !currentValue.Equals(defaultValue))
          {
            // A date default is clamped to DateTimeUtil.MIN_VALUE and turned into UTC before
            // comparing, so a date that already equals the default is not reported.
            if ((defaultValue is DateTime && currentValue is DateTime))
            {
              try
              {
                DateTime defaultDate = (DateTime)defaultValue;
                if (defaultDate < DateTimeUtil.MIN_VALUE)
                {
                  defaultDate = DateTimeUtil.MIN_VALUE;
                }

                defaultDate = defaultDate.Kind == DateTimeKind.Local ? DateTime.SpecifyKind(defaultDate, DateTimeKind.Utc) : DateTimeUtil.AsUtcDt(defaultDate);

                if (defaultDate == (DateTime)currentValue)
                {
                  continue;
                }
              }
              catch (Exception) { }
            }
            else if (defaultValue is OneToManyCollection && currentValue is OneToManyCollection)
            {
              // Two empty collections count as equal even though they are different objects.
              if ((defaultValue as OneToManyCollection).Count == 0 && (currentValue as OneToManyCollection).Count == 0)
              {
                continue;
              }
            }

            // The position is the attribute's index in its owning info, so fields are reset in
            // model order; if the lookup fails the position is 0.
            int attributePosition = 0;
            try
            {
              attributePosition = attributeNameToInfo[attribute.Model.Name].Attributes.IndexOf(attribute);
            }
            catch (Exception) { }

            if (!visibilityList.ContainsKey(attributePosition))
            {
              visibilityList[attributePosition] = new List<object>();
            }

            visibilityList[attributePosition].Add(new List<object> { renderer, defaultValue });
          }
        }
      }

      List<int> attributePositions = new List<int>(visibilityList.Keys);
      attributePositions.Sort();

      foreach (int attributePosition in attributePositions)
      {
        foreach (List<object> defaultValue in visibilityList[attributePosition])
        {
          renderersToMirror.Add(defaultValue[0] as IRenderer, defaultValue[1]);
        }
      }

      return renderersToMirror;
    }

    private void OnButtonsChanged(object sender, EventArgs e)
    {
      if (ButtonsChanged != null)
      {
        ButtonsChanged(this, e);
      }
    }

    /// <summary>
    /// Applies custom button texts, then builds a default title when none was given.
    /// </summary>
    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);

      if (!string.IsNullOrEmpty(acceptText) && groupStyle.AcceptButton != null && string.Compare(acceptText, groupStyle.AcceptButton.Text, true) != 0)
      {
        groupStyle.AcceptButton.Text = acceptText;
      }

      if (!string.IsNullOrEmpty(cancelText) && groupStyle.CancelButton != null && string.Compare(cancelText, groupStyle.CancelButton.Text, true) != 0)
      {
        groupStyle.CancelButton.Text = cancelText;
      }

      // Only a title that is blank or still equal to the domain name (compared case-insensitively)
      // is replaced.
      if (string.IsNullOrWhiteSpace(titleText) || string.Compare(titleText, DomainManager.Instance.Domain, true) == 0 && ddInfo != null)
      {
        string name = ddInfo.Model.ModelName;
        if (ddInfo.Model is Business.DataDriven.Case.IDataDrivenCaseModel)
        {
          name = string.Format("{0} {1}", (ddInfo.Model as Business.DataDriven.Case.IDataDrivenCaseModel).Category, (ddInfo.Model as Business.DataDriven.Case.IDataDrivenCaseModel).Instance);
        }

        // Unsaved records get a "New " prefix; case models use "Category Instance" as the name, so
        // one gives "New Category Instance" before its first save.
        titleText = ddInfo.ID == InfoBase.INVALID_ID ? string.Format("New {0}", name) : name;

        SetTitle();
      }
    }

    /// <summary>
    /// Detaches from model change notifications; the owner calls this when the view closes.
    /// </summary>
    public virtual void OnClosed()
    {
      if (modelEventSink != null)
      {
        modelEventSink.ModelChanged -= OnModelChanged;
        modelEventSink.Unregister();
      }
    }

    /// <summary>
    /// Handles every edit in a renderer: it mirrors the value to duplicate renderers, may ask
    /// before other fields are cleared, queues the write-back, and then resets the fields that will
    /// be hidden.
    /// </summary>
    protected virtual void OnRendererValueChanged(object sender, EventArgs e)
    {
      if (IsDisposed || displayOnly)
      {
        return;
      }

      IRenderer renderer = sender as IRenderer;
      if (renderer == null)
      {
        return;
      }

      // While one renderer is being restored after the user declined, change events from any other
      // renderer are dropped.
      if (ignoreRendererChangeEvent != null && ignoreRendererChangeEvent != renderer)
      {
        return;
      }

      // This is the echo of the restore done after a declined change; it is swallowed once and the
      // guard cleared.
      if (ignoreRendererChangeEvent != null)
      {
        ignoreRendererChangeEvent = null;
        return;
      }

      bool resetWarning = false;

      // For a name whose primary or mirrors include the sender, the value is copied to every other
      // copy. From then on the primary renderer is treated as the sender, so the write-back and
      // visibility check use the primary.
      foreach (string key in mirrorRenderers.Keys)
      {
        if (renderers.ContainsKey(key) && (renderers[key] as IRenderer == renderer || mirrorRenderers[key].Contains(renderer)))
        {
          List<IRenderer> allRenderers = new List<IRenderer>(mirrorRenderers[key]);

          allRenderers.Add(renderers[key] as IRenderer);

          foreach (IRenderer mirrorRenderer in allRenderers)
          {
            if (mirrorRenderer == renderer)
            {
              continue;
            }

            mirrorRenderer.SetValue(renderer.Value, false);
          }

          renderer = renderers[key] as IRenderer;
        }
      }

      Dictionary<IRenderer, object> renderersToMirror = null;

      // The warning is offered only while no confirmed change is being applied.
      if (!warnBeforePossibleVisibilityChange)
      {
        string rendererKey = string.Empty;
        foreach (string item in renderers.Keys)
        {
          if (renderers[item] as IRenderer == renderer)
          {
            rendererKey = item;
            break;
          }
        }

        if (!string.IsNullOrEmpty(rendererKey))
        {
          IDataDrivenAttribute attribute = GetAttribute(rendererKey);
          // The pre-check runs when the attribute has no UI control settings or no
          // "visibility.formula" model attribute.
          if (attribute == null || attribute.Model.UiControl == null ||
              attribute.Model.UiControl.Attributes == null ||
              attribute.Model.Attributes.GetString("visibility.formula", string.Empty) == string.Empty)
          {
            renderersToMirror = PreCalculateVisibility(renderer);
            // The prompt appears only for a saved record and only if some filled field would be
            // cleared; new records skip it.
            if (ddInfo != null && ddInfo.ID != InfoBase.INVALID_ID && renderersToMirror.Count > 0)
            {
              // warn that info will be lost because of possible visibililty change
              StringBuilder sb = new StringBuilder();
              sb.AppendLine("Making this change will remove any information from the following fields:\n");
              foreach (IRenderer r in renderersToMirror.Keys)
              {
                sb.AppendLine(string.Format("• {0}", r is ADefaultRenderer ? (r as ADefaultRenderer).LabelOverride : r.Label));
              }

              sb.Append("\nAre you sure you want to continue?");
              if (MessageBox.Show(sb.ToString(),
                          string.Format("{0} - Confirm Change", DomainManager.Instance.Domain),
                          MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
              {
                // On "No" the renderer gets the attribute's value back and the resulting change
                // event is marked to be ignored, so nothing is queued.
                ignoreRendererChangeEvent = renderer;
                renderer.Value = attribute.Value;
                return;
              }
              else
              {
                // On "Yes" further warnings are suppressed while the defaults below are applied,
                // and resetWarning makes sure this same call turns them back on.
                resetWarning = warnBeforePossibleVisibilityChange = true;
              }
            }
          }
        }
      }
      else
      {
        CMSLogger.Logger.Debug("Ignoring the opportunity to warn that the visibility may change");
      }

      CMSLogger.Logger.DebugFormat("On Renderer Called for {0}", renderer.Label);
      // The stamp marks this as the newest edit for the renderer; a pass already running compares
      // it against the stamp it removed.
      updateQueue[renderer] = DateTime.Now.Ticks;
      // Write-backs run on a new thread until RunValidation first turns asyncRenderUpdateValue
      // off; after that they run here on the UI thread.
      if (asyncRenderUpdateValue)
      {
        new Thread(_PerformAsyncRenderValueUpdate).Start(renderer);
      }
      else
      {
        _PerformAsyncRenderValueUpdate(renderer);
      }

      // The fields due to be hidden are reset to their defaults after the edit has been queued.
      if (renderersToMirror != null)
      {
        foreach (IRenderer r in renderersToMirror.Keys)
        {
          r.Value = renderersToMirror[r];
        }
      }

      if (warnBeforePossibleVisibilityChange && resetWarning)
      {
        warnBeforePossibleVisibilityChange = false;
      }
      else if (warnBeforePossibleVisibilityChange)
      {
        CMSLogger.Logger.Debug("Ignoring the opportunity to unset visibilty warning");
      }

      // A reported address edit can change several attributes at once, so every other renderer
      // with a non-null value is reloaded from its attribute.
      if (e is RendererUpdateEventArgs)
      {
        RendererUpdateEventArgs args = e as RendererUpdateEventArgs;
        if (args.Type == RendererUpdateEventArgs.EventType.REPORTED_ADDRESS)
        {
          foreach (DataDrivenAttribute attribute in Attributes)
          {
            IRenderer r = (renderers[attribute.Model.Name] as IRenderer);
            if (r == null || r.Value == null)
            {
              continue;
            }

            if (r.Equals(renderer))
            {
              continue;
            }

            r.Value = attribute.Value;
          }
        }
      }
    }

    protected virtual void CancelButton_Click(object sender, EventArgs e)
    {
      if (CancelClicked != null)
      {
        CancelClicked(sender, e);
      }
    }

    /// <summary>
    /// Refuses to save after a server model change. Otherwise it validates with messages, saves
    /// custom-class panels into the record, and raises AcceptClicked.
    /// </summary>
    protected virtual void AcceptButton_Click(object sender, EventArgs e)
    {
      if (modelEventDetected)
      {
        string msg = "The model has been changed by the server, therefore it is not possible to save your changes at this time.";
        MessageBox.Show(msg, string.Format("{0} - Model Changed", DomainManager.Instance.Domain), MessageBoxButtons.OK, MessageBoxIcon.Information);
        return;
      }

      try
      {
        System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
        // On a validation failure no panel saves and AcceptClicked is not raised; the finally
        // block still restores the cursor.
        if (!RunValidation())
        {
          return;
        }

        foreach (DataDrivenAttributeGroup group in groupsToPanels.Keys)
        {
          if (!string.IsNullOrEmpty(group.ClassName))
          {
            groupsToPanels[group].Save(ddInfo);
          }
        }

        if (AcceptClicked != null)
        {
          AcceptClicked(sender, e);
        }
      }
      finally
      {
        System.Windows.Forms.Cursor.Current = Cursors.Default;
      }
    }

    /// <summary>
    /// Redraws only the selected panel, and does nothing before the group style exists or while no
    /// panel is selected.
    /// </summary>
    public void Draw()
    {
      if (groupStyle == null) { return; }
      Draw(groupStyle.PanelSize);
    }

    public void Draw(Size size)
    {
      DataDrivenAttributePanel panel = SelectedAttributePanel;
      if (groupStyle != null && panel != null)
      {
        groupStyle.Draw(panel, size);
      }
    }

    /// <summary>
    /// Copies into info each attribute whose AUTOPOPULATE setting names a parent attribute.
    /// Example: a child attribute set to "ClientId" receives the parent's ClientId value.
    /// </summary>
    public IDataDrivenInfo AutoPopulate(IDataDrivenInfo info, IDataDrivenInfo parent)
    {
      IDataDrivenInfo[] allInfos = { info, parent };
      // Both infos are put into update mode so the copies do not raise a change notification per
      // attribute; case infos are matched first.
      foreach (IDataDrivenInfo ddInfo in allInfos)
      {
        if (ddInfo is Business.DataDriven.Case.DataDrivenCaseInfo)
          (ddInfo as Business.DataDriven.Case.DataDrivenCaseInfo).BeginUpdate();
        else if (ddInfo is ADataDrivenInfo)
          (ddInfo as ADataDrivenInfo).BeginUpdate();
      }
      foreach (IDataDrivenAttribute attribute in info.Attributes)
      {
        if (attribute.Model.Attributes.ContainsKey(ADefaultRenderer.AUTOPOPULATE) && !string.IsNullOrEmpty(attribute.Model.Attributes[ADefaultRenderer.AUTOPOPULATE].ToString()))
        {
          IDataDrivenAttribute ddAttribute = EntityUtil.GetAttribute(attribute.Model.Attributes[ADefaultRenderer.AUTOPOPULATE].ToString(), parent);
          if (ddAttribute != null)
          {
            attribute.Value = ddAttribute.Value;
          }
        }
      }
      foreach (IDataDrivenInfo ddInfo in allInfos)
      {
        if (ddInfo is Business.DataDriven.Case.DataDrivenCaseInfo)
          (ddInfo as Business.DataDriven.Case.DataDrivenCaseInfo).EndUpdate();
        else if (ddInfo is ADataDrivenInfo)
          (ddInfo as ADataDrivenInfo).EndUpdate();
      }
      return info;
    }

    public void SetDirty()
    {
      SetDirty(true);
    }

    /// <summary>
    /// canSave decides whether the accept button is enabled once the control is dirty.
    /// </summary>
    public void SetDirty(bool canSave)
    {
      // No effect while display-only or while the guard set by SetClean is on, which is what stops
      // the value resets in ResetValues from marking the record dirty.
      if (displayOnly || ignoreDirtyEvent)
      {
        return;
      }

      dirty = true;

      // Exceptions from DirtyEvent handlers are swallowed so that a failing listener cannot stop
      // the buttons from updating.
      if (DirtyEvent != null)
      {
        try
        {
          DirtyEvent(this, EventArgs.Empty);
        }
        catch (Exception) { }
      }

      // Before the window handle exists only the flag changes; once it exists the buttons are
      // updated on the UI thread through a synchronous Invoke.
      if (IsHandleCreated)
      {
        Invoke(new ThreadSafeInvoke(_AsyncOnDirty), canSave);
      }
    }

    /// <summary>
    /// Also turns on the dirty guard, which stays on until the update queue drains or
    /// IgnoreDirtyEvent is cleared.
    /// </summary>
    public void SetClean()
    {
      if (displayOnly)
      {
        return;
      }

      ignoreDirtyEvent = true;
      dirty = false;

      if (IsHandleCreated)
      {
        Invoke(new ThreadSafeInvoke(_AsyncOnClean), string.Empty);
      }
    }

    /// <summary>
    /// The argument is expected to be a bool; anything else enables saving.
    /// </summary>
    private void _AsyncOnDirty(object data)
    {
      bool canSave = data is bool ? (bool)data : true;
      dirty = true;

      groupStyle.AcceptButton.Text = acceptText;
      groupStyle.CancelButton.Text = cancelText;

      groupStyle.AcceptButton.Visible = true;
      groupStyle.AcceptButton.Enabled = canSave;

      groupStyle.CancelButton.Visible = groupStyle.CancelButton.Enabled = true;
      // The cancel button is labelled "Cancel" while there are unsaved changes, replacing the
      // configured cancel text set just above.
      groupStyle.CancelButton.Text = CANCEL_TEXT;

      SetTitle();
    }

    private void _AsyncOnClean(object data)
    {
      dirty = false;

      groupStyle.AcceptButton.Text = acceptText;
      groupStyle.CancelButton.Text = cancelText;

      // When clean, both buttons are hidden and disabled, and the cancel text is reset to "Close".
      groupStyle.AcceptButton.Enabled = groupStyle.AcceptButton.Visible = false;
      groupStyle.CancelButton.Enabled = groupStyle.CancelButton.Visible = false;
      groupStyle.CancelButton.Text = CLOSE_TEXT;

      SetTitle();
    }

    /// <summary>
    /// Builds the title from its parts. Example: title "Client", record name "Order 7", dirty and
    /// read-only gives "Client - Order 7* - Read Only". Needs ddInfo to be set.
    /// </summary>
    public virtual void SetTitle()
    {
      StringBuilder str = new StringBuilder();
      str.Append(titleText);
      if (!string.IsNullOrWhiteSpace(ddInfo.Name))
      {
        str.AppendFormat("{0}{1}", str.Length == 0 ? string.Empty : " - ", ddInfo.Name);
      }

      if (IsDirty)
      {
        str.Append("*");
      }

      if (DisplayOnly)
      {
        str.Append(" - Read Only");
      }

      string newValue = str.ToString();

      // May be called from the write-back thread, so the text is set on the UI thread.
      if (InvokeRequired)
      {
        Invoke(new InvokeText(InvokeSetTitle), newValue);
      }
      else
      {
        InvokeSetTitle(newValue);
      }
    }

    private delegate void InvokeText(string value);
    private void InvokeSetTitle(string value)
    {
      // The text is set, and TitleChanged raised, only when the text differs (compared
      // case-sensitively); handler exceptions are swallowed.
      if (string.Compare(value, Text, false) != 0)
      {
        Text = value;

        try
        {
          if (TitleChanged != null)
          {
            TitleChanged(this, EventArgs.Empty);
          }
        }
        catch (Exception) { }
      }
    }

    /// <summary>
    /// Re-evaluates each standard renderer's label, mandatory and read-only formulas against the
    /// current record, then lets every panel refresh its own formulas.
    /// </summary>
    protected virtual void SetFormulas()
    {
      if (IsDisposed)
      {
        return;
      }

      // The cache is scoped to this call, so renderers sharing the same formula text evaluate it
      // once.
      Dictionary<string, object> _cache = new Dictionary<string, object>();
      foreach (IRenderer renderer in renderers.Values)
      {
        ADefaultRenderer def = renderer as ADefaultRenderer;
        if (def == null)
        {
          continue;
        }

        if (!string.IsNullOrEmpty(def.LabelFormula))
        {
          if (!_cache.ContainsKey(def.LabelFormula))
          {
            try
            {
              _cache[def.LabelFormula] = CalculationEngine.Instance.CalculateText(CalculationEngine.Instance.PrepareFormula(def.LabelFormula, DataDrivenInfo));
            }
            catch (Exception)
            {
              // A label formula that fails yields an empty label, while exceptions from the
              // mandatory and read-only formulas reach the caller.
              _cache[def.LabelFormula] = string.Empty;
            }
          }
          string formula = _cache[def.LabelFormula] as string;

          // An empty result still replaces a non-empty label, so a formula that evaluates to
          // nothing clears the label.
          if (!string.IsNullOrEmpty(formula) || string.Compare(formula, def.Label) != 0)
          {
            def.Label = formula;
          }
        }

        if (!string.IsNullOrEmpty(def.MandatoryFormula))
        {
          if (!_cache.ContainsKey(def.MandatoryFormula))
          {
            _cache[def.MandatoryFormula] = CalculationEngine.Instance.CalculateBoolean(def.MandatoryFormula, DataDrivenInfo);
          }

          // The renderer's validation is rerun only when its mandatory state actually changes.
          if (def.Mandatory != Convert.ToBoolean(_cache[def.MandatoryFormula]))
          {
            def.Mandatory = Convert.ToBoolean(_cache[def.MandatoryFormula]);
            def.RunValidation();
          }
        }

        if (!string.IsNullOrEmpty(def.ReadOnlyFormula))
        {
          if (!_cache.ContainsKey(def.ReadOnlyFormula))
          {
            _cache[def.ReadOnlyFormula] = CalculationEngine.Instance.CalculateBoolean(def.ReadOnlyFormula, DataDrivenInfo);
          }

          // The read-only formula's result is written to Enabled as it is, so a true result leaves
          // the renderer enabled.
          if (def.Enabled != Convert.ToBoolean(_cache[def.ReadOnlyFormula]))
          {
            def.Enabled = Convert.ToBoolean(_cache[def.ReadOnlyFormula]);
          }
        }
      }

      foreach (DataDrivenPanel panel in groupStyle.Panels)
      {
        SetFormulas(panel as DataDrivenAttributePanel);
      }
    }

    protected virtual void SetFormulas(DataDrivenAttributePanel panel)
    {
      if (IsDisposed || panel == null)
      {
        return;
      }

      panel.OnAttributeChanged(this);
    }

    /// <summary>
    /// The hook read by the DataDrivenInfo getter before it returns the record.
    /// </summary>
    protected virtual void GetValues()
    {
      // do nothing by default
    }

    /// <summary>
    /// Loads the group and then copies every merged attribute with a non-null value into its
    /// primary renderer, all inside one update batch on the record.
    /// </summary>
    protected virtual void SetValues(DataDrivenAttributeGroup group)
    {
      try
      {
        SuspendLayout();

        if (ddInfo is ADataDrivenInfo)
        {
          (ddInfo as ADataDrivenInfo).BeginUpdate();
        }
        // On a group's first load this reaches SetValues() again, which calls back here; the group
        // is already marked by then, so that nested call only redraws.
        InitialiseAttributeGroup(group);

        foreach (IDataDrivenAttribute attr in Attributes)
        {
          IRenderer r = renderers[attr.Model.Name] as IRenderer;
          if (r == null || attr.Value == null)
          {
            continue;
          }
          r.SetValue(attr.Value, false);
        }
      }
      finally
      {
        if (ddInfo is ADataDrivenInfo)
        {
          (ddInfo as ADataDrivenInfo).EndUpdate(true);
        }
        // A silent validation refreshes renderer error states without a message box, but it also
        // switches write-backs to synchronous mode.
        RunValidation(false);

        ResumeLayout();
      }
    }

    /// <summary>
    /// Rebinds existing renderers to a newly assigned record without rebuilding panels: each merged
    /// attribute is swapped for the same-named attribute of the new record or its new child.
    /// </summary>
    protected virtual void ResetValues()
    {
      try
      {
        // Changes are unregistered first so the value resets below are not treated as user edits.
        UnregisterFromChanges();

        if (ddInfo is ADataDrivenInfo)
        {
          (ddInfo as ADataDrivenInfo).BeginUpdate();
        }

        for (int i = 0; i < mergedAttributes.Count; i++)
        {
          IDataDrivenAttribute attribute = mergedAttributes[i];
          IDataDrivenInfo info = ddInfo;
          // Merged child attributes are looked up in the first child of the parent's collection on
          // the new record.
          if (childToParentAttributeMap.ContainsKey(attribute))
          {
            IDataDrivenAttribute oneToOneAttribute = EntityUtil.GetAttribute(childToParentAttributeMap[attribute].Model.Name, ddInfo);
            info = (oneToOneAttribute.Value as OneToManyCollection)[0];
          }

          IDataDrivenAttribute tmpAttribute = EntityUtil.GetAttribute(attribute.Model.Name, info);
          if (tmpAttribute == null)
          {
            continue;
          }

          mergedAttributes[i] = tmpAttribute;

          if (attributeNameToInfo.ContainsKey(attribute.Model.Name))
          {
            attributeNameToInfo[attribute.Model.Name] = info;
          }

          // A one-to-one parent has its children remapped before they come up in this loop.
          // Children are placed after their parent, so by the time the loop reaches them they are
          // already the new objects.
          if (childToParentAttributeMap.ContainsValue(attribute))
          {
            Dictionary<IDataDrivenAttribute, IDataDrivenAttribute> newChildToParentAttributeMap = new Dictionary<IDataDrivenAttribute, IDataDrivenAttribute>();
            IDataDrivenInfo oneToOneInfo = (tmpAttribute.Value as OneToManyCollection)[0];
            foreach (IDataDrivenAttribute child in childToParentAttributeMap.Keys)
            {
              if (childToParentAttributeMap[child] == attribute)
              {
                IDataDrivenAttribute tmpChild = EntityUtil.GetAttribute(child.Model.Name, oneToOneInfo);
                if (tmpChild != null)
                {
                  newChildToParentAttributeMap[tmpChild] = tmpAttribute;
                  // Renderers showing a child are updated only when their value differs from the
                  // new child's value.
                  for (int j = 0; j < mergedAttributes.Count; j++)
                  {
                    if (mergedAttributes[j] == child)
                    {
                      IDataDrivenAttribute oldAttribute = mergedAttributes[j];
                      IRenderer r = renderers[oldAttribute.Model.Name] as IRenderer;
                      if (r != null && !EntityUtil.ValuesMatch(r.Value, tmpChild.Value))
                      {
                        r.SetValue(tmpChild.Value, false);
                      }

                      mergedAttributes[j] = tmpChild;
                    }
                  }

                  if (attributeNameToInfo.ContainsKey(child.Model.Name))
                  {
                    attributeNameToInfo[child.Model.Name] = oneToOneInfo;
                  }
                }
              }
              else
              {
                newChildToParentAttributeMap[child] = childToParentAttributeMap[child];
              }
            }

            childToParentAttributeMap = newChildToParentAttributeMap;
          }

          if (!renderers.ContainsKey(attribute.Model.Name))
          {
            continue;
          }

          IRenderer renderer = renderers[attribute.Model.Name] as IRenderer;
          if (renderer != null && !EntityUtil.ValuesMatch(renderer.Value, tmpAttribute.Value))
          {
            renderer.SetValue(tmpAttribute.Value, false);
          }

          // Standard renderers get the info that now owns their attribute, falling back to the
          // main record.
          if (renderer is ADefaultRenderer)
          {
            (renderer as ADefaultRenderer).Info = attributeNameToInfo.ContainsKey(attribute.Model.Name) ? attributeNameToInfo[attribute.Model.Name] : ddInfo;
          }
        }
      }
      catch (Exception ex)
      {
        CMSLogger.Logger.Error(ex);
      }
      finally
      {
        // The form starts clean on the new record, and the guard SetClean turns on covers the
        // RegisterForChanges that follows.
        if (IsDirty)
        {
          SetClean();
        }

        if (ddInfo is ADataDrivenInfo)
        {
          (ddInfo as ADataDrivenInfo).EndUpdate(false);
        }
        RegisterForChanges();
      }
    }

    /// <summary>
    /// Uses the shared basic engine when no rule class is named or the named class yields no
    /// engine.
    /// </summary>
    protected virtual IRuleEngine GetRule(IRuleClass ruleClass)
    {
      if (ruleClass == null || ruleClass.ClassName == null || ruleClass.ClassName.Length == 0)
      {
        return basicRuleEngine;
      }

      IRuleEngine rule = ruleClass.GetRule();
      return rule == null ? basicRuleEngine : rule;
    }

    protected static BasicRuleEngine basicRuleEngine = new BasicRuleEngine();

    protected virtual bool RunValidation()
    {
      return RunValidation(true);
    }

    /// <summary>
    /// Checks every visible field that has a renderer against its rule engine. When message is
    /// true, failures are listed in a warning box and the control is marked dirty.
    /// </summary>
    protected virtual bool RunValidation(bool message)
    {
      Dictionary<string, ArrayList> errorLog = new Dictionary<string, ArrayList>();

      // This class never sets the flag back to true, so from the first validation on, including
      // the silent one in SetValues, write-backs stay synchronous and validation always sees
      // current values.
      asyncRenderUpdateValue = false;

      // Pending renderer events are flushed first so that validation reads the latest values.
      foreach (IRenderer r in renderers.Values)
      {
        if (!(r is ADefaultRenderer))
        {
          continue;
        }
        (r as ADefaultRenderer).FlushEvents();
      }

      foreach (IDataDrivenAttribute attribute in Attributes)
      {
        if (!renderers.ContainsKey(attribute.Model.Name))
        {
          continue;
        }

        IRenderer renderer = renderers[attribute.Model.Name] as IRenderer;

        if (renderer is ADefaultRenderer && !(renderer as ADefaultRenderer).Visibility)
        {
          continue;
        }

        ArrayList messages = new ArrayList();
        // Standard renderers supply their own engine; other renderers fall back to the attribute
        // model's rule class.
        IRuleEngine rule = renderer is ADefaultRenderer ? (renderer as ADefaultRenderer).RuleEngine : GetRule(attribute.Model.RuleClass);
        if (rule == null)
        {
          continue;
        }

        if (renderer is ADefaultRenderer)
        {
          (renderer as ADefaultRenderer).RunValidation();
        }

        if (!rule.Run(ddInfo, attribute, renderer.Mandatory, messages))
        {
          // Failures are keyed by display name, so a later attribute with the same display name
          // replaces the earlier entry.
          errorLog[EntityUtil.GetNameOrTitle(attribute.Model)] = messages;
        }
      }

      // Silent mode only reports the result, with no message and no change to the dirty state.
      if (!message)
      {
        return errorLog.Count == 0;
      }

	  if(errorLog.Count != 0)
	  {
		  StringBuilder errorMessage = new StringBuilder();

		  errorMessage.Append("Please correct the following issues before attempting to save:\n\n");
		  foreach (string attribute in errorLog.Keys)
		  {
			  foreach (string error in errorLog[attribute])
			  {
				  // Each message is formatted with the display name, which fills any {0}
				  // placeholder such as the one in DEFAULT_ERROR_STRING.
				  errorMessage.AppendFormat("{0}: {1}", attribute, string.Format(error, attribute));
			  }

			  errorMessage.AppendLine();
		  }
		  MessageBox.Show(errorMessage.ToString(), DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Warning);
		  // Marking the control dirty after a failed save keeps the accept button shown so the
		  // user can try again.
		  IsDirty = true;
	  }

	  return errorLog.Count == 0;
   }

	/// <summary>
	/// Returns the first merged attribute that matches the name, so list order, which
	/// RestackAttributes adjusts, decides between same-named entries. mergedAttributes must already
	/// be built.
	/// </summary>
	public IDataDrivenAttribute GetAttribute(string attributeName)
    {
      for (int i = 0; i < mergedAttributes.Count; i++)
      {
        if (EntityUtil.IsAttribute(attributeName, mergedAttributes[i]))
        {
          return mergedAttributes[i];
        }
      }

      return null;
    }

    /// <summary>
    /// Picks the older look when the configuration flag is true and the tabbed style otherwise,
    /// docks it to fill the panel, and routes its button, group and size events to this control.
    /// </summary>
    protected virtual void CustomInitializeComponent()
    {
      groupStyle = CMSConfigurationSettings.GetConfigBoolean("cms.use.old.datadriven.lookandfeel", false) ? new OldDataDrivenGroupStyle() : new TabbedDataDrivenGroupStyle();
      groupStyle.MinimumSizeChanged += OnGroupMinimumSizeChanged;
      (groupStyle as Control).Dock = DockStyle.Fill;

      Controls.Add(groupStyle as Control);
      groupStyle.AcceptClicked += new EventHandler(AcceptButton_Click);
      groupStyle.CancelClicked += new EventHandler(CancelButton_Click);
      groupStyle.ButtonsChanged += new EventHandler(OnButtonsChanged);
      groupStyle.GroupChanged += new DataDrivenAttributeGroupEventHandler(OnAttributeGroupChanged);
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // Only the designer container is disposed here; change registrations are removed by
      // UnregisterFromChanges and OnClosed.
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private System.ComponentModel.IContainer components = null;

    #region Windows Form Designer generated code

    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DataDrivenControlEx));
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(636, 450);
      this.Name = "DataDrivenControlEx";
      this.Text = "Wizard";
      this.ResumeLayout(false);

    }

    #endregion
  }
}

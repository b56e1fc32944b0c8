/*
 * Lets the user edit a resource's access control list. The top grid lists the security entities
 * (groups, users, schema attributes) in the ACL, and the bottom grid shows the Allow/Deny
 * operations of the selected entry, because operationsBindingSource reads the "Operations" member
 * of aclEntriesBindingSource. EditResource must be called first: it builds _resource, binds it and
 * installs the GUID resolver, and every button handler then works on that wrapper. Apply validates
 * the entries. It then either saves them through ProfileService and raises ACLCommitted, or, for a
 * security template aggregate, writes them back into the aggregate without saving.
 */
#region Imports

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using LANBEREX.SmartClient.Infrastructure.Interface.ActionTargets;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Interface.Views;
using LANBEREX.SmartClient.Infrastructure.Library;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Library;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using LANBEREX.Infrastructure.Security.Constants;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.Infrastructure.DataTypes;
using LANBEREX.Infrastructure.Security;

#endregion

namespace LANBEREX.SmartClient.Infrastructure.Module.UI
{
  [SmartPart]
  public partial class ACLConfigView : Infrastructure.Library.Views.BaseView, IACLConfigView
  {
    /// <summary>
    /// Filled only when a Division without an ACL is opened. Each GUID then gets a granted entry
    /// with all permissions in the default ACL, so other resources get only the Employees entry.
    /// </summary>
    private List<Guid> systemGroups = new List<Guid>();
    /// <summary>
    /// Null until EditResource runs. Dispose disposes the ACL of this wrapper.
    /// </summary>
    private UIAccessControlledResource _resource;
    /// <summary>
    /// Lets repeated Dispose calls return early, so the ACL is disposed only once.
    /// </summary>
    private bool _disposed;
    /// <summary>
    /// Read by EditResource, the current-item handler and OK, so it must be set before EditResource
    /// to take effect on the buttons.
    /// </summary>
    private bool _allowEdit = true;
    private bool _allowAttributes;
    /// <summary>
    /// Set only by ConvertSecurityTemplateInput. It switches Apply to copy entries into
    /// _securityTemplateAggregate instead of calling the profile service.
    /// </summary>
    private bool _securityTemplates;
    private List<SecurityAttributeEntry> _attributes = new List<SecurityAttributeEntry>();
    private SecurityTemplateACLAggregate _securityTemplateAggregate;

    #region Init

    public ACLConfigView()
    {
      InitializeComponent();
    }

    /// <summary>
    /// The ACL wrapper is disposed even when disposing is false. Only the designer container
    /// depends on the flag.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (_disposed)
        return;
      _disposed = true;
      if (_resource != null)
        _resource.ACL.Dispose();

      if (disposing && components != null) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #endregion

    #region IACLConfigView

    /// <summary>
    /// Raised only by a successful non-template Apply, with the ACL after it has been updated from
    /// the saved copy.
    /// </summary>
    public event EventHandler<EventArgs<UIResourceACL>> ACLCommitted;

    /// <summary>
    /// Write-only. EditResource copies it into the Enabled state of the add, remove and apply
    /// buttons.
    /// </summary>
    public bool AllowEdit
    {
      set { _allowEdit = value; }
    }

    /// <summary>
    /// Shows the Add Schema User button when EditResource runs, so it must be set before that call.
    /// </summary>
    public bool AllowAttributes
    {
      set { _allowAttributes = value; }
    }

    /// <summary>
    /// Sets the attribute entries available at the view
    /// </summary>
    /// <value>The attribute entries.</value>
    public List<SecurityAttributeEntry> Attributes
    {
      set { _attributes = value; }
    }

    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);
      
    }

    /// <summary>
    /// These services are injected by the CompositeUI container. EditResource, the resolver and the
    /// button handlers call them directly.
    /// </summary>
    [ServiceDependency]
    public IProfileService ProfileService { get; set; }

    [ServiceDependency]
    public IEntityTranslatorService EntityTranslator { get; set; }

    [ServiceDependency]
    public IActionCatalogService ActionCatalog { get; set; }

    [ServiceDependency]
    public ILookUpCacheService LookUpCache { get; set; }

    /// <summary>
    /// Takes one of three paths: a resource without an ACL GUID gets a default ACL, a
    /// SecurityTemplateACLAggregate is converted, and any other resource has its ACL loaded by
    /// GUID. All three end with _resource bound to the grids.
    /// </summary>
    public void EditResource(IAccessControlledResource resource, Type opsEnum)
    {
      addEntryButton.Enabled = removeEntryButton.Enabled = applyButton.Enabled = _allowEdit;
      addSchemaUserButton.Visible = _allowAttributes;
      addSchemaUserButton.Enabled = _allowEdit;

      if (resource.ACLGuid == null || resource.ACLGuid == Guid.Empty)
      {
        var acl = new ResourceACL { ResourceName = resource.ResourceName };
        if (resource is Division)
          systemGroups =
            ProfileService.FindSecurityEntities(new SecurityEntityCriteria
              {
                EntityType = SecurityEntityType.Group,
                OnlyShowSystemEntities = true
              }).Select(se => se.SecurityEntity.SecurityGuid).ToList();
        // Each default entry gets every operation bit by OR-ing all values of opsEnum. For values
        // 1, 2 and 4 that gives 7. Aggregate needs at least one value, so opsEnum must not be
        // empty.
        acl.ResourceACLEntries.AddRange(
          systemGroups.Select(sg => new ResourceACLEntry
            {
              SecurityGuid = sg,
              Granted = true,
              Permissions =
                Enum.GetValues(opsEnum).Cast<int>().Aggregate((a, b) => a | b)
            }).Concat(new[]
              {
                new ResourceACLEntry
                  {
                    // The Employees entry is always appended after any system groups, so a new ACL
                    // is never empty.
                    SecurityGuid = BuiltInSID.Employees,
                    Granted = true,
                    Permissions =
                      Enum.GetValues(opsEnum).Cast<int>().Aggregate((a, b) => a | b)
                  }
              }));
        // The ACL is attached to the resource before wrapping, so the UIAccessControlledResource
        // is built around it.
        resource.ACL = acl;
        _resource = new UIAccessControlledResource(resource, opsEnum);
      }
      else
      {
        if (resource is SecurityTemplateACLAggregate)
        {
          ConvertSecurityTemplateInput(resource, opsEnum);
        }
        else
        {
          // Only the ACL GUID is passed to the service. The returned aggregate is translated into
          // the domain ResourceACL.
          resource.ACL =
            EntityTranslator.Translate<ResourceACL>(ProfileService.GetResourceACL(resource.ACLGuid.Value));
          _resource = new UIAccessControlledResource(resource, opsEnum);
          // Entries that came from a security template get their attribute name from the template
          // entry whose ID they carry.
          Dictionary<long, string> _securityTemplateAttributes =
            LoadSecurityTemplateAttributesNames(_resource.ACL.ResourceACLEntries);
          foreach (UIResourceACLEntry entry in _resource.ACL.Entries)
          {
            if (entry.SecurityTemplateEntryID.HasValue)
              entry.AttributeName = _securityTemplateAttributes.GetValueOrDefault(entry.SecurityTemplateEntryID.Value);
          }
        }
      }

      resourceBindingSource.DataSource = _resource;
      aclEntriesBindingSource.DataSource = _resource.ACL.Entries;
      // Moving to another entry re-evaluates whether the add and remove buttons and the
      // permissions grid are enabled.
      aclEntriesBindingSource.CurrentItemChanged += AclEntriesBindingSource_CurrentItemChanged;

      // Gives the ACL wrapper this view's resolver for turning security GUIDs into display
      // entities.
      _resource.ACL.Resolver = ResolveSecurityGuid;
    }

    /// <summary>
    /// Rebuilds the template entries as UI ACL entries on an empty ResourceACL that shares the
    /// aggregate's ACL GUID. Every template entry must have a SecurityGuid, because .Value is read.
    /// </summary>
    private void ConvertSecurityTemplateInput(IAccessControlledResource resource, Type opsEnum)
    {
      _securityTemplates = true;
      _securityTemplateAggregate = resource as SecurityTemplateACLAggregate;

      // A null list is replaced here so the loop below and the assignment in Apply always have a
      // list.
      if (_securityTemplateAggregate.Entries == null)
      {
        _securityTemplateAggregate.Entries = new List<SecurityTemplateACLEntry>();
      }

      // transform a SecurityTemplateACLAggregate into a ResourceACL
      resource.ACL = new ResourceACL
      {
        ACLGuid = resource.ACLGuid.Value,
        ResourceACLEntries = new ObservableSet<ResourceACLEntry>(),
        ResourceName = resource.ResourceName
      };

      // Serves only as the parent when each UI entry is built. The entries are added afterwards to
      // the ACL of the new _resource.
      var templateACL = new UIResourceACL(resource.ACL, opsEnum);
      var outList = new List<UIResourceACLEntry>();

      foreach (var entry in _securityTemplateAggregate.Entries)
      {
        var myEntry = new ResourceACLEntry
          {
            ACLGuid = entry.ACLGuid,
            Granted = entry.Granted,
            Permissions = entry.Permissions,
            SecurityGuid = entry.SecurityGuid.Value,
            ResourceACL = resource.ACL
          };

        // Attribute entries have no real security entity, so a synthetic one named by the
        // template's Attribute string is built instead of calling the resolver.
        if (entry.SecurityGuid == BuiltInSID.UserAttribute)
        {
          outList.Add(new UIResourceACLEntry(myEntry, templateACL)
            {
              SecurityEntity =
                new UISecurityEntity(new AttributeSecurityEntity
                  {
                    Name = entry.Attribute,
                    SecurityGuid = BuiltInSID.UserAttribute,
                    MemberOf = new Collection<GroupMembership>()
                  })
            });
        }
        else
        {
          outList.Add(new UIResourceACLEntry(myEntry, templateACL) {SecurityEntity = ResolveSecurityGuid(entry.SecurityGuid.Value)});
        }
      }

      _resource = new UIAccessControlledResource(resource, opsEnum);

      foreach (var entry in outList)
      {
        _resource.ACL.Entries.Add(entry);
      }
    }

    /// <summary>
    /// Returns a map from template entry ID to attribute name. When no entry carries an ID it
    /// returns an empty map without calling the service, and template entries with an empty
    /// attribute are left out.
    /// </summary>
    private Dictionary<long, string> LoadSecurityTemplateAttributesNames(
      ObservableCollection<ResourceACLEntry> resourceACLEntries)
    {
      var result = new Dictionary<long, string>();
      List<long?> IDs =
        resourceACLEntries.Where(a => a.SecurityTemplateEntryID.HasValue).Select(
          a => a.SecurityTemplateEntryID).ToList();
      if (IDs.Count == 0)
      {
        return result;
      }

      var templateEntries =
        ProfileService.GetSecurityTemplateACLEntries(IDs).ToList();
      foreach (var templateEntry in templateEntries)
      {
        if (!string.IsNullOrEmpty(templateEntry.Attribute))
          result.Add(templateEntry.ACLEntryID, templateEntry.Attribute);
      }

      return result;
    }

    /// <summary>
    /// Editing is possible only when _allowEdit is set and the current entry is absent or not
    /// inherited. For example, selecting an inherited entry disables add, remove and the
    /// permissions grid together.
    /// </summary>
    private void AclEntriesBindingSource_CurrentItemChanged(object sender, EventArgs e)
    {
      if (_allowEdit && (aclEntriesBindingSource.Current == null ||
                         !((UIResourceACLEntry) aclEntriesBindingSource.Current).IsInherited))
      {
        addEntryButton.Enabled = permissionsGridControl.Enabled = removeEntryButton.Enabled = true;
      }
      else
        addEntryButton.Enabled = permissionsGridControl.Enabled = removeEntryButton.Enabled = false;
    }

    /// <summary>
    /// Checks the built-in SIDs first, then the shared "UISecurityEntity" lookup cache, then the
    /// profile service.
    /// </summary>
    private UISecurityEntity ResolveSecurityGuid(Guid securityGuid)
    {
      if (securityGuid == BuiltInSID.Employees)
        return UISecurityEntity.Employees;

      if (securityGuid == BuiltInSID.System)
        return UISecurityEntity.System;

      if (securityGuid == BuiltInSID.UserAttribute)
        return UISecurityEntity.UserAttribute;

      var cache = LookUpCache.GetCache<Guid, UISecurityEntity>("UISecurityEntity");
      if (cache.Contains(securityGuid))
        return cache[securityGuid];

      //if resource is not in cache then look it up
      UISecurityEntity entity = null;
      // A failed lookup leaves entity null. That null is still cached, so later calls for the same
      // GUID return null without asking the service again.
      try
      {
        entity =
          new UISecurityEntity(
            EntityTranslator.Translate<ISecurityEntity>(ProfileService.GetSecurityEntityBySID(securityGuid)));
      }
      catch
      {
        //look the other way
      }

      cache.Add(securityGuid, entity);
      return entity;
    }

    #endregion

    #region GridView events

    /// <summary>
    /// The help editor is one repository item shared by all rows, so its button's super tooltip is
    /// rebuilt with the operation's name and description for each cell.
    /// </summary>
    private void permissionsGridView_CustomRowCellEdit(object sender, CustomRowCellEditEventArgs e)
    {
      if (e.Column == permissionNameGridColumn)
      {
        var operation = (UIACLOperation) permissionsGridView.GetRow(e.RowHandle);
        var repo = (RepositoryItemButtonEdit) e.RepositoryItem;

        var setup =
          new SuperToolTipSetupArgs
            {
              Title = {Text = operation.Name},
              Contents =
                {
                  Text =
                    operation.Description
                }
            };

        EditorButton button = repo.Buttons[0];
        button.ResetSuperTip();
        button.SuperTip = new SuperToolTip();
        button.SuperTip.Setup(setup);
      }
    }

    /// <summary>
    /// Makes a single click toggle an Allow/Deny check box. The handler focuses the cell, opens its
    /// editor and toggles it, then marks the event handled so the grid does not process the same
    /// click again.
    /// </summary>
    private void permissionsGridView_MouseDown(object sender, MouseEventArgs e)
    {
      var view = sender as GridView;
      GridHitInfo info = view.CalcHitInfo(e.Location);

      if (info.InRowCell &&
          info.Column.RealColumnEdit.GetType() == typeof (RepositoryItemCheckEdit))
      {
        view.FocusedRowHandle = info.RowHandle;
        view.FocusedColumn = info.Column;
        view.ShowEditor();
        var edit = view.ActiveEditor as CheckEdit;
        if (edit != null)
          edit.Toggle();
        ((DXMouseEventArgs) e).Handled = true;
      }
    }

    #endregion

    #region Button events

    private void addEntryButton_Click(object sender, EventArgs e)
    {
      var options = new SelectSecurityEntityTarget
        {
          ACLSelectMode = true,
          MultipleSelect = true,
          ShowInactive = false
        };

      // After Execute returns, the handler reads the selection back from options.SelectedEntities.
      ActionCatalog.Execute("O:Infrastructure.SelectSecurityEntity", WorkItem, this, options);

      UIResourceACLEntry entry = null;

      if (options.SelectedEntities != null)
      {
        foreach (UISecurityEntity uiEntity in options.SelectedEntities)
        {
          entry = new UIResourceACLEntry(new ResourceACLEntry(), _resource.ACL)
            {
              SecurityEntity = uiEntity
            };

          // Entities already in the ACL, matched by SecurityGuid, are skipped. Picking a duplicate
          // still moves the selection to that existing entry.
          if (_resource.ACL.Entries.Any(en => en.SecurityGuid == entry.SecurityGuid) == false)
          {
            _resource.ACL.Entries.Add(entry);
          }
        }

        if (entry != null)
          aclEntriesBindingSource.Position = getEntryPosition(entry.SecurityGuid);
      }
    }

    /// <summary>
    /// Linear search over the binding source. It returns the first index whose entry has the GUID,
    /// or -1 if there is none.
    /// </summary>
    private int getEntryPosition(Guid securityGuid)
    {
      int position = -1;

      for (var i = 0; i < aclEntriesBindingSource.Count; i++)
      {
        if ((aclEntriesBindingSource[i] as UIResourceACLEntry).SecurityGuid == securityGuid)
        {
          position = i;
          break;
        }
      }

      return position;
    }

    private void removeEntryButton_Click(object sender, EventArgs e)
    {
      // Deleting the grid rows removes the entries from the bound _resource.ACL.Entries list.
      aclEntryGridView.DeleteSelectedRows();
    }

    private void allowDenyCheckEdit_EditValueChanged(object sender, EventArgs e)
    {
      // Closing the editor commits the toggled value to the bound Allow or Deny property at once,
      // rather than waiting for focus to leave the cell.
      permissionsGridView.CloseEditor();
    }

    private void okButton_Click(object sender, EventArgs e)
    {
      // When editing is not allowed the view closes without saving. Otherwise it stays open if
      // Apply rejects the entries.
      if (!_allowEdit || Apply())
        CloseView();
    }

    private void cancelButton_Click(object sender, EventArgs e)
    {
      CloseView();
    }

    private void applyButton_Click(object sender, EventArgs e)
    {
      Apply();
    }

    /// <summary>
    /// Returns false after showing a message when the ACL is empty, or when the current identity
    /// would lose access. It needs at least one granted entry with permissions for one of the
    /// user's GUIDs or Employees, and no denied entry with permissions for any of them. For
    /// example, granting 3 to the user's group while denying 1 to Employees is rejected.
    /// </summary>
    private bool Apply()
    {
      BDIdentity myself = BDIdentity.GetCurrent();

      if (_resource.ACL.Entries.Count == 0)
      {
        MessageBox.Show("There must at least be one entry.", "Cannot Save Permissions", MessageBoxButtons.OK,
                        MessageBoxIcon.Hand);
        return false;
      }

      if (_resource.ACL.Entries.Any(
        en =>
        en.Permissions != 0 && en.Granted &&
        (myself.SecurityGuids.Contains(en.SecurityGuid) || en.SecurityGuid == BuiltInSID.Employees)) ==
          false ||
          _resource.ACL.Entries.Any(
        en =>
        en.Permissions != 0 && en.Granted == false &&
        (myself.SecurityGuids.Contains(en.SecurityGuid) || en.SecurityGuid == BuiltInSID.Employees)))
      {
        MessageBox.Show("You cannot deny yourself from accessing this resource. Please fix and try again",
                        "Cannot Save Permissions",
                        MessageBoxButtons.OK, MessageBoxIcon.Hand);
        return false;
      }

      // The template path only stamps the aggregate's ACL GUID on every entry and replaces the
      // aggregate's entry list. It does not call the service or raise ACLCommitted.
      if (_securityTemplates)
      {
        var templateEntries = new List<SecurityTemplateACLEntry>();
        foreach (UIResourceACLEntry entry in _resource.ACL.Entries)
        {
          entry.ACLGuid = _securityTemplateAggregate.ACLGuid.Value;
          templateEntries.Add(new SecurityTemplateACLEntry
            {
              ACLGuid = entry.ACLGuid,
              Attribute = entry.SecurityGuid == BuiltInSID.UserAttribute ? entry.FriendlyName : string.Empty,
              Granted = entry.Granted,
              Permissions = entry.Permissions,
              SecurityGuid = entry.SecurityGuid
            });
        }

        _securityTemplateAggregate.Entries = templateEntries;
      }
      else
      {
        // Only the first element of the returned array is used. It refreshes the UI ACL, and its
        // ACLGuid is copied to the resource so that a newly created ACL becomes linked to it.
        ResourceACLAggregate[] resArray = ProfileService.SaveResourceACL(new[] {EntityTranslator.Translate<ResourceACLAggregate>(_resource.ACL.Inner)}, null);
        _resource.ACL.Decorate(EntityTranslator.Translate<ResourceACL>(resArray[0]));
        _resource.Inner.ACLGuid = _resource.ACL.ACLGuid;

        if (ACLCommitted != null)
          ACLCommitted(this, new EventArgs<UIResourceACL>(_resource.ACL));
      }

      return true;
    }

    /// <summary>
    /// Adds one entry per chosen schema attribute, named "&lt;name&gt;" under the shared
    /// UserAttribute GUID.
    /// </summary>
    private void AddSchemaUserButton_Click(object sender, EventArgs e)
    {
      var options = new SelectAttributeTarget
        {
          Attributes = _attributes,
          MultipleSelect = true
        };

      ActionCatalog.Execute("O:Infrastructure.SelectAttribute", WorkItem, this, options);

      UIResourceACLEntry entry = null;

      if (options.SelectedAttributes != null)
      {
        foreach (SecurityAttributeEntry schemaEntry in options.SelectedAttributes)
        {
          entry = new UIResourceACLEntry(new ResourceACLEntry(), _resource.ACL)
            {
              SecurityEntity =
                new UISecurityEntity(new AttributeSecurityEntity
                  {
                    Name = "<" + schemaEntry.Name + ">",
                    SecurityGuid = BuiltInSID.UserAttribute,
                    MemberOf = new Collection<GroupMembership>()
                  })
            };

          // All attribute entries share one GUID, so duplicates are detected by FriendlyName
          // instead.
          if (_resource.ACL.Entries.Any(en => en.FriendlyName == entry.FriendlyName) == false)
          {
            _resource.ACL.Entries.Add(entry);
          }
        }

        // The search is by GUID, so this selects the first UserAttribute entry in the list.
        if (entry != null)
          aclEntriesBindingSource.Position = getEntryPosition(entry.SecurityGuid);
      }
    }

    #endregion
  }
}

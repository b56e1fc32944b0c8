/*
 * Edits client-portal sharing permissions for one or more documents. The first document's ACL is
 * loaded, or a default one is built, and wrapped in a UI resource. That resource feeds two chained
 * binding sources: the entry grid and the per-entry operations grid. The user adds or removes
 * security entities and toggles Allow/Deny per operation. Apply then writes the same entry set to
 * every selected document's ACL and sets each document's portal-visibility attribute. The services
 * are resolved from Module.WorkItem each time their property is read.
 */
using LANBEREX.BusinessCore.Interface.Security;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Security.Constants;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.ActionTargets;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Interface.Views;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.Infrastructure.DataTypes;
using CMS.EvlaLin.UI.Properties;
using CMS.Ui.Notification;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CMS.Business.Doc;
using IDocumentInfo = CMS.Business.Doc.IDocumentInfo;
using CMS.Business.DataDriven;
using CMS.Business.Notification;


namespace CMS.EvlaLin.UI.Views
{
    public partial class ShareOnPortalForm : XtraForm
    {
        /// <summary>
        /// Only index 0 supplies the ACL that is shown; Apply and UpdateDocVisible iterate over all
        /// of them.
        /// </summary>
        private IList<CMS.Business.Doc.IDocumentInfo> _docinfos;
        /// <summary>
        /// Built once in EditResource; its ACL.Inner entries are what Apply copies onto every
        /// document.
        /// </summary>
        private UIWebPortalDocACLResource _resource;
        /// <summary>
        /// Attribute looked up on each document in UpdateDocVisible; documents without it are
        /// skipped.
        /// </summary>
        const string ClientPortalSharedAttrName = "client.portal.visible";
        private List<Guid> systemGroups = new List<Guid>();

        private IActionCatalogService ActionCatalog => Module.WorkItem.Services.Get<IActionCatalogService>();
        private IProfileService ProfileService => Module.WorkItem.Services.Get<IProfileService>();
        private IEntityTranslatorService EntityTranslator => Module.WorkItem.Services.Get<IEntityTranslatorService>();
        public ILookUpCacheService LookUpCache => Module.WorkItem.Services.Get<ILookUpCacheService>();

        /// <summary>
        /// The list must hold at least one document, because EditResource reads the first element
        /// immediately.
        /// </summary>
        public ShareOnPortalForm(IList<CMS.Business.Doc.IDocumentInfo> documents)
        {
            InitializeComponent();
            using (Icon i = Icon.FromHandle(Properties.Resources.ConflictCheck_16.GetHicon()))
            {
                Icon = i;
            }
            _docinfos = documents;
            // Must run after InitializeComponent so the binding sources and labels already exist.
            EditResource();
        }

        /// <summary>
        /// With several documents only the first one's ACL is edited, so the label warns that
        /// saving overwrites all of them.
        /// </summary>
        private void EditResource()
        {
            var _docinfo = _docinfos[0];
            ResourceACL acl = GetACL(_docinfo);
            _resource = new UIWebPortalDocACLResource(_docinfo, acl, typeof(WebPortalDocOperations));

            resourceBindingSource.DataSource = _resource;
            // operationsBindingSource is chained to this source through DataMember "Operations",
            // so moving the current entry also swaps the permissions grid rows.
            aclEntriesBindingSource.DataSource = _resource.ACL.Entries;

            aclEntriesBindingSource.CurrentItemChanged += AclEntriesBindingSource_CurrentItemChanged;

            if (_docinfos.Count == 1)
            {
                resourceNamelabelControl.ForeColor = Color.Black;
                resourceNamelabelControl.Text = _docinfos[0].Name;
            }
            else
            {
                resourceNamelabelControl.ForeColor = Color.Red;
                resourceNamelabelControl.Text =
                    "Multiple documents have been selected. \nApplying an update will override permissions on all selected documents.";
            }
            // Gives the ACL wrapper a way to turn an entry's SecurityGuid into a displayable
            // UISecurityEntity.
            _resource.ACL.Resolver = ResolveSecurityGuid;
        }

        /// <summary>
        /// Looks up the ACL by resource name, e.g. ID 42 gives "Doc 42". There are three cases: no
        /// result builds a new ACL; a result with no entries is filled from the aggregate's
        /// entries; otherwise the stored ACL is used as is.
        /// </summary>
        private ResourceACL GetACL(IDocumentInfo docinfo)
        {
            ResourceACL acl;
            string[] resourceNames = new[] { $"Doc {docinfo.ID}" };
            ResourceACLResult[] aclResults = ProfileService.FindResourceACLsByResourceNames(resourceNames);

            if (aclResults == null || aclResults.Length == 0)
            {
                acl = new ResourceACL() { ResourceName = "Doc " + docinfo.ID.ToString() };
                // Each entry grants every operation: OR-ing all enum values, e.g. 1, 2 and 4,
                // yields 7.
                acl.ResourceACLEntries.AddRange(
                    systemGroups.Select(
                        sg => new ResourceACLEntry()
                        {
                            SecurityGuid = sg,
                            Granted = true,
                            Permissions = Enum.GetValues(typeof(WebPortalDocOperations)).Cast<int>().Aggregate((a, b) => a | b)
                        }
                    ).Concat(
                        new[]
                        {
                            new ResourceACLEntry
                            {
                                SecurityGuid = BuiltInSID.WebUsers,
                                Granted = true,
                                Permissions = Enum.GetValues(typeof(WebPortalDocOperations)).Cast<int>().Aggregate((a,b) => a | b)
                            }
                        }
                    )
                );
            }
            else
            {
                // Only the first result is used even if the service returns several.
                acl = aclResults[0].ResourceACLAggregate.ResourceACL;
                if (acl.ResourceACLEntries == null || acl.ResourceACLEntries.Count == 0)
                {
                    // A null entry set is replaced before copying so the Add calls have a target.
                    if (acl.ResourceACLEntries == null)
                        acl.ResourceACLEntries = new ObservableSet<ResourceACLEntry>();
                    foreach (ResourceACLEntry r in aclResults[0].ResourceACLAggregate.Entries)
                    {
                        acl.ResourceACLEntries.Add(r);
                    }
                }
            }

            // Fallback entry grants nothing (Permissions 0), so by itself it does not make the
            // document visible in UpdateDocVisible.
            if (acl.ResourceACLEntries.Count == 0)
                acl.ResourceACLEntries.Add(new ResourceACLEntry()
                {
                    SecurityGuid = BuiltInSID.WebUsers,
                    Granted = true,
                    Permissions = 0
                });
            return acl;
        }

        /// <summary>
        /// Inherited entries lock add, remove and permission editing; with no current entry
        /// everything is enabled.
        /// </summary>
        private void AclEntriesBindingSource_CurrentItemChanged(object sender, EventArgs e)
        {
            if (aclEntriesBindingSource.Current != null && (aclEntriesBindingSource.Current as UIResourceACLEntry).IsInherited)
                addEntryButton.Enabled = permissionsGridControl.Enabled = removeEntryButton.Enabled = false;
            else
                addEntryButton.Enabled = permissionsGridControl.Enabled = removeEntryButton.Enabled = true;
        }

        /// <summary>
        /// Built-in SIDs are answered first, then the shared "UISecurityEntity" cache, then the
        /// profile service. A failed lookup is swallowed and null is cached, so later calls for
        /// that GUID return null without retrying.
        /// </summary>
        private UISecurityEntity ResolveSecurityGuid(Guid securityGuid)
        {
            if (securityGuid == BuiltInSID.Employees)
                return UISecurityEntity.Employees;

            if (securityGuid == BuiltInSID.System)
                return UISecurityEntity.System;

            if (securityGuid == BuiltInSID.WebUsers)
                return UISecurityEntity.WebUsers;

            var cache = LookUpCache.GetCache<Guid, UISecurityEntity>("UISecurityEntity");
            if (cache.Contains(securityGuid))
                return cache[securityGuid];

            UISecurityEntity securityEntity = null;
            try
            {
                securityEntity =
                    new UISecurityEntity(EntityTranslator.Translate<ISecurityEntity>(ProfileService.GetSecurityEntityBySID(securityGuid)));
            }
            catch
            {
            }

            cache.Add(securityGuid, securityEntity);
            return securityEntity;
        }

        private void addEntryButton_Click(object sender, EventArgs e)
        {
            SelectSecurityEntityTarget target = new SelectSecurityEntityTarget()
            {
                ACLSelectMode = true,
                MultipleSelect = true,
                ShowInactive = true
            };
            // The action fills SelectedEntities; null means the user picked nothing and the ACL
            // stays unchanged.
            ActionCatalog.Execute("O:Infrastructure.SelectSecurityEntity", Module.WorkItem, this, target);
            if (target.SelectedEntities != null)
            {
                UIResourceACLEntry entry = null;
                foreach (UISecurityEntity uiSe in target.SelectedEntities)
                {
                    entry = new UIResourceACLEntry(new ResourceACLEntry(), _resource.ACL) { SecurityEntity = uiSe };
                    // Entities whose SecurityGuid is already present are not added twice.
                    if (!_resource.ACL.Entries.Any(en => en.SecurityGuid == entry.SecurityGuid))
                        _resource.ACL.Entries.Add(entry);
                }

                // entry is the last one built in the loop even when it was a duplicate, so focus
                // moves to the existing row with that GUID.
                if (entry != null)
                    aclEntriesBindingSource.Position = getEntryPosition(entry.SecurityGuid);
            }
        }

        /// <summary>
        /// The help-button repository item is shared by all rows, so its tooltip is rebuilt from
        /// each row's operation name and description every time a cell editor is chosen.
        /// </summary>
        private void permissionsGridView_CustomRowCellEdit(object sender, DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventArgs e)
        {
            if (e.Column == permissionNameGridColumn)
            {
                UIACLOperation operation = (UIACLOperation)permissionsGridView.GetRow(e.RowHandle);
                RepositoryItemButtonEdit editor = (RepositoryItemButtonEdit)e.RepositoryItem;
                SuperToolTipSetupArgs setup = new SuperToolTipSetupArgs();
                setup.Title.Text = operation.Name;
                setup.Contents.Text = operation.Description;
                DevExpress.XtraEditors.Controls.EditorButton button = editor.Buttons[0];
                button.ResetSuperTip();
                button.SuperTip = new SuperToolTip();
                button.SuperTip.Setup(setup);
            }
        }

        /// <summary>
        /// Makes a single click toggle a check cell: hit-test, focus that cell, open its editor,
        /// toggle it, and mark the event handled. The type check is exact, so subclasses of
        /// RepositoryItemCheckEdit are not matched.
        /// </summary>
        private void permissionsGridView_MouseDown(object sender, MouseEventArgs e)
        {
            DevExpress.XtraGrid.Views.Grid.GridView view = sender as DevExpress.XtraGrid.Views.Grid.GridView;
            GridHitInfo info = view.CalcHitInfo(e.Location);
            if (info.InRowCell && info.Column.RealColumnEdit.GetType() == typeof(RepositoryItemCheckEdit))
            {
                view.FocusedRowHandle = info.RowHandle;
                view.FocusedColumn = info.Column;
                view.ShowEditor();
                (view.ActiveEditor as CheckEdit).Toggle();
                (e as DXMouseEventArgs).Handled = true;
            }
        }

        private void allowDenyCheckEdit_EditValueChanged(object sender, EventArgs e)
        {
            // Closing the editor commits the Allow/Deny value to the bound operation at once
            // instead of waiting for focus to leave the cell.
            permissionsGridView.CloseEditor();
        }

        private void removeEntryButton_Click(object sender, EventArgs e)
        {
            // Removes the selected rows from the bound entry list; nothing is saved until Apply.
            aclEntryGridView.DeleteSelectedRows();
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // The form closes only when Apply reports success.
            if (Apply())
                Close();
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void applyButton_Click(object sender, EventArgs e)
        {
            Apply();
        }

        /// <summary>
        /// For each document, the stored ACL is re-fetched and its entries are replaced by the
        /// edited set, then saved with one SaveResourceACL call per document. aggregates is
        /// overwritten on each pass, so the resource is redecorated from the last document's save
        /// result.
        /// </summary>
        private bool Apply()
        {
            ResourceACLAggregate[] aggregates = new ResourceACLAggregate[0];
            foreach (var _docinfo in _docinfos)
            {
                ResourceACL acl = GetACL(_docinfo);
                acl.ResourceACLEntries.Clear();
                acl.ResourceACLEntries.AddRange(_resource.ACL.Inner.ResourceACLEntries);
                aggregates = ProfileService.SaveResourceACL(new[] { EntityTranslator.Translate<ResourceACLAggregate>(acl) }, null);
            }

            _resource.ACL.Decorate(EntityTranslator.Translate<ResourceACL>(aggregates[0]));

            // A document counts as visible when at least one entry is granted with non-zero
            // permissions.
            UpdateDocVisible(_resource.ACL.Inner.ResourceACLEntries.Any(r => r.Permissions != 0 && r.Granted)); return true;
        }

        /// <summary>
        /// Update, Log and the UPDATE notification happen only for documents that carry the
        /// attribute, and the latter two only when Update succeeds. Any exception is replaced by a
        /// generic one, so the original message is lost.
        /// </summary>
        private void UpdateDocVisible(bool isVisible)
        {
            try
            {
                foreach (var documentInfo in _docinfos)
                {
                    // Copied to a local because a foreach variable cannot be passed by ref.
                    var _docinfo = documentInfo;
                    var attr = EntityUtil.GetAttribute(ClientPortalSharedAttrName, documentInfo);
                    if (attr != null)
                    {
                        attr.Value = isVisible;
                        if (DocumentMgmtSessionSingleton.MasterSession.Update(ref _docinfo))
                        {
                            DocumentMgmtSessionSingleton.MasterSession.Log(_docinfo, "Properties Changed", string.Empty, null);
                            EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.DOCUMENT, NotificationType.UPDATE, _docinfo));
                        }
                    }
                }
            }
            catch (Exception)
            {
                throw new Exception("The Client Portal is not currently set up.");
            }
        }

        /// <summary>
        /// Linear scan of the bound entries; returns the first index with that GUID, or -1 when
        /// none matches.
        /// </summary>
        int getEntryPosition(Guid securityGuid)
        {
            int position = -1;
            for (int index = 0; index < aclEntriesBindingSource.Count; index++)
            {
                if ((aclEntriesBindingSource[index] as UIResourceACLEntry).SecurityGuid == securityGuid)
                {
                    position = index;
                    break;
                }
            }
            return position;
        }
    }
}

/*
 * Drives a bulk access-control change: the user picks a case or matter report, its rows are loaded
 * as case entities on a worker, a list of users and groups is built with a permission string for
 * each, and applying writes an entry for every listed user onto the matter linked to each case.
 * RunReport returns the report rows, and AsyncRetrieveEntities turns them into the _entities list
 * that ApplyBulkPermissions later walks. SelectUsersAndGroups appends to _users, which lasts
 * across calls and feeds both the create and update paths. Each matter either gets a new ACL or
 * has its existing entries merged, and the matter is then saved with the ACL Guid returned by the
 * profile service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using LANBEREX.BusinessCore.Interface.DataTypes;
using LANBEREX.Infrastructure.Resources;
using LANBEREX.SmartClient.BusinessCore;
using Microsoft.Practices.CompositeUI;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.BusinessCore.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Interface.ActionTargets;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using CMS.Business.Case;
using CMS.Business.DataDriven.Case;
using CMS.Business.Reports;
using CMS.Business.Util;
using CMS.Ui.Reports.Forms;
using CMS.Ui.Util;
using IxmeVex.Jalravel.Interface.Services;
using Environment = System.Environment;

namespace IxmeVex.Accounting.Ireland.Client.Views
{
    /// <summary>
    /// Holds two pieces of state across calls: _entities comes from the chosen report, and _users
    /// accumulates from every selection.
    /// </summary>
    public class BulkPermissionsViewPresenter : BaseBusinessCorePresenter<BulkPermissions.IBulkPermissionsView>
    {
        /// <summary>
        /// Reset by each setReportData call and set to true only when the report run returns at
        /// least one row.
        /// </summary>
        private bool _entitiesFound = false;
        /// <summary>
        /// Keeps the last report that produced rows; a cancelled or empty run leaves the previous
        /// value in place.
        /// </summary>
        private IReportInfo _reportInfo;

        /// <summary>
        /// Null until AsyncRetrieveEntities runs or the report dialog is cancelled, so
        /// ApplyBulkPermissions must come after one of these.
        /// </summary>
        private List<BulkPermissionsEntity> _entities;

        public IList<BulkPermissionsEntity> Entities
        {
            get { return _entities; }
        }

        [ServiceDependency]
        public IIntegrationService IntegrationService { get; set; }

        [ServiceDependency]
        public IBusinessCoreClientService ModuleServices { get; set; }

        [ServiceDependency]
        public IProfileService ProfileService { get; set; }

        /// <summary>
        /// Never cleared here; repeated selections keep adding to it, and duplicates are rejected
        /// by SecurityGuid.
        /// </summary>
        private List<BulkPermissionsUser> _users = new List<BulkPermissionsUser>();
        public IList<BulkPermissionsUser> Users
        {
            get { return _users; }
        }

        protected override void OnViewSet()
        {
            base.OnViewSet();
        }

        public override void OnViewReady()
        {
            base.OnViewReady();
        }

        /// <summary>
        /// Applies the whole _users list to every case entity, after the user confirms with OK;
        /// Cancel or closing the box returns without changes.
        /// </summary>
        public void ApplyBulkPermissions()
        {
            var result = MessageBox.Show("This will change the permissions for all entities listed.", "Bulk Permissions", MessageBoxButtons.OKCancel);

            if (result != DialogResult.OK)
            {
                return;
            }

            // Only rows whose inner object is an IDataDrivenCaseInfo are processed. A row whose
            // case has no EvlaLin matter ID is skipped without a message.
            foreach (var row in _entities)
            {
                if (row.Inner is IDataDrivenCaseInfo)
                {
                    // Maps the case ID to the linked matter ID; the row's own ID is never used as
                    // a matter ID directly.
                    var evlaLinId = IntegrationService.GetEvlaLinID("Matter", row.Inner.ID);

                    if (evlaLinId.HasValue)
                    {
                        var matter = ModuleServices.GetMatterByID(evlaLinId.Value).Inner;

                        // A matter with no ACL Guid has never had an ACL, so one is created;
                        // otherwise the stored ACL is read and merged.
                        if (matter.ACLGuid == null)
                        {
                            createMatterACL(matter);
                        }
                        else
                        {
                            updateMatterACL(matter);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the ACL with an empty Guid and a resource name such as "Matter 42" for MatterID
        /// 42, saves it, and then saves the matter with the Guid the service returned.
        /// </summary>
        private void createMatterACL(Matter matter)
        {
            matter.ACL = new ResourceACL
                             {
                                 ACLGuid = Guid.Empty,
                                 ResourceName = $"Matter {matter.MatterID}"
                             };

            // Only the entry list of this second ACL object is sent, while matter.ACL is the ACL
            // header in the aggregate.
            var newResourceAcl = new ResourceACL
            {
                ACLGuid = Guid.Empty,
                ResourceName = $"Matter {matter.MatterID}"
            };

            // Every entry gets the same permission value from setPermissions; only Granted varies
            // per user.
            foreach (var user in _users)
            {
                newResourceAcl.ResourceACLEntries.Add(
                    new ResourceACLEntry
                    {
                        ACLGuid = matter.ACL.ACLGuid,
                        Granted = setGranted(user.Permission),
                        SecurityGuid = user.SecurityEntity.SecurityGuid,
                        Permissions = setPermissions(),
                        ResourceACL = matter.ACL
                    });
            }

            var resourceAclList = new List<LANBEREX.WebService.ServiceContracts.Infrastructure.DataTypes.ResourceACLAggregate>();

            resourceAclList.Add(new LANBEREX.WebService.ServiceContracts.Infrastructure.DataTypes.ResourceACLAggregate
                                    {
                                        Entries = newResourceAcl.ResourceACLEntries,
                                        ResourceACL = matter.ACL
                                    });

            // The service returns saved aggregates, and only the first one is read back, matching
            // the single aggregate sent.
            var result = ProfileService.SaveResourceACL(resourceAclList.ToArray(), null);

            // Copying the returned ACL and its Guid onto the matter means the next run takes the
            // update path for this matter.
            matter.ACL = result.First().ResourceACL;
            matter.ACLGuid = result.First().ResourceACL.ACLGuid;

            var updateMatter = new MatterUpdateAggregate
                                   {
                                       Matter = matter
                                   };

            BusinessCoreService.SaveMatter(updateMatter);
        }

        /// <summary>
        /// Merges _users into the matter's stored ACL. A user already present by SecurityGuid is
        /// changed in place, a new user is appended, and entries for principals not in _users are
        /// sent back unchanged.
        /// </summary>
        private void updateMatterACL(Matter matter)
        {
            var existingAcl = ProfileService.GetResourceACL(matter.ACLGuid.Value);

            // Copied to a list so new entries can be appended before it is sent back as the
            // aggregate's entries.
            var entriesList = existingAcl.Entries.ToList();

            foreach (var user in _users)
            {
                // Matched by SecurityGuid only, so a user and a group never collide unless their
                // Guids are equal.
                var matterEntry = entriesList.FirstOrDefault(e => e.SecurityGuid == user.SecurityEntity.SecurityGuid);

                if (matterEntry == null)
                {
                    entriesList.Add(new ResourceACLEntry
                    {
                        ACLGuid = existingAcl.ResourceACL.ACLGuid,
                        Granted = setGranted(user.Permission),
                        SecurityGuid = user.SecurityEntity.SecurityGuid,
                        Permissions = setPermissions(),
                        ResourceACL = existingAcl.ResourceACL
                    });
                }
                else
                {
                    // Both fields are overwritten, so a prior deny becomes an allow if the list
                    // now says Allow, and the reverse.
                    matterEntry.Granted = setGranted(user.Permission);
                    matterEntry.Permissions = setPermissions();
                }
            }

            var resourceAclList = new List<LANBEREX.WebService.ServiceContracts.Infrastructure.DataTypes.ResourceACLAggregate>();

            resourceAclList.Add(new LANBEREX.WebService.ServiceContracts.Infrastructure.DataTypes.ResourceACLAggregate
            {
                Entries = entriesList,
                ResourceACL = existingAcl.ResourceACL
            });

            // Saves the merged entries under the existing ACL header; the returned ACL then
            // replaces the matter's copy.
            var result = ProfileService.SaveResourceACL(resourceAclList.ToArray(), null);

            matter.ACL = result.First().ResourceACL;
            matter.ACLGuid = result.First().ResourceACL.ACLGuid;

            var updateMatter = new MatterUpdateAggregate
                                   {
                                       Matter = matter
                                   };

            BusinessCoreService.SaveMatter(updateMatter);
        }

        /// <summary>
        /// Every entry written by this class gets this fixed value.
        /// </summary>
        private long setPermissions()
        {
            return 3;
        }

        /// <summary>
        /// Compares case-insensitively: "Allow" or "ALLOW" grant access, and any other string
        /// denies. A null string throws when ToLower is called.
        /// </summary>
        private bool setGranted(string permissions)
        {
            if (permissions.ToLower() == "allow")
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Offers all reports in the session, filtered by the dialog to case and matter types. The
        /// returned rows are the input that AsyncRetrieveEntities expects.
        /// </summary>
        public List<IReportRow> RunReport()
        {
            var reports = new List<IReportInfo>();

            var selectionForm = new ReportSelectionForm(findCaseAndMatterReports(), ReportSelectionForm.ReportTypes.Case | ReportSelectionForm.ReportTypes.Matter);

            var result = selectionForm.ShowDialog();

            if (result != DialogResult.OK)
            {
                // On cancel the entity list is emptied so that a later ApplyBulkPermissions does
                // nothing, and an empty row list is returned.
                _entities = new List<BulkPermissionsEntity>();
                return setReportData(null);
            }

            var rows = setReportData(selectionForm.Report);

            return rows;
        }

        /// <summary>
        /// Opens the shared security-entity picker in multi-select mode, with inactive entities
        /// hidden, and tags every newly chosen entity with the given permission string. It returns
        /// the whole accumulated list, not just the new picks.
        /// </summary>
        public List<BulkPermissionsUser> SelectUsersAndGroups(string permissionState)
        {
            var selectSecurityAction = new SelectSecurityEntityTarget
                {
                    ACLSelectMode = true,
                    MultipleSelect = true,
                    ShowInactive = false
                };

            ActionCatalog.Execute(
                "O:Infrastructure.SelectSecurityEntity", 
                WorkItem, 
                this, 
                selectSecurityAction);

            var duplicates = new List<string>();

            if (selectSecurityAction.SelectedEntities != null)
            {
                foreach (var selectedEntity in selectSecurityAction.SelectedEntities)
                {
                    // The check runs against _users as it grows, so the same entity picked twice
                    // in one selection is added once and then reported.
                    if (_users.Any(e => e.SecurityEntity.SecurityGuid == selectedEntity.SecurityGuid))
                    {
                        duplicates.Add(selectedEntity.Name);
                        continue;
                    }

                    _users.Add(new BulkPermissionsUser
                    {
                        Name = selectedEntity.Name,
                        Permission = permissionState,
                        SecurityEntity = selectedEntity
                    });
                }
            }

            // Duplicates are reported after all valid picks have been added, so a partial
            // selection still takes effect.
            if (duplicates.Count > 0)
            {
                MessageBox.Show(String.Format("The following Users/Groups are already in the list and cannot be added twice:{0}{1}", Environment.NewLine, String.Join(Environment.NewLine + "   - ", duplicates)), "Bulk Permissions", MessageBoxButtons.OK);
            }

            return _users;
        }

        /// <summary>
        /// Copies every report from the session into a new list; the dialog does the type
        /// filtering.
        /// </summary>
        private List<IReportInfo> findCaseAndMatterReports()
        {
            var reports = new List<IReportInfo>();

            foreach (var info in ReportsUtil.Instance.Session.GetAll())
            {
                reports.Add(info);
            }

            return reports;
        }

        /// <summary>
        /// With a null report no run happens and an empty list is returned. If the run itself
        /// returns null, null is passed back to the caller.
        /// </summary>
        private List<IReportRow> setReportData(IReportInfo reportInfo)
        {
            _entitiesFound = false;
            var rows = new List<IReportRow>();

            if (reportInfo != null)
            {
                rows = ReportsUtil.Instance.RunReport(reportInfo, true);
            }

            if (rows != null && rows.Count > 0)
            {
                _reportInfo = reportInfo;
                _entitiesFound = true;
            }

            return rows;
        }

        /// <summary>
        /// Meant for a worker callback: state must be an object array with the progress callback at
        /// index 0 and the report rows at index 1.
        /// </summary>
        public void AsyncRetrieveEntities(object state)
        {
            var objects = state as object[];
            var progress = objects[0] as IProgressCallback;
            var rows = objects[1] as List<IReportRow>;
            var converter = objects[2];

            // Replaced before the loop, so an abort or an exception leaves only the entities found
            // up to that point.
            _entities = new List<BulkPermissionsEntity>();

            try
            {
                progress.Begin(0, rows.Count);
                progress.SetText("Retrieving");

                for (int i = 0; i < rows.Count; i++)
                {
                    var row = rows[i];

                    progress.StepTo(i);

                    // Checked before each lookup, so an abort stops at the current row without
                    // fetching it.
                    if (progress.IsAborting)
                    {
                        progress.End();
                        return;
                    }

                    // Rows whose case lookup returns null are skipped, so the entity count can be
                    // lower than the row count.
                    var entity = DDCaseMgmtSession.Session.GetCaseByCaseID(row.ID, null, false, true);

                    if (entity != null)
                    {
                        _entities.Add(new BulkPermissionsEntity
                        {
                            ModelId = entity.ModelId,
                            Name = entity.Name,
                            Reference = entity.Reference,
                            Inner = entity
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and not rethrown, so the caller sees a partial list rather
                // than an error.
                CMSLogger.Logger.Error(ex);
            }
            finally
            {
                progress.End();
            }
        }
    }

    /// <summary>
    /// One loaded case shown in the view; Inner keeps the full case object, which
    /// ApplyBulkPermissions type-checks.
    /// </summary>
    public class BulkPermissionsEntity
    {
        public string ModelId { get; set; }
        public string Reference { get; set; }
        public string Name { get; set; }
        public CMS.Business.DataDriven.IDataDrivenInfo Inner { get; set; }
    }

    /// <summary>
    /// Permission holds the raw string passed to SelectUsersAndGroups and is only interpreted by
    /// setGranted.
    /// </summary>
    public class BulkPermissionsUser
    {
        public string Name { get; set; }
        public string Permission { get; set; }
        public UISecurityEntity SecurityEntity { get; set; }
    }

    /// <summary>
    /// The explicit interface members forward to the public ACL, ACLGuid and Name properties, so
    /// reads and writes through either view hit the same values.
    /// </summary>
    public class SecurityTemplate : IAccessControlledResource
    {
        string IAccessControlledResource.ResourceName => this.Name;

        public long ID {get;set;}

        public string Name {get;set;}

        public string Description {get;set;}

        public string Type {get;set;}

        public bool HasPermissions {get;set;}

        public Guid? ACLGuid {get;set;}

        ResourceACL IAccessControlledResource.ACL
        {
            get
            {
                return this.ACL;
            }
            set
            {
                this.ACL = value;
            }
        }

        Guid? IAccessControlledResource.ACLGuid
        {
            get
            {
                return this.ACLGuid;
            }
            set
            {
                this.ACLGuid = value;
            }
        }

        public string AmendedBy {get;set;}

        public DateTime LastAmended {get;set;}

        public bool Deleted {get;set;}

        public ResourceACL ACL {get;set;}
    }
}

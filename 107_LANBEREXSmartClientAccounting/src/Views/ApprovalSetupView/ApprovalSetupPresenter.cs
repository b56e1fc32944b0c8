/*
 * Loads every approval stream returned for an empty criteria on a background task and translates
 * each into a UI wrapper. It then fills in each step's assignee from one batched security-entity
 * lookup before handing the list to the view. The assignee SIDs are collected across all steps
 * first, so the profile service is called at most once.
 */
namespace LANBEREX.SmartClient.Accounting.Views.ApprovalSetupView;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Library;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library;
using LANBEREX.WebService.ServiceContracts;
using SelbeRa.SmartClient.Accounting.Interface.Services;
using DevExpress.Data.Filtering.Helpers;
using DevExpress.XtraEditors;
using Microsoft.Practices.CompositeUI.SmartParts;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Task = System.Threading.Tasks.Task;

public class ApprovalSetupPresenter : BaseAccountingPresenter<IApprovalSetupView>
{
    #region Auto-injected dependencies

    /// <summary>
    /// Profile Processing Service
    /// </summary>
    /// <value>The profiles.</value>
    [Microsoft.Practices.CompositeUI.ServiceDependency]
    public IProfileService ProfileService { set; get; }
    #endregion

    public async void LoadStreams()
    {
        // The service calls run off the UI thread. The await resumes on the captured context, so
        // UpdateView at 483 runs where it started.
        var streams = await Task.Run(() =>
        {
            var aggStreams = AccountingService.FindApprovalStreams(new ApprovalStreamCriteria());
            var streams = aggStreams.Select(stream => EntityTranslatorService.Translate<ApprovalStream>(stream)).ToList();

            var streamsUI = new DecoratedItemTrackingList<ApprovalStream, UIApprovalStream>(streams, af => new UIApprovalStream(af));

            // Distinct removes repeated SIDs, so an assignee shared by several steps is requested
            // only once.
            var securitySIDs = streamsUI.SelectMany(stream => stream.Steps
                                                        .Where(step => step.AssigneeSID.HasValue)
                                                        .Select(step => step.AssigneeSID.Value)).Distinct().ToArray();
            // With no assigned steps, the lookup is skipped and every step keeps a null assignee
            // entity.
            if (securitySIDs != null && securitySIDs.Length> 0)
            {
                // ToDictionary throws if two returned entities share a SecurityGuid.
                var securityEntities = ProfileService.FindSecurityEntities(new WebService.ServiceContracts.Infrastructure.DataTypes.SecurityEntityCriteria()
                {
                    SecurityGuids = securitySIDs,
                })
                .Select(se => new UISecurityEntity(EntityTranslatorService.Translate<ISecurityEntity>(se)))
                .ToDictionary(se => se.SecurityGuid);

                streamsUI.ForEach(stream =>
                {
                    stream.Steps.ForEach(step =>
                    {
                        if (step.AssigneeSID.HasValue)
                        {
                            // A SID the service did not return leaves that step's assignee entity
                            // unchanged.
                            if (securityEntities.ContainsKey(step.AssigneeSID.Value))
                            {
                                step.AssigneeSecurityEntity = securityEntities[step.AssigneeSID.Value];
                            }
                        }
                    });
                });
            }            

            return streamsUI;
        });
        
        View.UpdateView(streams);
    }
}

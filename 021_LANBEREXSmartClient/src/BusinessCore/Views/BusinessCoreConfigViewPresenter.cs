/*
 * Presenter for editing business settings per division. LoadData takes the shared config from the
 * work item and fills the view's lookup with all divisions. LoadDivision needs LoadData to have
 * run first: it finds or creates that division's config entry and loads its matter number sequence
 * once, caching it by division ID. Commit saves each cached sequence, then has the work item save
 * the config.
 */
#region

using System.Collections.Generic;
using System.Linq;
using LANBEREX.BusinessCore.Interface.Configuration;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.BusinessCore.WorkItems;

#endregion

namespace LANBEREX.SmartClient.BusinessCore.Views
{
public class BusinessCoreConfigViewPresenter : BaseBusinessCorePresenter<IBusinessCoreConfigView>
{
    private BusinessCoreConfig config;

    private IList<Division> divisions;

    /// <summary>
    /// Holds only divisions opened through LoadDivision, so Commit saves only their sequences.
    /// </summary>
    private IDictionary<long, NumberSequence> matterNumberSequences;

    /// <summary>
    /// 构造函数
    /// </summary>
    public BusinessCoreConfigViewPresenter()
    {
        this.matterNumberSequences = new Dictionary<long, NumberSequence>();
    }

    public override void OnViewReady()
    {
        base.OnViewReady();
    }

    /// <summary>
    /// 加载数据
    /// </summary>
    public void LoadData()
    {
        // Until this runs, config is null and LoadDivision would fail.
        this.config = ((BusinessConfigWorkItem)this.WorkItem).BusinessCoreConfig;

        this.divisions = BusinessCoreService.FindDivisions(null).ToList();
        this.View.UpdateLookUp(this.divisions);
    }

    public void LoadDivision(Division division)
    {
        var divconfig = this.config.Divisions.FirstOrDefault(dv => dv.DivisionID == division.DivisionID);
        if (divconfig == null)
        {
            // A division without an entry gets a default sequence name built from its ID, e.g. ID
            // 7 ends in "Division-7"; adding it to config lets the work item save it.
            divconfig = new BusinessDivisionConfig
                            {
                                DivisionID = division.DivisionID,
                                MatterNumberSequenceName =
                                    "sequence://SelbeRa/BusinessCore/MatterNumber/Division-" + division.DivisionID
                            };
            this.config.Divisions.Add(divconfig);
        }
        

        NumberSequence numbersequence;
        if (this.matterNumberSequences.ContainsKey(division.DivisionID))
        {
            numbersequence = this.matterNumberSequences[division.DivisionID];
        }
        else
        {
            // Fetched only on first selection; later selections hand the same cached object back
            // to the view.
            numbersequence = BusinessCoreService.GetNumberSequenceByName(divconfig.MatterNumberSequenceName);
            this.matterNumberSequences[division.DivisionID] = numbersequence;
        }

        this.View.UpdateData(divconfig, numbersequence);
    }

    public void Commit()
    {
        if (this.matterNumberSequences == null)
        {
            return;
        }

        // ToList takes a snapshot, so writing into the dictionary inside the loop does not change
        // the collection being enumerated.
        foreach (var pair in this.matterNumberSequences.ToList())
        {
            this.matterNumberSequences[pair.Key] = BusinessCoreService.SaveNumberSequence(pair.Value);
        }

        ((BusinessConfigWorkItem)this.WorkItem).SaveBusinessCoreConfig();
    }
}
}

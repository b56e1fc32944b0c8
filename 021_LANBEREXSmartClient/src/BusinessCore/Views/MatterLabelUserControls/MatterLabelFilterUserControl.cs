/*
 * Puts two label filter components together, one for included labels and one for excluded labels,
 * each fed its own copy of one label list. Callers choose a side with the requestExclusions flag
 * when reading selected IDs and the combining operator. The selection-changed handler is handed to
 * both components when labels are bound.
 */
using LANBEREX.Infrastructure.Domain;
using LANBEREX.BusinessCore.Interface.Constants;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Label = LANBEREX.Infrastructure.Domain.Label;

namespace LANBEREX.SmartClient.BusinessCore.Views.MatterLabelUserControls
{
    public partial class MatterLabelFilterUserControl: UserControl
    {
        /// <summary>
        /// The full bound label list. Selected IDs are matched against it when they are read.
        /// </summary>
        List<Label> MatterLabels = new List<Label>();

        public MatterLabelFilterUserControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each component receives its own list copy, so the two bindings do not share one list
        /// object. The handler is copied across at this point. Set LabelSelectionChangedHandler
        /// before calling this, because a later change does not reach the components.
        /// </summary>
        public void BindMatterLabels(List<Label> matterLabels)
        {
            this.MatterLabels = matterLabels;
            this.matterLabelIncludesFilterComponent.BindMatterLabels(new List<Label>(matterLabels));
            this.matterLabelIncludesFilterComponent.LabelSelectionChangedHandler = this.LabelSelectionChangedHandler;
            this.matterLabelExcludesFilterComponent.BindMatterLabels(new List<Label>(matterLabels));
            this.matterLabelExcludesFilterComponent.LabelSelectionChangedHandler = this.LabelSelectionChangedHandler;            
        }

        public LabelSelectionChangedDelegate LabelSelectionChangedHandler { get; set; }

        /// <summary>
        /// Keeps only bound labels whose ID is selected, in the bound list's order. For example,
        /// with labels 3, 7 and 9 bound and 9 and 3 selected, the result is [3, 9]. A switched-off
        /// side gives an empty array.
        /// </summary>
        public long[] GetMatterLabels(bool requestExclusions=false)
        {
            List<long> typedMatterLabels = new List<long>();
            MatterLabelFilterComponent matterLabelFilterComponent = !requestExclusions ? matterLabelIncludesFilterComponent : matterLabelExcludesFilterComponent;
            if(matterLabelFilterComponent.GetSelectedLabels() != null && matterLabelFilterComponent.GetSelectedLabels().Any())
            {
                typedMatterLabels = MatterLabels.Where(l => matterLabelFilterComponent.GetSelectedLabels().Contains(l.LabelID)).Select(l => l.LabelID).ToList();
            }
            return typedMatterLabels.ToArray();
        }

        /// <summary>
        /// Passes the call to the chosen side, which returns null when that side is switched off.
        /// </summary>
        public SelectionCombinationOperator? GetMatterLabelsOperator(bool requestExclusions = false)
        {
            if (!requestExclusions)
            {
                return matterLabelIncludesFilterComponent.GetMatterLabelsOperator();
            }
            else
            {
                return matterLabelExcludesFilterComponent.GetMatterLabelsOperator();
            }
        }  
    }
}

/*
 * Search bar for matters due trust interest. It exposes a single MatterTrustInterestSearchCriteria
 * that the amount edits bind to through criteriaBindingSource. The amount range starts disabled,
 * and a checkbox enables the panel holding the min and max edits.
 */
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Library;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.Accounting;
using LANBEREX.SmartClient.Infrastructure.Interface;
using SelbeRa.Accounting.Resources;
using DevExpress.XtraEditors;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using System;
using System.Windows.Forms;
using IxmeVex.Accounting.Ireland.Client.DataTypes;
using LANBEREX.SmartClient.Infrastructure.Library.Views;

namespace IxmeVex.Accounting.Ireland.Client.Views.Interest
{
    [SmartPart]
    public partial class TrustInterestMatterSearchBarView : SearchBarView
    {
        MatterTrustInterestSearchCriteria searchCriteria;

        public TrustInterestMatterSearchBarView()
        {
            InitializeComponent();
            // InitializeComponent must run first because it creates criteriaBindingSource. Its
            // type-only DataSource is then replaced by this instance, so the bound edits write
            // into the object that SearchCriteria returns.
            searchCriteria = new MatterTrustInterestSearchCriteria();
            criteriaBindingSource.DataSource = searchCriteria;

        }

        protected override void OnLoad(EventArgs e)
        {
            // A repeat load returns before base.OnLoad, so the base load logic runs only once.
            if (HasLoaded)
                return;

            base.OnLoad(e);

            if (DesignMode)
                return;
        }

        public override SearchCriteria SearchCriteria
        {
            get { return searchCriteria; }
        }

        private void amountCriteriaCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Unchecking clears both bounds before the panel is disabled, so no hidden amount
            // range stays in the edits.
            if (!amountCriteriaCheckBox.Checked)
            {
                minAmountTextEdit.EditValue = null;
                maxAmountTextEdit.EditValue = null;
            }

            amountCriteriaPanel.Enabled = amountCriteriaCheckBox.Checked;
        }


        private void minAmountTextEdit_EditValueChanged(object sender, EventArgs e)
        {
           
        }
    }
}

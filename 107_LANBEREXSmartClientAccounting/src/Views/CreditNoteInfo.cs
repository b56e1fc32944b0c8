using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using LANBEREX.Accounting.Interface.Constants;
using SelbeRa.Accounting.Resources;
using LANBEREX.BusinessCore.Interface.DataTypes;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Configuration;
using LANBEREX.Infrastructure.Interface.DataTypes;
using LANBEREX.Infrastructure.Library;
using LANBEREX.Infrastructure.Library.DataTypes;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Accounting.Interface.Services;
using LANBEREX.SmartClient.Accounting.Reports;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.Constants;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Module.Constants;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using IxmeVex.Infrastructure.Interface;
using LANBEREX.Infrastructure.Domain.Constants;
using LANBEREX.SmartClient.Infrastructure.Library;

namespace LANBEREX.SmartClient.Accounting.Views
{
    /// <summary>
    /// Holds a credit note being edited. Amount and Tax are derived from EditAmount, TaxInclusive
    /// and TaxCode, and recomputed whenever any of these changes.
    /// </summary>
    public class CreditNoteInfo : System.ComponentModel.INotifyPropertyChanged
    {
        private LANBEREX.Accounting.Interface.Configuration.AccountingConfig config;
        private Expression<Func<WorkItemEntry, decimal>> itemTotalExpr;
        private Func<long, decimal, decimal> itemTaxFunc;
        private Func<long, decimal, decimal> itemTaxComponentFunc;

        public CreditNoteInfo(Microsoft.Practices.CompositeUI.WorkItem workItem)
        {
            config = workItem.RootWorkItem.Items.Get<LANBEREX.Accounting.Interface.Configuration.AccountingConfig>("WorkItemItemNames.AccountingConfig");

            var taxCodeList = workItem.Services.Get<LANBEREX.SmartClient.Accounting.Interface.Services.IAccountingClientService>().FindTaxCodeDefinitions();
            // Builds the ex-tax total expression from the configured minutes per unit. The tax
            // functions are built once from the tax code list read at construction, so tax codes
            // added later are not seen.
            itemTotalExpr = LANBEREX.Accounting.Library.Expressions.WorkItemEntryExpressions.ExTaxTotal(config.MinutesPerUnit);
            itemTaxFunc = LANBEREX.Accounting.Library.Expressions.AccountingExpressions.Tax(taxCodeList);
            itemTaxComponentFunc = LANBEREX.Accounting.Library.Expressions.AccountingExpressions.TaxComponent(taxCodeList);
        }

        public DateTime IssueDate { get; set; }
        public long? JournalID { get; set; }
        public long? DivisionID { get; set; }

        private decimal _editAmount;
        public decimal EditAmount
        {
            get { return _editAmount; }
            set
            {
                if (_editAmount != value)
                {
                    _editAmount = value;
                    CalculateTaxAndTotal();
                    // Only Amount is announced here, although Tax is recalculated too.
                    OnPropertyChanged("Amount");
                }
            }
        }

        /// <summary>
        /// New credit notes start tax-inclusive, so an entered amount is treated as gross until the
        /// flag is cleared.
        /// </summary>
        private bool _taxInclusive = true;
        public bool TaxInclusive
        {
            get { return _taxInclusive; }
            set
            {
                if (_taxInclusive != value)
                {
                    _taxInclusive = value;
                    CalculateTaxAndTotal();
                    OnPropertyChanged("TaxInclusive");
                    OnPropertyChanged("Tax");
                }
            }
        }
        private decimal _amount;
        public decimal Amount
        {
            get { return _amount; }
        }

        private decimal _tax;
        /// <summary>
        /// Setting Tax by hand bypasses the tax code calculation.
        /// </summary>
        public decimal Tax { 
            get { return _tax; } 
            set
            {
                if (_tax != value)
                {
                    _tax = value;
                    CalculateAmountFromTax();
                    OnPropertyChanged("Tax");
                    OnPropertyChanged("Amount");
                }
            }
        }
        private long _taxCode;
        public long TaxCode
        {
            get { return _taxCode; }
            set
            {
                if (_taxCode != value)
                {
                    _taxCode = value;
                    CalculateTaxAndTotal();
                    OnPropertyChanged("TaxCode");
                    OnPropertyChanged("Tax");
                    OnPropertyChanged("Amount");
                }
            }
        }
        public string Description { get; set; }
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;


        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// A tax typed in by hand is kept as it is, and only the amount follows from it. Changing
        /// the edit amount, tax code or inclusive flag later recalculates the tax and overwrites
        /// the manual value.
        /// </summary>
        void CalculateAmountFromTax()
        {
            //calculate amount based on given tax
            if (TaxInclusive)
            {
                _amount = EditAmount - Tax;
            }
            else
            {
                _amount = EditAmount;
            }
        }
        
        /// <summary>
        /// In inclusive mode the entered amount already contains tax. For example, EditAmount 110
        /// with a tax component of 10 gives Tax 10 and Amount 100. In exclusive mode tax is added
        /// on top: EditAmount 100 with tax 10 leaves Amount at 100.
        /// </summary>
        void CalculateTaxAndTotal()
        {
            //calculate tax and total with taxcode
            if (TaxInclusive)
            {
                _tax = itemTaxComponentFunc(TaxCode, EditAmount);
                _amount = EditAmount - Tax;
            }
            else
            {
                _tax = itemTaxFunc(TaxCode, EditAmount);
                _amount = EditAmount;
            }
        }
    }
}

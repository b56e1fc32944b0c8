using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;

namespace LANBEREX.SmartClient.Accounting.Views
{
    /// <summary>The deposit slips of a bank account (written from its presenter and the bank deposit screen).</summary>
    [SmartPart]
    public class BankDepositHistoryView : BaseView, IBankDepositHistoryView
    {
        private BankDepositHistoryViewPresenter _presenter;
        private readonly DataGridView slipsGrid = new DataGridView { Dock = DockStyle.Fill, AutoGenerateColumns = false, ReadOnly = true, AllowUserToAddRows = false };

        public BankDepositHistoryView()
        {
            slipsGrid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "DepositNumber", HeaderText = "Deposit Number" });
            slipsGrid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "DepositDate", HeaderText = "Date" });
            slipsGrid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "Amount", HeaderText = "Amount" });
            Controls.Add(slipsGrid);
        }

        [CreateNew]
        public BankDepositHistoryViewPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }

        public void LoadData(long journalId, long accountId)
        {
            _presenter.LoadData(journalId, accountId);
        }

        public void UpdateData(System.ComponentModel.BindingList<FormattedDepositSlip> depositSlips)
        {
            slipsGrid.DataSource = depositSlips;
        }
    }
}

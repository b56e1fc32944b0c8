/*
 * Imports bank transactions from a file in two steps: a modal view collects the import settings as
 * a config string, and that string later drives the import. GetTransactions reads the string back
 * as a FileBasedBankTransactionConfig and uses its ReaderID to pick one registered file reader. It
 * then passes the date, path and variable settings to that reader. If the reader supplies no
 * account codes but the config names an account, each transaction is stamped with that account's
 * ID, number and BSB as it is enumerated.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.Serialization;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Accounting.Interface.Services;
using LANBEREX.Infrastructure.Library;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.SmartClient.Infrastructure.Library.Utils;
using Microsoft.Practices.CompositeUI;
using IAccountingService = LANBEREX.WebService.ServiceContracts.IAccountingService;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public class FileBasedBankTransactionReader : IBankTransactionReader
    {
        public Guid ID => new Guid("6030b842-d0ec-42a0-bb78-69b431ccc50f");

        public string Name => "Import From File";

        public string Description => "Description";

        [ServiceDependency]
        public IEntityTranslatorService TranslatorService { set; get; }
        [ServiceDependency]
        public IAccountingService AccountingService { set; get; }
        [ServiceDependency]
        public WorkItem WorkItem { set; get; }

        /// <summary>
        /// Opens the settings view in a new child work item and prefills it from the previous
        /// config when one is given. Cancelled is read after Show, so the result depends on the
        /// view's state once the window closes. On cancel it returns false with config null;
        /// otherwise it returns true with the view's config string.
        /// </summary>
        public bool RunConfigUI(string lastConfig, out string config)
        {
            var workItem = WorkItem.WorkItems.AddNew<WorkItem>();
            var view = workItem.SmartParts.AddNew<FileBasedBankTransactionReaderView>();
            if (lastConfig != null)
                view.LoadConfig(lastConfig);
            var windowIcon = Icon.FromHandle(IconUtils.ResizeBitmap(LANBEREX.SmartClient.Accounting.IconResources.ApplicationIcon_16, 16, 16).GetHicon());
            workItem.Workspaces["ModalWindows"].Show(view, new WindowSmartPartInfo() { Title = "Import Bank File", Modal = true, Icon = windowIcon });
            // config is an out parameter, so it must be assigned before the early return on
            // cancel.
            config = null;
            if (view.Cancelled)
                return false;
            config = view.GetConfig();
            return true;
        }

        public IEnumerable<BankFeedTransactionData> GetTransactions(string configState)
        {
            var config = configState.GetObject<FileBasedBankTransactionConfig>();
            // Searches every IBankTransactionFileReader item in the root work item for a matching
            // Id; if none matches, an ApplicationException is thrown.
            var reader = WorkItem.RootWorkItem.Items.FindByType<IBankTransactionFileReader>().ToList().Find(rd => rd.Id == config.ReaderID);
            if (reader == null)
                throw new ApplicationException("Cannot find a reader with the given ID");
            var bankTransactions = reader.GetTransactions(new BankFeedGetTransactionsArgs
            {
                FromDate = config.FromDate,
                FilePath = config.FilePath,
                DecimalVariable = config.DecimalVariable,
                DateVariable = config.DateVariable
            });

            // The reader's sequence is returned unchanged when the reader supplies its own account
            // codes or when the config names no account.
            if (reader.HasAccountCodes || !config.AccountID.HasValue)
                return bankTransactions;

            return InjectAccountIDs(bankTransactions, config.AccountID.Value);
        }

        /// <summary>
        /// As an iterator, this runs nothing, not even GetAccount, until the result is enumerated.
        /// The account is then looked up once per enumeration, and each transaction object is
        /// changed in place before it is yielded.
        /// </summary>
        private IEnumerable<BankFeedTransactionData> InjectAccountIDs(IEnumerable<BankFeedTransactionData> bankTransactions, long accountId)
        {
            var account = AccountingService.GetAccount(accountId);
            var accountNumber = account.Account.BankAccountNumber;
            var bankCode = account.Account.BankBSB;
            foreach (var bankTransaction in bankTransactions) 
            {
                bankTransaction.AccountID = accountId;
                bankTransaction.AccountNumber = accountNumber;
                bankTransaction.BankCode = bankCode;
                yield return bankTransaction;
            }
        }

        /// <summary>
        /// These explicit implementations are reachable only through an IBankTransactionReader
        /// reference, and both return -1.
        /// </summary>
        long IBankTransactionReader.GetSampleJournalID()
        {
            return -1;
        }
        long IBankTransactionReader.GetSampleAccountID()
        {
            return -1;
        }
    }

    /// <summary>
    /// Read back from the config string in GetTransactions. A null AccountID there skips account
    /// injection.
    /// </summary>
    [DataContract]
    public class FileBasedBankTransactionConfig
    {
        [DataMember]
        public Guid ReaderID { get; set; }

        [DataMember]
        public DateTime? FromDate { get; set; }

        [DataMember]
        public string FilePath { get; set; }

        [DataMember]
        public long? AccountID { get; set; }

        [DataMember]
        public bool? SideBySideReconciliation { get; set; }

        [DataMember]
        public long? JournalID { get; set; }

        [DataMember]
        public decimal DecimalVariable { get; set; }

        [DataMember]
        public DateTime? DateVariable { get; set; }
    }
}

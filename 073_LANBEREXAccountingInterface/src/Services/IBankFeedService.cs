using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Security;
using LANBEREX.Accounting.Interface.Exceptions;

namespace LANBEREX.Accounting.Interface.Services
{
   /// <summary>
   /// This namespace is part of the wire contract; changing it breaks clients built against it.
   /// Sessions are allowed but not required, so members must not depend on state kept between
   /// calls.
   /// </summary>
   [ServiceContract(Namespace = "http://schemas.vendor.example/services/3.2.0.29/", SessionMode = SessionMode.Allowed)]
   public interface IBankFeedService
   {
      /// <summary>
      /// Finds bank sites available on the bank feed service that match the supplied criteria.
      /// </summary>
      /// <returns>A list of available bank sites.</returns>
      [OperationContract]
      [FaultContract(typeof(AuthenticationFault))]
      [FaultContract(typeof(LANBEREX.Infrastructure.Security.ServiceSecurityFault))]
      [FaultContract(typeof(LANBEREX.Accounting.Interface.Exceptions.AccountingFault))]
      IPagedList<BankFeedSiteData> FindSites(string keyword, PageInfo pageInfo);

      /// <summary>
      /// Checks the site's info (credentials required, etc.) on the bank feed service. 
      /// </summary>
      /// <returns>Site info, including login credentials required.</returns>
      [OperationContract]
      [FaultContract(typeof(AuthenticationFault))]
      [FaultContract(typeof(LANBEREX.Infrastructure.Security.ServiceSecurityFault))]
      [FaultContract(typeof(LANBEREX.Accounting.Interface.Exceptions.AccountingFault))]
      BankFeedSiteInfo GetSiteInfo(string siteId);

      /// <summary>
      /// Attempts to register login on the combination of bank feed service site and login credentials provided.
      /// </summary>
      /// <returns>The site info if login was successful.</returns>
      [OperationContract]
      [FaultContract(typeof(AuthenticationFault))]
      [FaultContract(typeof(LANBEREX.Infrastructure.Security.ServiceSecurityFault))]
      [FaultContract(typeof(LANBEREX.Accounting.Interface.Exceptions.AccountingFault))]
      BankFeedSiteData RegisterSite(string siteId, BankFeedLoginDetails loginDetails);

      /// <summary>
      /// Removes bank feed site from bank feed service
      /// </summary>
      [OperationContract]
      [FaultContract(typeof(AuthenticationFault))]
      [FaultContract(typeof(LANBEREX.Infrastructure.Security.ServiceSecurityFault))]
      [FaultContract(typeof(LANBEREX.Accounting.Interface.Exceptions.AccountingFault))]
      void UnregisterSite(long bankFeedSiteId);

      /// <summary>
      /// Returns all the bank feed sites that are registered with the bank feed service.
      /// </summary>
      /// <param name="siteId">If specified, filters by this site ID.</param>
      /// <returns>The list of registered bank feed sites.</returns>
      [OperationContract]
      [FaultContract(typeof(AuthenticationFault))]
      [FaultContract(typeof(LANBEREX.Infrastructure.Security.ServiceSecurityFault))]
      [FaultContract(typeof(LANBEREX.Accounting.Interface.Exceptions.AccountingFault))]
      IPagedList<BankFeedSiteData> FindRegisteredSites(string siteId, PageInfo pageInfo);

      /// <summary>
      /// Returns all accounts on the bank feed service that match the supplied criteria.
      /// </summary>
      /// <param name="peAccountId">The PE account ID to also filter with.</param>
      /// <returns>The list of bank feed accounts.</returns>
      [OperationContract]
      [FaultContract(typeof(AuthenticationFault))]
      [FaultContract(typeof(LANBEREX.Infrastructure.Security.ServiceSecurityFault))]
      [FaultContract(typeof(LANBEREX.Accounting.Interface.Exceptions.AccountingFault))]
      IPagedList<BankFeedAccountData> FindSiteAccounts(string siteAccountId, string itemAccountId, long? peAccountId, PageInfo pageInfo);

      /// <summary>
      /// Links the bank feed service to the bank feed account details for retrieval of bank transactions.
      /// </summary>
      [OperationContract]
      [FaultContract(typeof(AuthenticationFault))]
      [FaultContract(typeof(LANBEREX.Infrastructure.Security.ServiceSecurityFault))]
      [FaultContract(typeof(LANBEREX.Accounting.Interface.Exceptions.AccountingFault))]
      void LinkFeedWithAccount(string siteAccountId, string itemAccountId, long peAccountId, DateTime fromDate);

      /// <summary>
      /// Unlinks the bank feed service from the account.
      /// </summary>
      [OperationContract]
      [FaultContract(typeof(AuthenticationFault))]
      [FaultContract(typeof(LANBEREX.Infrastructure.Security.ServiceSecurityFault))]
      [FaultContract(typeof(LANBEREX.Accounting.Interface.Exceptions.AccountingFault))]
      void UnlinkFeedFromAccount(long peAccountId);

      /// <summary>
      /// Takes the local bank feed site ID (long), unlike GetSiteInfo and RegisterSite, which take
      /// the service's string site ID.
      /// </summary>
      [OperationContract]
      [FaultContract(typeof(AuthenticationFault))]
      [FaultContract(typeof(LANBEREX.Infrastructure.Security.ServiceSecurityFault))]
      [FaultContract(typeof(LANBEREX.Accounting.Interface.Exceptions.AccountingFault))]
      BankFeedSiteStatus GetSiteStatus(long bankFeedSiteId);

      /// <summary>
      /// Takes string site and account IDs from the bank feed service, not local long IDs.
      /// </summary>
      [OperationContract]
      [FaultContract(typeof(AuthenticationFault))]
      [FaultContract(typeof(LANBEREX.Infrastructure.Security.ServiceSecurityFault))]
      [FaultContract(typeof(LANBEREX.Accounting.Interface.Exceptions.AccountingFault))]
      void UpdateNow(string siteId, string accountId);

      /// <summary>
      /// Results come back only through the three out lists, since the method returns void; callers
      /// must read all three, as one transaction may appear in any of them.
      /// </summary>
      [OperationContract]
      [FaultContract(typeof(AuthenticationFault))]
      [FaultContract(typeof(LANBEREX.Infrastructure.Security.ServiceSecurityFault))]
      [FaultContract(typeof(LANBEREX.Accounting.Interface.Exceptions.AccountingFault))]
      void FindCashbookMatches(IList<BankFeedTransactionData> bankTransactions, out IList<BankFeedJournalSpec> journalSpecs, out IList<BankFeedExistingMatch> existingMatches, out IList<BankFeedNewPostingMatch> newPostings);

      /// <summary>
      /// Returns one result per posting so the caller can tell which matches were saved.
      /// </summary>
      [OperationContract]
      [FaultContract(typeof(AuthenticationFault))]
      [FaultContract(typeof(LANBEREX.Infrastructure.Security.ServiceSecurityFault))]
      [FaultContract(typeof(LANBEREX.Accounting.Interface.Exceptions.AccountingFault))]
      IList<BankFeedTransactionPostingResult> SaveCashbookMatches(IList<BankFeedTransactionPosting> bankTransactions);

      /// <summary>
      /// Each key maps to a pair of a long and a date; a Dictionary allows only one pair per key,
      /// so duplicate keys cannot be sent.
      /// </summary>
      [OperationContract]
      [FaultContract(typeof(AuthenticationFault))]
      [FaultContract(typeof(LANBEREX.Infrastructure.Security.ServiceSecurityFault))]
      [FaultContract(typeof(LANBEREX.Accounting.Interface.Exceptions.AccountingFault))]
      void SaveSideBySideCashbookMatches(Dictionary<long, Tuple<long, DateTime>> JournalEntries);
      
      /// <summary>
      /// Returns the latest "imported to" date of the account provided (if applicable), or null if the account is null or invalid.
      /// </summary>
      [OperationContract]
      [FaultContract(typeof(AuthenticationFault))]
      [FaultContract(typeof(LANBEREX.Infrastructure.Security.ServiceSecurityFault))]
      [FaultContract(typeof(LANBEREX.Accounting.Interface.Exceptions.AccountingFault))]
      DateTime? GetLastImportedTo(long? accountId);

      /// <summary>
      /// The dictionary key is the transaction data itself, so key equality follows
      /// BankFeedTransactionData's equality; the value is an optional long per entry.
      /// </summary>
      [OperationContract]
      [FaultContract(typeof(AuthenticationFault))]
      [FaultContract(typeof(LANBEREX.Infrastructure.Security.ServiceSecurityFault))]
      [FaultContract(typeof(LANBEREX.Accounting.Interface.Exceptions.AccountingFault))]
      BankFeedUnmatchedDataResult SaveUnmatchedBankFeedEntries(Dictionary<BankFeedTransactionData, long?> entries);
      
      [OperationContract]
      [FaultContract(typeof(AuthenticationFault))]
      [FaultContract(typeof(LANBEREX.Infrastructure.Security.ServiceSecurityFault))]
      [FaultContract(typeof(LANBEREX.Accounting.Interface.Exceptions.AccountingFault))]
      BankFeedUnmatchedDataResult GetUnmatchedBankFeedEntries(long accountId);

      /// <summary>
      /// The IDs are taken as a List&lt;long&gt;; the contract does not say what happens to IDs
      /// that do not exist.
      /// </summary>
      [OperationContract]
      [FaultContract(typeof(AuthenticationFault))]
      [FaultContract(typeof(LANBEREX.Infrastructure.Security.ServiceSecurityFault))]
      [FaultContract(typeof(LANBEREX.Accounting.Interface.Exceptions.AccountingFault))]
      void DeleteUnmatchedBankFeedEntries(List<long> deleteIds);
   }
}

/*
 * Plugin contract that brings account data into data-driven rows and report queries. IsEnabled
 * tells whether it is active. PopulateRowsFromAccounts fills rows for a parent table from account
 * column names and attributes. The string methods give report column names, join text and where
 * text, and CreateNecessaryTable prepares a table for a model.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using CMS.Business.Plugin;
using CMS.Business.DataDriven;

namespace CMS.Business.Util
{
    public interface IAccountsExecutionSpace : IPlugin
    {
        bool IsEnabled                                          { get; }
        /// <summary>
        /// rows is passed by ref, so the implementation may replace the caller's list. Each row is
        /// a ConcurrentDictionary keyed by string, and the bool is the result.
        /// </summary>
        bool PopulateRowsFromAccounts                           (
            ref List<ConcurrentDictionary<string, object>>      rows,
            string                                              parentTableName,
            List<string>                                        accountsSqlName,
            Dictionary<string, List<string>>                    accountsAttributes,
            Dictionary<string,string>                           docModelToAccTable
            );
        string ReportColumnName                                 (string aliasString, string sqlName, int mappingId);
        string AccountsJoinString                               (IDataDrivenModel model);
        /// <summary>
        /// Builds where text from a table name, an SQL name, a comparison operator string and an
        /// integer i.
        /// </summary>
        string AccountsWhereString                              (string tableName, string sqlName,
                                                                 string comparisonOp, int i);
        bool CreateNecessaryTable                               (IDataDrivenModel model);
    }
}

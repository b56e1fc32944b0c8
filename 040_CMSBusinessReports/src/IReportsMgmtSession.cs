/*
 * Declares the back-end operations on report definitions: save, delete, fetch all or by model,
 * check role support, look up data-driven models for a user, and query rows.
 */
using CMS.Business.DataDriven;
using System;
using System.Collections.Generic;

namespace CMS.Business.Reports
{
   public interface IReportsMgmtSession
   {
       string Export(string reportXML, DateTime startDate, DateTime endDate, string fileName);
       /// <summary>
       /// The report is passed by ref, so an implementation can hand back a different instance
       /// after saving.
       /// </summary>
       bool Save (ref IReportInfo reportInfo);
      bool Delete (IReportInfo reportInfo);
      List<IReportInfo> GetAll();

      List<IReportInfo> GetAll(string modelId);
      IReportInfo Get(int reportId);

      bool SupportsRole(int reportId, string role);
      List<IDataDrivenModel> GetModels(int userId);
      IDataDrivenModel GetModel(string modelName, int userId);
      IDataDrivenInfo MakeTemplate(string modelId, int userId);
      List<IReportRow> QuerySafe(IReportInfo reportInfo, List<DDQueryParameter> paramters, int userId, bool includeDeleted = false);
      List<IReportRow> QueryUnsafe(IReportInfo reportInfo, List<DDQueryParameter> paramters, int userId, bool includedDeleted = false);
   }


}

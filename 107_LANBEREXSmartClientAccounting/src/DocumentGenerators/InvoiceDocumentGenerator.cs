/*
 * Builds an invoice document stream from a JSON spec. It runs a print action through the action
 * catalog and reads back the report that the action leaves on the target object. Supports accepts
 * only the document name Invoice.
 */
using System.IO;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.WebService.ServiceContracts.Infrastructure.Exceptions;
using Microsoft.Practices.CompositeUI;
using Newtonsoft.Json;
using IxmeVex.Infrastructure.Interface.Services;

namespace LANBEREX.SmartClient.Accounting.DocumentGenerators
{
    public class InvoiceDocumentGenerator : IDocumentGenerator
    {
       [ServiceDependency]
       public WorkItem WorkItem { get; set; }
       [ServiceDependency]
       public IActionCatalogService ActionCatalog { get; set; }

       #region IDocumentGenerator Members

      public Stream Generate(string spec)
      {
         var specObj = JsonConvert.DeserializeObject<InvoiceReportSpec>(spec);

         // The target is the only channel between this method and the action: the invoice ID goes
         // in, and the Report stream comes out.
         PrintInvoiceTarget target = new PrintInvoiceTarget
         {
            InvoiceID = specObj.InvoiceID,
            GetFileStream = true
         };      
         ActionCatalog.Execute("O:Accounting.PrintInvoice", WorkItem.RootWorkItem, this, target);

         // Whatever the cause, a missing report becomes a service fault rather than a null return.
         if (target.Report == null)
         {
            throw FaultUtils.CreateFaultException(new GenericServiceFault("No report generated"));
         }
         
         return target.Report;
      }

      public bool Supports(string documentName)
      {
         // String equality is ordinal and case-sensitive, so "invoice" is rejected.
         return documentName == "Invoice";
      }

      #endregion
   }
}

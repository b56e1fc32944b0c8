/*
 * Adapts invoices to the approval workflow under the subject type "InvoiceFinalise". It lists the
 * assignee types an invoice approval may use. Viewing or opening an invoice runs the print-invoice
 * catalog action for the given invoice ID. Approval condition strings are checked by parsing them
 * as boolean lambdas over InvoiceApprovable.
 */
using LANBEREX.WebService.ServiceContracts.DataTypes;
using System;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.WebService.ServiceContracts;
using Microsoft.Practices.CompositeUI;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using SelbeRa.SmartClient.Accounting;
using LANBEREX.Infrastructure.Interface.Services;
using System.Collections.Generic;
using LANBEREX.WebService.ServiceContracts.DataTypes.Reports;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.Accounting.Interface.Services;
using SelbeRa.SmartClient.Accounting.Interface.Services;
using Microsoft.Practices.ObjectBuilder;
using LANBEREX.Accounting.Interface;
using LANBEREX.Infrastructure.Domain.DataTypes;
using System.Linq.Dynamic;

namespace LANBEREX.SmartClient.Accounting.Controllers
{
    public class InvoiceApprovalUIController : IApprovableUIController
    {
        public string SubjectType { get { return "InvoiceFinalise"; } }

        public Type ApprovableType => typeof(InvoiceApprovable);

        #region dependencies

        [ServiceDependency]
        public IActionCatalogService ActionCatalog { get; set; }

        [ServiceDependency]
        public WorkItem WorkItem { get; set; }

        #endregion

        #region public

        public IList<ApprovalAssigneeType> GetValidAssigneeTypes()
        {
            // A new array is built on every call, so callers may hold onto it without seeing
            // changes from elsewhere.
            return new[] { ApprovalAssigneeType.ActingPerson, ApprovalAssigneeType.ResponsiblePerson, ApprovalAssigneeType.UserOrGroup };
        }

        /// <param name="subjectId">Invoice ID</param>
        public bool ViewApprovable(long subjectId)
        {
            var target = new PrintInvoiceTarget()
            {
                InvoiceID = subjectId
            };

            // The action receives this controller and a target carrying only the invoice ID. The
            // result is true once Execute returns, because its outcome is not inspected; an
            // exception from Execute propagates to the caller.
            ActionCatalog.Execute("O:Accounting.PrintInvoice", WorkItem, this, target);

            return true;
        }

        /// <summary>
        /// An invoice opens as it is viewed: its print preview; nothing is changed there, so
        /// onModified is not called.
        /// </summary>
        public bool OpenApprovable(long subjectId, Action onModified)
        {
            return ViewApprovable(subjectId);
        }

        public bool ValidateCondition(string condition, out string error)
        {
            try
            {
                // The parsed expression is discarded; only whether parsing succeeds matters.
                // Condition members must therefore resolve against InvoiceApprovable.
                var expr = System.Linq.Dynamic.Core.DynamicExpressionParser.ParseLambda<InvoiceApprovable, bool>(System.Linq.Dynamic.Core.ParsingConfig.Default, false, condition);
                error = null;
                return true;
            }
            catch (Exception ex)
            {
                // The parser's exception message is returned as the error text, and any exception
                // type is treated as an invalid condition.
                error = ex.Message;
                return false;
            }
        }

        #endregion
    }

}

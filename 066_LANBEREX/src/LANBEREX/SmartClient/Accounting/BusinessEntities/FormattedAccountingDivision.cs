/*
 * Wraps an AccountingDivision for display. It exposes the division's name and carries an invoice
 * number sequence that the wrapper stores itself rather than reading from the division.
 */
using System;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using DevExpress.XtraTreeList.Data;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.SmartClient.Infrastructure.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;


namespace LANBEREX.SmartClient.Accounting.BusinessEntities
{
    public class FormattedAccountingDivision : AccountingDivisionDecorator
    {    
        #region FormattedAccountingDivision

        #region Constructor

        public FormattedAccountingDivision(AccountingDivision inner) 
            : base(inner)
        {
        }

        #endregion 

        #region Properties

        public virtual String DivisionName
        {
            // Returns null rather than throwing when the wrapped division has no Division object
            // attached.
            get    { return ((this.Division == null) ? null : this.Division.DivisionName); }
        }

        /// <summary>
        /// Held only on this wrapper and never filled here, so it stays null until a caller sets
        /// it.
        /// </summary>
        public NumberSequence InvoiceNumberSequence { get; set; }

        #endregion // Properties

        #endregion // FormattedAccountingDivision
    }

}

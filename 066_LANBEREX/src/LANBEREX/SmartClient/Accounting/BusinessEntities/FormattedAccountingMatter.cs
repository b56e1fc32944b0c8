/*
 * Wraps an AccountingMatter in the AccountingMatterDecorator base and adds nothing of its own, so
 * every member comes from the base decorator acting on the supplied matter.
 */
using LANBEREX.Infrastructure.Domain;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.SmartClient.Infrastructure.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting.BusinessEntities
{
    public class FormattedAccountingMatter : AccountingMatterDecorator
    {    
        #region FormattedAccountingMatter

        #region Constructor
        /// <summary>
        /// The given matter is passed straight to the base without any checks.
        /// </summary>
        public FormattedAccountingMatter(AccountingMatter inner) 
            : base(inner)
        { 
        }

        #endregion // Constructor

        #endregion // FormattedAccountingMatter
    }

}

/*
 * Presents an invoice as an IApprovable subject of type InvoiceFinalise. The ID-only constructor
 * leaves every condition property at its default and the description null. The full constructor
 * copies the invoice's totals into the properties tagged with ApprovalCondition, along with its
 * department, its matter category and instance, and its role names. Those text values are
 * lowercased so that compared values share one case. The subject name is always "Invoice". The
 * description defaults to the total and matter number until SetApprovableDescription replaces it.
 */
using System.Linq;
using LANBEREX.Infrastructure.Domain.DataTypes;
using LANBEREX.BusinessCore.Interface.Constants;
using SelbeRa.BusinessCore.Resources;

namespace LANBEREX.Infrastructure.Domain.DataTypes
{
    // ReSharper disable once InconsistentNaming
    public class InvoiceApprovable : IApprovable
    {
        // ReSharper disable InconsistentNaming
        public long InvoiceID { get; private set; }
        // ReSharper restore InconsistentNaming

        [ApprovalCondition("Invoice Total Amount",
            "The total amount of the invoice inclusive of tax")]
        public decimal InvoiceTotalAmount { get; private set; }

         [ApprovalCondition("Fees Total",
            "The total amount of the fees billed")]
        public decimal FeesTotal { get; private set; }

        [ApprovalCondition("Disbursements Total",
           "The total amount of the disbursements billed")]
        public decimal DisbursementsTotal { get; private set; }

        [ApprovalCondition("Cost Recoveries Total",
           "The total amount of the cost recoveries billed")]
        public decimal CostRecoveriesTotal { get; private set; }

        // ReSharper disable once InconsistentNaming
        [ApprovalCondition("Retained Amount",
            "The retained amount")]
        public decimal RetainedAmount { get; private set; }

        /// <summary>
        /// Acting Person Department from MatterEmployee
        /// </summary>
        [ApprovalCondition("Acting Person Department",
            "The department of the acting person")]
        public string DepartmentOfActingPerson { get; private set; }

        [ApprovalCondition("Amount of Fees Changed (excl. tax)",
            "The amount of the fee adjustments")]
        public decimal FeesChangedAmount { get; private set; }

        /// <summary>
        /// Copied as stored on the invoice, with no scaling to or from a fraction.
        /// </summary>
        [ApprovalCondition("Percentage of Fees Changed (excl. tax)",
            "The percentage of the fee adjustments")]
        public decimal FeesChangedPercentage { get; private set; }

        // ReSharper disable once InconsistentNaming
        [ApprovalCondition("Matter Category",
            "The category of the matter type")]
        public string MatterCategory { get; private set; }

        // ReSharper disable once InconsistentNaming
        [ApprovalCondition("Matter Instance",
            "The instance of the matter type")]
        public string MatterInstance { get; private set; }

        /// <summary>
        /// Holds the lowercased roles of whichever user edited last, as chosen in the full
        /// constructor.
        /// </summary>
        [ApprovalCondition("Edited by Role Membership (edited the invoice)",
            "The role membership of the last edited by or created by")]
        public string EditedByRoleMembership { get; private set; }

        [ApprovalCondition("Acting Person Role Membership",
            "The role membership of Acting Person")]
        public string ActingPersonRoleMembership { get; private set; }

        /// <summary>
        /// Returned by GetSubjectDescription and stays null after the ID-only constructor until
        /// SetApprovableDescription runs.
        /// </summary>
        string _subjectDescription;

        /// <summary>
        /// Constructor for computing the approval status
        /// </summary>
        public InvoiceApprovable(long invoiceID)
        {
            // Only the ID is set, so the decimal conditions stay 0 and the strings stay null.
            InvoiceID = invoiceID;
        }

        /// <summary>
        /// Constructor for computing the approval conditions
        /// </summary>
        public InvoiceApprovable(Invoice invoice, string createdByUserRoles, string lastUpdatedByUserRoles)
        {
            // The invoice and invoice.Matter must not be null, because Matter's property values
            // and number are read without null checks below.
            InvoiceID = invoice.InvoiceID;
            InvoiceTotalAmount = invoice.TotalAmount;
            // A missing (null) total becomes 0 here and in the lines below, so rules never see
            // null amounts.
            RetainedAmount = invoice.RetainedAmount ?? 0;
            // The department is lowercased and then trimmed. It is an empty string when the matter
            // or its department is null.
            DepartmentOfActingPerson = invoice.Matter?.EM_ActingPersonDepartment?.ToLower().Trim() ?? string.Empty;
            FeesTotal = invoice.FeesTotal ?? 0;
            DisbursementsTotal = invoice.DisbursementsTotal ?? 0;
            CostRecoveriesTotal = invoice.CostRecoveriesTotal ?? 0;
            FeesChangedAmount = invoice.FeesChangedAmount ?? 0;
            FeesChangedPercentage = invoice.FeesChangedPercentage ?? 0;

            // Takes the first MatterCategories property value and lowercases it. The result is
            // null if there is no such property or its StringValue is null.
            var matterType = invoice.Matter.MatterPropertyValues
                .Where(mpv => mpv.PropertyID == MatterPropertyID.MatterCategories)
                .Select(mpv => mpv.PropertyValue.StringValue)
                .FirstOrDefault()?.ToLower();

            // from <category>/<instance>
            var matterTypeParts = (matterType ?? string.Empty).Split('/');
            // Splitting an empty string yields [""], so the category is "" when no value exists.
            // For example, "litigation/commercial" gives "litigation", and "a/b/c" gives category
            // "a" and instance "b", dropping "c".
            MatterCategory = matterTypeParts[0];
            // Empty when the value has no '/' or when no matching property exists.
            MatterInstance = matterTypeParts.Length > 1 ? matterTypeParts[1] : string.Empty;

            // A null anywhere along the chain yields an empty list and so "". Roles Partner and
            // Lawyer give "partner,lawyer", and a null role name joins as an empty entry.
            ActingPersonRoleMembership = string.Join(",", 
                    invoice.Matter?.ActingPerson?
                        .Entity?.User?.UserRoles?
                        .Select(ur => ur?.Role?.RoleName) ?? Enumerable.Empty<string>())
                .ToLower();

            // Equal timestamps count as an update, so the updater's roles win the tie. Whichever
            // roles string is chosen must not be null.
            EditedByRoleMembership = invoice.LastUpdatedOn >= invoice.CreatedOn 
                ? lastUpdatedByUserRoles.ToLower()
                : createdByUserRoles.ToLower();

            // The c2 format uses the current culture's currency, so 1234.5 shows as "$1,234.50"
            // under en-US.
            _subjectDescription =
                $"Total of {invoice.TotalAmount:c2} to matter {invoice.Matter.MatterNumber}";
        }

        #region IApprovable implementation

        string IApprovable.SubjectType => Constants.Accounting.ApprovalSubjectType.InvoiceFinalise;

        /// <summary>
        /// The approval subject is identified by the invoice ID alone.
        /// </summary>
        long IApprovable.SubjectId => InvoiceID;

        #endregion

        /// <summary>
        /// Fixed at true for every invoice.
        /// </summary>
        public bool IsMatterRelated => true;

        public void SetApprovableDescription(string value)
        {
            _subjectDescription = value;
        }

        /// <summary>
        /// Always "Invoice", the value returned by ToString.
        /// </summary>
        string IApprovable.GetSubjectName()
        {
            return ToString();
        }

        string IApprovable.GetSubjectDescription()
        {
            return _subjectDescription;
        }

        public override string ToString()
        {
            return "Invoice";
        }
    }
}

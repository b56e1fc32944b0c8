/*
 * A user's grant and a demanded permission are both ReportPermission objects, and a demand passes
 * when demand.IsSubsetOf(grant) holds. The grant's rights live in three fields that Intersect,
 * Union, Clone and the XML pair carry along. The demand's report name is fixed at construction and
 * is not written to XML.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using LANBEREX.Infrastructure.Interface.Constants;
using LANBEREX.Infrastructure.Security;

namespace LANBEREX.Infrastructure.Library.Security
{
    /// <summary>
    /// Permission to run reports (PermissionNames.ReportPermission). A user's permission names the
    /// reports allowed (AllowedReports) or allows all (AccessAllReports), and whether the reports
    /// show everybody's figures (UnrestrictedData) rather than the user's own. A demanded
    /// permission names the report asked for, and whether unrestricted data is asked for.
    /// </summary>
    [Serializable]
    public class ReportPermission : BDPrincipalPermission
    {
        private const string AccessAllReportsAttribute = "AccessAllReports";
        private const string UnrestrictedDataAttribute = "UnrestrictedData";
        private const string AllowedReportsAttribute = "AllowedReports";
        private const char ReportSeparator = '|';

        private readonly string reportName;
        private bool accessAllReports;
        private bool unrestrictedData;
        /// <summary>
        /// AllowedReports hands out this very list, while Intersect, Union and FromXml replace it
        /// with a new one, so a collection obtained earlier stops reflecting the permission.
        /// </summary>
        private List<string> allowedReports = new List<string>();

        /// <summary>
        /// The permission to use reports at all.
        /// </summary>
        public ReportPermission()
            : this(null, false)
        {
        }

        /// <summary>
        /// The permission to run the named report.
        /// </summary>
        public ReportPermission(string reportName)
            : this(reportName, false)
        {
        }

        /// <summary>
        /// The permission to run the named report, with everybody's figures when unrestrictedData.
        /// </summary>
        public ReportPermission(string reportName, bool unrestrictedData)
            : base(PermissionNames.ReportPermission, false)
        {
            this.reportName = reportName;
            this.unrestrictedData = unrestrictedData;
        }

        public bool AccessAllReports
        {
            get { return this.accessAllReports; }
            set { this.accessAllReports = value; }
        }

        public bool UnrestrictedData
        {
            get { return this.unrestrictedData; }
            set { this.unrestrictedData = value; }
        }

        public ICollection<string> AllowedReports
        {
            get { return this.allowedReports; }
        }

        public override bool IsSubsetOf(IPermission target)
        {
            // When the base check already succeeds, report names and the data flag are not
            // compared.
            if (base.IsSubsetOf(target))
            {
                return true;
            }

            var other = target as ReportPermission;
            if (other == null)
            {
                return false;
            }

            // Only the demand's name and data flag count; its own AccessAllReports and
            // AllowedReports are ignored, and names compare case-sensitively. Example: a demand
            // ("Sales", true) against a grant allowing "Sales" without UnrestrictedData passes the
            // report test but fails the data test, so the result is false.
            bool reportAllowed = this.reportName == null || other.accessAllReports || other.allowedReports.Contains(this.reportName);
            return reportAllowed && (!this.unrestrictedData || other.unrestrictedData);
        }

        public override IPermission Intersect(IPermission target)
        {
            var result = (ReportPermission)base.Intersect(target);
            if (result == null)
            {
                return null;
            }

            var other = (ReportPermission)target;
            // Both flags survive only when both sides have them, and only reports named on both
            // sides remain.
            result.accessAllReports = this.accessAllReports && other.accessAllReports;
            result.unrestrictedData = this.unrestrictedData && other.unrestrictedData;
            result.allowedReports = this.allowedReports.Intersect(other.allowedReports).ToList();
            return result;
        }

        public override IPermission Union(IPermission target)
        {
            var result = (ReportPermission)base.Union(target);
            var other = target as ReportPermission;
            if (other != null)
            {
                result.accessAllReports = this.accessAllReports || other.accessAllReports;
                result.unrestrictedData = this.unrestrictedData || other.unrestrictedData;
                // Union keeps each name once, so merging two grants that both list "Sales" gives
                // one entry; a target that isn't a ReportPermission leaves the base result
                // unchanged.
                result.allowedReports = this.allowedReports.Union(other.allowedReports).ToList();
            }

            return result;
        }

        public override void FromXml(SecurityElement e)
        {
            base.FromXml(e);
            // A missing or unreadable attribute leaves the flag false, since TryParse sets its out
            // value to false on failure.
            bool.TryParse(e.Attribute(AccessAllReportsAttribute), out this.accessAllReports);
            bool.TryParse(e.Attribute(UnrestrictedDataAttribute), out this.unrestrictedData);
            var reports = e.Attribute(AllowedReportsAttribute);
            // Example: "Sales|Stock" gives two names, while a missing or empty attribute gives an
            // empty list; the round trip therefore holds only for names without '|'.
            this.allowedReports = string.IsNullOrEmpty(reports)
                ? new List<string>()
                : reports.Split(ReportSeparator).ToList();
        }

        public override object Clone()
        {
            var clone = (ReportPermission)base.Clone();
            // The clone gets its own list, so adding to one permission's AllowedReports doesn't
            // change the other's.
            clone.allowedReports = new List<string>(this.allowedReports);
            return clone;
        }

        public override SecurityElement ToXml()
        {
            var element = base.ToXml();
            // bool.ToString writes "True" or "False", which the TryParse calls in FromXml read
            // back.
            element.AddAttribute(AccessAllReportsAttribute, this.accessAllReports.ToString());
            element.AddAttribute(UnrestrictedDataAttribute, this.unrestrictedData.ToString());
            element.AddAttribute(AllowedReportsAttribute, SecurityElement.Escape(string.Join(ReportSeparator.ToString(), this.allowedReports)));
            return element;
        }
    }
}

/*
 * Fixed wording for the case-management domain: the product name, the case terms and the booklet
 * terms for compound documents. DomainManager.Instance returns this when loading the configured
 * domain throws, so these values are the fallback text.
 */
using CMS.Domain;

namespace CMS.Business.Domain
{
    public class DefaultDomain : IDomain
    {
        #region IDomain Members

        public string Domain
        {
            get { return "Casework Suite"; }
        }

        public string CaseSingular
        {
            get { return "Case"; }
        }

        public string CasePlural
        {
            get { return "Cases"; }
        }

        public string CompoundDocumentCategory
        {
            get { return "Booklets"; }
        }

        public string CompoundDocumentPrefix
        {
            // The prefix ends with a dash and no trailing space.
            get { return "BRF -"; }
        }

        public string CompoundDocument
        {
            get { return "Booklet"; }
        }
        /// <summary>
        /// Gets the value of the option in the domain.xml file of &lt;CaseTitle&gt;Default&lt;/CaseTitle&gt;
        /// </summary>
        public string CaseTitle
        {
            get { return "Case"; }
        }
        #endregion
    }
}

using System;

namespace CMS.Domain
{
    /// <summary>
    /// An implementation of the IDomain interface used to 
    /// obtain information regarding the current CMS domain.
    /// </summary>
    [Serializable]
    public class DomainInfo : IDomain
    {
        /// <summary>
        /// Parameter order differs from the assignment order below; book maps to CompoundDocument
        /// and caseTitle maps to CaseTitle.
        /// </summary>
        public DomainInfo(string domain, string caseSingular, string casePural, string caseTitle, string book, string compoundDocCategory, string compoundDocPrefix)
        {
            _domain = domain;
            _singular = caseSingular;
            _plural = casePural;
            _compoundDocCategory = compoundDocCategory;
            _compoundDocPrefix = compoundDocPrefix;
            _book = book;
            _title = caseTitle;
        }

        /// <summary>
        /// The CMS Domain
        /// </summary>
        public string Domain
        {
            get { return _domain; }
        }

        /// <summary>
        /// The name of the type of CMSCase
        /// </summary>
        public string CaseSingular
        {
            get { return _singular; }
        }

        /// <summary>
        /// The plural name of the CMSCase
        /// </summary>
        public string CasePlural
        {
            get { return _plural; }
        }

        /// <summary>
        /// The name given to CMSCompoundDocs
        /// </summary>
        public string CompoundDocumentCategory
        {
            get { return _compoundDocCategory; }
        }

        /// <summary>
        /// The prefix given to CMSCompoundDocs
        /// </summary>
        public string CompoundDocumentPrefix
        {
            get { return _compoundDocPrefix; }
        }

        public string CompoundDocument
        {
            get { return _book; }
        }

        public string CaseTitle
        {
            get { return _title; }
        }

        #region Implementation

        /// <summary>
        /// Fields default to empty strings but are overwritten from the constructor, so null
        /// arguments stay null.
        /// </summary>
        string _domain = string.Empty;
        string _singular = string.Empty;
        string _plural = string.Empty;
        string _compoundDocCategory = string.Empty;
        string _compoundDocPrefix = string.Empty;
        string _book = string.Empty;
        string _title = string.Empty;

        #endregion
    }
}

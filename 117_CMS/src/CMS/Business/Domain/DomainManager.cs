using System;
using CMS.Business.Configuration;
using CMS.Business.Util;
using CMS.Domain;

namespace CMS.Business.Domain
{
    /// <summary>
    /// Supplies domain wording from configuration, falling back to built-in defaults.
    /// </summary>
    public class DomainManager : IDomain
    {
        public static IDomain Instance
        {
            get
            {
                // The configured domain is loaded once and cached; a failure is not cached, so
                // loading is retried on the next call.
                if (_domain == null) 
                {
                    try
	                {
                        _domain = ConfigurationMgmtSessionSingleton.Session.GetDomainConfig();
                    }
                    catch (Exception e)
	                {
		                CMSLogger.Logger.Error(e);
                        // On a load failure the defaults are returned for this call only.
                        return _defaultDomain;
	                }
                }
                
                return _domain; 
            }
        }
        private static IDomain _domain = null;
        private static IDomain _defaultDomain = new DefaultDomain();
        private DomainManager()
        {}
        /// <summary>
        /// Gets the value of the option in the domain.xml file of &lt;Domain&gt;Default&lt;/Domain&gt;
        /// </summary>
        public string Domain
        {
            get
            {
                // The instance members read the cached static domain, which is null until Instance
                // has loaded it successfully.
                return _domain.Domain;
            }
        }
        /// <summary>
        /// Gets the value of the option in the domain.xml file of &lt;CaseSingular&gt;Default&lt;/CaseSingular&gt;
        /// </summary>
        public string CaseSingular
        {
            get
            {
                return _domain.CaseSingular;
            }
        }
        /// <summary>
        /// Gets the value of the option in the domain.xml file of &lt;CasePlural&gt;Default&lt;/CasePlural&gt;
        /// </summary>
        public string CasePlural
        {
            get
            {
                return _domain.CasePlural;
            }
        }
        /// <summary>
        /// Gets the value of the option in the domain.xml file of &lt;CompoundDocumentCategory&gt;Default&lt;/CompoundDocumentCategory&gt;
        /// </summary>
        public string CompoundDocumentCategory
        {
            get
            {
                return _domain.CompoundDocumentCategory;
            }
        }
        /// <summary>
        /// Gets the value of the option in the domain.xml file of &lt;CompoundDocumentPrefix&gt;Default&lt;/CompoundDocumentPrefix&gt;
        /// </summary>
        public string CompoundDocumentPrefix
        {
            get
            {
                return _domain.CompoundDocumentPrefix;
            }
        }
        /// <summary>
        /// Gets the value of the option in the domain.xml file of &lt;CompoundDocument&gt;Default&lt;/CompoundDocument&gt;
        /// </summary>
        public string CompoundDocument
        {
            get
            {
                return _domain.CompoundDocument;
            }

        }
        /// <summary>
        /// Gets the value of the option in the domain.xml file of &lt;CaseTitle&gt;Default&lt;/CaseTitle&gt;
        /// </summary>
        public string CaseTitle
        {
            get { return _domain.CaseTitle; }
        }

    }
}

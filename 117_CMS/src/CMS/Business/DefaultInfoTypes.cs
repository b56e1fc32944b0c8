/*
 * Lazily created singleton that gives the type names used for searches. CaseType and ClientType
 * are read from remote configuration on first use and fall back to the constants below. Contact,
 * document, workflow and conflict-check types are fixed strings.
 */
using System;
using CMS.Business.Configuration;
using CMS.Business.Util;
namespace CMS.Business
{
  public class DefaultInfoTypes
  {
    private static readonly String DEFAULT_CASE_TYPE = "CASE";
    private static readonly String DEFAULT_CLIENT_TYPE = "CLIENT";

    private static DefaultInfoTypes _instance = null;
    private string _caseType = String.Empty;
    private string _clientType = String.Empty;

    private DefaultInfoTypes ()
		{
		}

    public static DefaultInfoTypes Instance
    {
      get 
      {
        // The instance is created on first access without locking.
        if(_instance==null)
        {
          _instance=new DefaultInfoTypes();
        }
        return _instance;
      }
    }

    public string CaseType
    {
      get
      {
        // The value is cached after the first read. If configuration returns an empty string, the
        // lookup runs again on every access.
        if(String.IsNullOrEmpty(_caseType))
        {
          IRemoteConfiguration config = (IRemoteConfiguration)SessionResolver.Resolve(typeof(IRemoteConfiguration), "ConfigurationMgmtSession");
          _caseType = config.GetConfigString("cms.search.case.type", DEFAULT_CASE_TYPE);
        }
        return _caseType;
      }
    }

    public string ClientType
    {
      get
      {
        if(String.IsNullOrEmpty(_clientType))
        {
          // The same configuration session name is used as for CaseType, with its own key and
          // default.
          IRemoteConfiguration config = (IRemoteConfiguration)SessionResolver.Resolve(typeof(IRemoteConfiguration), "ConfigurationMgmtSession");
          _clientType = config.GetConfigString("cms.search.client.type", DEFAULT_CLIENT_TYPE);
        }
        return _clientType;
      }
    }

    public string ContactType
    {
      get
      {
        return "CONTACT";
      }
    }

    public string DocumentType
    {
      get
      {
        return "DOCUMENT";
      }
    }

    public string WorkFlowType
    {
      get
      {
        return "WORKFLOW";
      }
    }

    public string ConflictCheckType
    {
      get
      {
        return "CONFLICT_CHECK";
      }
    }


  }
}

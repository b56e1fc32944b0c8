/*
 * Serves user lists (entries grouped by type name) from an in-memory dictionary filled from
 * UserListDataTier. Startup phase 1 loads the Document Status list. If the store holds none, it
 * builds defaults from the cms.document.status setting, or uses three built-in entries, and saves
 * them. Other types are fetched and cached on first request, and this class does not reload them
 * afterwards.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;

using CMS.Business.Exceptions;
using CMS.Business.Util;
using CMS.Config;

namespace CMS.Business.Userlist
{
  #region UserListMgmtSession

  public class UserListRemoteMgmtSession : AMgmtSession, IUserListSession 
  {
    private const string DOCUMENT_STATUS_TYPE = "Document Status";

    #region Fields

    /// <summary>
    /// Cache keyed by list type; callers receive the cached list instances themselves, so changes
    /// made through one reference are seen by later callers.
    /// </summary>
    private Dictionary<string, List<IUserListEntry>> _typeToListDict = new Dictionary<string, List<IUserListEntry>>();

    #endregion


    #region Ctor
    public UserListRemoteMgmtSession() {}
    #endregion

    #region AMgmtSession Implementation
    public override string Name { get { return "UserListMgmtSession"; } }
    #endregion

    #region AMgmtSession Overrides

    public override bool ComponentStartupPhase1() {
      Data.Userlist.UserListDataTier ds = Data.Userlist.UserListDataTier.Instance;
      List<IUserListEntry> list = ds.GetUserList(DOCUMENT_STATUS_TYPE);
      // An empty result means no Document Status list is stored yet.
      if(list.Count == 0) {
        list = CreateDefaultDocStatusConfiguration();
      }
      _typeToListDict[DOCUMENT_STATUS_TYPE] = list;
      return true;
    }

    public override Dictionary<string, string> GetComponentInfo() 
    {
      try {
        Dictionary<string, string> componentInfo = new Dictionary<string, string>();
        componentInfo.Add("Type list count", _typeToListDict.Count.ToString());
        return componentInfo;
      }
      catch(Exception ex) {
        Util.CMSLogger.Logger.Error(ex);
        return new Dictionary<string, string>(0);
      }
    }
    #endregion

    #region IUserListSession Implementation

    public List<IUserListEntry> GetUserListEntries(string type) {
      if(string.IsNullOrEmpty(type)) {
        throw new ArgumentNullException();
      }
      try {
        // Whatever the data tier returns for the type is cached, so the store is queried at most
        // once per type.
        if(!_typeToListDict.ContainsKey(type)) {
          _typeToListDict[type] =  
            Data.Userlist.UserListDataTier.Instance.GetUserList(type);
        }
        return _typeToListDict[type];
      }
      catch(Exception ex) {
        Util.CMSLogger.Logger.Error(ex);
        throw new CMSException("UserListRemoteMgmtSession: Failed to GetUserListEntries");
      }
    }
    #endregion

    #region Private methods

    private List<IUserListEntry> CreateDefaultDocStatusConfiguration() {
      List<IUserListEntry> res = new List<IUserListEntry>();
      string configurationEntry = CMSConfigurationSettings.AppSettings["cms.document.status"];
      if(string.IsNullOrEmpty(configurationEntry)) {
        // Built-in fallback: ids 0 to 2 with codes 100, 200 and 300 and empty values.
        res.Add(new UserListEntry(0, 100, Userlist.UserListRemoteMgmtSession.DOCUMENT_STATUS_TYPE, string.Empty, "NA", string.Empty, string.Empty));
        res.Add(new UserListEntry(1, 200, Userlist.UserListRemoteMgmtSession.DOCUMENT_STATUS_TYPE, string.Empty, "Draft", string.Empty, string.Empty));
        res.Add(new UserListEntry(2, 300, Userlist.UserListRemoteMgmtSession.DOCUMENT_STATUS_TYPE, string.Empty, "Printed", string.Empty, string.Empty));

      }
      else {
        // Entries are separated by ';', and each is either "value\display" or just a display name.
        // For example, "a\Open;Closed" yields id 0, code 100, value a, display Open, then id 1,
        // code 200, empty value, display Closed. An empty segment still adds an entry.
        string[] separators = configurationEntry.Split(new char[]{';'});
        int code = 100;
        int id = 0;
        foreach(string s in separators) {
          string[] subSeperators = s.Split(new char[]{'\\'});
          string displayName = s;
          string value = string.Empty;
          if(subSeperators.Length > 1) {
            value = subSeperators[0];
            displayName = subSeperators[1];
          }
          res.Add(
            new UserListEntry(id++, code, Userlist.UserListRemoteMgmtSession.DOCUMENT_STATUS_TYPE, value,
            displayName, string.Empty, string.Empty));
          code += 100;
        }
      }
      // Defaults are saved to the store, so the next startup loads them instead of rebuilding
      // them.
      Data.Userlist.UserListDataTier.Instance.AddUserList(res);
      return res;
    }
    #endregion
  }
  #endregion
}
#pragma warning restore 1591

/*
 * Maps each search result type to the object that opens it, and decides which kind of open action,
 * explorer, location or properties, each type uses. A singleton built on first use fills a
 * dictionary keyed by upper-cased type name: five fixed entries, then one for each data-driven
 * model that carries a "searchable" attribute. GetActionType reads the app setting
 * "cms.search.result.open.<type>" and matches it against the name each enum member gets from
 * SearchResultOpenActionTypeAttribute, falling back to a default for each type. SaveActionType
 * writes the same key in the same form. CaseSearchOpenAction is the action registered for the case
 * type.
 */
using System;
using System.Collections.Generic;
using System.Text;

using CMS.Business;
using CMS.Business.DataDriven;
using CMS.Business.Exceptions;
using CMS.Config;
using CMS.Ui;
using CMS.Ui.Archive.Beta;
using CMS.Ui.DataDriven;
using CMS.Ui.Forms;
using CMS.Ui.Navigator;
using CMS.Util;

namespace CMS.Search
{
    /// <summary>
    /// Placed on SearchResultOpenActionType members to give the name stored in configuration.
    /// Members without it are stored under their enum name.
    /// </summary>
    public class SearchResultOpenActionTypeAttribute : System.Attribute
    {
        public SearchResultOpenActionTypeAttribute( string name )
        {
            ActionTypeName = name;
        }
        public string ActionTypeName { get; private set; }
    }

    public class SearchResultOpenActionsManager
    {
        #region variables
        /// <summary>
        /// Created on first access to Instance. The action table is loaded only once, in the
        /// constructor, so models added to the cache afterwards are not picked up.
        /// </summary>
        private static SearchResultOpenActionsManager _instance;
        /// <summary>
        /// Keys are stored upper-cased and lookups upper-case the type too, so type names match
        /// regardless of case.
        /// </summary>
        private Dictionary<string, ISearchResultOpenAction> _actions = null;
        #endregion

        #region constructor & instance
        private SearchResultOpenActionsManager()
        {
            LoadActions();
        }

        public static SearchResultOpenActionsManager Instance
        {
            get                
            {
                if ( _instance == null )
                {
                    _instance = new SearchResultOpenActionsManager();
                }
                return _instance;
            }
        }
        #endregion        

        #region actions
        private void LoadActions()
        {
            _actions = new Dictionary<string, ISearchResultOpenAction>();
            // Dictionary.Add throws on a duplicate key, so the five fixed names must differ from
            // one another.
            _actions.Add( DefaultInfoTypes.Instance.CaseType.ToUpper(), new CaseSearchOpenAction() );
            _actions.Add( DefaultInfoTypes.Instance.ClientType.ToUpper(), new ClientSearchOpenAction() );
            _actions.Add( DefaultInfoTypes.Instance.DocumentType.ToUpper(), new DocumentSearchOpenAction() );
            _actions.Add( "DOCUMENT_FOLDER".ToUpper(), new DocumentFolderSearchOpenAction() );
            _actions.Add( "LIBRARY".ToUpper(), new LibrarySearchOpenAction() );
            foreach ( var model in DDMdlCache.Instance.GetModels( true ).Values )
            {
                // Any non-empty "searchable" value qualifies; the value itself is not checked. A
                // model whose upper-cased name is already present keeps the earlier action.
                string searchable = model.Attributes.GetString( "searchable", string.Empty );
                if ( !string.IsNullOrEmpty( searchable ) && !_actions.ContainsKey( model.ModelName.ToUpper() ) )
                {
                    _actions.Add( model.ModelName.ToUpper(), new DataDrivenObjectSearchOpenAction( model ) );
                }
            }
        }

        /// <summary>
        /// Throws CMSException for a type with no registered action, rather than returning null.
        /// </summary>
        public ISearchResultOpenAction Action( string type )
        {
            if ( !_actions.ContainsKey( type.ToUpper() ) )
            {
                throw new CMSException( "No action found for type" + type );
            }

            return _actions[type.ToUpper()];
        }

        public string GetActionTypeDescription( string searchEntityType )
        {
            SearchResultOpenActionType actionType = GetActionType( searchEntityType );

            return EnumUtil.GetDescription( actionType );
        }

        public SearchResultOpenActionType GetActionTypeByActionDescription(
            string actionDescription )
        {
            // Compares each member's description with the given text, case-sensitively, and
            // returns PROPERTIES when none matches.
            foreach ( SearchResultOpenActionType actionType
                in Enum.GetValues( typeof( SearchResultOpenActionType ) ) )
            {
                if ( string.Compare(
                    EnumUtil.GetDescription( actionType ), actionDescription ) == 0 )
                {
                    return actionType;
                }
            }

            return SearchResultOpenActionType.PROPERTIES;
        }

        public SearchResultOpenActionType GetActionType( string searchEntityType )
        {
            // The key uses the lower-cased type, so a type "Case" reads
            // "cms.search.result.open.case". A missing value, or one that matches no member's
            // attribute name exactly, falls back to GetDefaultActionType.
            string actionTypeConfigKey = string.Format(
                "cms.search.result.open.{0}", searchEntityType.ToLower() );
            string actionTypeName = CMSConfigurationSettings.AppSettings[actionTypeConfigKey];

            if ( string.IsNullOrEmpty( actionTypeName ) )
            {
                return GetDefaultActionType( searchEntityType );
            }
            else
            {
                // loop through all defined SearchResultOpenActionType
                foreach ( SearchResultOpenActionType actionType
                    in Enum.GetValues( typeof( SearchResultOpenActionType ) ) )
                {
                    if ( string.Compare( ExtractActionTypeName( actionType ), actionTypeName ) == 0 )
                    {
                        return actionType;
                    }
                }
                return GetDefaultActionType( searchEntityType );
            }
        }

        /// <summary>
        /// Stores the attribute name rather than the description, so GetActionType can read the
        /// value back. SaveDirty then persists the changed settings.
        /// </summary>
        public void SaveActionType( string searchEntityType, SearchResultOpenActionType actionType )
        {
            string actionTypeConfigKey = string.Format(
                "cms.search.result.open.{0}", searchEntityType.ToLower() );
            CMSConfigurationSettings.AppSettings[actionTypeConfigKey] =
                ExtractActionTypeName( actionType );
            CMSConfigurationSettings.AppSettings.SaveDirty();
        }

        private string ExtractActionTypeName( SearchResultOpenActionType value )
        {
            // Reads the enum member's field through reflection to reach the attribute on it.
            System.Reflection.FieldInfo fieldInfo = value.GetType().GetField( value.ToString() );
            SearchResultOpenActionTypeAttribute[] attributes =
                (SearchResultOpenActionTypeAttribute[])fieldInfo.GetCustomAttributes(
                typeof( SearchResultOpenActionTypeAttribute ), false );

            return attributes.Length > 0 ? attributes[0].ActionTypeName : value.ToString();
        }

        private SearchResultOpenActionType GetDefaultActionType( string searchEntityType )
        {
            // Type names are compared ignoring case. A case opens in the explorer only when both
            // settings are true, and each defaults to true when absent. Clients and unknown types
            // open properties, and documents open at their location.
            if ( string.Compare( searchEntityType, DefaultInfoTypes.Instance.CaseType, true ) == 0 )
            {
                return CMSConfigurationSettings.GetConfigBoolean(
                        UiConstants.CLIENT_DBLCLICK_OPEN_DOC_EXPLR_KEY, true ) &&
                    CMSConfigurationSettings.GetConfigBoolean(
                        UiConstants.CASE_DBLCLICK_SAME_AS_CLIENT_DBLCLICK, true )
                    ? SearchResultOpenActionType.EXPLORER : SearchResultOpenActionType.PROPERTIES;
            }
            else if ( string.Compare( searchEntityType, DefaultInfoTypes.Instance.ClientType, true ) == 0 )
            {
                return SearchResultOpenActionType.PROPERTIES;
            }
            else if ( string.Compare( searchEntityType, DefaultInfoTypes.Instance.DocumentType, true ) == 0 )
            {
                return SearchResultOpenActionType.LOCATION;
            }
            else
            {
                return SearchResultOpenActionType.PROPERTIES;
            }
        }
        #endregion
    }

    #region search open actions
    /// <summary>
    /// Opens a case from a search result in the way the chosen action type asks for. Action types
    /// other than the three handled do nothing.
    /// </summary>
    public class CaseSearchOpenAction : ISearchResultOpenAction
    {
        #region ISearchResultOpenAction Members

        public string SearchType
        {
            get { return string.Empty; }
        }

        public void Execute( IDDInfoDescriptor oid, SearchResultOpenActionType actionType )
        {
            ICaseInfoDescriptor caseDescriptor = oid as ICaseInfoDescriptor;

            switch ( actionType )
            {
                case SearchResultOpenActionType.EXPLORER:
                    // When the accounts explorer provides a menu command, the command handles
                    // every case, closed or not. Otherwise closed cases go to the closed-case view
                    // and open ones to the document explorer by ID.
                    if ( AccountsExplorerMenuFactory.Instance.HasMenuCommand )
                    {
                        AccountsExplorerMenuFactory.Instance.GetAccountMenuCommand(
                            caseDescriptor ).OnForceClick();
                    }
                    else
                    {
                        if ( caseDescriptor.Closed )
                        {
                            ClosedObjectUiUtil.OpenClosedCase( caseDescriptor );
                        }
                        else
                        {
                            DocumentExplorerForm.ShowInstance( oid.ID );
                        }
                    }
                    break;
                case SearchResultOpenActionType.LOCATION:
                    OpenCaseInHierarchy( oid );
                    break;
                case SearchResultOpenActionType.PROPERTIES:
                    // Here the closed check comes first, so a closed case never reaches the menu
                    // command, which is the opposite order to EXPLORER.
                    if ( caseDescriptor.Closed )
                    {
                        ClosedObjectUiUtil.OpenClosedCase( caseDescriptor );
                    }
                    else
                    {
                        if ( AccountsExplorerMenuFactory.Instance.HasMenuCommand )
                        {
                            AccountsExplorerMenuFactory.Instance.GetAccountMenuCommand(
                                caseDescriptor ).OnForceClick();
                        }
                        else
                        {
                            DataDrivenUiUtil.OpenCase( caseDescriptor, null );
                        }
                    }
                    break;
            }
        }

        private void OpenCaseInHierarchy( IDDInfoDescriptor oid )
        {
            // Hands the descriptor to the search page's panel, which shows the case in the
            // hierarchy.
            ListSearchNavigatorPage.Instance.SearchPanel.ShowInHierarchy( oid );
        }
        #endregion
    }
    #endregion	
}

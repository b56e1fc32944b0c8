/*
 * Builds the context-menu commands for one search hit. Commands come from the menu factory for the
 * hit's kind: client, case, document or shortcut, contact, or a generic descriptor factory.
 * Snap-in and group-action commands are then appended unless the security lockdown applies. For
 * documents, the lockdown is taken from the owning library, case or client rather than from the
 * document itself. Group actions are built from the current search text, types and user-defined
 * fields held by the list search navigator.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using CMS.Business.Util;
using CMS.Search;
using CMS.Ui.DataDriven.TreeNodes;
using CMS.Ui.MenuCommands;
using CMS.Ui.Util;
using CMS.Ui.DataDriven;
using CMS.Ui.Diary.Contact;
using CMS.Business.DataDriven;
using CMS.Business.Case;
using CMS.Ui.Forms;
using CMS.Ui.SnapIn;
using CMS.Ui.GroupAction;
using CMS.Ui.Navigator;
using CMS.Business.Search;
using CMS.Ui.Doc;
using CMS.Business.Doc;
using CMS.Ui.Archive.Beta.MenuCommands;
using CMS.Business.DataDriven.Archive;

namespace CMS.Ui.Search
{
    public class SearchUiController
    {
        /// <summary>
        /// infoDes must not be null, because its ModelId is read on the first lookup. The returned
        /// list may be empty but is never null when the factories return lists.
        /// </summary>
        public static List<ICMSMenuCommand> GetMenuCommands( IDDInfoDescriptor infoDes )
        {
            List<ICMSMenuCommand> menuCommands = new List<ICMSMenuCommand>();
            // This is the starting lockdown for the item itself. The document branch may replace
            // it with its owner's state.
            bool lockdown = InfoSecurityLockdown.Instance.IsLockedDown( infoDes.ModelId, infoDes.ID );
            ISearchDetails searchDetails;

            if( infoDes is IClientInfoDescriptor )
            {
                CMS.Ui.Client.MenuItems.ClientMenuFactory menuFactory = new CMS.Ui.Client.MenuItems.ClientMenuFactory();
                menuCommands = menuFactory.GetMenuCommands( infoDes, "SEARCH" );
            }
            else if( infoDes is ICaseInfoDescriptor )
            {
                // The case factory returns an ArrayList, and each element is cast to
                // CMSMenuCommand as it is copied across.
                ArrayList menus = CaseMenuFactory.ConstructMenuCommands( infoDes as ICaseInfoDescriptor, "SEARCH" );
                foreach( CMSMenuCommand menu in menus )
                {
                    menuCommands.Add( menu );
                }
            }
            else if( string.Compare( infoDes.ModelId, KnownDataDrivenEntities.DOCUMENT, true ) == 0 ||
                string.Compare( infoDes.ModelId, KnownDataDrivenEntities.DOCUMENT_SHORTCUT, true ) == 0 )
            {

                //somewhat hacky but we need an InfoDocument to create a InfoDocumentList for the IDocumentWrapper 
                List<InfoDocument> infoDocumentList = new List<InfoDocument>( 1 );

                // The owner is resolved in a fixed order: the library cache first, then cases,
                // then clients. The first match wins.
                IDocumentInfo document = BusinessAdapter.Instance.Document.GetDocument( infoDes.ID );
                IDDInfoDescriptor infoDescriptor = null;

                if( DocumentLibraryUtil.Instance.LibraryCache.ContainsKey( document.InfoID ) )
                {
                    infoDescriptor = new DocumentLibraryInfoDescriptor( DocumentLibraryUtil.Instance.LibraryCache[document.InfoID] );
                }

                if( infoDescriptor == null )
                {
                    infoDescriptor = BusinessAdapter.Instance.Case.GetCaseDescriptorById( document.InfoID );
                }

                if( infoDescriptor == null )
                {
                    infoDescriptor = BusinessAdapter.Instance.Client.GetClientDescriptor( document.InfoID );
                }

                // When no owner is found, the error is logged and the document factory still runs,
                // but with an empty list.
                if( infoDescriptor == null )
                {
                    CMSLogger.Logger.Error( "We've found something in the search that has an info that is not supported" );
                }
                else
                {
                    infoDocumentList.Add( new CMS.Ui.Doc.InfoDocument( infoDescriptor, document ) );
                }
                
                foreach( CMSMenuCommand command in DocumentMenuCommandFactory.Instance.GetMenuCommands( infoDocumentList, DocumentMenuCommandsContext.SEARCH ) )
                {
                    menuCommands.Add( command );
                }

                if( infoDescriptor != null )
                {
                    // Locks the document's extra commands according to its owning info, not the
                    // document's own lockdown state.
                    lockdown = InfoSecurityLockdown.Instance.IsLockedDown( infoDescriptor.ModelId, infoDescriptor.ID );
                }
            }
            else if( infoDes is IDataDrivenEntityInfoDescriptor && 
                string.Compare( ( infoDes as IDataDrivenEntityInfoDescriptor ).ModelId, KnownDataDrivenEntities.CONTACT, true ) == 0 )
            {
                IDataDrivenEntityInfoDescriptor contactDescriptor = infoDes as IDataDrivenEntityInfoDescriptor;
                menuCommands = ContactUiController.GetMenuCommands( contactDescriptor );
            }
            else if( infoDes != null )
            {
                // For any other type, commands come from whichever factory MenuActionManager maps
                // to the descriptor. If there is none, only the snap-in and group-action commands
                // below can appear.
                IDescriptorMenuFactory descriptorFactory = MenuActionManager.Instance.GetMenuFactory( infoDes );
                if( descriptorFactory != null )
                {
                    List<IDDInfoDescriptor> infoDescList = new List<IDDInfoDescriptor>();
                    infoDescList.Add( infoDes );
                    menuCommands = CommandMenuWrapper.Convert( descriptorFactory.GetMenuCommands( infoDescList, "SEARCH" ) );
                }
            }

            // Snap-in and group-action commands are added only when the item, or a document's
            // owner, is not locked down.
            if( !lockdown )
            {
                foreach( CMSMenuCommand cmd in SnapInManager.Instance.GetSnapInMenuCommands( infoDes ) )
                {
                    menuCommands.Add( cmd );
                }
            }

            // Reads the live state of the shared list search navigator, so the group actions
            // reflect the search currently on screen.
            searchDetails = new SearchDetails( ListSearchNavigatorPage.Instance.Controller.SearchText, ListSearchNavigatorPage.Instance.Controller.SearchTypes, ListSearchNavigatorPage.Instance.Controller.UserDefinedFields );
 
            if( !lockdown )
            {
                foreach( CMSMenuCommand cmd in GroupActionManager.Instance.GetGroupActionMenuCommands( searchDetails ) )
                {
                    menuCommands.Add( cmd );
                }
            }
            return menuCommands;
        }
    }
}

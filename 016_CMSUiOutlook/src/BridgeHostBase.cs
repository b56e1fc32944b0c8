/*
 * Turns a free-text search into matter recommendations, each carrying a client name, a display
 * name, a reference, a strength and a tree of document folders. FindRecommendations runs one case
 * search and builds each matter's folder tree by querying the folder store level by level as it
 * recurses. FindDefaultRecommendations searches clients and cases, expands each client hit into
 * all its cases, and loads the folders for every kept case in two batched calls before building
 * the trees in memory. When a matter has no root folders, CreateDefaultFolder creates one so the
 * recommendation still has somewhere to file. Both search methods read the logged-on user from
 * Authentication, so a user must be logged on before either is called.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.ServiceModel;
using CMS.Business;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;
using CMS.Business.Search;
using CMS.Business.Util;
using CMS.Config;
using CMS.Ui.Office.AddIns;
using CMS.Ui.Util;
using log4net;


namespace CMS.Ui.Outlook
{
    /// <summary>
    /// Holds no fields; every method builds its result from the search, case, client and folder
    /// sessions it calls, so derived hosts can call these helpers in any order.
    /// </summary>
    public abstract class BridgeHostBase
    {
        /// <summary>
        /// Returns one recommendation per case found, in search-result order; client, folder and
        /// other non-case hits are dropped, so the list can be shorter than the configured total of
        /// 100.
        /// </summary>
        protected List<Recommendation> FindRecommendations(string searchText)
        {
            var searchTextParser = new SearchTextParser();
            searchTextParser.Add(searchText);

            var types = new List<SearchType>() { new SearchType(DefaultInfoTypes.Instance.CaseType) };

            // The archived-case type is added only when this setting is on, and it defaults to on,
            // so archived matters are searched unless the setting turns them off.
            if (CMSConfigurationSettings.GetConfigBoolean("cms.search.archived.cases", true))
            {
                types.Add(new SearchType(DefaultInfoTypes.Instance.CaseType, "cms.search.archived.cases", true));
            }

            ISearchDetails searchDetails = new SearchDetails(searchTextParser.Text, types);

            searchDetails.UserId = Authentication.Instance.LoggedOnUser.ID;
            searchDetails.Total = CMSConfigurationSettings.GetConfigInt("cms.search.list.total", 100);

            var pagedSearchResult = SearchMgmtSessionSingleton.Session.Search(searchDetails, false);

            var searchResults = SearchPagedResultUtil.GetResults(ref pagedSearchResult, searchDetails.Total, true);

            var recommendations = new List<Recommendation>();

            // Case models keyed by model ID without regard to case; a later model with the same ID
            // replaces an earlier one, and only cases whose model is found here get folders.
            var models = new Dictionary<string, IDataDrivenCaseModel>(StringComparer.CurrentCultureIgnoreCase);

            foreach (IDataDrivenModel model in DDMdlCache.Instance.GetModels(true).Values)
            {
                if (model == null || !(model is IDataDrivenCaseModel)) continue;

                var caseModel = model as IDataDrivenCaseModel;

                models[model.ID] = caseModel;
            }

            foreach (var searchResult in searchResults)
            {
                var caseInfo = searchResult.InfoDes as ICaseInfoDescriptor;

                if (caseInfo == null) continue;

                var recommendation = new Recommendation();

                // An exact case-insensitive match between the search text and the matter reference
                // ranks the matter Certain, and every other result ranks Uncertain. For example, "abc/1"
                // against reference "ABC/1" is High.
                recommendation.Strength = string.Compare(searchText, caseInfo.Reference, true) == 0 ? RecommendationStrength.Certain : RecommendationStrength.Uncertain;

                recommendation.Id = caseInfo.ID;
 
                var caseName = caseInfo.Name;

                // Strips a leading "reference: " from the name; for reference "ABC/1" (length 5)
                // and name "ABC/1: Smith v Jones" the substring starts at 7 and leaves "Smith v
                // Jones".
                if (caseName.StartsWith(string.Format("{0}: ", caseInfo.Reference)))
                {
                    caseName = caseName.Substring(caseInfo.Reference.Length + 2, caseName.Length - (caseInfo.Reference.Length + 2));
                }

                // The client shown is the result's display path with trailing backslashes removed,
                // so "ClientA\" becomes "ClientA".
                recommendation.Information["Client"] = searchResult.Path.DisplayPath.TrimEnd(new[] { '\\' });
                recommendation.Information["Name"] = caseName;
                recommendation.Information["Reference"] = caseInfo.Reference;

                if (models.ContainsKey(caseInfo.ModelId))
                {
                    var fileViewModel = string.Format("{0}:{1}", models[caseInfo.ModelId].Category, models[caseInfo.ModelId].Instance);

                    // Reads the folder tree from the store, one query per folder, and falls back
                    // to creating a root folder only when the case has none.
                    recommendation.Folders = InfoFolders(caseInfo.ID);

                    if (recommendation.Folders.Count == 0)
                    {
                        recommendation.Folders = CreateDefaultFolder(caseInfo.ID);
                    }

                    // Folders are sorted by name before the first is chosen as the default, so the
                    // default is the alphabetically first root folder.
                    recommendation.Folders = recommendation.Folders.OrderBy(f => f.Name).ToList();

                    if (recommendation.Folders.Count != 0)
                        recommendation.Folder = recommendation.Folders[0];
                }

                recommendations.Add(recommendation);
            }

            return recommendations;
        }

        /// <summary>
        /// Differs from FindRecommendations in three ways: client hits expand to all the client's
        /// cases, the client name comes from the client record rather than a path, and folders are
        /// loaded in bulk for all cases at once.
        /// </summary>
        protected List<Recommendation> FindDefaultRecommendations(string searchText)
        {
            var searchTextParser = new SearchTextParser();

            searchTextParser.Add(searchText);

            // Both types are limited to live records; archived cases are fetched by the separate
            // search below so they can be switched off on their own.
            var types = new List<SearchType>(){ 
                new SearchType(DefaultInfoTypes.Instance.ClientType)
                {
                    Archived = false
                },
                new SearchType(DefaultInfoTypes.Instance.CaseType)
                {
                    Archived = false
                }
            };


            List<ISearchResult> searchResults = new List<ISearchResult>();

            var shouldSearchArchivedMatters = CMSConfigurationSettings.GetConfigBoolean("cms.outlook.search.archived.matters", true);

            // The archived search runs first and its results are added first, so after duplicates
            // are skipped and the list is cut to the total, archived matches keep priority over
            // live ones.
            if (shouldSearchArchivedMatters)
            {
                var archivedCaseTypes = new List<SearchType>() { new SearchType(DefaultInfoTypes.Instance.CaseType) { Archived = true } };
                // Passing the "MatterRef" key list gives the archived search a different
                // search-details shape from the live search further down.
                var archivedMatterReferenceKeyList = new List<string>() { "MatterRef" };

                ISearchDetails archivedSearchDetails = new SearchDetails(searchTextParser.Text, archivedCaseTypes, archivedMatterReferenceKeyList);
                archivedSearchDetails.UserId = Authentication.Instance.LoggedOnUser.ID;
                archivedSearchDetails.Total = CMSConfigurationSettings.GetConfigInt("cms.outlook.default.search.result.count", 5);

                var archivedPagedSearchResult = SearchMgmtSessionSingleton.Session.Search(archivedSearchDetails, false);
                searchResults.AddRange(SearchPagedResultUtil.GetResults(ref archivedPagedSearchResult, archivedSearchDetails.Total, true));
            }

            ISearchDetails searchDetails = new SearchDetails(searchTextParser.Text, types);
            searchDetails.UserId = Authentication.Instance.LoggedOnUser.ID;
            searchDetails.Total = CMSConfigurationSettings.GetConfigInt("cms.outlook.default.search.result.count", 5);

            var pagedSearchResult = SearchMgmtSessionSingleton.Session.Search(searchDetails, false);
            searchResults.AddRange(SearchPagedResultUtil.GetResults(ref pagedSearchResult, searchDetails.Total, true));


            // The list keeps case order for the output, and the dictionary maps each case ID to
            // the client name shown with it; a case reached both through its client and directly
            // is kept only once, from whichever hit came first.
            List<ICaseInfoDescriptor> criteriaDescriptors = new List<ICaseInfoDescriptor>();
            Dictionary<int, string> criteriaOwnerDescriptors = new Dictionary<int, string>();
            foreach (ISearchResult searchResult in searchResults)
            {
                if (searchResult.InfoDes is IClientInfoDescriptor)
                {
                    // A client hit adds every case of that client, named with the client hit's own
                    // name, so one client match can fill the whole result limit.
                    var caseInfoDescriptor = CMS.Ui.Util.BusinessAdapter.Instance.Case.GetCaseDescriptorsByClientID(searchResult.InfoDes.ID);

                    foreach (var caseInfo in caseInfoDescriptor)
                    {
                        if (!criteriaDescriptors.Exists(c => c.ID == caseInfo.ID) && !criteriaOwnerDescriptors.ContainsKey(caseInfo.ID))
                        {
                            criteriaDescriptors.Add(caseInfo);
                            criteriaOwnerDescriptors.Add(caseInfo.ID, searchResult.InfoDes.Name);
                        }
                    }
                }
                else if (searchResult.InfoDes is ICaseInfoDescriptor)
                {
                    var caseInfo = searchResult.InfoDes as ICaseInfoDescriptor;

                    if (!criteriaDescriptors.Exists(c => c.ID == caseInfo.ID) && !criteriaOwnerDescriptors.ContainsKey(caseInfo.ID))
                    {
                        // A direct case hit is reloaded by ID, and its client name is looked up
                        // through the case's client ID, because the search descriptor carries only
                        // that ID.
                        criteriaDescriptors.Add(CMS.Business.Case.DDCaseMgmtSession.Session.GetCaseDescriptorById(caseInfo.ID));
                        var client = CMS.Business.Client.ClientMgmtSessionSingleton.Session.GetClientDescriptor(caseInfo.ClientId);
                        if (!criteriaOwnerDescriptors.ContainsKey(caseInfo.ID))
                            criteriaOwnerDescriptors.Add(caseInfo.ID, client.Name);
                    }
                }
            }

            // The limit is applied again after client expansion; with the default of 5, a client
            // holding 12 cases leaves only its first 5 cases here.
            criteriaDescriptors = criteriaDescriptors.Take(searchDetails.Total).ToList();


            var recommendations = new List<Recommendation>();

            var models = new Dictionary<string, IDataDrivenCaseModel>(StringComparer.CurrentCultureIgnoreCase);

            foreach (IDataDrivenModel model in DDMdlCache.Instance.GetModels(true).Values)
            {
                if (model == null || !(model is IDataDrivenCaseModel)) continue;

                var caseModel = model as IDataDrivenCaseModel;

                models[model.ID] = caseModel;
            }

            // Two batched calls fetch every root folder of the kept cases and all their
            // descendants; the merged list is then filtered per case in memory instead of queried
            // per case.
            var rootFolderInfos = CMS.Business.Doc.Folder.DocumentFolderMgmtSessionSingleton.Instance.GetRootFolders(criteriaDescriptors.Select(c => c.ID).ToList());
            var subfolderInfos = CMS.Business.Doc.Folder.DocumentFolderMgmtSessionSingleton.Instance.GetSubFoldersRecursive(rootFolderInfos.Select(f => f.ID).ToList());

            rootFolderInfos.AddRange(subfolderInfos);

            foreach (var caseInfo in criteriaDescriptors)
            {
                if (caseInfo == null) continue;

                var recommendation = new Recommendation();

                // This uses the same ranking rule as FindRecommendations: only an exact
                // case-insensitive reference match is Certain.
                recommendation.Strength = string.Compare(searchText, caseInfo.Reference, true) == 0 ? RecommendationStrength.Certain : RecommendationStrength.Uncertain;

                recommendation.Id = caseInfo.ID;

                var caseName = caseInfo.Name;

                if (caseName.StartsWith(string.Format("{0}: ", caseInfo.Reference)))
                {
                    caseName = caseName.Substring(caseInfo.Reference.Length + 2, caseName.Length - (caseInfo.Reference.Length + 2));
                }

                // Every kept case has an entry here, because both branches above add to the list
                // and the dictionary together.
                recommendation.Information["Client"] = criteriaOwnerDescriptors[caseInfo.ID];
                recommendation.Information["Name"] = caseName;
                recommendation.Information["Reference"] = caseInfo.Reference;
                

                if (models.ContainsKey(caseInfo.ModelId))
                {
                    var fileViewModel = string.Format("{0}:{1}", models[caseInfo.ModelId].Category, models[caseInfo.ModelId].Instance);

                    recommendation.Folders = GetFoldersForRecommendation(caseInfo.ID, rootFolderInfos);

                    if (recommendation.Folders.Count == 0)
                    {
                        recommendation.Folders = CreateDefaultFolder(caseInfo.ID);
                    }

                    recommendation.Folders = recommendation.Folders.OrderBy(f => f.Name).ToList();

                    if (recommendation.Folders.Count != 0)
                        recommendation.Folder = recommendation.Folders[0];
                }

                recommendations.Add(recommendation);
            }

            return recommendations;
        }

        /// <summary>
        /// Creates a root folder in the store each time it is called, named by
        /// "cms.case.email.folder" (default "Correspondence"), and returns it as a one-item list
        /// with any subfolders the store already has.
        /// </summary>
        internal List<Folder> CreateDefaultFolder(int infoId)
        {
            var folders = new List<Folder>();

            var rootFolder = CMS.Business.Doc.Folder.DocumentFolderMgmtSessionSingleton.Instance.CreateRootFolder(infoId, CMSConfigurationSettings.GetConfigString("cms.case.email.folder", "Correspondence"), false);

            var caseFolder = new Folder();

            caseFolder.Name = rootFolder.Name;
            caseFolder.Id = rootFolder.ID;
            caseFolder.Children = ChildFolders(caseFolder.Id);

            folders.Add(caseFolder);

            return folders;
        }

        /// <summary>
        /// Treats entries whose ParentFolderId equals the case ID as the case's top-level folders;
        /// the rest of the shared list supplies their descendants.
        /// </summary>
        protected List<Folder> GetFoldersForRecommendation(int caseId, List<CMS.Business.Doc.Folder.IFolderInfo> folderInfos)
        {
            var rootFolderInfos = new List<CMS.Business.Doc.Folder.IFolderInfo>();

            rootFolderInfos.AddRange(folderInfos.Where(f => f.ParentFolderId == caseId).ToList());

            return GeSubFolders(rootFolderInfos, folderInfos);
        }

        /// <summary>
        /// Builds one Folder per given root and fills its children from the shared list, with the
        /// same recursion as the list-based ChildFolders.
        /// </summary>
        protected List<Folder> GeSubFolders(List<CMS.Business.Doc.Folder.IFolderInfo> rootFolderInfos, List<CMS.Business.Doc.Folder.IFolderInfo> folderInfos)
        {
            var folders = new List<Folder>();

            foreach (var folderInfo in rootFolderInfos)
            {
                var folder = new Folder();

                folder.Name = folderInfo.Name;
                folder.Id = folderInfo.ID;
                folder.Children = ChildFolders(folderInfos.Where(f => f.ParentFolderId == folderInfo.ID).ToList(), folderInfos);

                folders.Add(folder);
            }

            return folders;
        }

        /// <summary>
        /// Reads root folders of one item from the store and descends through ChildFolders, so the
        /// number of store calls grows with the number of folders.
        /// </summary>
        protected List<Folder> InfoFolders(int infoId)
        {
            var folders = new List<Folder>();


            foreach (var folderInfo in CMS.Business.Doc.Folder.DocumentFolderMgmtSessionSingleton.Instance.GetRootFolders(infoId))
            {
                var folder = new Folder();

                folder.Name = folderInfo.Name;
                folder.Id = folderInfo.ID;
                folder.Children = ChildFolders(folder.Id);

                folders.Add(folder);
            }

            return folders;
        }

        /// <summary>
        /// Recurses with one store query per folder. The configured limit, default 10000, counts
        /// only the children of this one parent, not the whole tree.
        /// </summary>
        protected List<Folder> ChildFolders(int parentId)
        {
            List<Folder> childFolders = new List<Folder>();
            var count = 0;

            var limit = CMSConfigurationSettings.GetConfigInt("cms.office.addin.childfolders", 10000);
            
            foreach (var folderInfo in CMS.Business.Doc.Folder.DocumentFolderMgmtSessionSingleton.Instance.GetSubFolders(parentId))
            {
                // The check runs before the folder is added, so the loop stops only after more
                // folders than the limit have been added.
                if (count > limit)
                {
                    break;
                }

                var folder = new Folder();
                folder.Name = folderInfo.Name;
                folder.Id = folderInfo.ID;
                folder.Children = ChildFolders(folder.Id);

                childFolders.Add(folder);
                count++;
            }

            return childFolders;
        }

        /// <summary>
        /// Works only on the preloaded list and makes no store calls; each level rescans the whole
        /// list for entries whose ParentFolderId matches, and a folder with no such entries gets an
        /// empty child list.
        /// </summary>
        protected List<Folder> ChildFolders(List<CMS.Business.Doc.Folder.IFolderInfo> parentFolderInfos, List<CMS.Business.Doc.Folder.IFolderInfo> folderInfos)
        {
            var folders = new List<Folder>();

            foreach (var folderInfo in parentFolderInfos)
            {
                var folder = new Folder();

                folder.Name = folderInfo.Name;
                folder.Id = folderInfo.ID;
                folder.Children = ChildFolders(folderInfos.Where(f => f.ParentFolderId == folderInfo.ID).ToList(), folderInfos);

                folders.Add(folder);
            }

            return folders;
        }
    }
}

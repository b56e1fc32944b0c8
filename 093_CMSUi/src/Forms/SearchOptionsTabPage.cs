/*
 * Builds the "Search" options tab: two radio buttons choosing detailed or simple search results,
 * three combo boxes for page sizes and a total cap, and a grid choosing, per entity type, what
 * opening a search result does. Initialise registers each control with the base options page,
 * hooking dirty tracking and save callbacks, then builds the grid last. SearchTypeSaveAction is
 * the radio group's save action and SaveSearchResultOpenOptions the page's, reading the grid back
 * row by row. The grid fields are set only by Initialise, so it must run before the window handle
 * is created.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using CMS.Business.Util;
using CMS.Search;
using CMS.Ui.Forms.List;
using CMS.Util;
using CMS.Config;

namespace CMS.Ui.Forms
{
    public class SearchOptionsTabPage : Ui.Options.Tab.ACheckBoxOptionsTabPage
    {
        public override bool Initialise()
        {
            // Both keys come from "cms.search.list" and the simple entry is checked with the
            // negation of the same setting, so exactly one button starts checked; with the setting
            // absent it defaults to true, selecting Detailed.
            Dictionary<string, Dictionary<string, bool>> radio = new Dictionary<string, Dictionary<string, bool>>();

            radio["cms.search.list"] = new Dictionary<string, bool>() { { "Detailed Search Results", CMSConfigurationSettings.GetConfigBoolean("cms.search.list", true) } };
            radio[string.Format("{0}.simple", "cms.search.list")] = new Dictionary<string, bool>() { { "Simple Search Results", !CMSConfigurationSettings.GetConfigBoolean("cms.search.list", true) } };

            // The radio group gets dirty tracking and SearchTypeSaveAction as its save action.
            Control c = base.RegisterSaveAction(base.RegisterForDirtyNotifications(base.RegisterRadioButtons("Search Results", radio, 41)), SearchTypeSaveAction);
         
            // Each combo is keyed by a configuration name with fixed string choices; the last
            // argument, one of those choices, is passed as its default.
            base.RegisterForDirtyNotifications(base.RegisterComboBox("cms.datadriven.search.results.total", "Directory Search Results per Page".PadRight(21, ' '), new List<string>()
            {
                "10", "20", "50", "100", "200", "500"
            }, 100.ToString()));

            base.RegisterForDirtyNotifications(base.RegisterComboBox("cms.search.list.total", "Explorer Search Results per Page".PadRight(21, ' '), new List<string>()
            {
                "10", "20", "50", "100", "200", "500"
            }, 100.ToString()));
 
            base.RegisterForDirtyNotifications(base.RegisterComboBox("cms.search.list.max", "Max Total Explorer Search Results".PadRight(21, ' '), new List<string>()
            {
                 "100", "200", "500", "1000", "2500", "5000", "10000"
            }, 1000.ToString()));

            // Registered on the page itself, since SaveSearchResultOpenOptions saves every grid
            // row in one pass.
            base.RegisterSaveAction(this, SaveSearchResultOpenOptions);

            CreateResultActionListView();
            return true;
        }


        /// <summary>
        /// Tab metadata: titled "Search", empty tooltip and description, shown for all users.
        /// </summary>
        public override string GetTabName()
        {
            return "Search";
        }

        public override string GetTabTooltip()
        {
            return string.Empty;
        }

        public override string GetTabDescription()
        {
            return string.Empty;
        }

        public override Ui.Options.OptionsTabType GetOptionsTabType()
        {
            return Ui.Options.OptionsTabType.ALL_USERS;
        }


        /// <summary>
        /// Acts only when obj is a RadioButton; it re-reads "cms.search.list" (default true) and
        /// hands that flag to SearchViewController.ChangeSearchStyle. Exceptions are logged and not
        /// rethrown.
        /// </summary>
        private void SearchTypeSaveAction(object obj)
        {
            try
            {
                RadioButton btn = obj as RadioButton;
                if (btn == null)
                {
                    return;
                }

                SearchViewController.ChangeSearchStyle(CMSConfigurationSettings.GetConfigBoolean("cms.search.list", true));
            }

            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        /// <summary>
        /// Saves the associated search result open type with entity type.
        /// This is used later on through the Search module when opening the search result list view.
        /// </summary>
        private void SaveSearchResultOpenOptions(object args)
        {
            // Depends on the layout from CreateResultActionListView: column 1 holds the chosen
            // action description as Text and the raw entity type as Tag; the text is mapped back
            // to its enum, so the choices must be EnumUtil descriptions.
            foreach (ListViewItem item in _listView.Items)
            {
                string entityType = item.SubItems[1].Tag as string;
                SearchResultOpenActionType actionType = SearchResultOpenActionsManager.Instance.GetActionTypeByActionDescription(item.SubItems[1].Text);
                SearchResultOpenActionsManager.Instance.SaveActionType(entityType, actionType);
            }
        }

        /// <summary>
        /// Prefills with "cms.search.list.total" (default 20) and, on OK, stores it in AppSettings
        /// only if Int32.Parse accepts it: " 50 " becomes "50", while "abc" is dropped by the inner
        /// catch.
        /// </summary>
        private void OnSearchResultsButtonClick(object sender, EventArgs e)
        {
            try
            {
                Forms.Util.SingleInputForm form = new Forms.Util.SingleInputForm();

                form.Text = Business.Domain.DomainManager.Instance.Domain;

                form.Title = "Search results total";
                form.Description = "Enter the total number of search results to be displayed";
                form.Value = CMSConfigurationSettings.GetConfigInt("cms.search.list.total", 20).ToString();

                if (form.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        CMSConfigurationSettings.AppSettings["cms.search.list.total"] = Int32.Parse(form.Value).ToString();
                    }

                    catch (Exception)
                    {//dont save
                    }
                }
            }

            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        //controls
        private ListViewEx _listView = null;
        private GroupBox _listViewGroupBox = null;

        /// <summary>
        /// Creates the list-view for search actions for each entity type like Case, Document, etc...
        /// </summary>
        private void CreateResultActionListView()
        {
            _listViewGroupBox = new GroupBox();
            _listViewGroupBox.Text = "Search Result Open Options";

            _listView = new ListViewEx()
            {
                GridLines = true,
                FullRowSelect = true,
                View = View.Details,
                Width = generalGroupBox.Width
            };

            ColumnHeader j = new ColumnHeader()
            {
                Text = "Search Type",
                Width = _listView.Width / 2
            };

            ColumnHeader i = new ColumnHeader()
            {
                Width = _listView.Width / 2,
                Text = "Open Operation"
            };

            _listView.Columns.Add(j);
            _listView.Columns.Add(i);

            Business.Search.SearchableEntitiesCollection entities = SearchableEntitiesManager.Instance.GetSearchableEntities();

            // Fallback for types without their own branch below; of the four listed, only the
            // contact type gets it, so contact rows offer PROPERTIES alone.
            List<string> defaultAvailableActions = new List<string>();
            defaultAvailableActions.Add(EnumUtil.GetDescription(SearchResultOpenActionType.PROPERTIES));

            int itemIndex = 0;

            string[] searchableTypes = new string[]{ Business.DefaultInfoTypes.Instance.CaseType, 
                                                     Business.DefaultInfoTypes.Instance.ClientType, 
                                                     Business.DefaultInfoTypes.Instance.DocumentType, 
                                                     Business.DefaultInfoTypes.Instance.ContactType};


            // Each pass adds one row to an initially empty list, so itemIndex equals the new row's
            // index, which AddComboBoxCell addresses together with column 1.
            foreach (var currentEntityType in searchableTypes)
            {
                var availableActions = defaultAvailableActions;

                if (currentEntityType == Business.DefaultInfoTypes.Instance.DocumentType)
                {
                    availableActions = new List<string>();
                    availableActions.Add(EnumUtil.GetDescription(SearchResultOpenActionType.LOCATION));
                    availableActions.Add(EnumUtil.GetDescription(SearchResultOpenActionType.PROPERTIES));
                    availableActions.Add(EnumUtil.GetDescription(SearchResultOpenActionType.OPEN_DOCUMENT));
                }
                else if (currentEntityType == Business.DefaultInfoTypes.Instance.ClientType || currentEntityType == Business.DefaultInfoTypes.Instance.CaseType)
                {
                    availableActions = new List<string>();
                    availableActions.Add(EnumUtil.GetDescription(SearchResultOpenActionType.EXPLORER));
                    availableActions.Add(EnumUtil.GetDescription(SearchResultOpenActionType.PROPERTIES));
                    availableActions.Add(EnumUtil.GetDescription(SearchResultOpenActionType.LOCATION));
                }

                System.Windows.Forms.ListViewItem item = new ListViewItem(StringUtil.FixCapitalization(currentEntityType));

                // The row and its second sub-item must exist before AddComboBoxCell targets cell
                // (itemIndex, 1).
                _listView.Items.Add(item);
                item.SubItems.Add(new System.Windows.Forms.ListViewItem.ListViewSubItem());
                _listView.AddComboBoxCell(itemIndex, 1, availableActions.ToArray());

                // The cell starts on the saved action for this type; Tag keeps the raw type value,
                // not the FixCapitalization display text, for SaveActionType.
                item.SubItems[1].Text = SearchResultOpenActionsManager.Instance.GetActionTypeDescription(currentEntityType);
                item.SubItems[1].Tag = currentEntityType;
                itemIndex++;
            }

            _listViewGroupBox.Location = new System.Drawing.Point(41, _yLoc + 5);
            scrollPanel.Controls.Add(_listViewGroupBox);

            _listView.Dock = DockStyle.Fill;
            _listViewGroupBox.Controls.Add(_listView);
            // Editing any combo cell marks the page dirty via the base's dirtyControl_Click.
            _listView.CellTextChanged += OnListViewCellTextChanged;
        }

        private void OnListViewCellTextChanged(object sender, EventArgs e)
        {
            base.dirtyControl_Click(sender, e);
        }

        /// <summary>
        /// Sizes the grid's group box to generalGroupBox's width minus 50 by 200 high;
        /// _listViewGroupBox is assigned only in CreateResultActionListView, so a handle created
        /// before Initialise would throw here.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            _listViewGroupBox.Size = new System.Drawing.Size(generalGroupBox.Width - 50, 200);
        }
    }
}

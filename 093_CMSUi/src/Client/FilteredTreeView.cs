using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CMS.Ui.Client.TreeView;
using CMS.Business.DataDriven;

using CMS.Business.Util;
using CMS.Ui.Forms;

namespace CMS.Ui.Client
{
    /// <summary>Filtered client tree view.
    /// </summary>
    public class FilteredTreeView : ClientCaseTreeView
    {
        [field: NonSerialized]
        public event FilterEventHandler NewFilter;

        /// <summary>Gets or sets the models.
        /// </summary>
        /// <value>The models.</value>
        public Dictionary<IDataDrivenModel, IDataDrivenAttributeModel> Models
        {
            get { return models; }
            set { models = value; }
        }

        /// <summary>Gets or sets the filter.
        /// </summary>
        /// <value>The filter.</value>
        public string Filter
        {
            get { return filter; }
            set { filter = value; }
        }

        #region fields
        private Dictionary<IDataDrivenModel, IDataDrivenAttributeModel> models = null;
        private string filter = string.Empty;
        #endregion

        /// <summary>Initializes a new instance of the <see cref="FilteredTreeView"/> class.
        /// </summary>
        public FilteredTreeView()
        {
        }

        /// <summary>Determines whether the client with the specified descriptor matches the filter.
        /// </summary>
        /// <param name="desc">The descriptor.</param>
        /// <returns>
        /// 	<c>true</c> if the client with the specified descriptor matches the filter; otherwise, <c>false</c>.
        /// </returns>
        public bool MatchFilter(IDDInfoDescriptor desc)
        {
            // Loads the full record for every descriptor tested, so filtering costs one lookup per
            // client.
            IDataDrivenInfo info = EntityUtil.Instance.Session.FindByPrimaryKey(desc.ModelId, desc.ID);
            if (info == null)
            {
                return false;
            }
            {
                // Only the first attribute model is tested because the loop ends at the break. A
                // missing attribute means the client does not match.
                foreach (IDataDrivenAttributeModel attrModel in models.Values)
                {
                    IDataDrivenAttribute attr = EntityUtil.GetAttribute(attrModel.Name, info);
                    if (attr == null)
                    {
                        return false;
                    }

                    //build filters.
                    string[] filterItems = attr.Value == null ? new string[] { string.Empty } : Convert.ToString(attr.Value).Split(';');
                    if (NewFilter != null)
                    {
                        foreach (string filterItem in filterItems)
                        {
                            // Every value seen is reported so the navigator can add it to the
                            // combo box, even when the client does not match.
                            NewFilter(this, filterItem.Trim());
                        }
                    }

                    //match leads
                    foreach (string filterItem in filterItems)
                    {
                        // Matching is against whole items and ignores case, so the filter "b"
                        // matches "A;B" but not "AB".
                        if (string.Compare(filterItem.Trim(), filter, true) == 0)
                        {
                            return true;
                        }
                    }
                    break;
                }
                return false;
            }
        }

        public delegate void FilterEventHandler(object sender, string filter);
    }
}

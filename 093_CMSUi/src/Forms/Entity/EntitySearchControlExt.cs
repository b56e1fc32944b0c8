/*
 * Fills the search result grid with two kinds of rows: entities the session's provider returns for
 * the search text, wrapped so they keep their info object, then the descriptors found by FindFirst
 * with their decorator lists. Reading SelectedEntityInfo for a selection with ID -1 creates that
 * entity through the session first; other selections come straight from the grid control.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace CMS.Ui.Forms.Entity
{
    /// <summary>
    /// Extended version of Risk's entity search control
    /// </summary>
    public class EntitySearchControlExt : EntitySearchControl
    {
        /// <summary>
        /// Creates an instance of <see cref="EntitySearchControlExt"/>.
        /// </summary>
        public EntitySearchControlExt() : base(false)
        {
        }

        /// <summary>
        /// Perform search operation
        /// </summary>
        /// <param name="sender">caller</param>
        public override void PeformSearch(object sender, string searchText, List<string> filters, List<string> decorators, string orderOn, bool orderByAsecneding)
        {
            Dictionary<CMS.Business.DataDriven.IDataDrivenEntityInfoDescriptor, List<string>> results = FindFirst(searchText, filters, decorators, orderOn, orderByAsecneding);
            // A null result leaves the grid, the involvement list and the search text as they
            // were.
            if (results == null)
            {
                return;
            }

            List<IEntityGridRow> rows = new List<IEntityGridRow>();

            List<CMS.Business.DataDriven.IDataDrivenInfo> providerEntities = CMS.Business.DataDriven.EntityUtil.Instance.Session.GetProviderEntities(searchText);

            foreach (CMS.Business.DataDriven.IDataDrivenInfo providerEntity in providerEntities)
            {
                // Provider rows carry an empty decorator list and are added before the found
                // entities, so they come first in the grid.
                rows.Add(new EntityGridRow(new DataDrivenEntityInfoDescriptorExt(providerEntity), new List<string>()));
            }

            foreach (CMS.Business.DataDriven.IDataDrivenEntityInfoDescriptor descriptor in results.Keys)
            {
                rows.Add(new EntityGridRow(descriptor, results[descriptor]));
            }
            // Involvement is reset to an empty list on every search that returns results.
            involvementControl.Involvement = new List<CMS.Business.DataDriven.EntityInvolvement>();
            control.SearchText = searchControl.SearchText;
            control.DataSource = rows;
        }

        public override CMS.Business.DataDriven.IDataDrivenInfo SelectedEntityInfo
        {
            get
            {
                // For an ID of -1 the selection is cast to DataDrivenEntityInfoDescriptorExt to
                // reach the info it was built from; Session.Create takes that info by ref, so the
                // reference returned is whatever Create leaves in it.
                if (SelectedEntity.ID == -1)
                {
                    DataDrivenEntityInfoDescriptorExt ddid = SelectedEntity as DataDrivenEntityInfoDescriptorExt;
                    CMS.Business.DataDriven.IDataDrivenInfo info = ddid.Info;
                    CMS.Business.DataDriven.EntityUtil.Instance.Session.Create(ref info);
                    return info;
                }
                return control.SelectedEntityInfo;
            }
        }
    }

    /// <summary>
    /// Extended data info descriptor, includes data driven info that has no ID.
    /// </summary>
    public class DataDrivenEntityInfoDescriptorExt : CMS.Business.DataDriven.DataDrivenEntityInfoDescriptor
    {
        /// <summary>
        /// Holds the info passed to the constructor so SelectedEntityInfo can hand it to
        /// Session.Create later.
        /// </summary>
        public CMS.Business.DataDriven.IDataDrivenInfo Info { get; private set; }

        public DataDrivenEntityInfoDescriptorExt(CMS.Business.DataDriven.IDataDrivenInfo info) : base(info)
        {
            Info = info;
        }
    }
}

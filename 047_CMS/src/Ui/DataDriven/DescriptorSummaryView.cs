using System.Collections.Generic;

using CMS.Business.DataDriven;
using CMS.Business.Util;

using System.Windows.Forms;
using CMS.Business.Undertaking.Shared;

namespace CMS.Ui.DataDriven
{
    #region DDViewMessageType
    public enum DDViewMessageType
    {
        INFO,
        WARNING,
        ERROR
    }
    #endregion

    #region IDescriptorSummaryController

	/// <summary>
	/// interface used for displaying the summary list of entities that are retrieved with a query
	/// </summary>
	public interface IDescriptorSummaryController
	{
		/// <summary>
		/// Must be called before Initialise, which writes to the view.
		/// </summary>
		void  SetView(IDescriptorSummaryView view);

		/// <summary>
		/// get the list of descriptors based on the model and display the summary
		/// </summary>
		/// <param name="model"></param>
		void  Initialise(IDataDrivenModel model);

        /// <summary>
        /// just initialise, using this model, with a list of descriptors, typically from some sort of query
        /// </summary>
        void Initialise(IDataDrivenModel model, List<IUndertakingDescriptor> descriptor);

        IDataDrivenModel Model
        {
            get;
        }

        bool OnCreateItem();

		void RemoveItem(IDDInfoDescriptor oid);

        bool OnDeleteItem(IDDInfoDescriptor oid);

        bool OnOpenItem(IDDInfoDescriptor oid);

		void ClearItems();

		/// <summary>
		/// reload the parent window so that the new values are properly displayed.
		/// </summary>
		/// <param name="oidList"></param>
        void Reload(List<IDDInfoDescriptor> oidList);
    }

    #endregion

    #region IDescriptorSummaryView
	/// <summary>
	/// interface for displaying a list of entities in a list view so that particular attributes may be displayed
	/// </summary>
	public interface IDescriptorSummaryView
	{
		void  SetController(IDescriptorSummaryController controller);
		void  AddHeader(string headerName);

        /// <summary>
        /// create teh headers from the vector of names in the Summary Meta property, where attributes exist in the model
        /// </summary>
        /// <returns>add the column header names to the view</returns>
		List<IDataDrivenAttributeModel> AddHeaders(IDataDrivenModel model);
		void  ResizeColumns();

		bool  CreateItem(IDataDrivenInfo ddObject);
        bool OpenItem(IDataDrivenInfo ddObject);

		/// <summary>
		/// The descriptor is kept with the row so later updates and deletes can find it.
		/// </summary>
		void AddListItem(string[] row, IDDInfoDescriptor sOid);
		void UpdateListItem(string[] row, IDDInfoDescriptor oid);
        /// <summary>
        /// RemoveListItem and DeleteListItem are separate calls: the controllers use the first for
        /// RemoveItem and the second for delete events.
        /// </summary>
        void RemoveListItem(IDDInfoDescriptor oid);
        void DeleteListItem(IDDInfoDescriptor sOid);

		// messages must be handled by the controller
        void DisplayMessage(string message, DDViewMessageType messageType);

         /// <summary>
         /// Returns one cell per attribute model, in the list's order, to match the headers.
         /// </summary>
         string[] ConstructRow(IDDInfoDescriptor oid, List<IDataDrivenAttributeModel> aModelList);

		void ClearItems();
	}
}
#endregion

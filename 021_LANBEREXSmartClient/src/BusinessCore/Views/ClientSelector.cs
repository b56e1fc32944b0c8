/*
 * Client picker for an editor or grid column. Typed text is resolved through a quick client
 * search, and a popup client list is built on demand for browsing. A committed selection is
 * recorded as recently used, the same store the client list presenter reads for its default list.
 * The selector also subscribes to the client-committed event so that a client saved in an edit
 * view becomes the current selection. Services are injected as properties by the builder.
 */
using System;
using System.Linq.Expressions;
using System.Windows.Forms;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Library;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Collections;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.ObjectBuilder;
using Client = LANBEREX.Infrastructure.Domain.Client;

namespace LANBEREX.SmartClient.BusinessCore.Views
{
    /// <summary>
    /// Custom ItemSelector to provide the client search
    /// </summary>
    public class ClientSelector : ItemSelector<FormattedClient>, IBuilderAware
    {
        public ClientSelector(ButtonEdit buttonEdit)
            : base(buttonEdit)
        {
            // Only this constructor keeps the editor reference; the other constructors leave the
            // field null.
            this.buttonEdit = buttonEdit;
        }

        public ClientSelector(RepositoryItemButtonEdit buttonEdit)
            : base(buttonEdit)
        {
        }

        public ClientSelector(GridColumn column)
            : base(column)
        {
        }

        protected override IItemListView CreateItemListView()
        {
            // Created once and then reused; the Disposed handler clears the field so the next call
            // builds a new view instead of returning a disposed one.
            if (selectorView == null)
            {
                selectorView = WorkItem.SmartParts.AddNew<ClientListView>();
                //Load on first use.
                selectorView.LoadDefaultData = false;
                selectorView.Disposed += (s, e) => selectorView = null;
                selectorView.Size = new System.Drawing.Size(250, 250);
            }
            return selectorView;
        }

        protected override string ItemSelectorTitle
        {
            get
            {
                return "Select Client";
            }
        }

        protected override void OnConvertSelectedItem(ConvertItemEventArgs args)
        {
            base.OnConvertSelectedItem(args);
        }

        protected override void OnItemSelectionCommitted(object selectedItem)
        {
            // DBNull is excluded as well as null, since bound values can arrive as DBNull.
            if (selectedItem != null && selectedItem != DBNull.Value)
            {
                FormattedClient client = (FormattedClient)selectedItem;
                var simpleAggregate = EntityTranslatorService.Translate<ClientSimpleAggregate>(client.Inner);
                // Translates the client to the aggregate type that recently used lookups read,
                // with ClientID given as the key selector.
                SmartClientService.RecordRecentlyUsed(simpleAggregate, (cl) => cl.Client.ClientID);
            }
            base.OnItemSelectionCommitted(selectedItem);
        }

        public override object GetKey(FormattedClient item)
        {
            return item.ClientID;
        }

        /// <summary>
        /// Turns an edit value into a FormattedClient: null and empty text give null, a
        /// FormattedClient passes through, and other text runs a quick search. Values of any other
        /// type are left unhandled.
        /// </summary>
        protected override void OnParseEditValue(DevExpress.XtraEditors.Controls.ConvertEditValueEventArgs e)
        {
            if (e.Value == null)
            {
                e.Value = null;
                e.Handled = true;
                return;
            }

            if (e.Value is FormattedClient)
            {
                e.Handled = true;
                return;
            }

            if (e.Value is string)
            {
                if (string.IsNullOrEmpty(e.Value as string))
                {
                    e.Value = null;
                    e.Handled = true;
                    return;
                }

                PagedList<FormattedClient> list;

                try
                {
                    // A blocking service call limited to PageInfo(0, 200); any failure is rethrown
                    // as a FormatException, so callers see a single exception type.
                    list = PagedListBuilder.Build(
                        BusinessCoreService.FindClientsByCriteria(
                        new ClientSearchCriteria() { QuickSearchText = (string)e.Value }, new PageInfo(0, 200)),
                        (ca) =>
                            new FormattedClient(
                                EntityTranslatorService.Translate<Client>(ca)));
                }
                catch
                {
                    throw new FormatException("Cannot find a matter with the given search criteria.");
                }

                // Example: text matching exactly one client replaces the value with that client.
                // Three matches open the popup listing all three and then throw, so the value
                // stays unparsed until the user picks one.
                if (list != null && list.Count == 1)
                {
                    e.Value = list[0];
                    e.Handled = true;
                    return;
                }
                else if (list.Count > 0)
                {
                    Show();
                    selectorView.OnUpdateView(list);
                    selectorView.Focus();
                    throw new FormatException("Found multiple matters matching the given search criteria.");
                }
                else
                {
                    throw new FormatException("Cannot find a matter with the given search criteria.");
                }
            }
        }

        protected override void OnFormatEditValue(DevExpress.XtraEditors.Controls.ConvertEditValueEventArgs e)
        {
            // Values other than FormattedClient are left unchanged and get no base formatting.
            if (!(e.Value is FormattedClient))
                return;

            if (!e.Handled)
                base.OnFormatEditValue(e);
        }

        [EventSubscription("BusinessCore.ClientEditClientCommitted")]
        public void OnClientEditClientCommitted(object sender, EventArgs<FormattedClient> e)
        {
            // A client committed from an edit view becomes this selector's selection.
            CommitItemSelection(e.Data);
        }

        [ServiceDependency]
        public ISmartClientService SmartClientService { get; set; }

        /// <summary>
        /// IBuilderAware requires these hooks, but neither does any work here.
        /// </summary>
        void IBuilderAware.OnBuiltUp(string id)
        {
        }

        void IBuilderAware.OnTearingDown()
        {
        }

        [ServiceDependency]
        public IBusinessCoreClientService BusinessCoreClientService { get; set; }

        [ServiceDependency]
        public IBusinessCoreService BusinessCoreService { get; set; }

        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; }

        private ButtonEdit buttonEdit;
        private ClientListView selectorView;
    }
}

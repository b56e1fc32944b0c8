/*
 * Drives a supplier list view. FindSuppliers stores the search text and paging, and ReloadData
 * then queries the accounting service with them asynchronously, wraps each result as a
 * FormattedSupplier and passes the list to the view. Deleting a supplier reloads with the last
 * stored search, while editing and creating are handed to catalog actions run on the parent work
 * item. Extension column values are gathered by firing a global event whose arguments subscribers
 * fill in, and the values are then regrouped per supplier for the view.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Library;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.UI;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using SupplierAggregate = LANBEREX.WebService.ServiceContracts.DataTypes.SupplierAggregate;

namespace LANBEREX.SmartClient.Accounting.Views
{
  public class SupplierListViewPresenter : BaseAccountingPresenter<ISupplierListView>
  {
    /// <summary>
    /// Holds the last result list: the first ExecuteAsync delegate in ReloadData writes it and the
    /// second passes it to the view.
    /// </summary>
    private IPagedList<FormattedSupplier> suppliers;
    /// <summary>
    /// Stays null until FindSuppliers runs, and ReloadData does nothing while it is null.
    /// </summary>
    private SupplierSearchCriteria _criteria;
    private PageInfo _pageInfo;


    public SupplierListViewPresenter()
    {
    }

    public override void OnViewReady()
    {
      base.OnViewReady();
    }

    public void OnViewClose()
    {
      CloseView();
    }

    public void EditSupplier( FormattedSupplier supplier )
    {
      ActionCatalog.Execute( "O:Accounting.EditSupplier",
                             WorkItem.Parent,
                             this,
                             supplier.SupplierID );
    }

    public void CreateSupplier()
    {
      ActionCatalog.Execute( "O:Accounting.CreateSupplier", WorkItem.Parent, this, null );
    }

    public void FindSuppliers( string keywords, PageInfo pageInfo )
    {
      _criteria = new SupplierSearchCriteria() { QuickSearchText = keywords };
      // A null page request falls back to PageInfo(0, 200), so callers may omit paging.
      if ( pageInfo == null )
      {
        pageInfo = new PageInfo(0, 200);
      }

      _pageInfo = pageInfo;

      ReloadData();
    }

    public void DeleteSupplier( FormattedSupplier supplier )
    {
      AccountingService.DeleteSupplier( supplier.SupplierID );
      // Refreshes with the criteria and page stored by the last FindSuppliers call, so nothing
      // reloads if FindSuppliers was never called.
      ReloadData();
    }

    public void ReloadData()
    {
      if ( _criteria != null )
      {
        this.ExecuteAsync( delegate
                           {
                             // Each returned item is translated to a domain Supplier and wrapped,
                             // and the whole list goes into an ItemTrackingList.
                             suppliers =
                               new ItemTrackingList<FormattedSupplier>(
                                 AccountingService.FindSuppliersByCriteria( _criteria, _pageInfo ).Build(
                                   s => new FormattedSupplier( EntityTranslatorService.Translate<LANBEREX.Infrastructure.Domain.Supplier>( s ) ) ) );
                           },
                           delegate
                           {
                             View.OnUpdateView( suppliers );
                           },
                           null
        );
      }
    }

    public void LoadExtensionColumnValues( IList<FormattedSupplier> suppliers,
                                           IList<ExtensionColumnInfo> columns )
    {
      IDictionary<FormattedSupplier, ConcurrentDictionary<string, object>> allExtensionValues = null;
      // With no columns, no event is fired and the view's extension-value update is never called.
      if ( columns.Count == 0 )
      {
        return;
      }

      this.ExecuteAsync( delegate
                         {
                           var args = new ItemListExtensionValuesEventArgs( "SupplierList", suppliers.ToList(), columns );
                           // Values are read from args as soon as Fire returns, so only values
                           // that subscribers place in args during the call are seen.
                           WorkItem.EventTopics["ItemListExtensionValuesRequested"].Fire( this,
                                                                                          args,
                                                                                          null,
                                                                                          PublicationScope
                                                                                            .Global );

                           var extensionValuesDictionary = new Dictionary<FormattedSupplier, ConcurrentDictionary<string, object>>();
                           // Iterates the parameter, not the field of the same name. For example,
                           // 3 suppliers and 2 columns give 3 entries of 2 values each, keyed by
                           // FieldID, and a repeated FieldID keeps the last value.
                           foreach ( FormattedSupplier formattedSupplier in suppliers )
                           {
                             var suppliersDictionary = new ConcurrentDictionary<string, object>();
                             extensionValuesDictionary[formattedSupplier] = suppliersDictionary;

                             foreach ( ExtensionColumnInfo extensionColumnInfo in columns )
                             {
                               suppliersDictionary[extensionColumnInfo.FieldID] = args.GetValue(formattedSupplier, extensionColumnInfo.FieldID);
                             }
                           }
                           allExtensionValues = extensionValuesDictionary;
                         },
                         delegate
                         {
                           View.OnUpdateExtensionColumnValues( allExtensionValues );
                         }
      );
    }
  }
}

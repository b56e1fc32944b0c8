/*
 * Lets a grid column or button editor pick a FormattedSupplier, either from typed search text or
 * through a SupplierListView that is created on first use. OnParseEditValue runs a quick search on
 * typed text through the injected accounting service. One match becomes the value, several open
 * the selector prefilled with them, and no match raises a FormatException. Items are identified by
 * their SupplierID.
 */
using System;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Library;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using LANBEREX.WebService.ServiceContracts;
using Microsoft.Practices.CompositeUI;
using LANBEREX.Infrastructure.Interface.Services;
using System.Windows.Forms;

namespace LANBEREX.SmartClient.Accounting.Views
{
  /// <summary>
  /// The class provides methods for binding a GridColumn to the supplier selector control.
  /// The control launches the a view for selecting suppliers.
  /// </summary>
  public class SupplierSelector : ItemSelector<FormattedSupplier>
  {
    private SupplierListView selectorView;

    public SupplierSelector( GridColumn gridColumn )
      : base( gridColumn )
    {
      // The column's editor is made read-only, so its cells can't take typed text.
      gridColumn.ColumnEdit.ReadOnly = true;
    }

    public SupplierSelector( RepositoryItemButtonEdit buttonEditor )
      : base( buttonEditor )
    {
    }

    public SupplierSelector( ButtonEdit buttonEdit )
      : base( buttonEdit )
    {
    }

    /// <summary>
    /// CompositeUI injects both services through ServiceDependency, and only OnParseEditValue uses
    /// them.
    /// </summary>
    [ServiceDependency]
    public IAccountingService AccountingService { get; set; }

    [ServiceDependency]
    public IEntityTranslatorService EntityTranslatorService { get; set; }

    protected override IItemListView CreateItemListView()
    {
      // The view is created once and reused on later calls. It starts with no default data, allows
      // multi-selection and is sized 200 by 200.
      if ( selectorView == null )
      {
        selectorView = WorkItem.SmartParts.AddNew<SupplierListView>();
        selectorView.LoadDefaultData = false;
        selectorView.ListViewMode = Infrastructure.Interface.Constants.ListViewModes.MultiSelect;
        selectorView.Size = new System.Drawing.Size( 200, 200 );
      }

      return selectorView;
    }

    protected override string ItemSelectorTitle
    {
      get { return "Supplier Selector"; }
    }

    protected override void OnParseEditValue( ConvertEditValueEventArgs e )
    {
      // Null and empty text both clear the value, while a value of any other non-string type is
      // left unhandled.
      if ( e.Value == null )
      {
        e.Value = null;
        e.Handled = true;
        return;
      }
      if ( e.Value is string )
      {
        if ( String.IsNullOrEmpty( (string)e.Value ) )
        {
          e.Value = null;
          e.Handled = true;
          return;
        }

        IPagedList<FormattedSupplier> suppliers;
        // Only the PageInfo(0, 200) page of results is searched, and any failure in the call is
        // rethrown as a FormatException.
        try
        {
          suppliers =
            AccountingService.FindSuppliersByCriteria( new SupplierSearchCriteria() { QuickSearchText = (string)e.Value },
                                                   new PageInfo( 0, 200 ) ).Build(
                                                     ea =>
                                                     new FormattedSupplier(
                                                       EntityTranslatorService.Translate<LANBEREX.Infrastructure.Domain.Supplier>(
                                                         ea ) )
                                                       );
        }
        catch
        {
          throw new FormatException( "Cannot find a supplier with the given search criteria." );
        }

        // For example, text matching exactly one supplier sets that supplier as the edit value.
        // Text matching three shows the selector filled with those three and still throws, so the
        // typed text is rejected.
        if ( suppliers != null && suppliers.Count == 1 )
        {
          e.Value = suppliers[0];
          e.Handled = true;
        }
        else if ( suppliers.Count > 0 )
        {
          Show();
          selectorView.OnUpdateView( suppliers );
          selectorView.Focus();
          throw new FormatException( "Found multiple suppliers matching the given search criteria." );
        }
        else
        {
          throw new FormatException( "Cannot find a supplier with the given search criteria." );
        }
      }
    }

    public override object GetKey( FormattedSupplier item )
    {
      return item.SupplierID;
    }
  }
}

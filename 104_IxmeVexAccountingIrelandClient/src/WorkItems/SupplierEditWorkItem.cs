/*
 * Overrides the base supplier edit work item so the edit view it creates is IESupplierEditView,
 * added through SmartParts.
 */
using LANBEREX.SmartClient.BusinessCore.Views;
using Microsoft.Practices.CompositeUI.Collections;

namespace IxmeVex.Accounting.Ireland.Client.WorkItems
{
	public class SupplierEditWorkItem : LANBEREX.SmartClient.Accounting.WorkItems.SupplierEditWorkItem
	{
		protected override IEntityEditView CreateEntityEditView()
		{
			return SmartParts.AddNew<Views.IESupplierEditView>();
		}
	}
}

/*
 * Edits a supplier on top of the inherited entity editor, with a supplier presenter created and
 * linked when it is injected. Editing asks the presenter to load the supplier, and then loads that
 * supplier's entity into the inherited editor. The presenter hands data back through UpdateView,
 * OnUpdateData and OnUpdateHistory, which only store it in fields. When the inherited editor
 * commits the entity, the stored supplier is committed next.
 */
using System.Collections.Generic;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Views;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;

namespace LANBEREX.SmartClient.Accounting.Views
{
    /// <summary>
    /// The supplier editor (written from its work item and presenter): the entity editor of the
    /// supplier's entity. Saving saves the entity, then the supplier.
    /// </summary>
    [SmartPart]
    public class SupplierEditView : EntityEditView, ISupplierEditView
    {
        private SupplierEditViewPresenter supplierPresenter;
        private FormattedSupplier formattedSupplier;
        private List<TaxCodeDefinition> taxCodes;
        private IList<SupplierDetailHistory> history;

        [CreateNew]
        public SupplierEditViewPresenter SupplierEditViewPresenter
        {
            set
            {
                supplierPresenter = value;
                supplierPresenter.View = this;
            }
        }

        /// <summary>
        /// The entity is committed by the base class before the supplier, so the supplier is saved
        /// only after its entity.
        /// </summary>
        protected override void OnEntityCommitted(FormattedEntity entity)
        {
            base.OnEntityCommitted(entity);
            supplierPresenter.Commit(formattedSupplier);
        }

        public void CreateSupplier()
        {
            CreateEntity();
        }

        public void EditSupplier(long supplierId)
        {
            // formattedSupplier is set only by UpdateView or OnUpdateData, so LoadSupplier must
            // have called one of them before the next line reads its Entity.
            supplierPresenter.LoadSupplier(supplierId);
            LoadEntity(formattedSupplier.Entity);
        }

        public void ViewSupplier(long supplierId)
        {
            EditSupplier(supplierId);
            // Viewing is editing with the whole control disabled, so the same data is shown but
            // cannot be changed.
            Enabled = false;
        }

        public void UpdateView(FormattedSupplier supplier)
        {
            formattedSupplier = supplier;
        }

        public void OnUpdateData(FormattedSupplier supplier, List<TaxCodeDefinition> taxCodes)
        {
            formattedSupplier = supplier;
            this.taxCodes = taxCodes;
        }

        public void OnUpdateHistory(IList<SupplierDetailHistory> history)
        {
            this.history = history;
        }
    }
}

/*
 * Holds one current supplier for the supplier edit view and loads, builds or saves it.
 * Entity-selection events go to LoadSupplier when a supplier exists for that entity, or to
 * CreateSupplier when none does. Both replace the supplier field, push it to the view and fire a
 * changed event to descendant work items. Commit saves the supplier, replaces the field with the
 * saved result and builds a history record. That record's activity text comes from
 * DetailedCompare, which diffs only the tracked properties. OnEntityCommitted and Commit read the
 * supplier field, so a load or create must run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Services;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.SmartClient.Infrastructure.Module;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using System.Reflection;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Interface;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;

namespace LANBEREX.SmartClient.Accounting.Views
{
    /// <summary>
    /// Presenter for the supplier edit view
    /// </summary>
    public class SupplierEditViewPresenter : BaseAccountingPresenter<ISupplierEditView>
    {
        /// <summary>
        /// The current supplier shared by every method. It is null until LoadSupplier or
        /// CreateSupplier runs, and Commit replaces it with the saved copy.
        /// </summary>
        private FormattedSupplier supplier;

        /// <summary>
        /// Keys are FormattedSupplier property names and values are display labels. DetailedCompare
        /// uses the keys to choose which properties to diff, and the labels become the names shown
        /// in activity lines.
        /// </summary>
        private Dictionary<string, string> PropertiesToCheck = new Dictionary<string, string>()
        {
            { nameof(FormattedSupplier.Reference), "Supplier Reference" },
            { nameof(FormattedSupplier.AccountName), "Account Name" },
            { nameof(FormattedSupplier.FinancialInstitution), "Financial Institution" },
            { nameof(FormattedSupplier.BSBCode), "BSB" },
            { nameof(FormattedSupplier.AccountNumber), "Account Number" },
            { nameof(FormattedSupplier.PreferredPaymentMethod), "Payment Method" },
            { nameof(FormattedSupplier.DefaultTaxCode), "Tax Code" },
            { nameof(FormattedSupplier.Notes), "Notes" }
        };

        /// <summary>
        /// On view ready event
        /// </summary>
        public override void OnViewReady()
        {
            base.OnViewReady();
        }

        /// <summary>
        /// Load supplier from a supplier id
        /// </summary>
        /// <param name="supplierId"></param>
        public void LoadSupplier(long supplierId)
        {
            // Fetches by id, translates the result to a Supplier and wraps it. The recently-used
            // entry is keyed by the supplier's SupplierID. Here the changed event fires before the
            // view updates, while CreateSupplier updates the view first.
            var result = AccountingService.GetSupplier(supplierId);
            supplier = new FormattedSupplier(EntityTranslatorService.Translate<Supplier>(result));
            SmartClientService.RecordRecentlyUsed(result, sp => sp.Supplier.SupplierID);
            NotifySupplierChanged();
            View.UpdateView(supplier);
        }

        /// <summary>
        /// create a supplier from an entity
        /// </summary>
        /// <param name="entity"></param>
        public void CreateSupplier(Entity entity)
        {
            // Searches by the entity's id with a default PageInfo, translating and wrapping each
            // match. The first match is reused and is not recorded as recently used.
            var result = AccountingService.FindSuppliersByCriteria(new SupplierSearchCriteria { EntityID = entity.EntityID }, new PageInfo()).Select(sa => new FormattedSupplier(EntityTranslatorService.Translate<Supplier>(sa))).ToArray();
            if (result.Length != 0)
            {
                supplier = result.FirstOrDefault();
            }
            else
            {
                // SupplierID is not set here, so Commit's SupplierID <= 0 test decides whether
                // this counts as new.
                supplier = new FormattedSupplier(new Supplier { Entity = entity });
            }

            View.UpdateView(supplier);
            NotifySupplierChanged();
        }

        /// <summary>
        /// event subscription
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [EventSubscription("BusinessCore.EntityEditEntitySelected")]
        public void OnEntityEditEntitySelected(object sender, EventArgs<FormattedEntity> e)
        {
            var entt = e.Data;
            //if the entity hasn't changed, don't do anything
            if (supplier != null && entt != null && supplier.EntityID == entt.EntityID)
            {
                return;
            }

            Supplier[] result = null;
            // An EntityID of 0 skips the search, so result stays null and a fresh supplier is
            // built from entt.Inner.
            if (entt.EntityID != 0)
            {
                var searchCriteria = new SupplierSearchCriteria { EntityID = entt.EntityID };
                result = AccountingService.FindSuppliersByCriteria(searchCriteria, new PageInfo()).Select(ag => EntityTranslatorService.Translate<Supplier>(ag)).ToArray();
            }
            if (result == null || result.Length == 0)
            {
                CreateSupplier(entt.Inner);
            }
            else
            {
                // Reloads the first match by id through LoadSupplier, so that path also records it
                // as recently used.
                LoadSupplier(result.FirstOrDefault().SupplierID);
            }
        }
        /// <summary>
        /// event subscription
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [EventSubscription("BusinessCore.EntityEditEntityCommitted")]
        public void OnEntityCommitted(object sender, EventArgs<FormattedEntity> e)
        {
            // Swaps in the committed entity on the current supplier, which must already be set.
            supplier.Entity = e.Data;
        }

        /// <summary>
        /// Commit the current supplier
        /// </summary>
        /// <param name="originalSupplier">original supplier to compare and create activity notes</param>
        public void Commit(FormattedSupplier originalSupplier)
        {
            // Both lookups are fetched before saving and passed to DetailedCompare, so payment
            // method and tax code ids are shown as names in the activity text.
            var taxCodes = AccountingService.FindTaxCodeDefinitions();
            var paymentMethods = AccountingService.FindPaymentMethods();
            // Captured before SaveSupplier because the next lines replace supplier with the saved
            // result.
            var newSupplier = supplier.Inner.SupplierID <= 0;
            var result = AccountingService.SaveSupplier(supplier.Inner);
            supplier = new FormattedSupplier(EntityTranslatorService.Translate<Supplier>(result));

            var supplierHistory = new SupplierDetailHistory();
            supplierHistory.SupplierID = supplier.SupplierID;
            supplierHistory.LastUpdatedBy = supplier.LastUpdatedBy;
            supplierHistory.Notes = supplier.Notes;
            supplierHistory.CreatedBy = supplier.Inner.CreatedBy;

            if (originalSupplier != null)
            {
                // Each variance becomes "Label: old >> new". When the old value is blank the arrow
                // is dropped, so BSB going from null to "123" gives "BSB: 123".
                var activityString = DetailedCompare(originalSupplier, supplier, taxCodes, paymentMethods, PropertiesToCheck).Select(ag => $"{ag.Prop}: {ag.valA}{(string.IsNullOrWhiteSpace(ag.valA?.ToString()) ? string.Empty : " >> ")}{ag.valB}").ToArray();
                supplierHistory.Activity = string.Join(Environment.NewLine, activityString);
                // With no differences, string.Join of an empty array yields "", so no timestamp or
                // action type is set.
                if (supplierHistory.Activity != "")
                {
                    supplierHistory.LastUpdatedOn = DateTime.Now;
                    supplierHistory.ActionType = "Modified";
                }
            }
            else
            {
                // Without an original, only a new supplier gets a Created activity; the date uses
                // the short "d" format. An existing supplier saved without an original leaves
                // Activity unset.
                if (newSupplier)
                {
                    supplierHistory.CreatedOn = DateTime.Now;
                    supplierHistory.Activity = $"Created Date: {supplierHistory.CreatedOn:d}";
                    supplierHistory.ActionType = "Created";
                }
            }

            View.UpdateView(supplier);
            NotifySupplierCommitted();
        }
        /// <summary>
        /// notify supplier committed
        /// </summary>
        private void NotifySupplierCommitted()
        {
            // The committed event is published at WorkItem scope, while the changed event below
            // goes to Descendants.
            WorkItem.EventTopics["Accounting.SupplierEditSupplierCommitted"].Fire(
                this,
                new EventArgs<FormattedSupplier>(supplier),
                WorkItem,
                PublicationScope.WorkItem);
        }

        /// <summary>
        /// notify supplier changed
        /// </summary>
        private void NotifySupplierChanged()
        {
            WorkItem.EventTopics["Accounting.SupplierEditSupplierChanged"].Fire(
                this,
                new EventArgs<FormattedSupplier>(supplier),
                WorkItem,
                PublicationScope.Descendants);
        }

        /// <summary>
        /// compare the values and return differences to be used in activity string
        /// </summary>
        /// <param name="compareValue1"></param>
        /// <param name="compareValue2"></param>
        /// <param name="Properties"></param>
        /// <returns></returns>
        private List<Variance> DetailedCompare(FormattedSupplier compareValue1, FormattedSupplier compareValue2, TaxCodeDefinition[] taxCodes, IList<PaymentMethod> paymentMethods, Dictionary<string, string> Properties = null)
        {
            // Properties come from compareValue1's runtime type, and each PropertyInfo also reads
            // compareValue2, so both should be FormattedSupplier instances.
            var obj1Props = compareValue1.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.FlattenHierarchy).ToArray();

            // The returned list is ordered by Prop, which by then holds the display label, so
            // "Account Name" sorts before "BSB".
            var variances = new List<Variance>();

            foreach (var p1 in obj1Props)
            {
                // if properties is null then we check all, but we also use this as a filter of what properties we want to track.
                if (Properties == null || Properties.ContainsKey(p1.Name))
                {
                    var newVariance = new Variance();
                    newVariance.Prop = p1.Name;
                    newVariance.valA = p1.GetValue(compareValue1);
                    newVariance.valB = p1.GetValue(compareValue2);
                    if (p1.Name == nameof(FormattedSupplier.PreferredPaymentMethod))
                    {
                        if (newVariance.valA != null)
                        {
                            var paymentMethodID = Convert.ToInt32(newVariance.valA);
                            // The stored value is converted to an int and replaced by the method's
                            // name. An id with no match gives null, and SingleOrDefault allows at
                            // most one method per id.
                            newVariance.valA = paymentMethods.Where(p => p.PaymentMethodID == paymentMethodID)?.SingleOrDefault()?.PaymentMethodName;
                        }
                        if (newVariance.valB != null)
                        {
                            var paymentMethodID = Convert.ToInt32(newVariance.valB);
                            newVariance.valB = paymentMethods.Where(p => p.PaymentMethodID == paymentMethodID)?.SingleOrDefault()?.PaymentMethodName;

                        }
                    }
                    else if (p1.Name == nameof(FormattedSupplier.DefaultTaxCode))
                    {
                        if (newVariance.valA != null)
                        {
                            var taxCodeID = Convert.ToInt32(newVariance.valA);
                            // Tax codes map id to CodeName in the same way, but FirstOrDefault
                            // takes the first match when ids repeat.
                            newVariance.valA = taxCodes.Where(t => t.TaxCodeDefinitionID == taxCodeID).Select(t => t.CodeName).FirstOrDefault();
                        }
                        if (newVariance.valB != null)
                        {
                            var taxCodeID = Convert.ToInt32(newVariance.valB);
                            newVariance.valB = taxCodes.Where(t => t.TaxCodeDefinitionID == taxCodeID).Select(t => t.CodeName).FirstOrDefault();

                        }
                    }

                    // The comparison runs after ids are mapped to names. object.Equals compares
                    // boxed values by value and treats two nulls as equal.
                    if (!object.Equals(newVariance.valA, newVariance.valB))
                    {
                        // Finally if we're tracking this prop
                        if (Properties != null)
                        {
                            // The label replaces the property name only for properties that differ
                            // and are kept.
                            newVariance.Prop = Properties[p1.Name];
                        }

                        variances.Add(newVariance);
                    }
                }
            }
            // sort by prop name
            return variances.OrderBy(v => v.Prop).ToList();

        }
    }

    /// <summary>
    /// One changed property: Prop is the display label (or the property name when no filter is
    /// given), valA the original value and valB the saved value.
    /// </summary>
    internal class Variance
    {
        public string Prop { get; set; }
        public object valA { get; set; }
        public object valB { get; set; }

    }
}

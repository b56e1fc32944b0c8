/*
 * Contact details page of the entity editor, loaded with an entity and committable through
 * IEntityEditPageView. One UpdateLookUp overload feeds address, contact and country lookups, and
 * the other feeds association types. One UpdateView overload feeds addresses, contacts and payment
 * methods, and the other feeds an entity with its associations, with the same signatures
 * IEntityAssociatesView uses.
 */
using System.Collections.Generic;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.BusinessCore.Interface.BusinessEntities;

namespace LANBEREX.SmartClient.BusinessCore.Views
{
    public interface IEntityContactDetailsView : IEntityEditPageView
    {
        void UpdateLookUp(IList<TypedPropertyValue<string>> addressTypes, IList<TypedPropertyValue<string>> contactTypes, IList<LocationCountry> countryStates);

        void UpdateLookUp(IList<DirectedAssociationType> associationTypes);

        void UpdateView(ItemTrackingList<FormattedAddress> addresses, ItemTrackingList<FormattedContact> contacts, IList<UIPaymentMethod> paymentMethods);
        void UpdateView(FormattedEntity entity, ItemTrackingList<FormattedEntityAssociation> associations, IList<FormattedEntity> associates);

        /// <summary>
        /// These two flags switch the association editor and the bank details sections on or off.
        /// </summary>
        bool ShowAssociationEditor { get; set; }
        bool ShowEntityBankDetails { get; set; }

    }
}

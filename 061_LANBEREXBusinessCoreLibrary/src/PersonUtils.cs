/*
 * Resolves display text for people and entities: a name taken from the caller or looked up by
 * entity ID, and an address laid out by resource format strings in multiline or single-line form.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.WebService.ServiceContracts.Exceptions;
using LANBEREX.Accounting.Interface.Exceptions;
using SelbeRa.BusinessCore.Resources;

namespace LANBEREX.BusinessCore.Library
{
    public static class PersonUtils
    {
        public static string GetEntityName(long? entityId, EvlaLinDataContext db, string specifiedName)
        {
            // A non-blank name from the caller skips the database lookup; with neither a name nor
            // an ID, an AccountingFault is thrown.
            if (!string.IsNullOrWhiteSpace(specifiedName))
                return specifiedName;
            else if (entityId.HasValue)
            {
                // SingleOrDefault throws if several entities share the ID and returns null if none
                // does, which becomes a MissingDataFault.
                var e = db.Entities.SingleOrDefault(e1 => e1.EntityID == entityId.Value);

                if (e == null)
                    throw FaultUtils.CreateFaultException(new MissingDataFault("Entity " + entityId.Value + " not found"));

                return e.FullName;
            }
            else throw FaultUtils.CreateFaultException(new AccountingFault(AccountingErrorCode.NeitherIDNorNameSpecifiedForEntity));
        }

        public static string GetMultilineAddress(Address a)
        {
            if (a == null)
                return null;

            // Each part is stripped of surrounding commas, spaces and line breaks; a null
            // AddressLine becomes empty, and other null parts are rendered empty by string.Format.
            return string.Format(UIResources.MultilineAddressFormat,
                (a.AddressLine ?? "").Trim(',', ' ', '\r', '\n'),
                a.Suburb?.Trim(',', ' ', '\r', '\n'),
                a.State?.Trim(',', ' ', '\r', '\n'),
                a.PostCode?.Trim(',', ' ', '\r', '\n'),
                a.Country?.Trim(',', ' ', '\r', '\n'));
        }

        public static string GetSingleLineAddress(Address a)
        {
            if (a == null)
                return null;

            // Line breaks inside AddressLine become ", ", with "\r\n" replaced first so it yields
            // one separator: "1 Main St\r\nUnit 2" becomes "1 Main St, Unit 2".
            return string.Format(UIResources.SingleLineAddressFormat,
                (a.AddressLine ?? "").Replace("\r\n", ", ").Replace("\r", ", ").Replace("\n", ", ").Trim(',', ' ', '\r', '\n'),
                a.Suburb?.Trim(',', ' ', '\r', '\n'),
                a.State?.Trim(',', ' ', '\r', '\n'),
                a.PostCode?.Trim(',', ' ', '\r', '\n'),
                a.Country?.Trim(',', ' ', '\r', '\n'));
        }

    }
}

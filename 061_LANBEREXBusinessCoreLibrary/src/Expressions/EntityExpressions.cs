/*
 * Supplies expression trees for searching and formatting entities, addresses and contacts. The
 * search predicates split text on spaces and chain one clause per keyword through
 * PredicateBuilder, and the projections turn an entity or address into display text. Entity search
 * requires every keyword to match some name field, while address and contact search accept any
 * keyword. The formatting expressions map a null input to an empty string or null instead of
 * failing.
 */
using System;
using System.Linq;
using System.Linq.Expressions;

using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Library;
using LANBEREX.WebService.ServiceContracts.DataTypes;

namespace LANBEREX.BusinessCore.Library.Expressions
{
    public static class EntityExpressions
    {
        /// <summary>
        /// Match a keyword against a Client or Entity
        /// </summary>
        /// <param name="keywords"></param>
        /// <returns></returns>
        public static Expression<Func<Entity, bool>> QuickSearchMatch(string keywords)
        {
            // Splitting on single spaces means two adjacent spaces produce an empty keyword, which
            // Contains matches in every non-null field.
            return QuickSearchMatch(keywords.Split(' '));
        }

        /// <summary>
        /// Match a keyword against a Client or Entity
        /// </summary>
        /// <param name="keywords"></param>
        /// <returns></returns>
        public static Expression<Func<Entity, bool>> QuickSearchMatch(string[] keywords)
        {
            // Starts from an always-true predicate so each keyword's clause is joined with And; an
            // empty keyword array leaves a predicate that matches every entity.
            var query = PredicateBuilder.True<Entity>();
            foreach (var kw in keywords)
            {
                // OrganisationNumber matches only as a prefix, while the other fields match the
                // keyword anywhere; the null checks keep each field test from failing on a missing
                // value.
                query = query.And(e => (e.FirstName != null && e.FirstName.Contains(kw)) || (e.LastName != null && e.LastName.Contains(kw)) || (e.MiddleName != null && e.MiddleName.Contains(kw)) || (e.OrganisationName != null && e.OrganisationName.Contains(kw)) || (e.OrganisationNumber != null && e.OrganisationNumber.StartsWith(kw)) || (e.PreferredName != null && e.PreferredName.Contains(kw)));
            }

            return query;
        }

        /// <summary>
        /// Formats the full name of the entity.
        /// </summary>
        /// <returns></returns>
        public static Expression<Func<Entity, string>> CalculateEntityFullName()
        {
            // PreferredName wins, then OrganisationName, then first, middle and last names, where
            // a middle name adds its own trailing space. For example, FirstName "Ann", MiddleName
            // null and LastName "Lee" give "Ann Lee", while a null FirstName gives " Lee", which
            // Trim turns into "Lee".
            Expression<Func<Entity, string>> fullNameExpr = (entity => entity == null ? "" : (((entity.PreferredName == null || entity.PreferredName == "") ? ((entity.OrganisationName == null || entity.OrganisationName == "") ? (entity.FirstName + " " + (entity.MiddleName == null || entity.MiddleName == "" ? "" : (entity.MiddleName + " ")) + entity.LastName) : entity.OrganisationName) : entity.PreferredName)).Trim());
            return fullNameExpr;
        }


        [Obsolete("Use the FullName column on the Entity instead")]
        public static Expression<Func<Entity, string>> EntityFullName()
        {
            Expression<Func<Entity, string>> fullNameExpr = (entity => entity == null ? "" : entity.FullName);
            return fullNameExpr;
        }

        [Obsolete("Use the SortName column on the Entity instead")]
        public static Expression<Func<Entity, string>> EntitySortName()
        {
            Expression<Func<Entity, string>> sortNameExpr = (entity => entity == null ? "" : entity.SortName);
            return sortNameExpr;
        }

        /// <summary>
        /// Formats the address.
        /// </summary>
        /// <returns></returns>
        public static Expression<Func<Address, string>> FormatAddress()
        {
            // A null address yields null; otherwise lines are joined with Environment.NewLine, and
            // Trim drops leading or trailing whitespace, such as the final newline when Country is
            // empty.
            Expression<Func<Address, string>> formatAddrExpr = 
                (addr => addr == null ? null : (addr.AddressLine + Environment.NewLine + addr.Suburb + ", " + addr.State + " " + addr.PostCode + Environment.NewLine + addr.Country).Trim());
            return formatAddrExpr;
        }

        /// <summary>
        /// Matches a string against the keywords.
        /// </summary>
        /// <param name="keywords">The keywords.</param>
        /// <returns></returns>
        public static Expression<Func<string, bool>> MatchesKeywords(string keywords)
        {
            Expression<Func<string, bool>> queryAnd = PredicateBuilder.True<string>();
            var keywordlist = keywords.Split(' ');
            // Array Contains tests equality, so the string must equal one whole keyword rather
            // than contain it.
            queryAnd = queryAnd.And(s => keywordlist.Contains(s));

            return queryAnd;            
        }

        /// <summary>
        /// Match against all address fields
        /// </summary>
        /// <param name="keywords"></param>
        /// <returns></returns>
        public static Expression<Func<Address, bool>> MatchAddress(string keywords)
        {
            var kwlist = keywords.Split(' ');
            // Starts from an always-false predicate and Or-joins one clause per keyword, so an
            // address matches when any keyword appears in its line, suburb, country or state;
            // PostCode is not searched.
            var addressQuery = PredicateBuilder.False<Address>();
            foreach (var kw1 in kwlist)
            {
                var kw = kw1;
                addressQuery = addressQuery.Or(e => (e.AddressLine != null && e.AddressLine.Contains(kw)) || (e.Suburb != null && e.Suburb.Contains(kw)) || (e.Country != null && e.Country.Contains(kw)) || (e.State != null && e.State.Contains(kw)));
            }
            return addressQuery;
        }
        /// <summary>
        /// Match against all contact fields
        /// </summary>
        /// <param name="keywords"></param>
        /// <returns></returns>
        public static Expression<Func<Contact, bool>> MatchContact(string keywords)
        {
            var kwlist = keywords.Split(' ');
            Expression<Func<Contact, bool>> addressQuery = PredicateBuilder.False<Contact>();
            foreach (var kw1 in kwlist)
            {
                var kw = kw1;
                // A contact matches when its Value contains any one of the keywords.
                addressQuery = addressQuery.Or(e => (e.Value != null && e.Value.Contains(kw)));
            }
            return addressQuery;
        }
    }

}

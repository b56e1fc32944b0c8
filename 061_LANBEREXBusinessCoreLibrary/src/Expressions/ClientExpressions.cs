/*
 * Builds LINQ expression trees that, for a Client, pick one related employee or associate by
 * association type and project a single value from it, such as a name, an entity or an ID. Each
 * method is a small factory whose result can be embedded in a larger query.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using Client = LANBEREX.Infrastructure.Domain.Client;

namespace LANBEREX.BusinessCore.Library.Expressions
{
	/// <summary>
	/// Provides linq expressions for Client queries
	/// </summary>
	public class ClientExpressions
	{
        public static Expression<Func<Client, string>> AssociatedEmployee(long associationTypeId)
        {
            // Filters EmployeeClients by the given type and returns the employee's SortName from
            // the first match, or null when none match; there is no ordering, so which match comes
            // first depends on the collection or query order.
            return cl => cl.EmployeeClients.Where(em => em.AssociationTypeID == associationTypeId).Select(em => em.Employee.Entity.SortName).FirstOrDefault();
        }

        public static Expression<Func<Client, Entity>> ClientAssociate(long associationTypeId)
        {
            return c => c.ClientAssociates.Where(em => em.AssociationTypeID == associationTypeId).Select(em => em.Entity).FirstOrDefault();
        }

        public static Expression<Func<Client, string>> ClientAssociateName(long associationTypeId)
        {
            return c => c.ClientAssociates.Where(em => em.AssociationTypeID == associationTypeId).Select(em => em.Entity.FullName).FirstOrDefault();
        }

        public static Expression<Func<Client, long?>> ClientAssociateID(long associationTypeId)
        {
            return c => c.ClientAssociates.Where(em => em.AssociationTypeID == associationTypeId).Select(em => em.EntityID).FirstOrDefault();
        }

        public static Expression<Func<Client, long?>> AssociatedEmployeeID(long associationTypeId)
        {
            return cl => cl.EmployeeClients.Where(em => em.AssociationTypeID == associationTypeId).Select(em => em.EmployeeID).FirstOrDefault();
        }
	}
}

/*
 * Builds LINQ expression trees over Matter that a query provider can translate, rather than
 * compiled delegates. Each selector looks through one of a matter's child collections (property
 * values, employee links or associate links), filters by a property id or name or by an
 * association type, projects one column and takes the first match, so a matter with no match
 * yields null. The property predicate instead tests whether any property value matches a name and
 * a prefix.
 */
using LANBEREX.Infrastructure.Domain;
using LANBEREX.BusinessCore.Interface.Constants;
using LANBEREX.Infrastructure.Library;
using System;
using System.Linq;
using System.Linq.Expressions;

namespace LANBEREX.BusinessCore.Library.Expressions
{
    /// <summary>
    /// This class contains lambda expressions necessary for matter selection queries
    /// </summary>
    public class MatterExpressions
    {
        /// <summary>
        /// Reads the string value of the property whose id is MatterPropertyID.MatterCategories; no
        /// ordering is applied, so if a matter has several such rows the one returned depends on
        /// the order the source yields.
        /// </summary>
        public static Expression<Func<Matter, string>> MatterCategory()
        {
            return m => m.MatterPropertyValues.Where(mpv => mpv.PropertyID == MatterPropertyID.MatterCategories).Select(mpv => mpv.PropertyValue.StringValue).FirstOrDefault();
        }

        /// <summary>
        /// Picks the value column from the type argument: string reads StringValue, decimal?
        /// DecimalValue, DateTime? DateTimeValue, long? IntegerValue and bool? BooleanValue. Any
        /// other T, such as int or non-nullable decimal, reaches the final throw. propertyId is
        /// captured by the lambda, so it becomes part of the returned tree.
        /// </summary>
        public static Expression<Func<Matter, T>> PropertyValue<T>(long propertyId)
        {
            if (typeof(T) == typeof(string))
            {
                Expression<Func<Matter, string>> expression = m => m.MatterPropertyValues.Where(mpv => mpv.PropertyID == propertyId).Select(mpv => mpv.PropertyValue.StringValue).FirstOrDefault();
                // The compiler cannot convert Expression<Func<Matter, string>> to
                // Expression<Func<Matter, T>> directly, so the cast goes through object; it
                // succeeds at run time because this branch is reached only when T is string. The
                // branches below use the same pattern.
                return (Expression<Func<Matter, T>>)(object)expression.Expand();
            }
            else if (typeof(T) == typeof(decimal?))
            {
                Expression<Func<Matter, decimal?>> expression = m => m.MatterPropertyValues.Where(mpv => mpv.PropertyID == propertyId).Select(mpv => mpv.PropertyValue.DecimalValue).FirstOrDefault();
                return (Expression<Func<Matter, T>>)(object)expression.Expand();
            }
            else if (typeof(T) == typeof(DateTime?))
            {
                Expression<Func<Matter, DateTime?>> expression = m => m.MatterPropertyValues.Where(mpv => mpv.PropertyID == propertyId).Select(mpv => mpv.PropertyValue.DateTimeValue).FirstOrDefault();
                return (Expression<Func<Matter, T>>)(object)expression.Expand();
            }
            else if (typeof(long?).IsAssignableFrom(typeof(T)))
            {
                Expression<Func<Matter, long?>> expression = m => m.MatterPropertyValues.Where(mpv => mpv.PropertyID == propertyId).Select(mpv => mpv.PropertyValue.IntegerValue).FirstOrDefault();
                return (Expression<Func<Matter, T>>)(object)expression.Expand();
            }
            else if (typeof(T) == typeof(bool?))
            {
                Expression<Func<Matter, bool?>> expression = m => m.MatterPropertyValues.Where(mpv => mpv.PropertyID == propertyId).Select(mpv => mpv.PropertyValue.BooleanValue).FirstOrDefault();
                return (Expression<Func<Matter, T>>)(object)expression.Expand();
            }
            else
            {
                throw new ArgumentOutOfRangeException("Type parameter T is not supported");
            }
        }

        /// <summary>
        /// Same type dispatch as the id overload, but the property is reached through its Property
        /// navigation and matched by PropertyName. If several rows share the name, the first one in
        /// source order wins.
        /// </summary>
        public static Expression<Func<Matter, T>> PropertyValue<T>(string propertyName)
        {
            if (typeof(T) == typeof(string))
            {
                Expression<Func<Matter, string>> expression = m => m.MatterPropertyValues.Where(mpv => mpv.Property.PropertyName == propertyName).Select(mpv => mpv.PropertyValue.StringValue).FirstOrDefault();
                return (Expression<Func<Matter, T>>)(object)expression.Expand();
            }
            else if (typeof(T) == typeof(decimal?))
            {
                Expression<Func<Matter, decimal?>> expression = m => m.MatterPropertyValues.Where(mpv => mpv.Property.PropertyName == propertyName).Select(mpv => mpv.PropertyValue.DecimalValue).FirstOrDefault();
                return (Expression<Func<Matter, T>>)(object)expression.Expand();
            }
            else if (typeof(T) == typeof(DateTime?))
            {
                Expression<Func<Matter, DateTime?>> expression = m => m.MatterPropertyValues.Where(mpv => mpv.Property.PropertyName == propertyName).Select(mpv => mpv.PropertyValue.DateTimeValue).FirstOrDefault();
                return (Expression<Func<Matter, T>>)(object)expression.Expand();
            }
            else if (typeof(long?).IsAssignableFrom(typeof(T)))
            {
                Expression<Func<Matter, long?>> expression = m => m.MatterPropertyValues.Where(mpv => mpv.Property.PropertyName == propertyName).Select(mpv => mpv.PropertyValue.IntegerValue).FirstOrDefault();
                return (Expression<Func<Matter, T>>)(object)expression.Expand();
            }
            else if (typeof(T) == typeof(bool?))
            {
                Expression<Func<Matter, bool?>> expression = m => m.MatterPropertyValues.Where(mpv => mpv.Property.PropertyName == propertyName).Select(mpv => mpv.PropertyValue.BooleanValue).FirstOrDefault();
                return (Expression<Func<Matter, T>>)(object)expression.Expand();
            }
            else
            {
                throw new ArgumentOutOfRangeException("Type parameter T is not supported");
            }
        }

        /// <summary>
        /// Starts from an always-true predicate and ANDs one condition onto it. The result is true
        /// exactly when the matter has at least one property value whose property name equals
        /// propertyCode and whose string value begins with criteriaText. For example, criteriaText
        /// "AB" matches a value "ABC" but not "XAB".
        /// </summary>
        public static Expression<Func<Matter, bool>> PropertyValuePredicate(string propertyCode, string criteriaText)
        {
            var predicate = PredicateBuilder.True<Matter>();
            predicate = predicate.And(m => m.MatterPropertyValues.Any(mpv => mpv.Property.PropertyName == propertyCode && mpv.PropertyValue.StringValue.StartsWith(criteriaText)));
            return predicate;
        }

        /// <summary>
        /// Returns the employee id of the first employee link whose association type is 13.
        /// ResponsiblePerson and ResponsiblePersonName filter on the same value, so all three read
        /// from the same link. A matter without such a link gives null.
        /// </summary>
        public static Expression<Func<Matter, long?>> ResponsiblePersonID()
        {
            return mt => mt.EmployeeMatters.Where(
                em => em.AssociationTypeID == 13L)
                .Select(em => em.EmployeeID).FirstOrDefault();
        }
        /// <summary>
        /// Projects the whole Employee entity of the first link with association type 15, the same
        /// filter ActingPersonID uses for the id.
        /// </summary>
        public static Expression<Func<Matter, Employee>> ActingPerson()
        {
            return mt => mt.EmployeeMatters.Where(
                em => em.AssociationTypeID == 15L)
                .Select(em => em.Employee).FirstOrDefault();
        }

        public static Expression<Func<Matter, Employee>> ResponsiblePerson()
        {
            return mt => mt.EmployeeMatters.Where(
                em => em.AssociationTypeID == 13L)
                .Select(em => em.Employee).FirstOrDefault();
        }
        /// <summary>
        /// Unlike the other fixed-type selectors, this one uses association type 16 and has no id
        /// or name counterpart in this class.
        /// </summary>
        public static Expression<Func<Matter, Employee>> AssistingPerson()
        {
            return mt => mt.EmployeeMatters.Where(
                em => em.AssociationTypeID == 16L)
                .Select(em => em.Employee).FirstOrDefault();
        }

        public static Expression<Func<Matter, long?>> ActingPersonID()
        {
            return mt => mt.EmployeeMatters.Where(
                em => em.AssociationTypeID == 15L)
                .Select(em => em.EmployeeID).FirstOrDefault();
        }

        /// <summary>
        /// Parameterized form of ResponsiblePersonID and ActingPersonID: passing 13 or 15 gives the
        /// same filter as those methods. The id is captured in the tree, so each call produces an
        /// independent expression.
        /// </summary>
        public static Expression<Func<Matter, long?>> AssociatedEmployeeID(long associationTypeId)
        {
            return mt => mt.EmployeeMatters.Where(
                em => em.AssociationTypeID == associationTypeId)
                .Select(em => em.EmployeeID).FirstOrDefault();
        }

        /// <summary>
        /// Follows Employee and then Entity to read SortName. The result is the first linked
        /// employee's sort name, or null when no link has the given type.
        /// </summary>
        public static Expression<Func<Matter, string>> AssociatedEmployeeName(long associationTypeId)
        {
            return m => m.EmployeeMatters.Where(
                em => em.AssociationTypeID == associationTypeId)
                .Select(em => em.Employee.Entity.SortName).FirstOrDefault();
        }

        /// <summary>
        /// Reads DepartmentName directly from the first matching employee, without going through
        /// Entity.
        /// </summary>
        public static Expression<Func<Matter, string>> AssociatedEmployeeDepartment(long associationTypeId)
        {
            return m => m.EmployeeMatters.Where(
                em => em.AssociationTypeID == associationTypeId)
                .Select(em => em.Employee.DepartmentName).FirstOrDefault();
        }

        public static Expression<Func<Matter, string>> ResponsiblePersonName()
        {
            return m => m.EmployeeMatters.Where(
                em => em.AssociationTypeID == 13L)
                .Select(em => em.Employee.Entity.SortName).FirstOrDefault();
        }

        /// <summary>
        /// Works on MatterAssociates instead of EmployeeMatters. The three associate selectors
        /// share this filter and differ only in projecting the Entity, its FullName or EntityID.
        /// </summary>
        public static Expression<Func<Matter, Entity>> MatterAssociate(long associationTypeId)
        {
            return m => m.MatterAssociates.Where(
                em => em.AssociationTypeID == associationTypeId)
                .Select(em => em.Entity).FirstOrDefault();
        }

        public static Expression<Func<Matter, string>> MatterAssociateName(long associationTypeId)
        {
            return m => m.MatterAssociates.Where(
                em => em.AssociationTypeID == associationTypeId)
                .Select(em => em.Entity.FullName).FirstOrDefault();
        }

        public static Expression<Func<Matter, long?>> MatterAssociateID(long associationTypeId)
        {
            return m => m.MatterAssociates.Where(
                em => em.AssociationTypeID == associationTypeId)
                .Select(em => em.EntityID).FirstOrDefault();
        }
    }
}

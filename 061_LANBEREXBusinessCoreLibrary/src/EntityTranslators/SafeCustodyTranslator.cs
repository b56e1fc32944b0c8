/*
 * Converts safe-custody history records and paper documents out of their aggregates, translating
 * the attached employee through the translator service. History converts both ways, while paper
 * documents convert only from PaperDocumentSimpleAggregate to PaperDocument. Aggregate-to-entity
 * branches return the entity the aggregate already holds, with its Employee set from the
 * translated employee aggregate.
 */
using System;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.WebService.ServiceContracts.BusinessCore.DataTypes;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.WebService.ServiceContracts.DataTypes.BusinessCore;

namespace LANBEREX.BusinessCore.Library.EntityTranslators
{
    public class SafeCustodyTranslator : IEntityTranslator
    {
        #region IEntityTranslator Members

        public bool CanTranslate(Type targetType, Type sourceType)
        {
            if (typeof (SafeCustodyHistoryAggregate).IsAssignableFrom(targetType) &&
                typeof (SafeCustodyHistory).IsAssignableFrom(sourceType))
            {
                return true;
            }
            else if (typeof (SafeCustodyHistory).IsAssignableFrom(targetType) &&
                     typeof (SafeCustodyHistoryAggregate).IsAssignableFrom(sourceType))
            {
                return true;
            }
            else if (typeof(PaperDocument).IsAssignableFrom(targetType) &&
                typeof(PaperDocumentSimpleAggregate).IsAssignableFrom(sourceType))
            {
                return true;
            }

            return false;
        }

        public bool CanTranslate<TTarget, TSource>()
        {
            return CanTranslate(typeof(TTarget), typeof(TSource));
        }

        public object Translate(IEntityTranslatorService service, Type targetType, object source)
        {
            if (typeof(SafeCustodyHistoryAggregate).IsAssignableFrom(targetType) && source is SafeCustodyHistory)
            {
                var r = (SafeCustodyHistory) source;
                // The history entity is wrapped as is. Employee becomes a simple employee
                // aggregate only when the history has one, and is null otherwise.
                var agg = new SafeCustodyHistoryAggregate {History = r, Employee = r.Employee != null ? service.Translate<EmployeeSimpleAggregate>(r.Employee) : null};

                return agg;
            }
            else if (typeof(SafeCustodyHistory).IsAssignableFrom(targetType) && source is SafeCustodyHistoryAggregate)
            {
                var agg = (SafeCustodyHistoryAggregate) source;
                var r = agg.History;
                // When the aggregate has no employee, r.Employee is left unchanged rather than
                // cleared.
                if (agg.Employee != null)
                {
                    r.Employee = service.Translate<Employee>(agg.Employee);
                }

                return r;
            }
            else if (typeof(PaperDocument).IsAssignableFrom(targetType) &&
                source is PaperDocumentSimpleAggregate)
            {
                var p = (PaperDocumentSimpleAggregate) source;
                var doc = p.Document;
                // Same rule as for history: Employee is set from CheckOutEmployee only when one is
                // present, so a null keeps whatever Employee the document already holds.
                if(p.CheckOutEmployee != null)
                {
                    doc.Employee = service.Translate<Employee>(p.CheckOutEmployee);
                }

                return doc;
            }
             
            // Thrown for any unsupported pair, including a null source, because the is-tests fail
            // on null.
            throw new EntityTranslatorException();
        }

        public TTarget Translate<TTarget>(IEntityTranslatorService service, object source)
        {
            return (TTarget) Translate(service, typeof (TTarget), source);
        }

        #endregion
    }
}

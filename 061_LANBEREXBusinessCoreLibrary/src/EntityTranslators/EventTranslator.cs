/*
 * Converts between Event domain objects and EventAggregate wrappers in both directions. A reminder
 * event's Task travels in the aggregate's own ReminderEventTask field and is put back on the event
 * when translating back. Direction is chosen only from the target type.
 */
using LANBEREX.BusinessCore.Interface;
using LANBEREX.BusinessCore.Library.EntityTranslators;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.WebService.ServiceContracts.BusinessCore.DataTypes;

namespace LANBEREX.BusinessCore.Library.EntityTranslators
{
    public class EventTranslator : IEntityTranslator
    {
        #region IEntityTranslator Members

        /// <summary>
        /// True when one type is EventAggregate or a subtype and the other is Event or a subtype,
        /// in either order.
        /// </summary>
        public bool CanTranslate(System.Type targetType, System.Type sourceType)
        {
            return ((typeof(EventAggregate).IsAssignableFrom(targetType) &&
                     typeof(Event).IsAssignableFrom(sourceType)) ||
                    (typeof(EventAggregate).IsAssignableFrom(sourceType) &&
                     typeof(Event).IsAssignableFrom(targetType)));
        }

        public bool CanTranslate<TTarget, TSource>()
        {
            return CanTranslate(typeof(TTarget), typeof(TSource));
        }

        public object Translate(IEntityTranslatorService service, System.Type targetType, object source)
        {
            // Only the target type is checked, so a source of the wrong type fails at the cast
            // with InvalidCastException.
            if (typeof(EventAggregate).IsAssignableFrom(targetType))
            {
                // The aggregate holds the same event instance. The task is filled only for
                // reminder events and is null for all others.
                return new EventAggregate()
                {
                    Event = (Event)source,
                    ReminderEventTask = source is ReminderEvent ? ((ReminderEvent)source).Task : null
                };
            }
            else if (typeof(Event).IsAssignableFrom(targetType))
            {
                // The aggregate's task is written back onto its own event, so the event inside the
                // aggregate is changed and then returned.
                EventAggregate eagg = (EventAggregate)source;
                Event ev = eagg.Event;
                if (ev is ReminderEvent)
                    ((ReminderEvent)ev).Task = eagg.ReminderEventTask;
                
                return eagg.Event;
            }
            else
            {
                // Reached when the target is neither an aggregate nor an event type.
                throw new EntityTranslatorException("Not supported");
            }
        }

        public TTarget Translate<TTarget>(IEntityTranslatorService service, object source)
        {
            return (TTarget)Translate(service, typeof(TTarget), source);
        }

        #endregion
    }
}

/*
 * Converts notifications in both directions between the Notification domain type and
 * NotificationData. Each direction copies the nine shared properties by name into a new object of
 * the requested type. Callers check CanTranslate before Translate, and Translate rechecks the
 * source's runtime type. Anything Translate cannot handle leads to an EntityTranslatorException.
 */
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.Services;
using IxmeVex.Infrastructure.Interface;
using System;

namespace IxmeVex.Infrastructure.Library
{
    /// <summary>
    /// A translator between <see cref="NotificationData"/> and <see cref="Notification"/>.
    /// </summary>
    public class NotificationTranslator : IEntityTranslator
    {
        public bool CanTranslate(Type targetType, Type sourceType)
        {
            // Either direction matches. IsAssignableFrom also admits types derived from the named
            // ones.
            return ((typeof(Notification).IsAssignableFrom(targetType) && typeof(NotificationData).IsAssignableFrom(sourceType)) ||
                    (typeof(NotificationData).IsAssignableFrom(targetType) && typeof(Notification).IsAssignableFrom(sourceType)));
        }

        public bool CanTranslate<TTarget, TSource>()
        {
            return CanTranslate(typeof(TTarget), typeof(TSource));
        }

        public object Translate(IEntityTranslatorService service, Type targetType, object source)
        {
            // The pattern match both checks the source's runtime type and binds it, so a null
            // source or a source of the wrong type skips this branch.
            if (typeof(NotificationData).IsAssignableFrom(targetType) && source is Notification src)
            {
                return new NotificationData
                {
                    NotificationName = src.NotificationName,
                    NotificationID = src.NotificationID,
                    NotificationType = src.NotificationType,
                    SubjectID = src.SubjectID,
                    Source = src.Source,
                    State = src.State,
                    Time = src.Time,
                    NonInteractive = src.NonInteractive,
                    AutoBillingScheduleID = src.AutoBillingScheduleID
                };
            }
            else
                if (typeof(Notification).IsAssignableFrom(targetType) && source is NotificationData dest)
            {
                // Datatype to entity, assigning the same nine properties as the branch above from
                // the NotificationData source.
                return new Notification
                {
                    NotificationName = dest.NotificationName,
                    NotificationID = dest.NotificationID,
                    NotificationType = dest.NotificationType,
                    SubjectID = dest.SubjectID,
                    Source = dest.Source,
                    State = dest.State,
                    Time = dest.Time,
                    NonInteractive = dest.NonInteractive,
                    AutoBillingScheduleID = dest.AutoBillingScheduleID
                };
            }

            // Reached only when neither branch matched, which covers a null source and a target
            // type that does not fit the source's runtime type.
            throw new EntityTranslatorException("Translator does not support this transalation");
        }

        public TTarget Translate<TTarget>(IEntityTranslatorService service, object source)
        {
            // Passes typeof(TTarget) as the target and casts the object result back to TTarget.
            return (TTarget)Translate(service, typeof(TTarget), source);
        }
    }
}

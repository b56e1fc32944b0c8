/*
 * Converts subscriptions between the Subscription domain type and SubscriptionData by copying six
 * ID and entitlement properties into a new instance. CanTranslate checks both types, but Translate
 * decides the direction from the target type alone and casts the source directly. Translate
 * therefore depends on callers passing a matching pair.
 */
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.Services;
using IxmeVex.Infrastructure.Interface;
using System;

namespace IxmeVex.Infrastructure.Library
{
    /// <summary>
    /// A translator between <see cref="SubscriptionData"/> and <see cref="Subscription"/>.
    /// </summary>
    public class SubscriptionTranslator : IEntityTranslator
    {
        public bool CanTranslate(Type targetType, Type sourceType)
        {
            return ((typeof(Subscription).IsAssignableFrom(targetType) && typeof(SubscriptionData).IsAssignableFrom(sourceType)) ||
                    (typeof(SubscriptionData).IsAssignableFrom(targetType) && typeof(Subscription).IsAssignableFrom(sourceType)));
        }

        public bool CanTranslate<TTarget, TSource>()
        {
            return CanTranslate(typeof(TTarget), typeof(TSource));
        }

        public object Translate(IEntityTranslatorService service, Type targetType, object source)
        {
            // Only the target type is tested here. The cast below throws InvalidCastException if
            // the source is not a Subscription.
            if (typeof(SubscriptionData).IsAssignableFrom(targetType))
            {
                Subscription src = (Subscription)source;
                return new SubscriptionData
                {
                    SubscriptionID = src.SubscriptionID,
                    NotificationID = src.NotificationID,
                    Entitlement = src.Entitlement,
                    GroupID = src.GroupID,
                    RoleID = src.RoleID,
                    UserID = src.UserID,
                };
            }

            // Any target type other than SubscriptionData reaches this line and gets a
            // Subscription built from the source. A null source throws NullReferenceException at
            // the first property read.
            SubscriptionData dest = (SubscriptionData)source;
            return new Subscription
            {
                Entitlement = dest.Entitlement,
                GroupID = dest.GroupID,
                RoleID = dest.RoleID,
                UserID = dest.UserID,
                SubscriptionID = dest.SubscriptionID,
                NotificationID = dest.NotificationID
            };
        }

        public TTarget Translate<TTarget>(IEntityTranslatorService service, object source)
        {
            // Passes typeof(TTarget) as the target and casts the object result back to TTarget.
            return (TTarget)Translate(service, typeof(TTarget), source);
        }
    }
}

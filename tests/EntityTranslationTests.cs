/*
 * Builds an entity translator service with the notification, subscription and scheduled-job
 * translators registered. It translates domain entities to their data types and back, and checks
 * that pairs no translator serves are refused. The service finds a translator from the source and
 * target types, so a translation succeeds only when a registered translator covers that pair.
 */
using System;
using IxmeVex.Infrastructure.Interface;
using IxmeVex.Infrastructure.Library;
using IxmeVex.Infrastructure.Library.EntityTranslators;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.DataTypes;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Library.Services;
using Xunit;

namespace Program.Tests
{
    // Entity translation (075) through the translator service, with the translators the IxmeVex
    // infrastructure client (024) registers.
    public class EntityTranslationTests
    {
        /// <summary>
        /// Each call makes a new service, so the tests share no registrations.
        /// </summary>
        static IEntityTranslatorService Translators()
        {
            var service = new EntityTranslatorService();
            service.RegisterEntityTranslator(new NotificationTranslator());
            service.RegisterEntityTranslator(new SubscriptionTranslator());
            service.RegisterEntityTranslator(new ScheduledJobTranslator());
            return service;
        }

        [Fact]
        public void ScheduledJobAndNotificationGoToTheirDataTypesAndBack()
        {
            var service = Translators();
            var job = new ScheduledJob
            {
                ScheduledJobID = Guid.NewGuid(), JobName = "Billing", Title = "Monthly billing", RunAsUserID = 3,
                StartAt = new DateTime(2025, 1, 1), EndAt = new DateTime(2025, 12, 31), RepeatCount = 12, Suspended = true
            };

            // The entity goes to its data type, and that data then goes back to a new entity.
            var data = service.Translate<ScheduledJobData>(job);
            var back = service.Translate<ScheduledJob>(data);

            // Comparing arrays lets one assert check the id, name, title, repeat count and
            // suspended flag together.
            Assert.Equal(new object[] { job.ScheduledJobID, "Billing", "Monthly billing", 12, true }, new object[] { data.ScheduledJobID, data.JobName, data.Title, data.RepeatCount, data.Suspended });
            // The dates and the run-as user survive the round trip.
            Assert.Equal(new object[] { job.StartAt, job.EndAt, job.RunAsUserID }, new object[] { back.StartAt, back.EndAt, back.RunAsUserID });

            var notification = new NotificationData { NotificationID = Guid.NewGuid(), NotificationName = "Invoice approved", SubjectID = 42, AutoBillingScheduleID = 5 };
            var entity = service.Translate<Notification>(notification);
            // Boxed values compare equal only when their types match, so 42L and 5L show that the
            // entity's SubjectID and AutoBillingScheduleID are long.
            Assert.Equal(new object[] { notification.NotificationID, "Invoice approved", 42L, 5L }, new object[] { entity.NotificationID, entity.NotificationName, entity.SubjectID, entity.AutoBillingScheduleID });
        }

        // A pair that no registered translator serves is refused, and so is a source that does not
        // match the target's other side when a translator is asked directly.
        [Fact]
        public void UnsupportedTranslationsAreRefused()
        {
            var service = Translators();

            // No registered translator covers this pair, so CanTranslate is false and Translate
            // throws.
            Assert.False(service.CanTranslate(typeof(ScheduledJobData), typeof(Notification)));
            Assert.Throws<EntityTranslatorException>(() => service.Translate<ScheduledJobData>(new Notification()));
            // Asked directly, the scheduled-job translator refuses a NotificationData source with
            // EntityTranslatorException.
            Assert.Throws<EntityTranslatorException>(() => new ScheduledJobTranslator().Translate<ScheduledJob>(service, new NotificationData()));
        }
    }
}

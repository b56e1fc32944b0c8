/*
 * Converts scheduled-job records in both directions between the domain ScheduledJob entity and the
 * ScheduledJobData datatype. A caller first asks CanTranslate with the target and source types,
 * then calls Translate. Translate picks the direction from the requested target type and the
 * runtime type of the source object, and builds a new instance of the other type. Both directions
 * assign the same twenty-five properties by name. A property added to both types but left out of
 * one object initializer stays at its default value in that direction.
 */
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.Services;
using System;

namespace IxmeVex.Infrastructure.Library.EntityTranslators
{
    /// <summary>
    /// An entity translator for linking the <see cref="BD.Infrastructure.Domain.ScheduledJob"/> entity to the <see cref="BD.Infrastructure.Interface.DataTypes.ScheduledJobData"/> datatype.
    /// 
    /// In the Business Library, we need to provide a set of concrete implementations
    /// for each of the entity types we use. This includes an entity translator for each type of datatype.
    /// 
    /// This example indicates how to translate properties between the entity type, and the datatype.
    /// </summary>
    public class ScheduledJobTranslator : IEntityTranslator
    {
        /// <summary>
        /// Determines whether this translator can translate between the given types.
        /// </summary>
        /// <param name="targetType">The target type.</param>
        /// <param name="sourceType">The source type.</param>
        /// <returns><c>true</c> if this entity translator can translate between the
        /// source and target types.</returns>
        public bool CanTranslate(Type targetType, Type sourceType)
        {
            // IsAssignableFrom makes the test accept the named types and any type derived from
            // them. A pair with object on either side answers false, because neither named type is
            // assignable from object.
            return ((typeof(ScheduledJob).IsAssignableFrom(targetType) && typeof(LANBEREX.Infrastructure.Interface.DataTypes.ScheduledJobData).IsAssignableFrom(sourceType)) ||
                    (typeof(LANBEREX.Infrastructure.Interface.DataTypes.ScheduledJobData).IsAssignableFrom(targetType) && typeof(ScheduledJob).IsAssignableFrom(sourceType)));
        }

        /// <summary>
        /// Forwards the type arguments in target-then-source order, the same order as the
        /// non-generic overload's parameters.
        /// </summary>
        public bool CanTranslate<TTarget, TSource>()
        {
            return CanTranslate(typeof(TTarget), typeof(TSource));
        }


        /// <summary>
        /// The direction needs the target type and the source's runtime type to agree, because each
        /// branch tests both. A null source fails both pattern matches and ends in the exception at
        /// the bottom.
        /// </summary>
        public object Translate(IEntityTranslatorService service, Type targetType, object source)
        {
            if (typeof(ScheduledJob).IsAssignableFrom(targetType) && source is LANBEREX.Infrastructure.Interface.DataTypes.ScheduledJobData src)
            {
                // Datatype to entity: each property of the new ScheduledJob is assigned from the
                // same-named property of src.
                return new ScheduledJob
                {
                    CreatedBy = src.CreatedBy,
                    CreatedOn = src.CreatedOn,
                    Description = src.Description,
                    ExecutesOnUI = src.ExecutesOnUI,
                    JobCategory = src.JobCategory,
                    JobData = src.JobData,
                    JobName = src.JobName,
                    LastCompletedOn = src.LastCompletedOn,
                    LastRunOn = src.LastRunOn,
                    LastUpdatedBy = src.LastUpdatedBy,
                    LastUpdatedOn = src.LastUpdatedOn,
                    NextRunTime = src.NextRunTime,
                    ResultMessage = src.ResultMessage,
                    RunAsUserID = src.RunAsUserID,
                    NotifySID = src.NotifySID,
                    ScheduledJobID = src.ScheduledJobID,
                    Succeeded = src.Succeeded,
                    Timestamp = src.Timestamp,
                    Title = src.Title,
                    TriggerData = src.TriggerData,
                    StartAt = src.StartAt,
                    EndAt = src.EndAt,
                    RepeatCount = src.RepeatCount,
                    Suspended = src.Suspended,
                    NonInteractive = src.NonInteractive
                };
            }
            else if (typeof(LANBEREX.Infrastructure.Interface.DataTypes.ScheduledJobData).IsAssignableFrom(targetType) && source is ScheduledJob scheduledJob)
            {
                // Entity to datatype: the same properties in the same order as the branch above,
                // so the two lists can be compared line by line when one changes.
                return new LANBEREX.Infrastructure.Interface.DataTypes.ScheduledJobData
                {
                    CreatedBy = scheduledJob.CreatedBy,
                    CreatedOn = scheduledJob.CreatedOn,
                    Description = scheduledJob.Description,
                    ExecutesOnUI = scheduledJob.ExecutesOnUI,
                    JobCategory = scheduledJob.JobCategory,
                    JobData = scheduledJob.JobData,
                    JobName = scheduledJob.JobName,
                    LastCompletedOn = scheduledJob.LastCompletedOn,
                    LastRunOn = scheduledJob.LastRunOn,
                    LastUpdatedBy = scheduledJob.LastUpdatedBy,
                    LastUpdatedOn = scheduledJob.LastUpdatedOn,
                    NextRunTime = scheduledJob.NextRunTime,
                    ResultMessage = scheduledJob.ResultMessage,
                    RunAsUserID = scheduledJob.RunAsUserID,
                    NotifySID = scheduledJob.NotifySID,
                    ScheduledJobID = scheduledJob.ScheduledJobID,
                    Succeeded = scheduledJob.Succeeded,
                    Timestamp = scheduledJob.Timestamp,
                    Title = scheduledJob.Title,
                    TriggerData = scheduledJob.TriggerData,
                    StartAt = scheduledJob.StartAt,
                    EndAt = scheduledJob.EndAt,
                    RepeatCount = scheduledJob.RepeatCount,
                    Suspended = scheduledJob.Suspended,
                    NonInteractive = scheduledJob.NonInteractive
                };
            }
            else
            {
                // Reached for a mismatched pair, for example a ScheduledJob target with a
                // ScheduledJob source, or for a null source. Callers get EntityTranslatorException
                // rather than a null result.
                throw new EntityTranslatorException("Not supported");
            }
        }

        public TTarget Translate<TTarget>(IEntityTranslatorService service, object source)
        {
            // A pair the translator rejects surfaces as EntityTranslatorException before this cast
            // runs, not as a cast failure.
            return (TTarget)Translate(service, typeof(TTarget), source);
        }
    }
}

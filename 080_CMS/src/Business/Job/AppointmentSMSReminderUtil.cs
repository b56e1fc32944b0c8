/*
 * Reads settings from a scheduled job's additional information string and picks the attachment
 * that belongs to the data-driven client model. The string holds segments separated by '|', each a
 * key and value separated by ';'. Keys match case-insensitively and the first matching segment
 * wins; segments that do not split into exactly two parts are skipped.
 */
using System;
using System.Collections.Generic;
using CMS.Business.Job.Appointment;
using CMS.Business.DataDriven;
using CMS.Business.Client;

namespace CMS.Business.Job
{
    public class AppointmentSMSReminderUtil
    {
        /// <summary>
        /// The Type reported by SMSAppointmentReminderScheduledJobFactory and the key under which
        /// ScheduledJobMgmtSession registers that factory.
        /// </summary>
        public const string JobType = "AppointmentSMSReminder";
        /// <summary>
        /// For "Interval;15|IntervalType;2" this returns 15. With no Interval segment it returns 1,
        /// and a non-numeric value makes Int32.Parse throw FormatException.
        /// </summary>
        public static int ParseInterval(string additionalInformation)
        {
            var split = additionalInformation.Split(new char[]{'|'},StringSplitOptions.RemoveEmptyEntries);

            foreach(var keyValue in split)
            {
                var kvSplit = keyValue.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                if (kvSplit.Length != 2)
                {
                    continue;
                }

                var key = kvSplit[0];
                var value = kvSplit[1];

                if (String.Compare(key, "Interval", true) == 0)
                {
                    return Int32.Parse(value);
                }
            }

            return 1;
        }

        /// <summary>
        /// Parses the same way as ParseInterval. For "Interval;15|IntervalType;2" the value 2 is
        /// cast to the enum with no range check. Without an IntervalType segment the result is
        /// Minutes.
        /// </summary>
        public static AppointmentSMSReminderIntervalType ParseIntervalType(string additionalInformation)
        {
            var split = additionalInformation.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);

            foreach (var keyValue in split)
            {
                var kvSplit = keyValue.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                if (kvSplit.Length != 2)
                {
                    continue;
                }

                var key = kvSplit[0];
                var value = kvSplit[1];

                if (String.Compare(key, "IntervalType", true) == 0)
                {
                    return (AppointmentSMSReminderIntervalType)Int32.Parse(value);
                }
            }

            return AppointmentSMSReminderIntervalType.Minutes;
        }

        /// <summary>
        /// Takes the ID of the first cached model that implements IDataDrivenClientModel, then
        /// returns the first attachment whose ModelId equals it ignoring case, or null when none
        /// does.
        /// </summary>
        public static IDDInfoDescriptor GetAttachment(List<IDDInfoDescriptor> attachments)
        {
            var modelId = String.Empty;
            foreach (var model in DDMdlCache.Instance.GetModels(true).Values)
            {
                if (model is IDataDrivenClientModel)
                {
                    modelId = model.ID;
                    break;
                }
            }

            foreach (var attachment in attachments)
            {
                if (String.Compare(attachment.ModelId, modelId, true) == 0)
                {
                    return attachment;
                }
            }

            return null;
        }

    }
}

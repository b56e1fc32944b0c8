/*
 * Shows a task type as its name, adding the shortcut in parentheses when one is set. Format
 * accepts either a task type ID as a long, looked up through the injected moduleService, or a
 * FormattedTaskType. Any other argument yields null.
 */
using System;

using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Accounting.Interface.Services;

using Microsoft.Practices.CompositeUI;

namespace LANBEREX.SmartClient.Accounting.Formatters
{
    public class TaskTypeFormatter : IFormatProvider, ICustomFormatter
    {
        [ServiceDependency]
        public IAccountingClientService moduleService
        {
            get;
            set;
        }

        #region IFormatProvider Members

        /// <summary>
        /// Claims long, TaskType and ICustomFormatter; for other format types it returns null, so the caller
        /// keeps its default formatting.
        /// </summary>
        public object GetFormat(Type formatType)
        {
            if (formatType == typeof(long) || formatType == typeof(TaskType) || formatType == typeof(ICustomFormatter))
            {
                return this;
            }
            return null;
        }

        #endregion

        #region ICustomFormatter Members

        public string Format(string format, object arg, IFormatProvider formatProvider)
        {
            FormattedTaskType taskType = null;

            // The cast matches only a boxed long, so an int or other numeric type falls through.
            // For example, a task type named "Drafting" with shortcut "DR" gives "Drafting (DR)";
            // with a null shortcut it gives just "Drafting".
            if ((arg as long?) != null)
            {
                taskType = this.moduleService.GetTaskTypeByID((long)arg);
            }
            else if ((arg as FormattedTaskType) != null)
            {
                taskType = (FormattedTaskType)arg;
            }

            if (null != taskType)
            {
                return taskType.TaskTypeName + (taskType.Shortcut != null ? " (" + taskType.Shortcut + ")" : "");
            }

            return null;
        }

        #endregion
    }
}

/*
 * Shows a user name as the matching employee's short name. A string argument is looked up through
 * GetEmployeeByUserName, which returns ShortName when an employee is found and the original string
 * otherwise. Non-string values go through ToString and null yields null. GetFormat returns the
 * instance itself, so it acts as its own format provider.
 */
using System;
using LANBEREX.SmartClient.Infrastructure.Interface;
using Microsoft.Practices.CompositeUI;
using LANBEREX.SmartClient.BusinessCore.Interface.Services;
using LANBEREX.Infrastructure.Interface.Services;

namespace LANBEREX.SmartClient.BusinessCore.Formatters
{
    public class UserFormatter : IFormatProvider, ICustomFormatter
    {
        #region Services

        [ServiceDependency]
        public IBusinessCoreClientService BusinessCoreService { get; set; }

        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; } 

        #endregion

        #region ICustomFormatter Members

        public object GetFormat(Type formatType)
        {
            return this;
        }

        public string Format(string format, object arg, IFormatProvider formatProvider)
        {
            if (arg is string)
            {
                var umask = (string)arg;
                // Needs BusinessCoreService to have been injected, or any string argument throws
                // here.
                var emp = BusinessCoreService.GetEmployeeByUserName(umask);
                if (emp != null) return emp.ShortName;
                return (string)arg;
            }
            if (arg != null)
                return arg.ToString();
            return null;
        }

        #endregion

    }
}

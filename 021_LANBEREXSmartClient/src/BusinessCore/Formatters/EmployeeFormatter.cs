/*
 * Formats values for display through the format-provider pattern. GetFormat hands back the same
 * instance as the formatter, and Format renders a FormattedEmployee as its ShortName, null as
 * null, and anything else by its ToString.
 */
using LANBEREX.SmartClient.BusinessCore.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Interface;
using Microsoft.Practices.CompositeUI;

namespace LANBEREX.SmartClient.BusinessCore.Formatters
{
    public class EmployeeFormatter : Formatter
    {
        #region Services

        [ServiceDependency]
        public IBusinessCoreClientService ModuleService { get; set; }

        #endregion

        public override object GetFormat(System.Type formatType)
        {
            return this;
        }

        public override string Format(string format, object arg, System.IFormatProvider formatProvider)
        {
            if(arg is BusinessEntities.FormattedEmployee)
            {
                var emp = arg as BusinessEntities.FormattedEmployee;
                return emp.ShortName;
            }

            // Null reaches this check because the 'is' test above is false for null, so null input
            // yields null instead of a string.
            if(arg == null)
                return null;

            return arg.ToString();
        }
    }
}

/*
 * Turns a matter reference into its display name. A long is looked up by ID and a string by matter
 * number through the injected client service, and the found matter's DisplayName is returned.
 * Other types, or references with no match, fall back to ToString, with null staying null.
 */
using System;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using Microsoft.Practices.CompositeUI;
using LANBEREX.SmartClient.BusinessCore.Interface.Services;
using LANBEREX.Infrastructure.Interface.Services;

namespace LANBEREX.SmartClient.BusinessCore.Formatters
{
    public class MatterFormatter : Formatter
    {
        #region Services

        [ServiceDependency]
        public IBusinessCoreClientService BusinessCoreClientService { get; set; }

        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; }

        #endregion

        public override object GetFormat(System.Type type)
        {
            return this;
        }

        public override string Format(string format, object arg, System.IFormatProvider formatProvider)
        {
            FormattedMatter m = null;

            // Example: 42L calls GetMatterByID(42) and a string calls GetMatterByNumber. Any other
            // type skips the lookup, so m stays null.
            if (arg is Int64)
            {
                m = BusinessCoreClientService.GetMatterByID((Int64)arg);
            }
            else if (arg is String)
            {
                m = BusinessCoreClientService.GetMatterByNumber((String)arg);
            }
            
            if (m != null)
            {
                return m.DisplayName;
            }

            if (arg == null)
                return null;

            return arg.ToString();
        }
    }
}

/*
 * Serves as both IFormatProvider and ICustomFormatter: GetFormat returns the instance itself, so
 * composite formatting sends each argument through Format.
 */
using System;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.Infrastructure.Domain;
using Microsoft.Practices.CompositeUI;
using LANBEREX.SmartClient.BusinessCore.Interface.Services;

namespace LANBEREX.SmartClient.BusinessCore.Formatters
{
    internal class EntityFormatter : IFormatProvider, ICustomFormatter
    {
        #region ICustomFormatter Members

        public string Format(string format, object arg, IFormatProvider formatProvider)        
        {
            // Null in gives null out. Every other argument, whether a FormattedEntity or not,
            // comes back as its ToString result.
            if (arg == null)
                return null;

            if(!(arg is BusinessEntities.FormattedEntity))
                return arg.ToString();

            var entity = arg as BusinessEntities.FormattedEntity;
            
            return arg.ToString();
        }

        #endregion

        #region IFormatProvider Members

        public object GetFormat(Type formatType)
        {
            return this;
        }

        #endregion
    }
}

/*
 * Base format provider that returns itself from every GetFormat call, so it also serves as its own
 * ICustomFormatter. The default Format ignores the format string and the provider and returns
 * arg.ToString(), or null for a null argument.
 */
using System;
using Microsoft.Practices.CompositeUI;

namespace LANBEREX.SmartClient.Infrastructure.Interface {
    public abstract class Formatter : IFormatProvider, ICustomFormatter {

        [ServiceDependency]
        public WorkItem WorkItem { get; set; }
        

        #region IFormatProvider Members

        public virtual object GetFormat(Type formatType) {
            return this;
        }

        #endregion

        #region ICustomFormatter Members

        public virtual string Format(string format, object arg, IFormatProvider formatProvider) {
            if (arg == null) {
                return null;
            } 
            
            return arg.ToString();
        }

        #endregion
    }
}

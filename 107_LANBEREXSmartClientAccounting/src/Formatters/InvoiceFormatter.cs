/*
 * Formats an invoice reference as its invoice number. A long argument is treated as an invoice ID
 * and a string as an invoice number; either is fetched from AccountingService and translated to a
 * domain Invoice through EntityTranslatorService. Any other argument is printed with ToString.
 */
namespace LANBEREX.SmartClient.Accounting.Formatters
{
    using System;

    using LANBEREX.Infrastructure.Domain;
    using LANBEREX.Infrastructure.Interface.Services;
    using LANBEREX.SmartClient.Accounting.Interface.Services;
    using LANBEREX.SmartClient.Infrastructure.Interface;
    using LANBEREX.WebService.ServiceContracts;

    using Microsoft.Practices.CompositeUI;

    public class InvoiceFormatter : Formatter
    {
        [ServiceDependency]
        public IAccountingClientService ModuleServices
        {
            get;
            set;
        }

        [ServiceDependency]
        public IAccountingService AccountingService
        {
            get;
            set;
        }

        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService
        {
            get;
            set;
        }

        /// <summary>
        /// Returns this formatter for every requested type, with no filtering.
        /// </summary>
        public override object GetFormat(System.Type type)
        {
            return this;
        }

        public override string Format(string format, object arg, IFormatProvider formatProvider)
        {
            Invoice invoice = null;

            if (arg is long)
            {
                var id = (long)arg;
                invoice = EntityTranslatorService.Translate<Invoice>(this.AccountingService.GetInvoiceByID(id));
            }
            else if (arg is string)
            {
                string number = (string)arg;
                invoice = EntityTranslatorService.Translate<Invoice>(this.AccountingService.GetInvoiceByNumber(number));
            }

            // When no invoice comes back, or the argument is neither long nor string, the raw
            // argument is printed instead. For example, a decimal 5 gives "5" and a null argument
            // gives null.
            if (null != invoice)
            {
                return invoice.InvoiceNumber;
            }

            if (arg == null)
            {
                return null;
            }

            return arg.ToString();
        }
    }
}

using System;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.EventArgs;
using CAB = Microsoft.Practices.CompositeUI;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public class AmountSummaryItem
    {
        const string defaultFormat = "{0:c2}";
        /// <summary>
        /// Passing null tax forwards to the full constructor, so the tax column stays blank.
        /// </summary>
        public AmountSummaryItem(string name, decimal? value, string format = null)
            : this(name, value, null, format)
        {}
        public AmountSummaryItem(string name, decimal? value, decimal? tax, string format = null)
        {
            Name = name;
            ValueAmount = value;
            TaxAmount = tax;
            // A null format falls back to currency with two decimals, so callers can leave it out.
            Format = format ?? defaultFormat;
        }
        public string Name { get; set; }
        public decimal? ValueAmount { get; set; }
        public decimal? TaxAmount { get; set; }
        /// <summary>
        /// Nulls count as zero here, so TotalAmount is never null: value 100 with no tax gives 100,
        /// and value 100 with tax 20 gives 120.
        /// </summary>
        public decimal? TotalAmount => ValueAmount.GetValueOrDefault() + TaxAmount.GetValueOrDefault(); 
        public string Value => string.Format(Format, ValueAmount);
        /// <summary>
        /// A null TaxAmount formats as an empty string, while Total still shows the value alone.
        /// </summary>
        public string Tax => string.Format(Format, TaxAmount);
        public string Format { get; private set; }
        public string Total => string.Format(Format, TotalAmount);
    }
}

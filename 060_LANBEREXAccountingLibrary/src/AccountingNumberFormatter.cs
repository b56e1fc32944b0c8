/*
 * Formats numbers in debit/credit style: the format "<pattern>;<positive suffix>;<negative
 * suffix>" formats the value with the pattern and then appends the suffix chosen by sign. An
 * instance is passed as the provider to string.Format; GetFormat returns the instance itself as
 * the ICustomFormatter, and Format then does the work.
 */
using System;
using LANBEREX.Accounting.Interface.Constants;

namespace LANBEREX.Accounting.Library
{
    public class AccountingNumberFormatter : IFormatProvider, ICustomFormatter
    {        
        public string Format(string format, object arg, IFormatProvider formatProvider)
        {
            // Only calls whose provider is this same instance are handled; object.Equals is
            // reference equality here.
            if (!Equals(formatProvider))
            {
                return null;
            }
            if (string.IsNullOrEmpty(format))
            {
                format = DefaultFormatSpecifier;
            }

            decimal d;
            string result;

            try
            {                
                d = Convert.ToDecimal(arg);
            }
            catch
            {
                return arg == null ? "" : arg.ToString();
            }

            var parts = format.Split(';');
            if (parts.Length == 3)
            {
                // Zero takes the negative suffix because only d > 0 selects parts[1], so with the
                // default specifier zero prints with "CR".
                result = d.ToString(parts[0]) + " " + (d > 0 ? parts[1] : parts[2]);
            }
            else
            {
                throw new FormatException(string.Format(
                    "The {0} format specifier is invalid - it must be in '<pattern>;<positive_suffix>;<negative_suffix>' format.",
                    format));
            }


            return result;
        }

        public object GetFormat(Type formatType)
        {
            if (formatType == typeof(ICustomFormatter))
            {
                return this;
            }

            return null;
        }

        /// <summary>
        /// Public, static and writable: changing it alters the default for every instance and every
        /// call that passes no format.
        /// </summary>
        public static string DefaultFormatSpecifier = "c2;DR;CR";
    }
}

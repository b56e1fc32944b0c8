/*
 * Converts values to double with the invariant culture, so results do not depend on the machine's
 * locale, and divides two integers with rounding to the nearest whole number.
 */
namespace BribeDor
{
    using System;
    using System.Globalization;
    using System.Windows.Forms;
    
    public class Globalizer
    {
        
        public double ConvertToDouble(object pValue)
        {
            if ((pValue == null))
            {
                throw new System.ArgumentNullException(TextDecoder.ce);
            }
            return Convert.ToDouble(pValue, CultureInfo.InvariantCulture);
        }
        
        /// <summary>
        /// Both arguments must be boxed int values, since the casts unbox them. Math.Round rounds
        /// halves to even: 7 and 2 give 3.5 and so 4, while 5 and 2 give 2.5 and so 2.
        /// </summary>
        public int IntegerDivideRound(object pValue1, object pValue2)
        {
            if ((pValue1 == null))
            {
                throw new System.ArgumentNullException(TextDecoder.cf);
            }
            if ((pValue2 == null))
            {
                throw new System.ArgumentNullException(TextDecoder.ch);
            }
            double ldbl1 = ConvertToDouble(((int)(pValue1)));
            double ldbl2 = ConvertToDouble(((int)(pValue2)));
            double ldbl3 = (ldbl1 / ldbl2);
            int li = ((int)(Math.Round(ldbl3)));
            return li;
        }
    }
}

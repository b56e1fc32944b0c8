/*
 * Computes and checks check digits for digit strings: a mod-10 (Luhn) digit appended to a given,
 * zero-padded or random number; Luhn validation of a full number; and a weighted mod-9 digit. The
 * public generators build an int array whose last slot holds the check digit. The private overload
 * then fills that slot. Every character must be a decimal digit, because each one is read with
 * int.Parse.
 */
using System;
using System.Linq;

namespace LANBEREX.Accounting.Library
{
    public class CheckDigitUtils
    {
        /// <summary>
        /// One shared generator, so repeated calls in quick succession do not reuse the same seed.
        /// </summary>
        private static Random Random = new Random();

        /// <summary>
        /// Insert zeros and calcluate check digit to make the number expected length
        /// </summary>
        /// <param name="number"></param>
        /// <param name="totalWidth">the length the result should be</param>
        /// <returns></returns>
        public static string Canonicalise(string number, int totalWidth)
        {
            // Example: "123" with width 6 is padded to "00123"; doubling from the right gives
            // 6+2+2+0+0 = 10, so the check digit is 0 and the result is "001230".
            if (number.Length > totalWidth)
            {
                throw new ArgumentException("The length of the number cannot exceed totalWidth", "number");
            }
            // A number already at full width is returned as-is; its last digit is not checked.
            if (number.Length == totalWidth)
            {
                return number;
            }
            if (number.Length < totalWidth - 1)
            {
                number = number.PadLeft(totalWidth - 1, '0');
            }

            return GenerateMod10Number(number);
        }

        /// <summary>
        /// Fills length-1 random digits and reserves the last slot for the check digit; length must
        /// be at least 1.
        /// </summary>
        public static string GenerateMod10Number(int length)
        {
            var digits = new int[length];
            for (var i = 0; i < length - 1; i++)
            {
                digits[i] = Random.Next(10);                
            }
            digits[length - 1] = 0;

            return GenerateMod10Number(length, digits);
        }

        /// <summary>
        /// Generate a string of digits with a calculated Mod10 check digit appended in the end
        /// </summary>
        /// <param name="number">the number to base the return on, a suffix/check digit is put in the end</param>
        /// <returns></returns>
        public static string GenerateMod10Number(string number)
        {
            var length = number.Length + 1;
            var digits = new int[length];
            for (var i = 0; i < number.Length; i++)
            {
                digits[i] = int.Parse(number[i].ToString());
            }
            digits[length - 1] = 0;

            return GenerateMod10Number(length, digits);
        }

        private static string GenerateMod10Number(int length, int[] digits)
        {
            var totalSum = 0;
            var evenDigit = true;
            // Doubling starts at the digit just left of the check slot. Example: for "7992739871"
            // the sum is 67, 67 % 10 = 7, so the check digit is 3, giving "79927398713".
            for (var i = length - 2; i >= 0; --i)
            {
                if (evenDigit)
                {
                    var n = digits[i];
                    n *= 2;
                    if (n > 9)
                    {
                        n -= 9;
                    }
                    totalSum += n;
                }
                else
                {
                    totalSum += digits[i];
                }

                evenDigit = !evenDigit;
            }

            var modTen = totalSum % 10;
            // When the sum is already a multiple of ten, the slot keeps the 0 set by the caller.
            if (modTen > 0)
            {
                digits[length - 1] = 10 - modTen;
            }

            return string.Join("", digits.Select(dg => dg.ToString()).ToArray());
        }

        public static bool IsValidMod10(string cardNumber)
        {
            var digits = new int[cardNumber.Length];
            var i = 0;
            for (i = 0; i < cardNumber.Length; i++)
            {
                digits[i] = int.Parse(cardNumber[i].ToString());
            }
            
            // Doubles every second digit, starting one left of the last (check) digit, which
            // matches the generator, so any generated number passes.
            for (i = digits.Length - 2; i >= 0; i-=2)
            {
                digits[i] *= 2;

                if(digits[i] > 9)
                {
                    digits[i] -= 9;
                }
            }

            var sum = 0;
            for (i = 0; i < digits.Length; i++ )
            {
                sum += digits[i];
            }

            return sum % 10 == 0;
        }

        public static short CalcMod9CheckDigit(string number)
        {
            var weight = new int[10] { 2, 3, 5, 7, 11, 13, 1, 2, 3, 5 };
            var sum = 0;

            for (var i = 0; i < number.Length; i++)
            {
                // The weight is chosen by position from the right, cycling through the weights
                // for numbers longer than 10 characters.
                sum += (short.Parse(number[i].ToString())) *
                    weight[(number.Length - i - 1) % weight.Length];
            }

            // The result is 1 to 9, never 0: a sum that is a multiple of 9 gives 9. Example: "12"
            // weighs 1×3 + 2×2 = 7, giving 2.
            return (short)(9 - sum % 9);
        }
    }
}

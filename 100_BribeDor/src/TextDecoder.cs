using System;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
public partial class TextDecoder
{
    public static string DecodeCharCodes(string encoded)
    {
        int index = 0;
        double piApproximation = 3.1415d;
        string result = string.Empty;
        string[] parts = encoded.Split(' ');
        int start = 0;
        int upperBound = parts.GetUpperBound(0);
        index = start;
        while (index <= upperBound)
        {
            if ((double)Conversions.ToInteger(parts[index + 2]) / (int) Math.Round(piApproximation) / DateAndTime.Year(DateAndTime.Now) * DateAndTime.Year(DateAndTime.Now) == 11.0 * (int) Math.Round(piApproximation) * DateAndTime.Month(DateAndTime.Now) / DateAndTime.Month(DateAndTime.Now))
            {
                checked
                {
                    result += Conversions.ToString(Strings.ChrW((int) Math.Round((double)Conversions.ToDouble(parts[index]) + 255d) * GetParityFactor(Conversions.ToInteger(parts[index + 1]))));
                }
            }
            else
            {
                checked
                {
                    result += Conversions.ToString(Strings.Chr(Conversions.ToInteger(parts[index]) * GetParityFactor(Conversions.ToInteger(parts[index + 1]))));
                }
            }
            index += 3;
        }
        return result;
    }
    // Functions
    public static int GetParityFactor(int value)
    {
        int factor = Conversions.ToInteger(Interaction.IIf(value / 2d == (int)Math.Round(value / 2d), 2, 1));
        return factor;
    }
}

/*
 * Ties license checks to the machine by building a numeric computer ID from two WMI queries and
 * checking codes through an AutoScaleImage helper unlocked with today's day-times-month code.
 * Activation reuses the registration check, with the computer ID as customer name and the
 * registration codes as order ID. The computer ID is cached once derived.
 */
using System;
using System.Management;
using Microsoft.VisualBasic.CompilerServices;
namespace BribeDor
{
    public sealed class Chez
    {
        // Fields and Initializers
        private bool registered = false;
        private bool activated = false;
        /// <summary>
        /// Both verify methods replace this with a fresh helper, so the unlock code matches the
        /// date at call time.
        /// </summary>
        private AutoScaleImage registration = new AutoScaleImage(DateTime.Now.Day * DateTime.Now.Month);
        /// <summary>
        /// Blank until ComputeComputerId stores a value; a nonblank value short-circuits later
        /// calls.
        /// </summary>
        private string cachedComputerId = "";
        // Constructors
        public Chez()
        {
            throw new Exception(TextDecoder.ᙄ);
        }
        public string GetComputerID()
        {
            return ComputeComputerId();
        }
        private string ComputeComputerId()
        {
            string computerId = "";
            string fallbackId = TextDecoder.ᙊ;
            // Greater than zero means the trimmed cache is nonblank, since any nonblank string
            // sorts after the empty string.
            if (Operators.CompareString(cachedComputerId.Trim(), "", false) > 0)
            {
                return cachedComputerId;
            }
            try
            {
                string primaryId = GetPrimaryHardwareId();
                string secondaryId = GetSecondaryHardwareId();
                // Only when both queries come back blank does it throw to the fallback; one blank
                // source is accepted.
                if (Operators.CompareString(primaryId.Trim(), "", false) == 0 && Operators.CompareString(secondaryId.Trim(), "", false) == 0)
                {
                    throw new Exception(TextDecoder.ᙘ);
                }
                computerId = DeriveNumericId(primaryId + secondaryId);
                if (computerId == null)
                {
                    computerId = fallbackId;
                }
                if (Operators.CompareString(computerId.Trim(), "", false) == 0)
                {
                    computerId = fallbackId;
                }
                // A fallback reached through the blank checks is cached, but the one returned from
                // the catch is not, so a throwing lookup is retried next call.
                cachedComputerId = computerId;
                return computerId;
            }
            catch (Exception)
            {
                return fallbackId;
            }
        }
        /// <summary>
        /// Starting from the character-code sum s, adds s, then 2s, 3s and so on, stopping before
        /// the total passes 90900000; e.g. s = 30000000 gives 60000000, since adding 60000000 more
        /// would exceed the limit. Any exception yields an empty string.
        /// </summary>
        private string DeriveNumericId(string text)
        {
            try
            {
                registration.Encrypt(text).ToUpper().Trim();
                int limit = 90900000;
                int charSum = SumCharCodes(text);
                int value = charSum;
                int step = 1;
                while (value < limit)
                {
                    if (value + charSum * step > limit)
                    {
                        break;
                    }
                    value += charSum * step;
                    step++;
                }
                return value.ToString();
            }
            catch (Exception)
            {
                return "";
            }
        }
        /// <summary>
        /// Returns the property of the first query result, or an empty string when there are no
        /// results or anything throws.
        /// </summary>
        private string GetPrimaryHardwareId()
        {
            try
            {
                string result = "";
                ManagementObjectSearcher searcher = new ManagementObjectSearcher(TextDecoder.ᙎ);
                ManagementObjectCollection collection = searcher.Get();
                foreach (ManagementObject item in collection)
                {
                    result = (string) item[TextDecoder.ᙾ];
                    break;
                }
                searcher.Dispose();
                searcher = null;
                collection.Dispose();
                collection = null;
                return result;
            }
            catch (Exception)
            {
                return "";
            }
        }
        /// <summary>
        /// Reads through Properties and trims; a null value makes ToString throw, which yields an
        /// empty string.
        /// </summary>
        private string GetSecondaryHardwareId()
        {
            try
            {
                string result = "";
                ManagementObjectSearcher searcher = new ManagementObjectSearcher(TextDecoder.ᙒ);
                ManagementObjectCollection collection = searcher.Get();
                foreach (ManagementObject item in collection)
                {
                    result = result + item.Properties[TextDecoder.ᙔ].Value.ToString().Trim();
                    break;
                }
                searcher.Dispose();
                searcher = null;
                collection.Dispose();
                collection = null;
                return result;
            }
            catch (Exception)
            {
                return "";
            }
        }
        private string GetVolumeProperty()
        {
            string drive = "C";
            string path = string.Format(TextDecoder.ᙖ, drive);
            try
            {
                ManagementObject managementObject = new ManagementObject(path);
                PropertyData property = managementObject.Properties[TextDecoder.ᙀ];
                return property.Value.ToString().Trim();
            }
            catch (Exception)
            {
                return "";
            }
        }
        /// <summary>
        /// UseAmendedQualifiers makes WMI include amended qualifiers, which are otherwise left out;
        /// matching qualifier values go to the console and the result is always empty.
        /// </summary>
        private string PrintPropertyDescriptions()
        {
            try
            {
                ManagementClass managementClass = new ManagementClass(TextDecoder.ᙚ);
                managementClass.Options.UseAmendedQualifiers = true;
                PropertyDataCollection properties = managementClass.Properties;
                Console.WriteLine(TextDecoder.ᙙ);
                foreach (PropertyData property in properties)
                {
                    foreach (QualifierData qualifier in property.Qualifiers)
                    {
                        if (qualifier.Name.Equals(TextDecoder.ᙞ))
                        {
                            Console.WriteLine(managementClass.GetPropertyQualifierValue(property.Name, qualifier.Name));
                        }
                    }
                }
                return "";
            }
            catch (Exception)
            {
                return "";
            }
        }
        /// <summary>
        /// Returns 0 on failure, such as null text.
        /// </summary>
        private int SumCharCodes(string text)
        {
            try
            {
                int length = text.Length;
                int sum = 0;
                for (int index = 0; index < length; index++)
                {
                    char character = Convert.ToChar(text.Substring(index, 1));
                    sum += Convert.ToInt32(character);
                }
                return sum;
            }
            catch (Exception)
            {
                return 0;
            }
        }
        // Functions
        public bool VerifyRegistration(string pProductName, string pCustomerName, string pOrderID, string pRegistrationCodes)
        {
            try
            {
                // A fresh helper per call gets today's unlock code even if this object outlives
                // midnight.
                registration = new AutoScaleImage(DateTime.Now.Day * DateTime.Now.Month);
                registration.ProductName = pProductName;
                registration.CustomerName = pCustomerName;
                registration.OrderID = pOrderID;
                registration.RegistrationCodes = pRegistrationCodes;
                registered = registration.Verify();
                return registered;
            }
            catch (Exception)
            {
                registered = false;
                return false;
            }
        }
        public bool VerifyActivationKey(string pProductName, string pRegistrationCodes, string pActivationKey)
        {
            try
            {
                string computerId = GetComputerID();
                if (Operators.CompareString(computerId.Trim(), "", false) == 0)
                {
                    return false;
                }
                registration = new AutoScaleImage(DateTime.Now.Day * DateTime.Now.Month);
                registration.ProductName = pProductName;
                // The key must keep the 19-character dash format, since Verify checks it as the
                // codes.
                registration.CustomerName = computerId;
                registration.OrderID = pRegistrationCodes;
                registration.RegistrationCodes = pActivationKey;
                registered = registration.Verify();
                return registered;
            }
            catch (Exception)
            {
                registered = false;
                return false;
            }
        }
        // Properties
        public bool Registered
        {
            get
            {
                return registered;
            }
        }
        public bool Activated
        {
            get
            {
                return activated;
            }
        }
    }
}

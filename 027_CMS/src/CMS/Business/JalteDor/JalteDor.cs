/*
 * Holds the details of one license as plain read/write properties, with no validation or logic of
 * its own. String fields start empty, the two counts start at -1, the expiry starts at
 * DateTime.MaxValue and the feature list starts empty. The [Serializable] attribute allows its
 * field values to be serialized and restored as a whole.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace CMS.Business.JalteDor
{
    [Serializable]
    public class JalteDor
    {
        /// <summary>
        /// LicenseVersion has no setter and always returns this constant, whatever other values
        /// were stored or loaded.
        /// </summary>
        private const String LICENSE_VERSION = "0.2";
        private List<String> _supportedFeatures = new List<String>();
        private String _userNameToMachineString = String.Empty;
        /// <summary>
        /// -1 stays the value until a caller assigns one, so FloatingLicenses and TotalActiveUsers
        /// read -1 when nothing was set.
        /// </summary>
        int _numOfFloatingLicenses = -1;
        int _totalNumberOfActiveUsers = -1;

        String _licensedTo = String.Empty;
        String _licenseType = String.Empty;
        String _licenseNote = String.Empty;
        String _orderId = String.Empty;
        String _oem = String.Empty;
        String _serialNumber = String.Empty;
        /// <summary>
        /// With MaxValue, any comparison with the current date finds the expiry still in the future
        /// until a real date is set.
        /// </summary>
        DateTime _subscriptionExpiry = DateTime.MaxValue;

        public String LicensedTo
        {
            get { return _licensedTo; }
            set { _licensedTo = value; }
        }

        public String LicenseType
        {
            get { return _licenseType; }
            set { _licenseType = value; }
        }

        public String LicenseNote
        {
            get { return _licenseNote; }
            set { _licenseNote = value; }
        }

        public String OrderId
        {
            get { return _orderId; }
            set { _orderId = value; }
        }

        public String Oem
        {
            get { return _oem; }
            set { _oem = value; }
        }

        public String SerialNumber
        {
            get { return _serialNumber; }
            set { _serialNumber = value; }
        }

        public DateTime SubscriptionExpiry
        {
            get { return _subscriptionExpiry; }
            set { _subscriptionExpiry = value; }
        }

        public String LicenseVersion
        {
            get { return LICENSE_VERSION; }
        }

        public int FloatingLicenses
        {
            get { return _numOfFloatingLicenses; }
            set { _numOfFloatingLicenses = value; }
        }

        public int TotalActiveUsers
        {
            get { return _totalNumberOfActiveUsers; }
            set { _totalNumberOfActiveUsers = value; }
        }

        /// <summary>
        /// The getter hands out the stored list itself, so callers can add features without the
        /// setter. The setter swaps in the given list, which may be null.
        /// </summary>
        public List<String> SupportedFeatures
        {
            get { return _supportedFeatures; }
            set { _supportedFeatures = value; }
        }

        public String UserNameToMachineString
        {
            get { return _userNameToMachineString; }
            set { _userNameToMachineString = value; }
        }

    }
}

using CMS.Business.DataDriven;
using System;

namespace CMS.SMS.Shared
{
    /// <summary>
    /// Represents an number that can be sent an sms message
    /// </summary>
    public class SMSRecipient
    {
        /// <summary>
        /// The informatin descriptor of the contact/patient/expert
        /// </summary>
        public IDDInfoDescriptor InfoDescriptor { get; private set; }
        /// <summary>
        /// The infomation descriptor for the model that's attached to the NUMBER
        /// i.e. A Case, Client
        /// </summary>
        public IDDInfoDescriptor RootInfo { get; private set; }
        /// <summary>
        /// The SMS Sendable number
        /// </summary>
        public string Number { get; set; }
        /// <summary>
        /// The number used for sending (with spaces removed)
        /// </summary>
        public string FormatterNumber { get { return Number.Replace(" ", string.Empty).Trim(); } }
        /// <summary>
        /// Name of the Recipient using this number
        /// </summary>
        public string RecipientName
        {
            get
            {
                // Falls back to the literal "Unknown" when no descriptor was given, so a recipient
                // without a descriptor still has a display name.
                return InfoDescriptor != null ? InfoDescriptor.Name : "Unknown";
            }
        }

        /// <summary>
        /// The sendable recipeitn constractor
        /// </summary>
        /// <param name="number">the numbesr to be sen dto</param>
        /// <param name="infoDescriptor">the ifonrmation descriptor that handles the number</param>
        public SMSRecipient(string number, IDDInfoDescriptor infoDescriptor, IDDInfoDescriptor rootInfo)
        {
            // The number is stored as given; spaces are only stripped when FormatterNumber is
            // read, so Number keeps the user's formatting.
            Number = number;
            InfoDescriptor = infoDescriptor;
            RootInfo = rootInfo;
        }

        /// <summary>
        /// Checks the standards to make sure that this number is usable
        /// </summary>
        public bool Compatible
        {
            get
            {
                // An empty or all-space number is not compatible. A null Number throws from
                // FormatterNumber before this test can return false.
                if (string.IsNullOrEmpty(FormatterNumber))
                    return false;

                var chars = FormatterNumber;

                // Every remaining character must be numeric, so "+44 7700" fails on the plus sign
                // while "07700 900123" passes once its spaces are removed.
                foreach (var c in chars)
                {
                    if (!Char.IsNumber(c))
                        return false;
                }

                return true;
            }
        }
    }
}

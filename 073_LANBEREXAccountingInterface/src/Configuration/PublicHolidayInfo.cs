/*
 * One public holiday: a location, a date and a description. The DataMember attributes sit on the
 * private fields, so the serialized names come from the field names and the properties only wrap
 * those fields. Renaming a field changes the stored data names.
 */
namespace LANBEREX.Accounting.Interface.Configuration
{
    using System;
    using System.Runtime.Serialization;

    [DataContract]
    public class PublicHolidayInfo
    {
        /// <summary>
        /// These fields are what get serialized, so renaming one alters the data contract.
        /// </summary>
        [DataMember]
        private string _location;

        [DataMember]
        private DateTime _holidayDate;

        [DataMember]
        private string _description;

        /// <summary>
        /// Leaves the fields at their defaults: null strings and DateTime's minimum value.
        /// </summary>
        public PublicHolidayInfo() {}

        /// <summary>
        /// Sets all three fields directly.
        /// </summary>
        public PublicHolidayInfo(string location, DateTime holidayDate, string description)
        {
            this._location = location;
            this._holidayDate = holidayDate;
            this._description = description;
        }

        public string Location
        {
            get
            {
                return this._location;
            }
            
            set
            {
                this._location = value;
            }
        }

        public DateTime HolidayDate
        {
            get 
            {
                return this._holidayDate;
            }

            set
            {
                this._holidayDate = value;
            }
        }

        public string Description
        {
            get
            {
                return this._description;
            }

            set
            {
                this._description = value;
            }
        }
    }
}

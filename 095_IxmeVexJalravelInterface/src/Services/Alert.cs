using System.Runtime.Serialization;

namespace IxmeVex.Jalravel.Interface.Services
{
    ///<summary>
    /// Provides the list of alerts which are based on the application of each rule
    /// to a specific target
    /// </summary>
    [DataContract]
    public class Alert
    {
        ///<summary>
        /// Indicates which conditions matched for the target referenced in this alert
        /// </summary>
        [DataMember]
        public string[] Conditions { get; set; }

        ///<summary>
        /// Indicates which restrictions disallowed a distribution for the target referenced in this alert
        /// </summary>
        [DataMember]
        public string[] Restrictions { get; set; }
    }   
}

/*
 * Data contract shapes for rule alerts: argument holders for restrictions and conditions, an
 * AlertResult that collects one Alert per tested target, and AlertSettings that group condition
 * and restriction name/value pairs per alert. The types hold data only and are exchanged through
 * DataContract serialization; the Serializable argument classes can also go through runtime
 * serialization.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace IxmeVex.Jalravel.Interface.Services
{
    [Serializable]
    [DataContract]
    //CSBR-152674: To enable optimization  for client contact, CA1815 warning is suppressed.
    
    [SuppressMessage("Microsoft.Performance", "CA1815:OverrideEqualsAndOperatorEqualsOnValueTypes")]
    public class RestrictionArgs
    {
        /// <summary>
        /// Because this is typed as object, a data contract serializer can only round-trip values
        /// whose runtime type it knows.
        /// </summary>
        [DataMember]
        public object Value { get; set; }
    }

    [Serializable]
    [DataContract]
    //CSBR-152674: To enable optimization  for client contact, CA1815 warning is suppressed.
    
    [SuppressMessage("Microsoft.Performance", "CA1815:OverrideEqualsAndOperatorEqualsOnValueTypes")]
    public class ConditionArgs
    {
        [DataMember]
        public long TargetID { get; set; }

        [DataMember]
        public string TargetType { get; set; }
    }

    ///<summary>
    /// Provides the list of alerts which are based on the application of each rule
    /// to a specific target
    /// </summary>
    [DataContract]
    public class AlertResult
    {
        ///<summary>
        /// ctor
        /// </summary>
        public AlertResult()
        {
            // DataContractSerializer does not run constructors, so after deserialization this list
            // is whatever the payload holds and may be null.
            Alerts = new System.Collections.Generic.List<Alert>();
        }

        ///<summary>
        /// An Alerts object for each target tested for alerts
        /// </summary>
        [DataMember]
        public System.Collections.Generic.List<Alert> Alerts { get; set; }
    }

    [DataContract]
    public class AlertSettings
    {
        /// <summary>
        /// No constructor initialises this list, so it is null until set.
        /// </summary>
        [DataMember]
        public System.Collections.Generic.List<AlertSetting> Alerts { get; set; }
    }

    [DataContract]
    public class AlertSetting
    {
        [DataMember]
        public AlertConditionSetting[] Conditions { get; set; }

        [DataMember]
        public AlertRestrictionSetting[] Restrictions { get; set; }
    }

    [DataContract]
    public class AlertConditionSetting
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string SettingValue {get; set; }
    }

    [DataContract]
    public class AlertRestrictionSetting
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string SettingValue { get; set; }
    }
}

/*
 * Carries a report definition as XML text, an optional timeout in seconds and a list of named
 * parameters, each with a raw value and a display form.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting
{
    [DataContract]
    public class ExportReportCriteria
    {
        [DataMember]
        public string ReportXML { get; set; }
        [DataMember]

        public Int32? TimeoutInSecs { get; set; }
        [DataMember]

        public List<ExportReportParameter> CustomParameters { get; set; }
    }

    [DataContract]
    public class ExportReportParameter
    {
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string DisplayName { get; set; }
        /// <summary>
        /// Declared as object, so the runtime type of each value must be one the serializer knows,
        /// or the message cannot be written.
        /// </summary>
        [DataMember]
        public object Value { get; set; }
        [DataMember]
        public string DisplayValue { get; set; }
    }
}

using System;
using GARVARO.Integrations.iManageCloud.Domain;


namespace iManage.Jalravel.Interface.DataTypes
{
    /// <summary>
    /// The value types of the custom document fields
    /// </summary>
    [Serializable()]
    public enum iManageFieldType
    {
        /// <summary>
        /// Length:96
        ///
        /// Alphanumeric
        ///
        /// Standard special characters
        ///
        /// Spaces allowed
        ///
        /// Unicode allowed 
        /// </summary>
        [System.ComponentModel.Description("Length:96\r\n\r\nAlphanumeric\r\n\r\nStandard special characters\r\n\r\nSpaces allowed\r\n\r\nUnicode allowed")]
        String = 0,
        /// <summary>
        /// ISO 8601 format
        ///
        /// It must be in one of these two formats
        ///
        /// 2020-09-18T00:00:00Z
        ///
        /// 2020-09-18T00:00:00+6:00
        /// </summary>
        [System.ComponentModel.Description("ISO 8601 format\r\n\r\nIt must be in one of these two formats\r\n\r\n2020-09-18T00:00:00Z\r\n\r\n2020-09-18T00:00:00+6:00")]
        DateTime = 1,
        /// <summary>
        /// true | false
        /// </summary>
        [System.ComponentModel.Description("true | false")]
        Boolean = 2,
        /// <summary>
        /// 0 ~ 10^59
        /// </summary>
        [System.ComponentModel.Description("0 ~ 10^59")]
        Decimal = 3,
    }
}

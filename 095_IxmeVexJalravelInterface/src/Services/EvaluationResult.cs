using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace IxmeVex.Jalravel.Interface.Services
{
    ///<summary>
    /// Provides the result of an operation to evaluate rules for alerts.
    /// </summary>
    [DataContract]
    //CSBR-152674: To enable optimization  for client contact, CA1819 warning is suppressed.
    
    [SuppressMessage("Microsoft.Design", "CA1819:PropertiesShouldNotReturnArrays")]
    public class EvaluationResult
    {
        ///<summary>
        /// Indicates if a pattern for distribution as defined accross all the rules matched a target
        /// </summary>
        [DataMember]
        public bool RuleMatched { get; set; }

        ///<summary>
        /// Describes the reason(s) for the RuleMatched result
        /// </summary>
        [DataMember]
        public string MatchDescription { get; set; }
    }
}

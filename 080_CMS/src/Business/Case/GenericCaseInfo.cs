/*
 * Concrete case whose ModelId comes from a per-instance field. The parameterless constructor keeps
 * MODEL_ID and sets the ID to GENERIC_CASE_ID (-3). The full constructor sets client, category,
 * instance and the model ID.
 */
using System;

using CMS.Business.DataDriven;

namespace CMS.Business.Case
{
    /// <summary>
    /// Information object for <code>CaseMgmtSession</code>
    /// CaseInfo stores every relevant information about one of
    /// the managed cases
    /// </summary>
    [Serializable()]
    public class GenericCaseInfo : CaseInfo
    {
		private string modelId = MODEL_ID;

        #region static members
        public static int GENERIC_CASE_ID = -3;
        public static string MODEL_ID = KnownDataDrivenEntities.CASE;
        #endregion

        #region constructors
        public GenericCaseInfo() : base()
        {
            ID = GENERIC_CASE_ID;
        }

        /// <summary>
        /// The modelId default is the literal "oe.case", not MODEL_ID; the two agree only if
        /// KnownDataDrivenEntities.CASE holds that string.
        /// </summary>
        public GenericCaseInfo(int id, int clientId, String name, String reference, DateTime caseDate,
            String category, String instance, string modelId = "oe.case") : base(id, name, reference, caseDate)
        {
            this.ClientId = clientId;
            this.Category = category;
            this.Instance = instance;
			this.modelId = modelId;
        }
		#endregion	

		#region Properties
		public override string ModelId => this.modelId;
		#endregion	
    }
}

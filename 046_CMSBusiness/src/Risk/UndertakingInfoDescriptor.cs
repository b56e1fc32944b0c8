/*
 * Wraps an existing data-driven descriptor and fills in the undertaking's case, client and
 * document. It finds them by looking up IDs stored in the descriptor's summary attributes. The
 * client is fetched only after the case lookup succeeds, because the client ID comes from the
 * case.
 */
using CMS.Business.Case;
using CMS.Business.Client;
using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Business.Undertaking.Shared;
using System;

namespace CMS.Business.Risk
{
	/// <summary>
	/// Descriptor for an undertaking, which is a collection of Case, Client and Document Descriptors.
	/// </summary>
	[Serializable]
	public class UndertakingInfoDescriptor : ADDInfoDescriptor, IUndertakingDescriptor
	{
		public UndertakingInfoDescriptor(IDDInfoDescriptor infoDes) : base(infoDes.ModelId, infoDes.ID, infoDes.Name, infoDes.AccessControlList)
		{
			SummaryAttributes = infoDes.SummaryAttributes;

			if (SummaryAttributes.ContainsKey(UndertakingConstants.INFO_ID_ATTR_NAME))
			{
				// Convert.ToInt32 turns a null value into 0 and throws on text that is not a whole
				// number.
				int infoId = Convert.ToInt32(SummaryAttributes[UndertakingConstants.INFO_ID_ATTR_NAME]);
				Case = DDCaseMgmtSession.Session.GetCaseDescriptorById(infoId);
				if (Case != null)
				{
					Client = ClientMgmtSession.Session.GetClientDescriptor(Case.ClientId);
				}
			}

			if (SummaryAttributes.ContainsKey(UndertakingConstants.DOCUMENT_ID_NAME))
			{
				int docInfoId = Convert.ToInt32(SummaryAttributes[UndertakingConstants.DOCUMENT_ID_NAME]);

				Document = DocumentMgmtSessionSingleton.MasterSession.GetDocumentDescriptor(docInfoId);
			}

		}

		/// <summary>
		/// Stays null when there is no Info ID key or no case is found.
		/// </summary>
		public IClientInfoDescriptor Client { get; set; }

		public ICaseInfoDescriptor Case { get; set; }

		public IDocumentInfoDescriptor Document { get; set; }

	}
}

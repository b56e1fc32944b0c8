/*
 * Declares an Outlook meeting creator that has only an empty constructor and builds no Outlook
 * items.
 */
using Microsoft.Office.Interop.Outlook;

using CMS.Business;
using CMS.Business.Case;
using CMS.Business.Client;
using CMS.Business.Contact;
using CMS.Business.Doc;
using CMS.Business.Exceptions;
using CMS.Business.Domain;
using CMS.Business.Util;
using CMS.Business.DataDriven;

namespace CMS.Ui.OutlookAPI
{
	public class OutlookMeetingCreator {
		

		public OutlookMeetingCreator() {
		}
	}
}

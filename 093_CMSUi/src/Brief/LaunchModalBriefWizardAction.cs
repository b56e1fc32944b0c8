/*
 * Action that requires exactly five arguments, the fifth a Form, and passes them to the second
 * CreateBooklet overload. Elements of the wrong type become null through the as casts, and it
 * always returns true.
 */
using CMS.Business.Booklet;
using CMS.Business.DataDriven;
using CMS.Util;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BC = CMS.Ui.Brief.BriefController;

namespace CMS.Ui.Brief {
	public class LaunchModalBriefWizardAction : IAction {
		/***************************************************************/
		public object Execute(params object[] list) {
			if (list == null || list.Length != 5) {
				throw new ArgumentException();
			}

			string title = list[0] as string;
			IDDInfoDescriptor infoDes = list[1] as IDDInfoDescriptor;
			IBooklet booklet = list[2] as IBooklet;
			List<IBookletContent> bookletContent = list[3] as List<IBookletContent>;
			Form parentForm = list[4] as Form;
			BC.CreateBooklet(title, infoDes, booklet, bookletContent, parentForm);
			return true;
		}
	}
}

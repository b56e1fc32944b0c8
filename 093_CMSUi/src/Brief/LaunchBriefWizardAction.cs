/*
 * Action that unpacks an untyped argument array into the first CreateBooklet overload and always
 * returns true. It expects at least four elements: title, descriptor, booklet and content list.
 */
using CMS.Business.Booklet;
using CMS.Business.DataDriven;
using CMS.Util;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BC = CMS.Ui.Brief.BriefController;

namespace CMS.Ui.Brief {
	public class LaunchBriefWizardAction : IAction {
		/***************************************************************/
		public object Execute(params object[] list) {
			if (list == null) {
				throw new ArgumentException();
			}

			string title = list[0] as string;
			IDDInfoDescriptor infoDes = list[1] as IDDInfoDescriptor;
			IBooklet booklet = list[2] as IBooklet;
			List<IBookletContent> bookletContent = list[3] as List<IBookletContent>;
			IDDInfoDescriptor createInInfo = null;
			// A fifth argument is optional; without it no target descriptor is passed.
			if (list.Length >= 5) {
				createInInfo = list[4] as IDDInfoDescriptor;
			}
			int createInFolder = -1;
			// Without a sixth argument the folder stays -1; when present, it must be a boxed int
			// or the cast throws.
			if (list.Length >= 6) {
				createInFolder = (int)list[5];
			}
			BC.CreateBooklet(title, infoDes, booklet, bookletContent, createInInfo, createInFolder);
			return true;
		}
	}
}

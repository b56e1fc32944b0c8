/*
 * Defines a tree node that exposes a data-driven descriptor and a snap-in object, carries a
 * settable type and menu command list, reports its validity, and can be initialised and loaded.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using CMS.Business.Util;
using CMS.Config;
using CMS.Security;


using CMS.Ui.Forms;
using CMS.Ui.MenuCommands;

using CMS.Ui.Case.TreeNodes;
using CMS.Business.Case;
using CMS.Business.Client;

using CMS.Business.Notification;
using CMS.Business.FollowUp;
using DevExpress.Xpo;

using CMS.Business.CallLog;
using CMS.Business.DataDriven;

namespace CMS.Ui.Case.TreeNodes
{
	public interface IInfoTreeNode
	{
		System.Type Type{get; set;}
		object SnapInObject{get;}
				
		/// <summary>
		/// The parameter is a System.Type, despite its name.
		/// </summary>
		IInfoTreeNode GetParent(System.Type parentInfoDescriptor);
		IDDInfoDescriptor InfoDescriptor { get; }

		System.Collections.ArrayList MenuCommands
		{
			get;
			set;
		}
		bool IsValid
		{
			get;
		}


		void Initialize();
		void Load();

	}
}

/*
 * A menu item that starts creating a case for one model category and instance on behalf of the
 * client supplied by its IClientProvider. It also offers AutoPopulate, which copies attribute
 * values from a parent record into a new record.
 */
using CMS.Ui.Case.MenuCommands;
using CMS.Ui.Plugin;
using CMS.Business.Domain;
using System;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;
using CMS.Ui.Client.MenuItems;
using CMS.Ui.Images;
using CMS.Ui.Util;
using CMS.Business.Security.Shared;

namespace CMS.Ui.DataDriven.MenuCommands
{
    public class DataDrivenInstanceMenuCommand : CaseInstanceMenuCommand,IDataDrivenCaseInstance
    {
        #region fields
        public static string CATEGORY = "DataDriven";
        public static string INSTANCE = "DataDriven";

        string category = string.Empty;
        string instance = string.Empty;

        IClientProvider _clientProvider = null;
        #endregion

        #region properties        
        public string Category
        {
            get { return category; }
            set { category = value; }
        }

        public string Instance
        {
            get { return instance; }
            set 
            { 
                instance = value;
                // For example, Instance "Contract" with CaseSingular "Matter" gives the caption
                // "Create Contract Matter...".
                Text = "Create " + value + " " + DomainManager.Instance.CaseSingular  + "..."; 
            }
        }

        public IClientInfoDescriptor ClientDescriptor
        {
			// Reads the provider on every access, so it reflects whatever client the provider
			// holds at the moment.
			get { return _clientProvider.Client; }
        }
        #endregion

        #region constructors
        public DataDrivenInstanceMenuCommand(IClientProvider clientProvider)
        {
            _clientProvider = clientProvider;  
            // The enabled state is decided once, at construction, from whether the logged-on user
            // holds CREATE on Cases. A later change of rights does not update it.
            Enabled = RoleController.Instance.HasPermission("Cases", new string[] { "CREATE" }, Authentication.Instance.LoggedOnUser.ID);
			ImageIndex = CMSImageList.Instance.CreateCase; 
        }
        #endregion

        public override void Execute(object sender, System.EventArgs e)
        {
            
            // CaseDescriptor is left unset unless the caller assigns it; the child-model items
            // built for an existing case set it to that case.
            new CreateMatterAction().Execute(ClientDescriptor.ID, category, instance, CaseDescriptor);
         
        }

		/// <summary>
		/// Both records are bracketed by BeginUpdate/EndUpdate around the copy, and a record of
		/// neither info type gets no bracket. The same info object is returned.
		/// </summary>
		public static IDataDrivenInfo AutoPopulate ( IDataDrivenInfo info, IDataDrivenInfo parent )
		{
			IDataDrivenInfo[] items = new IDataDrivenInfo[]{info, parent}; 
			foreach ( IDataDrivenInfo item in items )
			{
				if( item is DataDrivenCaseInfo )
					( item as DataDrivenCaseInfo ).BeginUpdate ();
				else if( item is ADataDrivenInfo )
					( item as ADataDrivenInfo ).BeginUpdate ();
			}

			const string AUTOPOPULATE = "autopopulate";

			foreach ( IDataDrivenAttribute att in info.Attributes )
			{
				// The autopopulate attribute names a parent attribute. For example, autopopulate
				// "clientname" copies the parent's clientname value. If the parent has no such
				// attribute, the value is left unchanged.
				if (att.Model.Attributes.ContainsKey(AUTOPOPULATE) && !string.IsNullOrEmpty(att.Model.Attributes[AUTOPOPULATE].ToString()))
				{
					IDataDrivenAttribute parentAtt = EntityUtil.GetAttribute(att.Model.Attributes[AUTOPOPULATE].ToString(), parent);
					if (parentAtt != null)
					{
						att.Value = parentAtt.Value;
					}
				}
			}

			foreach ( IDataDrivenInfo item in items )
			{
				if( item is DataDrivenCaseInfo )
					( item as DataDrivenCaseInfo ).EndUpdate ();
				else if( item is ADataDrivenInfo )
					( item as ADataDrivenInfo ).EndUpdate ();
			}
			return info;
		}
    }






}

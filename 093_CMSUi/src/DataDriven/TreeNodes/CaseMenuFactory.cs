/*
 * Builds the context-menu command list for a case and defines the command that copies a case.
 * ConstructMenuCommands adds commands in a fixed order: closed-case actions, properties, search
 * location, upgrade and child-model creation. Then, only while authentication is valid, it adds
 * archive and history, and for open cases the editing, security, closing, reporting, diary, mail
 * and find commands. CloneCaseMenuCommand loads the case, clones it, resets its identifying fields
 * and deep-copies its one-to-many children into new records. It then opens the copy in a case form
 * for saving.
 */
using CMS.Business.Plugin;
using CMS.Business.Security.Shared;
using CMS.Business.Client;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;
using CMS.Business.Case;
using CMS.Business.Domain;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Cache;
using CMS.Config;
using CMS.Ui.Case.MenuCommands;
using CMS.Ui.ClosedCase.MenuCommands;
using CMS.Ui.Client;
using CMS.Ui.Client.MenuItems;
using CMS.Ui.DataDriven.Forms;
using CMS.Ui.DataDriven.MenuCommands;
using CMS.Ui.Desktop;
using CMS.Ui.Images;
using CMS.Ui.MenuCommands;
using CMS.Ui.Util;
using CMS.Ui.Controls.Archive;
using CMS.Ui.Controls.Archive.MenuItems;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CMS.Ui.Forms;

namespace CMS.Ui.DataDriven.TreeNodes
{
	public class CaseMenuFactory : DefaultMenuFactory
    {
      	/// <summary>
      	/// Returns an ArrayList of menu commands and separators. A null descriptor gives an empty
      	/// list. A missing model gives only the closed-case commands already added.
      	/// </summary>
      	public static ArrayList ConstructMenuCommands(ICaseInfoDescriptor caseDes, string context)
		{   
			ArrayList commands = new ArrayList();
			
			if( caseDes == null )
			{
				CMSLogger.Logger.Error("The case info descriptor is null. Cannot construct menu commands.");
				return commands;
			}


			// Closed cases get their reopen and modify actions first, followed by a separator.
			if( caseDes.Closed )
			{
          
        	commands.Add(new OpenClosedCaseMenuCommand(caseDes)); 
				commands.Add( new ModifyClosedCaseMenuCommand(caseDes) ); 
				commands.Add( new ReopenClosedCaseMenuCommand(caseDes) );   
				commands.Add(new SeparatorMenuCommand());
			}

			IDataDrivenCaseModel caseModel = DDMdlCache.Instance.GetModel( caseDes.ModelId ) as IDataDrivenCaseModel;
            if ( caseModel == null )
            {
                CMSLogger.Logger.ErrorFormat( "The model {0} is null. Cannot construct menu commands.", caseDes.ModelId );
                return commands;
            }

            //add model properties                        
            if (AccountsExplorerMenuFactory.Instance.HasMenuCommand)
            {
				commands.Add(AccountsExplorerMenuFactory.Instance.GetAccountMenuCommand(caseDes));
			}
			else
			{
				commands.Add(new DataDrivenPropertiesCaseCommand(caseDes));
			}

			// Compared ignoring case; only the "Search" context adds the command that shows the
			// case's location.
			if (String.Compare(context, "Search", true) == 0)
			{
				commands.Add(new OpenCaseLocationMenuCommand(caseDes));
			}

			// A failure while checking for an upgrade is only logged, so the rest of the menu is
			// still built without the upgrade item.
			try
			{
                if (!caseDes.Closed && DDTreeNodeCache.IsModelUpgradeable(caseModel))
                {
                    commands.Add(new DataDrivenUpgradeMenuCommand(caseDes));
                }
            }
			catch(Exception ex)
			{
				CMSLogger.Logger.Error("Failed to identify if this case is upgradeable or not",ex);
			}

            //add child models
            if ( caseModel.ChildModels != null && caseModel.ChildModels.Length > 0 )
            {
                commands.Add( new SeparatorMenuCommand() );
                foreach ( IDataDrivenCaseModel childModel in caseModel.ChildModels )
                {
					// The client descriptor is fetched again for each child model. Each item
					// carries this case as its CaseDescriptor, so a child case gets created under
					// it.
					IClientInfoDescriptor clientDescriptor = ClientMgmtSessionSingleton.Session.GetClientDescriptor(caseDes.ClientId);
					DataDrivenInstanceMenuCommand tempCMC = new DataDrivenInstanceMenuCommand( new ClientProvider(clientDescriptor) );
					tempCMC.CaseDescriptor =  caseDes;
                    tempCMC.Category = childModel.Category;
                    tempCMC.Instance = childModel.Instance;
                    commands.Add( tempCMC );
                }
            }            

			// With invalid authentication the menu ends after the child-model items.
			if (Authentication.Instance.Invalid)
			{
				return commands;
			}

            commands.Add( new SeparatorMenuCommand() );
            commands.Add( new OpenCaseArchiveExplorerMenuItem(caseDes) );
            commands.Add( new CaseHistoryMenuCommand(caseDes) );
            
            if( !caseDes.Closed )
            {
            	commands.Add( new BookletEditorMenuCommand(caseDes) );

                commands.Add( new SeparatorMenuCommand() );


                commands.Add( new CloneCaseMenuCommand(caseDes) );
             
				// Normally the Administrator role decides. When the accounts explorer command is
				// present, only the user named "Admin" qualifies, whatever roles that user has.
				bool isBoss = Authentication.Instance.LoggedOnUser.HasRole("Administrator");
				if (AccountsExplorerMenuFactory.Instance.HasMenuCommand)
					isBoss = Authentication.Instance.LoggedOnUser.Name == "Admin";

				if (isBoss)
                  commands.Add( new SetCaseSecurityMenuCommand(caseDes) );

				if (CMSConfigurationSettings.GetConfigBoolean("cms.can.close.case", true))
				{
					commands.Add( new CreateCloseCaseMenuCommand(caseDes) );
				}
                commands.Add( new DataDrivenDeleteCaseCommand(caseDes) );
                commands.Add( new SeparatorMenuCommand() );                 
        
				if( CMSConfigurationSettings.GetConfigBoolean( "cms.use.timesheets", true ) )
				{
					commands.Add( new CreateCaseReportMenuCommand( caseDes ) );
				}
				commands.Add( new UndertakingCasesMenuCommand(caseDes));

				commands.Add( new SeparatorMenuCommand() );

				commands.Add( new CaseDiaryMenuCommand( caseDes ) );
				commands.Add( new EmailCaseClientAndContactsMenuCommand( caseDes ) );


				commands.Add( new SeparatorMenuCommand() );
                commands.AddRange( FindForCaseMenuCommandManager.Instance.GetMenuCommands( caseDes ) );
            }

            return commands;
            
        }
		

        /// <summary>
        /// Copies an existing case into a new, unsaved case that the user finishes in a form.
        /// </summary>
        public class CloneCaseMenuCommand : CaseMenuCommand
        {

            public CloneCaseMenuCommand( ICaseInfoDescriptor caseDes ) 
            {
                Text =  string.Format("Copy {0}", DomainManager.Instance.CaseSingular);
                this.caseDes = caseDes;
                ImageIndex = CMSImageList.Instance.Copy;
            }

         

            public override void Execute(object sender, System.EventArgs e)
            {
                // The finally block restores the cursor after every early return and every logged
                // exception.
                try
                {
                    Cursor.Current = Cursors.WaitCursor;

                    IDataDrivenCaseInfo caseInfo = DDCaseMgmtSession.Session.GetCaseByCaseID(caseDes.ID) as IDataDrivenCaseInfo;

                    if (caseInfo != null)
                    {
						int clientID = caseInfo.ClientId;
						IDataDrivenInfo client = ClientMgmtSessionSingleton.Session.GetClientByID(clientID);
						// The copy is refused when the client's status does not allow
						// "matter.creation".
						IDataDrivenAttribute clientStatusAttribute = EntityUtil.GetAttribute("clientstatus", client, true);
						string clientStatus = (string)clientStatusAttribute.Value;
						if (!ClientMgmtSessionSingleton.Session.IsActionAllowedForClient(clientStatus, "matter.creation"))
						{
							MessageBox.Show("Based on restrictions, a matter cannot be created in this client", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Warning);
							return;
						}

                        // The clone then has its reference, name and title components cleared, its
                        // client reassigned and its date set to today's UTC date, so it is not
                        // saved as a duplicate.
                        caseInfo = OneToManyHelper.Clone(caseInfo) as IDataDrivenCaseInfo;

                        EntityUtil.SetAttributeValue( "Reference", caseInfo, string.Empty );
                        caseInfo.Client = client;
                        IDataDrivenAttribute clientAttribute = EntityUtil.GetAttribute(KnownClientAttributeRoles.CASE_CLIENT_ATTRIBUTE, caseInfo);
                        // The client attribute is replaced only when it already holds a client
                        // info, so other kinds of value are left alone.
                        if (clientAttribute != null && clientAttribute.Value is IClientInfo)
                        {
                            clientAttribute.Value = client;
                        }
                        caseInfo.Name = string.Empty;
                        caseInfo.CaseDate = DateTimeUtil.CurrentUtcTime.Date;

                        IDataDrivenAttribute title = EntityUtil.GetAttribute(KnownEntityAttributeRoles.NAME, caseInfo);
                        if (title != null)
                        {
                            IAttributeTextFormatter textFormatter = title.Model.AttributeFormatter as IAttributeTextFormatter;
                            if (textFormatter != null)
                            {
                                // Each string-valued attribute that feeds the title formatter is
                                // reset to its model default. For example, a title built from
                                // "Subject" and "Reference" resets both. When no ISqlTypeFactoryEx
                                // is registered for the model, the value becomes empty instead.
                                foreach (string attributeModelName in textFormatter.AttributeModelNames)
                                {
                                    IDataDrivenAttribute attribute = EntityUtil.GetAttribute(attributeModelName, caseInfo);
                                    if (attribute != null && attribute.Value is string)
                                    {
                                        ISqlTypeFactoryEx tempSqlTypeFactoryEx = SqlTypeFactoryCache.Instance[attribute.Model] as ISqlTypeFactoryEx;
                                        attribute.Value = tempSqlTypeFactoryEx == null ? string.Empty : tempSqlTypeFactoryEx.ToDefaultValue(attribute.Model.DefaultValue);
                                    }
                                }
                            }

                            ISqlTypeFactoryEx sqlTypeFactoryEx = SqlTypeFactoryCache.Instance[title.Model] as ISqlTypeFactoryEx;
                            title.Value = sqlTypeFactoryEx == null ? string.Empty : sqlTypeFactoryEx.ToDefaultValue(title.Model.DefaultValue);
                        }
                        foreach (IDataDrivenAttribute att in caseInfo.Attributes.Where(a => a.Value is OneToManyCollection))
                        {
                            CreateNewInfosForOneToMany(att);
                        }
                        DataDrivenCaseForm frm = new DataDrivenCaseForm();
                        frm.Case = caseInfo;
                        // For a child-model case, the parent of the source case is looked up so
                        // that the copy is created under the same parent.
                        if (caseInfo.Model.ParentModel != null)
                        {
                            int parentID = BusinessAdapter.Instance.Relationship.GetParentId(caseDes.ID);
                            frm.ParentCase = BusinessAdapter.Instance.Case.GetCaseDescriptorById(parentID);
                        }

                        frm.StartPosition = FormStartPosition.CenterParent;
                        // When the DD_MDI_FORM setting is on, the form opens as a maximized,
                        // non-modal MDI child. Otherwise it opens as a modal dialog, and Cancel
                        // just returns.
                        if (CMSConfigurationSettings.GetConfigBoolean(UiConstants.DD_MDI_FORM, false))
                        {
                            frm.MdiParent = DesktopMdiParent.Instance.MdiParent;
                            frm.WindowState = FormWindowState.Maximized;
                            frm.Show();
                            frm.BringToFront();
                        }
                        else
                        {
                            if (frm.ShowDialog() == DialogResult.Cancel)
                            {
                                return;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    CMSLogger.Logger.Error(ex);
                }
                finally
                {
                    Cursor.Current = Cursors.Default;
                }
            }

            /// <summary>
            /// Builds a replacement collection of cloned children, recursing into nested
            /// one-to-many values. Clients and ENTITY records are skipped so that the copy keeps
            /// pointing at the same ones. If every child is skipped, the original collection stays;
            /// for example, a tab that holds only a client contact is left as it was.
            /// </summary>
            private static void CreateNewInfosForOneToMany(IDataDrivenAttribute att)
            {
                OneToManyCollection newCollectionValue = new OneToManyCollection(InfoBase.INVALID_ID);
                foreach (IDataDrivenInfo child in att.Value as OneToManyCollection)
                {
                    if (child is IClientInfo || String.Compare(child.ModelId, KnownDataDrivenEntities.ENTITY, true) == 0)
                    { //Don't clone a client (contact on client tab)
                        continue;
                    }
                    IDataDrivenInfo clone = OneToManyHelper.CloneKeepEntities(child);
                    foreach (IDataDrivenAttribute att2 in clone.Attributes.Where(a => a.Value is OneToManyCollection))
                        CreateNewInfosForOneToMany(att2);
                    newCollectionValue.Add(clone);
                }
                if (newCollectionValue.Count > 0)
                    att.Value = newCollectionValue;
            }

            /// <summary>
            /// Set by the constructor and read by Execute to reload the source case and find its
            /// parent.
            /// </summary>
            ICaseInfoDescriptor caseDes = null;        

        }
    }
   
}

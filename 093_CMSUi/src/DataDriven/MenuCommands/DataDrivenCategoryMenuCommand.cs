/*
 * Builds one menu category whose items each start creating a case from a model in that category.
 * Initialize keeps the models from DDMdlCache that are not obsolete, have no parent model, match
 * the category ignoring case and do not have allowCreate set to false, and adds an item for each.
 * It then subscribes to ModelCacheChanged so that models cached later pass the same test. Category
 * must be set before Initialize, because both paths compare against it.
 */
using CMS.Business.Domain;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;
using CMS.Ui.Case.MenuCommands;
using System;
using System.Collections.Generic;
using CMS.Ui.Client.MenuItems;
using CMS.Business.Security.Shared;
using CMS.Ui.Util;
using CMS.Business.Util;


namespace CMS.Ui.DataDriven.MenuCommands
{
    public class DataDrivenCategoryMenuCommand : CaseCategoryMenuCommand
    {

        public static string CATEGORY = "DataDriven";


        /// <summary>
        /// Stored by Initialize and handed to every item, including the items that the cache event
        /// adds later.
        /// </summary>
        IClientProvider clientProvider = null;

        string category = string.Empty;
        /// <summary>
        /// The setter also sets the displayed Text, so the menu caption always equals the category
        /// name.
        /// </summary>
        public string  Category
        {
            get { return category; }
            set
            {
                category = value;
                Text = category;
            }
        }
   
        public DataDrivenCategoryMenuCommand(){}
        
        public DataDrivenCategoryMenuCommand( string category )
        {             
            Category = category;
        }


        public override void  Initialize(IClientProvider clientProvider)
        {
            this.clientProvider = clientProvider;

            List<CaseInstanceMenuCommand> list = new List<CaseInstanceMenuCommand>();

			foreach (IDataDrivenCaseModel model in DDMdlCache.Instance.GetModels<IDataDrivenCaseModel>(true).Values)
			{
                // The category match ignores case, so a model with "litigation" joins the
                // "Litigation" category. The allowCreate value "FALSE" also skips the model, but a
                // value such as "no" does not.
                if ( (model.Obsolete || model.ParentModel != null ||  (string.Compare(model.Category, category, true) != 0) )
                    || ( model.Attributes.ContainsKey("allowCreate") &&  (string.Compare(model.Attributes["allowCreate"], bool.FalseString, true ) == 0))
                    )   
                {
                    continue;
                }

				DataDrivenInstanceMenuCommand cmd = new DataDrivenInstanceMenuCommand (this.clientProvider);
				cmd.Category  = model.Category;
				cmd.Instance  = model.Instance;
				MenuCommands.Add(cmd);
			}


			// From this point on, OnNewModelCacheChanged adds an item for each newly cached model
			// that passes the same filter.
			DDMdlCache.Instance.ModelCacheChanged += new DDMdlCache.NewModelHandler ( OnNewModelCacheChanged );
		}
      

        /// <summary>
        /// Adds an item for a newly cached model in this category. Like Initialize, it
        /// skips obsolete, child or non-creatable models.
        /// </summary>
        void OnNewModelCacheChanged(IDataDrivenModel model)
        {
            IDataDrivenCaseModel caseModel = model as IDataDrivenCaseModel;
			if (caseModel == null || caseModel.Obsolete || caseModel.ParentModel != null || (string.Compare(caseModel.Category, category, true) != 0)
                || ( caseModel.Attributes.ContainsKey("allowCreate") &&  (string.Compare(caseModel.Attributes["allowCreate"], bool.FalseString, true ) == 0)) )
			{
				return;
			}

			DataDrivenInstanceMenuCommand cmd = new DataDrivenInstanceMenuCommand (clientProvider);
			cmd.Category  = caseModel.Category;
			cmd.Instance  = caseModel.Instance;
			MenuCommands.Add(cmd);
        }
    }






}

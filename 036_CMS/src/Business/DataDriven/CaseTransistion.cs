using System;
using System.Collections;
using CMS.Business.DataDriven.Case;

namespace CMS.Business.DataDriven
{
	/// <summary>
	/// Represents the transistion
	/// </summary>
	public class CaseTransistion
	{
		/// <summary>
		/// One upgrade path from a source case model to a target model, with the fields whose
		/// values carry over.
		/// </summary>
		public string transistionName = null;
		public string transistionDescription = null;

		public IDataDrivenCaseModel fromModel = null;
		public IDataDrivenCaseModel toModel = null;

		public class AttributeMapping
		{
			public string fromAttribute = null;
			public string toAttribute = null;

			public AttributeMapping(string fromAttribute, string toAttribute)
			{
				this.fromAttribute = fromAttribute;
				this.toAttribute = toAttribute;
			}
		}

		/// <summary>
		/// Holds AttributeMapping entries; fixed mappings set at start-up come before the
		/// name-matched ones added when the path is registered.
		/// </summary>
		public ArrayList attrMappingList = new ArrayList();
	}

	/// <summary>
	/// Class stores the transistion between different types of cases
	/// </summary>
	public class CaseTransistionManager
	{

		private static CaseTransistionManager INSTANCE = null;
		/// <summary>
		/// The list is filled lazily on first access, under a lock, and the instance is published
		/// only once the list is complete.
		/// </summary>
		public static CaseTransistionManager Instance
		{
			get
			{
				if (INSTANCE == null)
				{
					lock (caseTransistionList)
					{
						if (INSTANCE == null)
						{
							InitialiseData();
							INSTANCE = new CaseTransistionManager();
						}
					}
				}

				return INSTANCE;
			}
		}

		/// <summary>
		/// Static and shared by every caller; GetCaseTransistion appends to it at run time.
		/// </summary>
		private static ArrayList caseTransistionList = new ArrayList();

		/// <summary>
		/// Constructor.
		/// </summary>
		private CaseTransistionManager()
		{
		}

		/// <summary>
		/// Returns true if there is a known case upgrade path.
		/// </summary>
		/// <param name="caseInfo"></param>
		/// <returns></returns>
		public bool Upgradeable(IDataDrivenCaseModel caseInfo)
		{
			if (caseInfo == null)
			{
				return false;
			}

			// Category and Instance are compared case-insensitively; a model matches as a source
			// if both are equal.
			lock (caseTransistionList)
			{
				foreach (CaseTransistion curTransistion in caseTransistionList)
				{
					if ((String.Compare(caseInfo.Category, curTransistion.fromModel.Category, true) == 0) && 
						(String.Compare(caseInfo.Instance, curTransistion.fromModel.Instance, true) == 0))
					{
						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Get the transistions available due to upgrade
		/// </summary>
		/// <param name="caseInfo"></param>
		public ArrayList GetUpgradeTransistions(IDataDrivenCaseModel caseInfo)
		{
			ArrayList upgradeTransistions = new ArrayList();

			if (caseInfo == null)
			{
				return upgradeTransistions;
			}

			lock (caseTransistionList)
			{
				foreach (CaseTransistion curTransistion in caseTransistionList)
				{
					if ((String.Compare(caseInfo.Category, curTransistion.fromModel.Category, true) == 0) && 
						(String.Compare(caseInfo.Instance, curTransistion.fromModel.Instance, true) == 0))
					{
						upgradeTransistions.Add(curTransistion);
					}
				}
			}

			return upgradeTransistions;
		}

		/// <summary>
		/// Get the transistionStructure that represents transition from fromModel's type to toModel's type.
		/// </summary>
		/// <param name="fromModel"></param>
		/// <param name="toModel"></param>
		/// <returns></returns>
		public CaseTransistion GetCaseTransistion(IDataDrivenCaseModel fromModel, IDataDrivenCaseModel toModel)
		{
			if (fromModel == null || toModel == null)
			{
				return null;
			}

			lock (caseTransistionList)
			{
			// First search valid transistions for a match
			foreach (CaseTransistion curTransistion in caseTransistionList)
			{
				// The first registered match wins, so a path added earlier shadows any later one
				// for the same pair.
				if ((String.Compare(fromModel.Category, curTransistion.fromModel.Category, true) == 0) && 
					(String.Compare(fromModel.Instance, curTransistion.fromModel.Instance, true) == 0) &&
					(String.Compare(toModel.Category, curTransistion.toModel.Category, true) == 0) &&
					(String.Compare(toModel.Instance, curTransistion.toModel.Instance, true) == 0))
				{
					return curTransistion;
				}
			}

			// Not found, use the default ... all from, common attributes to

			CaseTransistion caseTransistion = new CaseTransistion();
			caseTransistion.fromModel = fromModel;
			caseTransistion.toModel = toModel;

			AddToTransistionList(caseTransistion);

			return caseTransistion;
			}
		}

        /// <summary>
        /// Initialise data for transistions
        /// </summary>
        private static void InitialiseData()
        {
            // Every case model becomes a target from Misc/Misc. If Misc is missing,
            // AddToTransistionList drops each of these paths.
            IDataDrivenCaseModel miscModel = DDMdlCache.Instance.GetModelByCategoryAndInstance("Misc", "Misc") as IDataDrivenCaseModel;

            foreach (IDataDrivenModel curCaseModel in DDMdlCache.Instance.GetModels(true).Values)
            {
                if (!(curCaseModel is IDataDrivenCaseModel))
                {
                    continue;
                }

                CaseTransistion caseTransistion = new CaseTransistion();
                caseTransistion.fromModel = miscModel;
                caseTransistion.toModel = curCaseModel as IDataDrivenCaseModel;

                AddToTransistionList(caseTransistion);
            }

            CaseTransistion piabTransistion = new CaseTransistion();
            piabTransistion.fromModel = DDMdlCache.Instance.GetModelByCategoryAndInstance("Litigation", "PIAB") as IDataDrivenCaseModel;
            piabTransistion.toModel = DDMdlCache.Instance.GetModelByCategoryAndInstance("Litigation", "Plaintiff") as IDataDrivenCaseModel;
            // These explicit mappings are added before registration, so AddToTransistionList may
            // add the same names again if the attributes also match by type and size.
            piabTransistion.attrMappingList.Add(new CaseTransistion.AttributeMapping("Time Of Accident", "Time Of Accident"));
            piabTransistion.attrMappingList.Add(new CaseTransistion.AttributeMapping("Date of the Accident", "Date of the Accident"));
            piabTransistion.attrMappingList.Add(new CaseTransistion.AttributeMapping("Location Of Accident", "Location Of Accident"));
            if ((piabTransistion.fromModel != null) && (piabTransistion.toModel != null))
            {
                AddToTransistionList(piabTransistion);
            }
        }

		/// <summary>
		/// Add to internal list managed by this class
		/// </summary>
		/// <param name="transistion"></param>
		private static void AddToTransistionList(CaseTransistion transistion)
		{
			// A path whose model is missing is dropped silently instead of being stored
			// half-built.
			if (transistion == null || transistion.toModel == null || transistion.fromModel == null)
			{
				return;
			}

			// Run through attributes in fromCaseModel to see which ones match to be upgraded
			foreach (IDataDrivenAttributeModel curFromAttr in transistion.fromModel.AttributeModels)
			{
				if (AttributeMatches(curFromAttr, transistion.toModel))
				{
					transistion.attrMappingList.Add(new CaseTransistion.AttributeMapping(curFromAttr.Name, curFromAttr.Name));
				}
			}

			caseTransistionList.Add(transistion);
		}

		/// <summary>
		/// Method to check if attrToMatch will match with attr in modelToMatchAttrTo
		/// </summary>
		/// <param name="attrToMatch">IDataDrivenCaseAttributeModel to check against for match in modelToMatchAttrTo</param>
		/// <param name="modelToMatchAttrTo">IDataDrivenCaseModel to look for match of attrToMatch in</param>
		private static bool AttributeMatches(IDataDrivenAttributeModel attrToMatch, IDataDrivenModel modelToMatchAttrTo)
		{
			// ID is never carried over, so the upgraded case keeps its own identity.
			if (String.Compare(attrToMatch.Name, "ID", true) == 0)
			{
				return false;
			}

			foreach (IDataDrivenAttributeModel curAttrModel in modelToMatchAttrTo.AttributeModels)
			{
				if (String.Compare(attrToMatch.Name, curAttrModel.Name, true) != 0)
				{
					continue;
				}

				// An attribute without a SqlClass on either side never matches; name, SQL class
				// and size must all agree, ignoring case.
				if (attrToMatch.SqlClass == null ||
					curAttrModel.SqlClass == null)
				{
					continue;
				}

				if (String.Compare(attrToMatch.SqlClass.ClassName, curAttrModel.SqlClass.ClassName, true) != 0)
				{
					continue;
				}

				if (String.Compare(attrToMatch.SqlSize, curAttrModel.SqlSize, true) != 0)
				{
					continue;
				}

				return true;
			}

			return false;
		}

		/// <summary>
		/// Returns true if the model has the attribute and false otherwise.
		/// </summary>
		/// <param name="model"></param>
		/// <param name="attrName"></param>
		/// <returns></returns>
		private static bool MatchAttributeName(IDataDrivenCaseModel model, string attrName)
		{
			foreach (IDataDrivenAttributeModel curAttr in model.AttributeModels)
			{
				if (String.Compare(attrName, curAttr.Name, true) == 0)
				{
					return true;
				}
			}

			return false;
		}
	}
}

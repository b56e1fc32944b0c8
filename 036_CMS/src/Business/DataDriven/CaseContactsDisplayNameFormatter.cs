/*
 * Builds a display string of case contacts: contact names joined by "; ", each optionally followed
 * by a backslash and the name of the single party linked to that contact's entity. AddAttributes
 * must run first, because attributeList stays null until then and both AttributeModelNames and
 * Format read it. Format reads the one configured source attribute from the info as a list of
 * rows. It uses the "formula" setting as the name of each row's contact attribute, then walks from
 * contact to its single entity to that entity's single party. Any exception is logged and gives an
 * empty string.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace CMS.Business.DataDriven
{
    using User;
    using Util;

    /// Formatter gets the attribute value associated with the supplied formula
    [Serializable]
    public class CaseContactsDisplayNameFormatter : AttributeFormatter, IAttributeCalculationFormatter
    {
        /// <summary>
        /// Gives the names of the configured source attributes. attributeList is null until
        /// AddAttributes has been called, so this property needs that call first.
        /// </summary>
        public List<string> AttributeModelNames
        {
            get
            {
                List<string> names = new List<string>();
                foreach(IAttribute a in attributeList)
                {
                    names.Add(a.Name);
                }
                return names;
            }
        }

        /// <summary>
        /// Replaces any earlier list instead of extending it. Each element must be an IAttribute
        /// for the foreach cast to succeed, and the method returns true whenever it completes.
        /// </summary>
        public bool AddAttributes(ArrayList attributes)
        {
            attributeList = new List<IAttribute>();
            foreach(IAttribute a in attributes)
            {
                attributeList.Add(a);
            }
            return true;
        }

        public string DisplayName { get { return "Case Contacts Formatter"; } }

        public bool EditableInFormsDesigner { get { return false; } }

        /// <summary>
        /// Accepts every formula without any check.
        /// </summary>
        public Tuple<bool, string> FormulaValidate(IDataDrivenModel model, IDataDrivenAttributeModel attribute, List<string> formulaAttributes, string key = "")
        {
            return new Tuple<bool, string>(true, string.Empty);
        }

        protected List<IAttribute> attributeList = null;

        public override object Format(IDataDrivenInfo ddInfo, IDataDrivenAttribute ddAttr)
        {
            try
            {
                // Works from exactly one source attribute; with none or with several configured,
                // the result is an empty string.
                if (attributeList == null || attributeList.Count != 1) return string.Empty;

                IDataDrivenAttribute ad_a = EntityUtil.GetAttribute(attributeList[0].Name, ddInfo);
                if (ad_a == null) return string.Empty;

                // The "formula" setting is used as an attribute name: it names, on each row, the
                // attribute that points at the contact entity.
                string formula = base.Attributes["formula"].ToString();
                if (string.IsNullOrEmpty(formula)) return string.Empty;

                // The source value must be a List<IDataDrivenOneToManyInfo>; any other type, or an
                // empty list, gives an empty string.
                List<IDataDrivenOneToManyInfo> infos = ad_a.Value as List<IDataDrivenOneToManyInfo>;
                if (infos == null || infos.Count == 0) return string.Empty;

                StringBuilder sb = new StringBuilder();

                foreach (IDataDrivenInfo info in infos)
                {
                    IDataDrivenAttribute ad_contactEntity = EntityUtil.GetAttribute(formula, info);
                    // Rows whose contact attribute is missing, null or not an info are skipped and
                    // add nothing, not even a separator.
                    if (ad_contactEntity == null || ad_contactEntity.Value == null || !(ad_contactEntity.Value is IDataDrivenInfo)) continue;

                    string caseParty = string.Empty;
                    IDataDrivenInfo contactEntity = ad_contactEntity.Value as IDataDrivenInfo;
                    IDataDrivenAttribute ad_contactEntityEntityCollection = EntityUtil.GetAttribute(KnownEntityAttributeRoles.ENTITIES, contactEntity);
                    // The party suffix is looked up only when the contact's ENTITIES collection
                    // holds exactly one entry and that entry's PARTIES collection holds exactly
                    // one. With zero or several at either step, the contact is shown by name
                    // alone.
                    if (ad_contactEntityEntityCollection != null &&
                         ad_contactEntityEntityCollection.Value != null &&
                         ad_contactEntityEntityCollection.Value is OneToManyCollection &&
                        (ad_contactEntityEntityCollection.Value as OneToManyCollection).Count == 1)
                    {
                        ad_contactEntityEntityCollection = EntityUtil.GetAttribute(KnownEntityAttributeRoles.PARTIES, ((List<IDataDrivenOneToManyInfo>)(ad_contactEntityEntityCollection.Value as OneToManyCollection))[0]);
                        if (ad_contactEntityEntityCollection != null && ad_contactEntityEntityCollection.Value != null && ad_contactEntityEntityCollection.Value is OneToManyCollection)
                        {
                            OneToManyCollection contactEntityPartiesCollection = ad_contactEntityEntityCollection.Value as OneToManyCollection;
                            if (contactEntityPartiesCollection != null && contactEntityPartiesCollection.Count == 1)
                            {
                                IDataDrivenAttribute ad_contactEntityParty = EntityUtil.GetAttribute(KnownContactAttributeRoles.ENTITY, ((List<IDataDrivenOneToManyInfo>)contactEntityPartiesCollection)[0]);
                                IDataDrivenInfo party = ad_contactEntityParty != null && ad_contactEntityParty .Value != null && ad_contactEntityParty.Value is IDataDrivenInfo ? ad_contactEntityParty.Value as IDataDrivenInfo : null;
                                if (party != null)
                                {
                                    caseParty = party.Name;
                                }
                            }
                        }
                    }
                    // The separator goes before every item after the first. Example: contact "A"
                    // with party "X" and contact "B" with none give "A\X; B".
                    if (sb.Length > 0)
                    {
                        sb.Append("; ");
                    }
                    // The escaped backslash in the format string writes one literal backslash
                    // between the contact name and the party name.
                    sb.Append(!string.IsNullOrEmpty(caseParty) ? string.Format("{0}\\{1}", contactEntity.Name, caseParty) : contactEntity.Name);
                }

                return sb.ToString();
            }
            catch (Exception e)
            {
                // Errors are logged and swallowed, so a failed format shows as blank.
                CMSLogger.Logger.Error(e);
                return string.Empty;
            }
        }
    }
}

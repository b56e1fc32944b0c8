/*
 * Keeps a one-to-many "key date" collection in line with the dirty date and user attributes the
 * formatter is configured to watch. Format first lets ScheduleTaskHook skip formatting for a saved
 * info and attribute. When the value is a OneToManyCollection, FormatForKeyDateAttributeChange
 * works on a copy of it and updates or adds one row per changed watched attribute, matching rows
 * by name. A changed row is replaced in the copy by the result of EntityUtil.DeepCopy, and the new
 * values are written to that replacement. The copy is assigned back only when something changed.
 */
using System;
using System.Collections.Generic;

namespace CMS.Business.DataDriven
{
    using Hooks;
    using User;
    using Util;

    [Serializable]
    public class KeyDateCalculationFormatter : AttributeCalculationFormatter
    {
        public KeyDateCalculationFormatter() : base() { }

        public override object Format(IDataDrivenInfo info, IDataDrivenAttribute attribute)
        {
            // Only infos with a valid ID are checked. The hook key is "<info ID>.<attribute
            // identifier>", for example "42.KeyDates"; when the hook matches, the value is
            // returned unchanged.
            if (info.ID != InfoBase.INVALID_ID &&
                ScheduleTaskHook.IgnoreFormatter(String.Format("{0}.{1}", info.ID, attribute.Model.Identifier)))
            {
                return attribute.Value;
            }

            if (attribute.Value is OneToManyCollection)
            {
                return FormatForKeyDateAttributeChange(info, attribute);
            }

            return attribute == null ? null : attribute.Value;
        }

        private object FormatForKeyDateAttributeChange(IDataDrivenInfo info, IDataDrivenAttribute attribute)
        {
            // returnValue starts as a copy of the collection with the same FK id. Rows can
            // therefore be removed and added without touching the attribute's own collection until
            // the final assignment.
            OneToManyCollection coll = attribute.Value as OneToManyCollection;
            if (coll == null)
            {
                return attribute.Value;
            }
            OneToManyCollection returnValue = new OneToManyCollection(coll.FKId);
            returnValue.AddRange(coll);

            bool entitiesChanged = false;

            foreach (string name in AttributeModelNames)
            {
                IDataDrivenAttribute atr = EntityUtil.GetAttribute(name, info);
                // Only dirty attributes holding a DateTime or an IUserInfo take part; all others
                // are ignored.
                if (atr != null && atr.IsDirty && (atr.Value is DateTime || atr.Value is IUserInfo))
                {
                    // A date not greater than the minimum value, or a user with the invalid ID,
                    // counts as unset. It is skipped, which leaves any existing row as it is.
                    if ((atr.Value is DateTime && !DateTimeUtil.IsGreaterThanMinValue((DateTime)atr.Value)) ||
                        (atr.Value is IUserInfo && (atr.Value as IUserInfo).ID == InfoBase.INVALID_ID))
                    {
                        continue;
                    }

                    IDataDrivenInfo foundEntity = null;
                    bool rowChanged = false;
                    string attributeName = EntityUtil.GetNameOrTitle(atr);

                    foreach(IDataDrivenInfo entity in coll)
                    {
                        // Rows are matched by a case-insensitive comparison of the row Name with
                        // the attribute's name or title, and only the first matching row is
                        // considered.
                        if (String.Compare(entity.Name, attributeName, true) == 0)
                        {
                            foundEntity = entity;
                            if (atr.Value is DateTime)
                            {
                                DateTime date = EntityUtil.GetAttributeValue<DateTime>("Date", entity, DateTimeUtil.MIN_VALUE);
                                // An equal date, or below an equal user ID, means the row is
                                // already current. Breaking here leaves rowChanged false, so the
                                // attribute is then skipped.
                                if ((DateTime)atr.Value == date)
                                {
                                    break;
                                }
                            }
                            else if (atr.Value is IUserInfo)
                            {
                                IUserInfo temp = EntityUtil.GetAttributeValue<IUserInfo>("Attention Of", entity, UserInfo.EmptyUser);
                                if (temp.ID == (atr.Value as IUserInfo).ID)
                                {
                                    break;
                                }
                            }
                            // A matched row whose value differs is swapped in returnValue for a
                            // deep copy; the copy receives the new values further down.
                            entitiesChanged = true;
                            rowChanged = true;
                            returnValue.Remove(entity as IDataDrivenOneToManyInfo);
                            foundEntity = EntityUtil.DeepCopy<IDataDrivenInfo>(entity);
                            returnValue.Add(foundEntity);
                            break;
                        }
                    }

                    // A matched row that this attribute did not change needs no update.
                    if (foundEntity != null && !rowChanged)
                    {
                        continue;
                    }

                    if (foundEntity == null)
                    {
                        entitiesChanged = true;
                        // When no row matches, a new instance of the model named by the collection
                        // attribute's SQL class "model" setting is created with defaults and
                        // appended.
                        foundEntity = DDMdlCache.Instance.GetModel(attribute.Model.SqlClass.Attributes["model"].ToString()).MakeInstance(true);
                        returnValue.Add(foundEntity);
                    }

                    // Writing Name gives new rows the attribute's name, so later runs can match
                    // them.
                    EntityUtil.SetAttributeValue("Name", foundEntity, attributeName);

                    // A date value is written to "Date" and a user value to "Attention Of".
                    if (atr.Value is DateTime)
                    {
                        EntityUtil.SetAttributeValue("Date", foundEntity, atr.Value);
                    }
                    else
                    {
                        EntityUtil.SetAttributeValue("Attention Of", foundEntity, atr.Value);
                    }

                    // For case infos, a date change also sets the row's "Attention Of" from the
                    // attribute with role "ActingPerson", when that attribute exists.
                    if (atr.Value is DateTime && info is Case.IDataDrivenCaseInfo)
                    {
                        IDataDrivenAttribute acting = EntityUtil.GetAttributeByRole("ActingPerson", info);
                        if(acting != null)
                        {
                            EntityUtil.SetAttributeValue("Attention Of", foundEntity, acting.Value);
                        }
                    }

                }
            }

            // Without any change the original collection object is kept, so unchanged input
            // returns the same instance.
            if (entitiesChanged)
            {
                attribute.Value = returnValue;
            }

            return attribute.Value;
        }

        public override string DisplayName
        {
            get { return "Keydate Formatter"; }
        }
    }
}

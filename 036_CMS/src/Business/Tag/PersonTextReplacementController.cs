/*
 * Produces a person's text replacements: reference, name, title, phone, five address lines and
 * short and long address. Each is added under the given context and also under the empty context,
 * with the context put in front of the field name. Infos that are ThirdPartyInfo are declined even
 * though they cast to PersonInfo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CMS.Business.Person;
using CMS.Business.DataDriven;
using CMS.Business.Util;

namespace CMS.Business.Tag
{
    public class PersonTextReplacementController : TextReplacementControllerBase, ITextReplacementController
    {
        public PersonTextReplacementController()
        {
        }

        #region ITextReplacementController implementation
        public bool Convert(TextReplacementState state, IInfo info, string context, OneToManyReplacementAlignment alignment, ref TextReplacementObject textReplacementObject)
        {
            PersonInfo person = info as PersonInfo;
            if (person == null || info is DataDriven.Persistence.ThirdPartyInfo)
            {
                return false;
            }
            TextReplacementLogUtil.Debug(string.Format("Person Convert({0})", info.ID));
            
            InfoLite personInfoLite = InfoLite.Instance(person);
            /// IM-38105: Need to insert attributes witout context
            List<string> contexts = new List<string>() { context };
            if ( !contexts.Contains(string.Empty))
            {
                contexts.Add(string.Empty);
            }
            
            foreach(string c in contexts)
            {
                // The name carries the context, so context "Owner" gives "OwnerName" and the empty
                // context gives plain "Name".
                textReplacementObject.Add(new TextReplacement(personInfoLite, c, string.Format("{0}Reference", c), person.Reference));
                textReplacementObject.Add(new TextReplacement(personInfoLite, c, string.Format("{0}Name", c), person.Name));
                textReplacementObject.Add(new TextReplacement(personInfoLite, c, string.Format("{0}Title", c), person.Title));
                // Title and name are joined with a space and trimmed, so "Dr" with "Smith" gives
                // "Dr Smith", and an empty title gives "Smith".
                textReplacementObject.Add(new TextReplacement(personInfoLite, c, string.Format("{0}FormalName", c), string.Format("{0} {1}", person.Title, person.Name).Trim()));

                textReplacementObject.Add(new TextReplacement(personInfoLite, c, string.Format("{0}Reference", c), person.Reference));
                textReplacementObject.Add(new TextReplacement(personInfoLite, c, string.Format("{0}Phone", c), person.Phone));
                textReplacementObject.Add(new TextReplacement(personInfoLite, c, string.Format("{0}Address1", c), person.Address1));
                textReplacementObject.Add(new TextReplacement(personInfoLite, c, string.Format("{0}Address2", c), person.Address2));
                textReplacementObject.Add(new TextReplacement(personInfoLite, c, string.Format("{0}Address3", c), person.Address3));
                textReplacementObject.Add(new TextReplacement(personInfoLite, c, string.Format("{0}Address4", c), person.Address4));
                textReplacementObject.Add(new TextReplacement(personInfoLite, c, string.Format("{0}Address5", c), person.Address5));
                textReplacementObject.Add(new TextReplacement(personInfoLite, c, string.Format("{0}ShortAddress", c), person.ShortAddress));
                textReplacementObject.Add(new TextReplacement(personInfoLite, c, string.Format("{0}LongAddress", c), person.LongAddress));
                textReplacementObject.Add(new TextReplacement(personInfoLite, c, string.Format("{0}Phone", c), person.Phone));
            }
            return true;
        }
        #endregion
    }
}

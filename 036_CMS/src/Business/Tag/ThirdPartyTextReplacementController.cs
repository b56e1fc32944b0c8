/*
 * Turns a third-party record into text replacement entries. Reference, name, title, formal name,
 * phone and address tags are emitted under three prefixes: the caller's context, the record's
 * Replacement and its Alias. An info that is not a ThirdPartyInfo returns false and adds nothing.
 */
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Persistence;
using CMS.Business.Tag;
using CMS.Business.Util;
using System;
using System.Collections.Generic;

namespace CMS.Business.Tag {
    public class ThirdPartyTextReplacementController : TextReplacementControllerBase, ITextReplacementController {
        public ThirdPartyTextReplacementController() {
        }

        public bool Convert(TextReplacementState state, IInfo info, string context, OneToManyReplacementAlignment alignment, ref TextReplacementObject textReplacementObject) {
            ThirdPartyInfo thirdPartyinfo = info as ThirdPartyInfo;
            if (thirdPartyinfo == null) {
                return false;
            }
            TextReplacementLogUtil.Debug(string.Format("Third Party Convert({0})", info.ID));
            InfoLite sourceObject = InfoLite.Instance(thirdPartyinfo);

            // Example: with context "Witness", Replacement "Expert" and Alias "Agent", the tags
            // WitnessName, ExpertName and AgentName all carry the same name. A null or empty
            // prefix yields bare tags such as Name. A prefix equal to another adds its tags again.
            List<string> contexts = new List<string>() { context, thirdPartyinfo.Replacement, thirdPartyinfo.Alias };
            foreach (string cntxt in contexts) {
                textReplacementObject.Add(new TextReplacement(sourceObject, cntxt, string.Format("{0}Reference", cntxt), thirdPartyinfo.Reference));
                textReplacementObject.Add(new TextReplacement(sourceObject, cntxt, string.Format("{0}Name", cntxt), thirdPartyinfo.Name));
                textReplacementObject.Add(new TextReplacement(sourceObject, cntxt, string.Format("{0}Title", cntxt), thirdPartyinfo.Title));
                // Joins title and name with a space, then trims. Title "Dr" and name "Smith" give
                // "Dr Smith", and an empty or null title gives "Smith".
                textReplacementObject.Add(new TextReplacement(sourceObject, cntxt, string.Format("{0}FormalName", cntxt), string.Format("{0} {1}", thirdPartyinfo.Title, thirdPartyinfo.Name).Trim()));
                textReplacementObject.Add(new TextReplacement(sourceObject, cntxt, string.Format("{0}Reference", cntxt), thirdPartyinfo.Reference));
                textReplacementObject.Add(new TextReplacement(sourceObject, cntxt, string.Format("{0}Phone", cntxt), thirdPartyinfo.Phone));
                textReplacementObject.Add(new TextReplacement(sourceObject, cntxt, string.Format("{0}Address1", cntxt), thirdPartyinfo.Address1));
                textReplacementObject.Add(new TextReplacement(sourceObject, cntxt, string.Format("{0}Address2", cntxt), thirdPartyinfo.Address2));
                textReplacementObject.Add(new TextReplacement(sourceObject, cntxt, string.Format("{0}Address3", cntxt), thirdPartyinfo.Address3));
                textReplacementObject.Add(new TextReplacement(sourceObject, cntxt, string.Format("{0}Address4", cntxt), thirdPartyinfo.Address4));
                textReplacementObject.Add(new TextReplacement(sourceObject, cntxt, string.Format("{0}Address5", cntxt), thirdPartyinfo.Address5));
                textReplacementObject.Add(new TextReplacement(sourceObject, cntxt, string.Format("{0}ShortAddress", cntxt), thirdPartyinfo.ShortAddress));
                textReplacementObject.Add(new TextReplacement(sourceObject, cntxt, string.Format("{0}LongAddress", cntxt), thirdPartyinfo.LongAddress));
                textReplacementObject.Add(new TextReplacement(sourceObject, cntxt, string.Format("{0}Phone", cntxt), thirdPartyinfo.Phone));
            }
            return true;
        }
    }
}

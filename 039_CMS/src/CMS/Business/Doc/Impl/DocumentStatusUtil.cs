/*
 * Converts document status values between numeric ids and names, where a name's id is its
 * zero-based position in the semicolon-separated "elements" setting of the status attribute's UI
 * control in the document model. Both directions cache results in static dictionaries that are
 * filled on first lookup and never cleared, so later changes to the model's element list do not
 * affect names or ids already cached. Ints pass through StatusId unchanged and strings pass
 * through StatusName unchanged, so each method only converts the other form.
 */
using System;
using System.Collections.Generic;

using CMS.Business.DataDriven;

namespace CMS.Business.Doc.Impl
{
    public class DocumentStatusUtil
    {
        private static Dictionary<string, int> STATUS_ID_LOOKUP = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        private static Dictionary<int, string> STATUS_NAME_LOOKUP = new Dictionary<int, string>();

        public static int StatusId(object attributeValue)
        {
            if (attributeValue is int)
                return (int)attributeValue;
            else if (attributeValue is string)
            {
                string name = attributeValue as string;

                // Cache keys ignore case, and so does the list scan below.
                if (!STATUS_ID_LOOKUP.ContainsKey(name))
                {
                    // Example: elements "Draft;Review;Published" make "review" map to 1; a name
                    // not in the list is cached as -1.
                    string[] parts = EntityUtil.GetAttribute(KnownDocumentAttributeRoles.STATUS, DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.DOCUMENT), false).UiControl.GetAttribute("elements").Split(';');
                    bool found = false;

                    for (int i = 0; i < parts.Length; i++)
                    {
                        if (string.Compare(parts[i], name, true) == 0)
                        {
                            STATUS_ID_LOOKUP[name] = i;
                            found = true;
                            break;
                        }
                    }

                    if (!found)
                        STATUS_ID_LOOKUP[name] = -1;
                }

                return STATUS_ID_LOOKUP[name];
            }
            else
                return CMS.Business.Util.InfoBase.INVALID_ID;
        }

        /// <summary>
        /// Returns the status name for a numeric status value
        /// </summary>
        /// <param name="attributeValue">Status value</param>
        /// <returns>Status name</returns>
        public static string StatusName(object attributeValue)
        {
            if (attributeValue is string)
                return (string)attributeValue;
            else if (attributeValue is int && (int)attributeValue != CMS.Business.Util.InfoBase.INVALID_ID)
            {
                int id = (int)attributeValue;

                if (!STATUS_NAME_LOOKUP.ContainsKey(id))
                {
                    string[] parts = EntityUtil.GetAttribute(KnownDocumentAttributeRoles.STATUS, DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.DOCUMENT), false).UiControl.GetAttribute("elements").Split(';');
                    // Out-of-range ids, negatives included, are cached as an empty name; with
                    // three elements, id 2 gives the third name and id 5 gives empty.
                    STATUS_NAME_LOOKUP[id] = id >= 0 && id < parts.Length ? parts[id] : string.Empty;
                }

                return STATUS_NAME_LOOKUP[id];
            }
            else
                return string.Empty;
        }
    }
}

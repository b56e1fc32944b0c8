/*
 * Defines the configuration key for leaving the document date blank by default, plus its false
 * default.
 */
using System;

namespace CMS.Business.Doc
{
    public static class DocumentConfigKeys
    {
        public const String CMS_DOCUMENT_DATE_DEAFULT_BLANK = "cms.document.default.documentdate.blank";
        public const Boolean CMS_DOCUMENT_DATE_DEAFULT_BLANK_DEFAULT = false;

    }
}

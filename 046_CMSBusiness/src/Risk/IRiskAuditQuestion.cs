/*
 * Holds one audit answer: the response value, a comment, document monikers and a template-document
 * flag.
 */
using System.Collections.Generic;

namespace CMS.Business.Risk
{
    public interface IRiskAuditQuestion
    {
        string Value { get; set; }
        string Comment { get; set; }
        List<string> OidMonikers { get; set; }
        bool UseTemplateDoc { get; set; }
    }
}

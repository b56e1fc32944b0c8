/*
 * Builds a document upload request. When neither custom1 nor extension is given, it derives the
 * extension and the bare name from the file name. It then copies any non-empty Custom1 and Custom2
 * and attaches a new DocProfileClass with Type set to an empty string.
 */
using System;
using System.IO;
using GARVARO.Integrations.iManageCloud.ApiModel.ApiTypes;

namespace GARVARO.Integrations.iManageCloud.Domain
{
    public class DocumentUploadRequest : ApiDocumentUploadRequest
    {
        public DocumentUploadRequest(string name = null,
            string extension = null,
            string custom1 = null,
            string custom2 = null)
        {
            // Example: the name "report.docx" yields extension "docx" and name "report". The name
            // "notes" yields an empty extension and Custom1 "unspecified".
            if (string.IsNullOrWhiteSpace(custom1) && string.IsNullOrWhiteSpace(extension))
            {
                extension = Path.GetExtension(name);

                // Path.GetExtension returns null only for a null name, so this throws when
                // custom1, extension and name are all missing.
                if (extension == null)
                {
                    throw new ArgumentException("At last one of type and extension must have a significant value, or name must include the extension");
                }

                if (extension.Equals(string.Empty))
                {
                    custom1 = "unspecified";
                }
                else
                {
                    extension = extension.Split('.')[1];
                }

                // GetFileNameWithoutExtension also drops any directory part, so "dir/a.txt"
                // becomes "a".
                name = Path.GetFileNameWithoutExtension(name);
            }

            if (!string.IsNullOrEmpty(custom1))
            {
                Custom1 = custom1;
            }

            if (!string.IsNullOrEmpty(custom2))
            {
                Custom2 = custom2;
            }

            WarningsForRequiredAndDisabledFields = false;

            DocProfile = new DocProfileClass
            {
                Name = name,
                Type = string.Empty,
                Extension = extension
            };
        }
    }
}

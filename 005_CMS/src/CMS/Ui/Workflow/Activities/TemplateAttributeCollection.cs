/*
 * Pairs a template id with a template file name, and groups such pairs in an array-backed
 * collection that renders them for display.
 */
using System;
using System.Text;
using System.IO;

namespace CMS.Ui.Workflow.Activities
{
    [Serializable]
    public class TemplateAttribute
    {
        private int templateID;
        private string templateName;

        public TemplateAttribute()
        {
            // The id is -1 and the name empty until set.
            templateID = -1;
            templateName = string.Empty;
        }

        public int TemplateID
        {
            get { return templateID; }
            set { templateID = value; }
        }

        public string TemplateName
        {
            get { return templateName; }
            set { templateName = value; }
        }

        public override string ToString()
        {
            // Shows the bare file name without directory or extension, so "Letter.doc" shows as
            // "Letter".
            return System.IO.Path.GetFileNameWithoutExtension(templateName);
        }
    }

    [Serializable]
    public class TemplateAttributeCollection
    {
        private TemplateAttribute[] templates = null;
        public TemplateAttribute[] Templates
        {
            get { return templates; }
            set { templates = value; }
        }

        public TemplateAttributeCollection()
        {
            // Starts empty so that ToString works on a new instance.
            templates = new TemplateAttribute[0];
        }

        public override string ToString()
        {
            StringBuilder templateText = new StringBuilder();
            foreach (TemplateAttribute template in templates)
            {
                if (templateText.Length != 0)
                    templateText.Append(", ");

                // Unlike TemplateAttribute.ToString, this keeps the extension: "Letter.doc" and
                // "Memo.doc" give "Letter.doc, Memo.doc".
                templateText.Append(System.IO.Path.GetFileName(template.TemplateName));
            }
            return templateText.ToString();
        }
    }
}

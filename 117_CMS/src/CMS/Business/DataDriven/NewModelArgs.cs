/*
 * Carries the name, category, instance and id of a model to copy for a new-model request; all stay
 * null until assigned.
 */
using System;

namespace CMS.Business.DataDriven
{
    [Serializable]
    public class NewModelArgs
    {
        public string NewModelName { get; set; }
        public string Category { get; set; }
        public string Instance { get; set; }
        public string CopyModelId { get; set; }
    }
}

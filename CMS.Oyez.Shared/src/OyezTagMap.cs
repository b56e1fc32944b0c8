using System;

namespace CMS.Oyez.Shared
{
    /// <summary>
    /// An Oyez form label and the merge tag that fills it, for one matter category and instance.
    /// </summary>
    [Serializable]
    public class OyezTagMap
    {
        public string Category { get; set; }
        public string Instance { get; set; }
        public string OyezFormsTagName { get; set; }
        public string PETagName { get; set; }
    }
}

/*
 * Plain serializable record linking a VelraFens tag name to a PE tag name within a category and
 * instance.
 */
using System;

namespace CMS.VelraFens.Models
{
    [Serializable()]
    public class VelraFensTagMap
    {
        public String Category { get; set; }
        public String Instance { get; set; }
        public String VelraFensTagName { get; set; }
        public String PETagName { get; set; }
        public VelraFensTagMap() { }
    }
}

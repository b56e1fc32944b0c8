/*
 * Holds one row of the precedent spreadsheet: form name, file name, description, group and
 * subgroup, in the column order VelraFensPrecedentExcelLoader reads them. FormName is the value
 * that .pelf shortcuts are matched against.
 */
using System;

namespace CMS.VelraFens.Models
{
    [Serializable()]
    public class VelraFensPrecedent
    {
        public string FormName { get; set; }
        public string FileName { get; set; }
        public string Description { get; set; }
        public string Group { get; set; }
        public string SubGroup { get; set; }

        public VelraFensPrecedent(string formName, string fileName, string description, string group, string subGroup)
        {
            this.FormName = formName;
            this.FileName = fileName;
            this.Description = description;
            this.Group = group;
            this.SubGroup = subGroup;
            
        }
    }
}

/*
 * Supplies the precedent catalogue from a spreadsheet cached under the user's AppData folder.
 * LoadVelraFenPrecedents reuses the file while it is less than an hour old. Otherwise it asks
 * VelraFensDatabaseRefreshUtil to regenerate the file from the configured database location before
 * reading it. GetVelraFensPrecedents then turns the rows of the first worksheet into
 * VelraFensPrecedent objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aspose.Cells;
using CMS.Config;
using CMS.Business.Util;
using CMS.VelraFens.Models;
using System.IO;

namespace CMS.VelraFens.Shared
{
    public class VelraFensPrecedentExcelLoader
    {
        /// <summary>
        /// Created on first access to Instance and reused afterwards.
        /// </summary>
        private static VelraFensPrecedentExcelLoader _instance;
        public static VelraFensPrecedentExcelLoader Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new VelraFensPrecedentExcelLoader();
                }
                return _instance;
            }
        }

        public List<VelraFensPrecedent> LoadVelraFenPrecedents()
        {
            string path = System.IO.Path.Combine(Environment.GetEnvironmentVariable("AppData"), "Jalravel\\TalneVia\\Client");
            string file = System.IO.Path.Combine(path, "VelraFensDb.xlsx");
            string velraFensDatabaseLocation = CMSConfigurationSettings.GetConfigString("cms.velrafens.db.location", string.Empty);
            if (File.Exists(file))
            {
                // Example: a file written 30 minutes ago gives 0.5 hours and is read as is. One
                // written 90 minutes ago gives 1.5 hours and is regenerated first.
                if (DateTime.Now.Subtract(File.GetLastWriteTime(file)).TotalHours < 1) //the xlsx file is less than 1 hour old
                {
                    return GetVelraFensPrecedents(file);
                }
                else
                {
                    VelraFensDatabaseRefreshUtil.Refresh(file, velraFensDatabaseLocation);
                    return GetVelraFensPrecedents(file);
                }
            }
            else
            {
                // A missing file is generated before it is read.
                VelraFensDatabaseRefreshUtil.Refresh(file, velraFensDatabaseLocation);
                return GetVelraFensPrecedents(file);
            }
        }

        private List<VelraFensPrecedent> GetVelraFensPrecedents(string file)
        {
            // Licences are applied before the Workbook is opened.
            AsposeLicenceHelper.SetLicences();

            List<VelraFensPrecedent> precedents = new List<VelraFensPrecedent>();
            Workbook workbook = new Workbook(file);
            Worksheet sheet = workbook.Worksheets[0];   //1st worksheet
            // Row 0 is treated as a header. Reading stops at the first row whose first column is
            // empty, so rows after a gap are skipped. Columns 0 to 4 map to form name, file name,
            // description, group and subgroup.
            for (int i = 1; i < sheet.Cells.Rows.Count; i++)
            {
                //read from the 2nd row - 1st column
                string formName = sheet.Cells[i, 0].StringValue;
                if (string.IsNullOrEmpty(formName))
                {
                    break;
                }
                string fileName = sheet.Cells[i, 1].StringValue;
                string description = sheet.Cells[i, 2].StringValue;
                string group = sheet.Cells[i, 3].StringValue;
                string subgroup = sheet.Cells[i, 4].StringValue;
                precedents.Add(new VelraFensPrecedent(formName, fileName, description, group, subgroup));
            }
            return precedents;
        }
    }
}

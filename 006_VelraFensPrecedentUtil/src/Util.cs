/*
 * Reads installed forms, with their catalogue group and subgroup names, from a Jet database over
 * OLE DB and writes them into the first worksheet of a new Aspose.Cells workbook, which is then
 * saved to the given file. A header row goes in row 0 first, then each reader row fills the next
 * worksheet row.
 */
using System.Data.OleDb;
using System.Text;
using Aspose.Cells;
using System;
using System.Diagnostics;

namespace VelraFensPrecedentUtil
{
    public class Util
    {
        public void Run(string file, string velrafensDataLocation)
        {
            var builder = new StringBuilder();
            builder.Append("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=");
            builder.Append(velrafensDataLocation);
            
            var workBook = new Workbook();
            var workSheet = workBook.Worksheets[0];

            // Header order matches the query's column order and the column indexes used below.
            workSheet.Cells[0, 0].Value = "FormNo";
            workSheet.Cells[0, 1].Value = "FileName";
            workSheet.Cells[0, 2].Value = "ShortDesc";
            workSheet.Cells[0, 3].Value = "FormsGroup";
            workSheet.Cells[0, 4].Value = "TextSubCat";

            var sw = Stopwatch.StartNew();

            // The next free worksheet row; it starts at 1 so data stays below the header.
            var i = 1;
            using (var conn = new OleDbConnection(builder.ToString()))
            {
                // Inner joins skip forms whose catalogue group or subgroup has no match, and only
                // installed forms are read.
                using (var cmd = new OleDbCommand(@"select formdefaults.FormNo, formdefaults.FileName, formdefaults.ShortDesc, CatGroups.FormsGroup,
                    SubGroups.TextSubCat FROM (formdefaults INNER JOIN catgroups ON catgroups.cataloguegrp=formdefaults.cataloguegrp) INNER JOIN subgroups ON subgroups.subcatgroup = formdefaults.subcatgroup where FormDefaults.Installed=TRUE", conn))
                {
                    cmd.Connection.Open();

                    using (var dataReader = cmd.ExecuteReader())
                    {
                        while (dataReader.Read())
                        {
                            // These direct casts throw if a column holds DBNull; only ShortDesc
                            // goes through GetString.
                            string formNo = (string)dataReader["FormNo"];
                            string fileName = (string)dataReader["FileName"];
                            string shortDesc = GetString(dataReader["ShortDesc"]);
                            string formsGroup = (string)dataReader["FormsGroup"];
                            string textSubCat = (string)dataReader["TextSubCat"];

                            workSheet.Cells[i, 0].Value = formNo;
                            workSheet.Cells[i, 1].Value = fileName;
                            workSheet.Cells[i, 2].Value = shortDesc;
                            workSheet.Cells[i, 3].Value = formsGroup;
                            workSheet.Cells[i, 4].Value = textSubCat;
                            i++;
                        }
                    }
                }
            }
            workBook.Save(@file);
        }

        /// <summary>
        /// Maps DBNull to an empty string; a value that is not a string comes back as null.
        /// </summary>
        private string GetString(object raw)
        {
            if (raw is DBNull) 
                return string.Empty;

            return raw as string;
        }
    }
}

/*
 * Supports date-period reference sequences selected by a type=datetime format.
 * ReferenceGeneratorUtil splits such a format into its type and the remaining attribute list, and
 * can create the oe_reference table. DateTimeSequenceReferenceGenerator reads attributes such as
 * format, duration, startat, padding and divisionsequence, and keeps one oe_reference row per
 * period key. It restarts the count when the stored year or month differs from the current one and
 * renders the number through a DateTime format string. Peek calls compute the same number without
 * writing.
 */
using System;
using System.Collections.Generic;
using CMS.Business;
using CMS.Business.Case;
using CMS.Business.Client;
using CMS.Business.DataDriven.Case;
using System.Data.SqlClient;
using CMS.Business.Util;
using CMS.Data;
using CMS.Business.DataDriven;

namespace OERefGeneratorLibrary
{
    public class ReferenceGeneratorUtil
    {
        /// <summary>
        /// Returns the value of the first ';' segment, e.g. type=datetime;format=x;duration=year
        /// gives datetime; the type must be the first segment and must contain '='.
        /// </summary>
        public static string GetReferenceGeneratorType(string referenceFormat)
        {
            string[] splitReferenceFormat = referenceFormat.Split(new char[] { ';' });

            string typeString = splitReferenceFormat[0];

            string[] splitTypeString = typeString.Split(new char[] { '=' });

            string type = splitTypeString[1];

            return type;
        }

        /// <summary>
        /// Returns everything after the first segment and its ';', e.g. format=x;duration=year from
        /// the example above; a format with no ';' makes Substring throw.
        /// </summary>
        public static string GetReferenceGeneratorFormat(string referenceFormat)
        {
            string[] splitReferenceFormat = referenceFormat.Split(new char[] { ';' });

            string typeString = splitReferenceFormat[0];

            string format = referenceFormat.Substring(typeString.Length + 1, (referenceFormat.Length - typeString.Length - 1));

            return format;
        }        

        /// <summary>
        /// Creates OE_REFERENCE when SqlUtil reports no oe_reference table; this runs on every
        /// date-based generation.
        /// </summary>
        public static void ValidateDatabase()
        {
            if (SqlUtil.VerifyTableExists("oe_reference"))
            {
                return;
            }

            using (SqlConnection connection = CMS.Business.Util.ConnectionManager.GetInstance().MakeSqlConnection())
            {
                SqlCommand createTable = new SqlCommand(null, connection);
                createTable.CommandText = "CREATE TABLE OE_REFERENCE(refstart [NVarChar](50) not null, uniquenumber int not null)";
                createTable.Connection.Open();
 
                createTable.ExecuteNonQuery();
            }
        }
    }

    public class DateTimeSequenceReferenceGenerator
    {
        /// <summary>
        /// Static, so all instances in the process serialise the read, period check and write of a
        /// period row.
        /// </summary>
        private static readonly object referenceLock = new object();

        /// <summary>
        /// Turns key=value;key=value into a dictionary with case-sensitive keys; a duplicate key or
        /// a segment without '=' throws, and any text after a second '=' in a segment is dropped.
        /// </summary>
        private Dictionary<string, string> ParseAttributes(string format)
        {
            Dictionary<string, string> attributes = new Dictionary<string, string>();

            string[] splitAttributes = format.Split(new char[] { ';' });

            foreach (string attribute in splitAttributes)
            {
                string[] splitAttribute = attribute.Split(new char[] { '=' });

                attributes.Add(splitAttribute[0], splitAttribute[1]);
            }

            return attributes;
        }

        /// <summary>
        /// Builds the period key, e.g. duration month with prefix LDN gives CASELDNMONTH- followed
        /// by the current month number; a duration other than year or month leaves the part after
        /// '-' empty.
        /// </summary>
        private string GetRefStartString(string duration, string divisionPrefix)
        {
            String value = string.Empty;

            if (string.Compare(duration, "year", true) == 0)
            {
                value = DateTime.Now.Year.ToString();
            }
            else if (string.Compare(duration, "month", true) == 0)
            {
                value = DateTime.Now.Month.ToString();
            }

            return string.Format("{0}{1}{2}-{3}", "CASE", divisionPrefix, duration.ToUpper(), value);
        }

        /// <summary>
        /// Shared body of GetNextReference and PeekNextReference; a peek skips every database write
        /// but returns the same number. format and duration are required keys, startat defaults to
        /// 1 and padding to 0, and divisionsequence must parse as a bool when present.
        /// </summary>
        private string GetNextReference(string referenceFormat, IDataDrivenCaseInfo caseInfo, bool peek)
        {
            ReferenceGeneratorUtil.ValidateDatabase();

            string refStart = null;

            Dictionary<string, string> attributes = ParseAttributes(referenceFormat);

            string format = attributes["format"];
            string duration = attributes["duration"];
            string startAt = attributes.ContainsKey("startat") ? attributes["startat"] : "1";
            int startAtInt = int.Parse(startAt);
            bool divisionSequence = attributes.ContainsKey("divisionsequence");

            if (divisionSequence)
            {
                divisionSequence = bool.Parse(attributes["divisionsequence"]);
            }

            string divisionPrefix = string.Empty;

            // The division prefix is the value of the case attribute that holds the
            // MatterNumberPrefix role, and it is used only when divisionsequence is true.
            if (divisionSequence && caseInfo.Model.AttributeRoles.ContainsKey("MatterNumberPrefix"))
            {                                
                divisionPrefix = caseInfo.AttributePairs[caseInfo.Model.AttributeRoles["MatterNumberPrefix"]].Value as string;
            }

            string refStartStringFull = GetRefStartString(duration, divisionPrefix);
            // The part before the first '-', used to find the row whatever period it was last
            // stamped with.
            string refStartStringBase = refStartStringFull.Split(new char[] { '-' })[0];


            // File has format CASE-MONTH-1
            // We need to check for CASE-MONTH
            int nextNum = startAtInt;

            // Held across lookup and write so that two callers in this process cannot read the
            // same stored number.
            lock (referenceLock)
            {
            refStart = GetRefStart(refStartStringBase);

            if (string.IsNullOrEmpty(refStart))
            {
                // The refstart is empty so we insert it into the table.				
                string refstring = GetRefStartString(duration, divisionPrefix);

                if (!peek)
                {
                    // First use of this key: startAt is returned and startAt + 1 is stored as the
                    // next number.
                    InsertNextNumber(refstring, nextNum + 1);
                }

                nextNum = startAtInt;
            }
            else
            {
                // If the year has expired we need to restart the sequence
                nextNum = GetNextNumber(refStart);
                // Holds the month number when duration is month, and 0 when the stored period
                // part is empty.
                int year;
                int.TryParse(refStart.Split(new char[] { '-' })[1], out year);

                bool durationChanged = false;

                // Example with duration month and startat 1: while the month is 6, a stored row
                // CASEMONTH-6 holding 15 returns 15 and stores 16. Once the month is 7, the row is
                // renamed CASEMONTH-7, 1 is returned and 2 is stored.
                if (string.Compare(duration, "Year", true) == 0)
                {
                    durationChanged = (year != DateTime.Now.Year);
                }
                else if (string.Compare(duration, "Month", true) == 0)
                {
                    durationChanged = (year != DateTime.Now.Month);
                }

                if (durationChanged)
                {                    
                    string refstring = GetRefStartString(duration, divisionPrefix);

                    if (!peek)
                    {
                        UpdateRefstart(refStart, refstring);
                    }
                    
                    nextNum = startAtInt;
                    refStart = refstring;
                }
                            
                // Runs for both a continued and a restarted period, so the row always holds the
                // number after the one returned.
                if (!peek)
                {
                    UpdateNextNumber(refStart, nextNum + 1);
                }
            }
            }

            int paddingLength = 0;

            if (attributes.ContainsKey("padding"))
            {
                paddingLength = int.Parse(attributes["padding"]);
            }

            // When combining a String format with a numeric format do the string
            // it will cause confusion.
            format = format.Replace("{division}", "{XXXXXXX}");

            // Example: format yyyyMM-{division}-{0}, division LDN, number 7 and padding 4 give the
            // year and month digits followed by -LDN-0007. {division} is swapped for a placeholder
            // before DateTime.ToString, so its letters are not read as date specifiers.
            // string.Format then fills {0} with the padded number.
            return string.Format(DateTime.Now.ToString(format).Replace("{XXXXXXX}", divisionPrefix), nextNum.ToString().PadLeft(paddingLength, '0'));
        }

        public string GetNextReference(string referenceFormat, IDataDrivenCaseInfo caseInfo)
        {
            return GetNextReference(referenceFormat, caseInfo, false);
        }
        
        public string PeekNextReference(string referenceFormat, IDataDrivenCaseInfo caseInfo)
        {
            return GetNextReference(referenceFormat, caseInfo, true);
        }


        /// <summary>
        /// Returns the first refstart that begins with the given base, using LIKE base%, or an
        /// empty string when none matches.
        /// </summary>
        private string GetRefStart(string refstart)
        {
            using (SqlConnection connection = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                using (SqlCommand cmd = new SqlCommand("SELECT refstart FROM OE_REFERENCE WHERE refstart LIKE @refstart", connection))
                {
                    cmd.Parameters.AddWithValue("@refstart", refstart + "%");
                    cmd.Connection.Open();

                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        if (reader.Read())
                        {
                            return (string)reader[0];
                        }
                    }
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Stored next number for an exact refstart, or 1 when no row exists.
        /// </summary>
        private int GetNextNumber(string refstart)
        {
            using (SqlConnection connection = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                using (SqlCommand cmd = new SqlCommand("SELECT uniquenumber FROM OE_REFERENCE WHERE refstart= @refstart", connection))
                {
                    cmd.Parameters.AddWithValue("@refstart", refstart);
                    cmd.Connection.Open();

                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        if (reader.Read())
                        {
                            return (int)reader[0];
                        }
                    }
                }
            }

            return 1;
        }

        /// <summary>
        /// Adds a new period row with the given next number.
        /// </summary>
        private void InsertNextNumber(string refstart, int nextNumber)
        {
            using (SqlConnection connection = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                using (SqlCommand cmd = new SqlCommand("INSERT INTO OE_REFERENCE (refstart, uniquenumber) VALUES(@refstart,@uniquenumber)", connection))
                {
                    cmd.Parameters.Add("@refstart", refstart);
                    cmd.Parameters.Add("@uniquenumber", nextNumber);
                    cmd.Connection.Open();

                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Overwrites the stored next number of an exact refstart.
        /// </summary>
        private void UpdateNextNumber(string refstart, int nextNumber)
        {
            using (SqlConnection connection = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                using (SqlCommand cmd = new SqlCommand("UPDATE OE_REFERENCE SET uniquenumber =@uniquenumber WHERE refstart= @refstart", connection))
                {
                    cmd.Parameters.AddWithValue("@refstart", refstart);
                    cmd.Parameters.AddWithValue("@uniquenumber", nextNumber);
                    cmd.Connection.Open();
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Renames a period row so its counter carries the new period key; the caller then resets
        /// the number through UpdateNextNumber.
        /// </summary>
        private void UpdateRefstart(string oldRefstar, string newRefStart)
        {
            using (SqlConnection connection = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                using (SqlCommand cmd = new SqlCommand("UPDATE OE_REFERENCE SET refstart =@newrefstart WHERE refstart= @oldrefstart", connection))
                {
                    cmd.Parameters.Add("@oldrefstart", oldRefstar);
                    cmd.Parameters.Add("@newrefstart", newRefStart);                        
                    cmd.Connection.Open();
                    cmd.ExecuteNonQuery();
                }
            }
        }
    }
}

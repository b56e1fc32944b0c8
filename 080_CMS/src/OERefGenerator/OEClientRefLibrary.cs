/*
 * Builds client references from a name-based prefix followed by a zero-padded counter, and keeps
 * one counter row per prefix in the oe_reference SQL table. The format comes from the
 * "cms.client.ref.format" setting. It is parsed into name flags that shape the prefix and settings
 * that shape the number. Each plugin call creates a new ClientReferenceGeneratorSQL. Its
 * constructor makes sure the table exists, prepares the commands on one connection, and only then
 * sets rwLock. GetUniqueRef reads a prefix's counter under a static writer lock and, unless
 * peeking, writes back the counter plus one. When the format asks for a global sequence, every
 * prefix shares the GLOBAL_CLIENT_UN row instead. UpdateReference moves a counter past a reference
 * that was assigned outside this generator.
 */
using System.Collections.Generic;
using log4net;
using CMS.Business.DataDriven;
using CMS.Business.Client;
using System;
using System.Linq;
using System.Text;
using System.Data.SqlClient;
using System.Data.Common;
using CMS.Config;
using System.Threading;
using CMS.Business.Util;
using CMS.Business.Workflow;
using CMS.Business.Doc;
using LumenWorks.Framework.IO.Csv;
using CMS.Business.Plugin;
using System.Data;
using OERefGeneratorLibrary;

namespace OERefGenerator
{
    /// <summary>
    /// Plugin entry point: it issues new references, previews the next one, and adjusts counters,
    /// always through a newly built ClientReferenceGeneratorSQL.
    /// </summary>
    public class OEClientRefLibrary : IClientReferencePlugin, IUpdateableClientReferencePlugin
    {
        #region IClientReferencePlugin Members

        public bool IsSupported
        {
            get 
            {
                // Generation is off unless the setting is present and true.
                return CMSConfigurationSettings.GetConfigBoolean("cms.generate.client.reference", false);
            }
        }

        public Type PluginInstance
        {
            get
            {
                return null;
            }
        }

        public string NextReference(IClientInfo clientInfo)
        {
            // A new generator per call means each reference re-runs the table check and
            // re-prepares the commands. The result is null when the format fails to parse, and
            // empty when the lock was never set or a database error occurred.
            var crg = new OEClientRefLibrary.ClientReferenceGeneratorSQL();
            string newRef = crg.GetNextReference(clientInfo);
            return newRef;
        }

        #endregion

        #region IUpdateableClientReferencePlugin Members

        /// <summary>
        /// Used when a reference is set by hand: if its number is at or beyond the counter's next
        /// number, the counter is moved to one past it so the number is not issued again.
        /// </summary>
        public void UpdateReference(string reference, string firstname, string surname, string preferredName, string type, bool entityClient)
        {
            ClientReferenceGeneratorSQL crg = new ClientReferenceGeneratorSQL();
            // This is the string-based prefix overload, so it chooses the same counter row as
            // PeekNextAvailableReference.
            string prefix = crg.GetPrefix(firstname, surname, preferredName, type, entityClient);
            // With a global sequence, PeekNextReference already swaps the prefix into the result,
            // so stripping the prefix below still leaves only digits.
            string nextref = crg.PeekNextReference(prefix);
            // int.Parse throws FormatException when what is left after removing the prefix is not
            // all digits.
            int currentNum = int.Parse(reference.Replace(prefix, string.Empty));
            // Example: reference "SMI007", prefix "SMI" and peek "SMI005" give 7 and 5. Since 7 >=
            // 5, the counter is stored as 8, so the next reference issued is "SMI008".
            int nextNum = int.Parse(nextref.Replace(prefix, string.Empty));

            //update reference counter if new reference = current counter
            if (currentNum >= nextNum)
                crg.UpdateNextNumber(prefix, currentNum + 1);
        }

        /// <summary>
        /// Returns what NextReference would give for these names, without writing to the counter.
        /// </summary>
        public string PeekNextAvailableReference(string firstname, string surname, string preferredName, string type, bool entityClient)
        {
            ClientReferenceGeneratorSQL crg = new ClientReferenceGeneratorSQL();
            string prefix = crg.GetPrefix(firstname, surname, preferredName, type, entityClient);
            return crg.PeekNextReference(prefix);
        }

        #endregion

        #region Database client refernce generation 
        /// <summary>
        /// Holds the SQL commands and format parsing behind the plugin. An instance can serve calls
        /// only if its constructor reached the end.
        /// </summary>
        public class ClientReferenceGeneratorSQL
        {
            /// <summary>
            /// All four commands are bound to one connection object. Opening or closing it through
            /// any command affects all of them.
            /// </summary>
            protected SqlCommand updateCommand = null;
            protected SqlCommand findCommand = null;
            protected SqlCommand insertCommand = null;
            protected SqlCommand findRefStartCommand = null;
            /// <summary>
            /// Shared by all instances, and set only after the commands are prepared.
            /// </summary>
            private ReaderWriterLock rwLock = null;
            /// <summary>
            /// The single process-wide lock instance. Every fully built generator points rwLock at
            /// it.
            /// </summary>
            private static readonly ReaderWriterLock sharedRwLock = new ReaderWriterLock();
            /// <summary>
            /// Flag names are upper-cased when parsed, so format text like "Surname" still matches
            /// these values.
            /// </summary>
            private string SURNAME          = "SURNAME";
            private string FIRSTNAME        = "FIRSTNAME";
            /// <summary>
            /// refstart key of the counter row shared by every prefix when the format sets a global
            /// sequence.
            /// </summary>
            private string GLOBAL_CLIENT_UN = "GLOBAL_CLIENT_UN";

            public ClientReferenceGeneratorSQL()
            {
                // If the table is missing and cannot be created, the constructor returns early.
                // The commands and rwLock stay null, and GetUniqueRef then returns an empty
                // string.
                if (!ValidateDatabase())
                    return;

                // A second connection, separate from the one ValidateDatabase opened and closed.
                SqlConnection sqlConn = ConnectionManager.GetInstance().MakeSqlConnection();

                if (sqlConn == null)
                    return;

                // The connection is open only while the commands are prepared. GetUniqueRef
                // reopens it through findRefStartCommand.Connection for each reference.
                sqlConn.Open();
                CreatePreparedStatements(sqlConn);
                sqlConn.Close();

                // Set last, so a generator whose setup stopped early never reaches the SQL in
                // GetUniqueRef.
                rwLock = sharedRwLock;
            }

            /// <summary>
            /// Variable-length parameters are declared with an explicit size (50, matching the
            /// refstart column), which SqlCommand.Prepare needs. The initial values are
            /// placeholders that are overwritten before each execution.
            /// </summary>
            private void CreatePreparedStatements(SqlConnection connection)
            {
                //oe_reference.refstart = {0}  --> how the reference starts
                findCommand         = new SqlCommand(null, connection);
                // Not executed anywhere in this class.
                findCommand.CommandText = "SELECT refstart from oe_reference";
                findCommand.Prepare();

                findRefStartCommand = new SqlCommand(null, connection);
                findRefStartCommand.CommandText = "SELECT * from oe_reference WHERE refstart = @refstart";
                findRefStartCommand.Parameters.Add("@refstart", SqlDbType.NVarChar, 50).Value = 0; //should never be 0
                findRefStartCommand.Prepare();

                insertCommand       = new SqlCommand(null, connection);

                insertCommand.CommandText =
                    "INSERT INTO oe_reference (refstart, uniqueNumber) VALUES (@refstart, @uniqueNumber)";
                insertCommand.Parameters.Add("@refstart", SqlDbType.NVarChar, 50).Value = string.Empty;
                insertCommand.Parameters.Add("@uniqueNumber", SqlDbType.Int).Value     = 0;
                insertCommand.Prepare();

                updateCommand       = new SqlCommand(null, connection);
                updateCommand.CommandText = "UPDATE oe_reference SET uniquenumber=@uniqueNumber WHERE refstart = @refStart";
                updateCommand.Parameters.Add("@uniqueNumber", SqlDbType.Int).Value     = 0;
                // Parameters are added as uniqueNumber then refStart. GetUniqueRef sets them by
                // index 0 and 1 in that order, so reordering these lines would swap the values.
                updateCommand.Parameters.Add("@refStart", SqlDbType.NVarChar, 50).Value = 0;
                updateCommand.Prepare();
            }

            /// <summary>
            /// Splits the format into a name section (from the first '[' to the first ']'), a
            /// separator up to the next '[', and a number section running to the last ']'. For
            /// example, "[SURNAME;char=3;padding=3][UN;padding=3]" gives name text
            /// "SURNAME;char=3;padding=3", an empty separator, and number text "UN;padding=3".
            /// Returns null if there is no ']' or if a name flag has no ';'.
            /// </summary>
            private RefFormatString parseClientFormatString(string clientRefFormat)
            {
                RefFormatString refFormatString = new RefFormatString();

                if (clientRefFormat.Contains(']'))
                {
                    //Format of client reference on system
                    // ([FirstName;char=90;padding=90;skipleadingnumbers=true]-[Surname;char=2;padding=5;skipleadingnumbers=false];[Padding=4])
                    //ignore brackets at beginning and end

                    int nameStart = clientRefFormat.IndexOf("[");
                    int nameEnd = clientRefFormat.LastIndexOf("]");

                    int uniqueStart = clientRefFormat.IndexOf("]");

                    // The number section must start with a '[' after the first ']'. Several name
                    // flags therefore go inside the first bracket, separated by '|'.
                    int uniqueEnd = clientRefFormat.IndexOf('[', uniqueStart + 1);

                    string freeText = clientRefFormat.Substring(nameStart + 1, uniqueStart - 1 - nameStart);

                    string uniquePart = clientRefFormat.Substring(uniqueEnd + 1, nameEnd - uniqueEnd - 1);

                    refFormatString.FreeTextSeperator = clientRefFormat.Substring(uniqueStart + 1, uniqueEnd - uniqueStart - 1);
                    refFormatString.FreeTextPrefix = clientRefFormat.Substring(0, nameStart);
                    refFormatString.FreeTextSuffix = clientRefFormat.Substring(nameEnd + 1);

                    // Because the text is split on '|' and ';', and the section ends at ']', none
                    // of these characters can appear inside an attribute value.
                    string[] freeTextBits = freeText.Split('|');

                    refFormatString.Flags = new List<RefFormatString.RefFormatStringFlag>();

                    foreach (string fTB in freeTextBits)
                    {
                        string[] attributes = fTB.Split(';');

                        // Each flag needs at least three ';' parts. The second and third are read
                        // by position as the length and the padding, whatever their names.
                        if (attributes.Length > 1)
                        {
                            RefFormatString.RefFormatStringFlag refFormatFlag = new RefFormatString.RefFormatStringFlag();
                            refFormatFlag.Flag = attributes[0].ToUpper();

                            // "char=3" gives 3. A value that is not a whole number gives -1.
                            refFormatFlag.FlagLength = GetAttributeValue(attributes[1], '=');

                            refFormatFlag.Padding = GetAttributeValue(attributes[2], '=');

                            SetCustomReferenceFlags(refFormatFlag, attributes);

                            refFormatString.Flags.Add(refFormatFlag);
                        }
                        else
                        {
                            // A flag written without attributes, such as
                            // "[SURNAME][UN;padding=3]", makes the whole format invalid.
                            return null; //can we assume that it is faulty in some way
                        }
                    }

                    var uniqueBits = uniquePart.Split(';');

                    refFormatString.UniqueNumType = uniqueBits[0];
                    // First() throws InvalidOperationException when the number section has no
                    // attribute starting with "padding". That attribute is therefore required,
                    // while "startat" is optional.
                    refFormatString.UniqueNumPadding =
                        GetAttributeValue(uniqueBits.Where(attr => attr.ToLower().StartsWith("padding")).First(), '=');

                    var an = uniqueBits.Where(attr => attr.ToLower().StartsWith("startat")).FirstOrDefault();
                    if (!string.IsNullOrEmpty(an))
                        refFormatString.StartAt = GetAttributeValue(an, '=');

                    // Unlike the other attribute names here, this match is case-sensitive. Text
                    // such as "sequence=global" switches on the shared counter.
                    var globalSeq = uniqueBits.FirstOrDefault(attr => attr.StartsWith("sequence"));

                    if (globalSeq != null)
                    {
                        if (globalSeq.Contains("global"))
                            refFormatString.UniqueNumGlobal = true;
                    }

                    return refFormatString;
                }
                else
                    return null; //can we assume that it is faulty in some way
            }

            /// <summary>
            /// Builds the prefix from the client record using the configured format. The format
            /// must parse, because the private overload reads its Flags directly.
            /// </summary>
            public string GetPrefix(IClientInfo clientInfo)
            {
                string clientRefFormat = CMSConfigurationSettings.GetConfigString("cms.client.ref.format", "[SURNAME;char=3;padding=3][UN;padding=3]");

                RefFormatString refFormatString = parseClientFormatString(clientRefFormat);

                return GetPrefix(refFormatString, clientInfo);
            }

            /// <summary>
            /// For an individual, each SURNAME or FIRSTNAME flag adds part of the matching name
            /// field. For anything else, the client's "Name" up to the first comma fills the space
            /// of all the flags at once. Example: individual "Li" with SURNAME char=3 padding=3
            /// becomes "LI0".
            /// </summary>
            private string GetPrefix(RefFormatString refFormatString, IClientInfo clientInfo)
            {
                StringBuilder sb            = new StringBuilder();
                bool          individual    = false;
                // Only the first entry of the "Client Name" collection is used.
                OneToManyCollection cltName = clientInfo["Client Name"].Value as OneToManyCollection;

                IDataDrivenInfo nameAttrib  = cltName[0];
                
                // The "Individual" comparison ignores case. A missing Type key counts as not
                // individual.
                if (nameAttrib.AttributePairs.ContainsKey("Type"))
                {
                    if (String.Compare(nameAttrib.AttributePairs["Type"].Value as string, "Individual", true) == 0)
                        individual = true; //client name
                }


                foreach (RefFormatString.RefFormatStringFlag flag in refFormatString.Flags)
                {
                    string value                = string.Empty;

                    if (individual)
                    {
                        if (flag.Flag.Equals(SURNAME))
                            value = (string)nameAttrib["Last Name"].Value;
                        else if (flag.Flag.Equals(FIRSTNAME))
                            value = (string)nameAttrib["First Name"].Value;
                    }
                    else
                    {
                        //not an indidual
                        if (nameAttrib.AttributePairs.ContainsKey("Name") && (sb.Length == 0)) //only use name if we havent got any data yet
                        {
                            // The presence check looks at the name entry, but the value is read
                            // from the client's own "Name" attribute. Only the text before the
                            // first comma is kept.
                            string fullName = clientInfo.AttributePairs["Name"].Value as string;
                            
                            String[] names = fullName.Split(',');
                            
                            if (names.Length > 0)
                            {
                                value = names[0];
                            }
                            else
                            {
                                value = fullName;
                            }
                        }
                        

                    }

                    // Characters are removed before truncating, so letters after removed digits or
                    // punctuation can move into the prefix.
                    value = RemoveIllegalChars(value, flag.RemoveSpecialCharacters);

                    int flagLength      = flag.FlagLength;

                    if (!individual)
                    {
                        // For non-individuals the limit is the total of all flag lengths. With
                        // FIRSTNAME char=2 and SURNAME char=3, the first five letters of the name
                        // are used. Later flags add nothing because the builder is no longer
                        // empty.
                        flagLength = refFormatString.Flags.Sum(ex => ex.FlagLength);
                    }

                    if (value.Length < flagLength)
                    {
                        sb.Append(value.ToUpper());
                    }
                    else
                    {
                        sb.Append(value.Substring(0, flagLength).ToUpper());
                    }

                    // Padding is measured against the whole prefix built so far, not against this
                    // flag's share. Example: FIRSTNAME char=1 padding=1 then SURNAME char=3
                    // padding=4 on John Smith gives "J" then "JSMI", with no zeros added.
                    int padding = flag.Padding - sb.Length;

                    for (int i = 0; i < padding; i++)
                    {
                        sb.Append("0");
                    }
                }

                return sb.ToString();
            }

            /// <summary>
            /// Return the reference prefix, i.e. customer code, FirstName, Surname....
            /// </summary>
            /// <param name="firstname">First name to use in reference</param>
            /// <param name="surname">Surname to use in reference</param>
            /// <param name="preferredName">Display name used for non-individual entity clients</param>
            /// <param name="type">Client type - Currently just determine client type = individual</param>
            /// <param name="entityClient">Whether the client is an entity client</param>
            /// <returns></returns>
            public string GetPrefix(string firstname, string surname, string preferredName, string type, bool entityClient)
            {
                // The flag length here is always per flag, unlike the client-record overload,
                // which sums the lengths for non-individuals.
                string clientRefFormat = CMSConfigurationSettings.GetConfigString("cms.client.ref.format", "[SURNAME;char=3;padding=3][UN;padding=3]");

                RefFormatString refFormatString = parseClientFormatString(clientRefFormat);

                StringBuilder sb = new StringBuilder();

                string value = string.Empty;
                bool individual = false;

                // This comparison is case-sensitive, unlike the one in the client-record overload.
                if (type.Equals("Individual"))
                {
                    individual = true;
                }
               
                foreach (RefFormatString.RefFormatStringFlag flag in refFormatString.Flags)
                {
                    // Name fields are used for individuals and for any client that is not an
                    // entity client. Only non-individual entity clients fall back to the preferred
                    // name.
                    if (individual || !entityClient)
                    {
                        if (flag.Flag.Equals(SURNAME))
                            value = surname;
                        else if (flag.Flag.Equals(FIRSTNAME))
                            value = firstname;
                    }
                    else
                    {
                        string displayName = preferredName; //this may contain a comma and the first name, we are interested in the first name
                        
                        String[] names = displayName.Split(',');
                        
                        if (names.Length > 0)
                        {
                            value = names[0];
                        }
                        else
                        {
                            value = displayName;
                        }                                               
                    }

                    value = RemoveIllegalChars(value, flag.RemoveSpecialCharacters);

                    if (value.Length < flag.FlagLength)
                    {
                        sb.Append(value.ToUpper());
                    }
                    else
                    {
                        sb.Append(value.Substring(0, flag.FlagLength).ToUpper());
                    }

                    int padding = flag.Padding - sb.Length;

                    for (int i = 0; i < padding; i++)
                    {
                        sb.Append("0");
                    }
                }

                return sb.ToString();
            }

            /// <summary>
            /// Removes from the text every character in DocumentHelper.DISSALLOW, the punctuation '
            /// - space . &amp;, every digit, and each character listed in the flag's
            /// removespecialcharacters value. Example: "Smith-Jones 2" becomes "SmithJones".
            /// </summary>
            private string RemoveIllegalChars(string alpha, string removeSpecialCharacters)
            {
                List<char> disallow = new List<char>(DocumentHelper.DISSALLOW);

                disallow.Add('\'');
                disallow.Add('-');
                disallow.Add(' ');
                disallow.Add('.');
                disallow.Add('&');               

                disallow.Add('0');
                disallow.Add('1');
                disallow.Add('2');
                disallow.Add('3');
                disallow.Add('4');
                disallow.Add('5');
                disallow.Add('6');
                disallow.Add('7');
                disallow.Add('8');
                disallow.Add('9');


                foreach (char c in removeSpecialCharacters)
                {
                    disallow.Add(c);
                }

                //replace O' with O for SURNAME references
                //  only relevant when used for the prefix (FIRSTNAME wont be an issue)
                if (CMSConfigurationSettings.GetConfigBoolean("cms.generate.client.reference.removeleadingo", false))
                {
                    // With the setting on, "O'Neill" loses its leading 'O' here and its apostrophe
                    // below, giving "Neill".
                    if (alpha.ToUpper().StartsWith("O'"))
                    {
                        alpha = alpha.TrimStart('O');
                    }
                }

                string removedIllegal = alpha;

                // Each pass removes every occurrence of each disallowed character from the whole
                // string. An empty string skips the loop and is returned as it is.
                for (int i = 0; i < alpha.Length; i++)
                {
                    foreach (char d in disallow)
                    {
                        removedIllegal = removedIllegal.Replace(d.ToString(), string.Empty);
                    }
                }

                return removedIllegal;
            }

            /// <summary>
            /// Scans every attribute of a flag for the optional settings, matching their names
            /// regardless of case and position.
            /// </summary>
            private void SetCustomReferenceFlags(RefFormatString.RefFormatStringFlag flag, string[] attributes)
            {
                foreach (string attr in attributes)
                {
                    if (attr.ToLower().StartsWith("skipleadingnumbers"))
                    {
                        flag.SkipLeadingNumbers = GetAttributeBoolValue(attr, '=');
                    }
                    if (attr.ToLower().StartsWith("removespecialcharacters"))
                    {
                        flag.RemoveSpecialCharacters = GetAttributeStringValue(attr, '=');
                    }
                }
            }

            /// <summary>
            /// splitValue[1] throws IndexOutOfRangeException when the text has no '='. A
            /// non-numeric value returns -1.
            /// </summary>
            private int GetAttributeValue(string stringToSplit, char splitChar)
            {
                string[] splitValue = stringToSplit.Split(splitChar);

                int value = -1;

                if (!Int32.TryParse(splitValue[1], out value))
                {
                    return -1;
                }

                return value;
            }

            private bool GetAttributeBoolValue(string stringToSplit, char splitChar)
            {
                string[] splitValue = stringToSplit.Split(splitChar);

                bool value = false;

                // Boolean.TryParse accepts only "true" or "false" in any case. Anything else
                // counts as false.
                if (!Boolean.TryParse(splitValue[1], out value))
                {
                    return false;
                }

                return value;
            }

            private string GetAttributeStringValue(string stringToSplit, char splitChar)
            {
                string[] splitValue = stringToSplit.Split(splitChar);

                string value = string.Empty;

                // Text with no '=' or with more than one '=' gives an empty string, so nothing
                // extra is removed.
                if (splitValue.Length == 2)
                {
                    return splitValue[1];
                }
                return value;
            }

            /// <summary>
            /// Returns null when the format does not parse, and an empty string when GetUniqueRef
            /// fails.
            /// </summary>
            public string GetNextReference(IClientInfo clientInfo)
            {
                string clientRefFormat = CMSConfigurationSettings.GetConfigString("cms.client.ref.format", "[SURNAME;char=3;padding=3][UN;padding=3]");

                RefFormatString refFormatString = parseClientFormatString(clientRefFormat);

                //check that the client format string is ok - 
                //It should now return null if it has a problem.
                if (refFormatString != null)
                {
                    //set the prefix of the reference
                    string sRefPrefix = GetPrefix(refFormatString, clientInfo);

                    string refnumber = null;

                    if (refFormatString.UniqueNumGlobal)
                    {
                        // The counter is read from the shared row and comes back as
                        // "GLOBAL_CLIENT_UN" plus the padded number. Replace then puts the
                        // client's prefix in its place. Example: prefix "SMI", counter 42, padding
                        // 3 gives "GLOBAL_CLIENT_UN042", then "SMI042".
                        string uniquenumber = GetUniqueRef(GLOBAL_CLIENT_UN, refFormatString, false);

                        refnumber = uniquenumber.Replace(GLOBAL_CLIENT_UN, sRefPrefix);
                    }
                    else
                    {
                        refnumber = GetUniqueRef(sRefPrefix, refFormatString, false);
                    }

                    return refnumber;
                }

                return null;
            }

            /// <summary>
            /// Returns the prefix plus the padded counter. The stored value is the number to hand
            /// out now. Unless peek is set, the stored value becomes that number plus one. A prefix
            /// with no row starts at StartAt and gets a row holding StartAt + 1. Returns an empty
            /// string if the generator never finished its constructor or if any database step
            /// throws.
            /// </summary>
            private string GetUniqueRef(string prefix, RefFormatString refFormatString, bool peek)
            {
                int      refNumber          = refFormatString.StartAt;

                int      startingNumber     = 0; //this negates the need for the ReferenceIncrement
                StringBuilder nextRefNumber = new StringBuilder();
                StringBuilder refStringBuilder = new StringBuilder();

                if (rwLock == null)
                    return string.Empty;

                // Waits up to 360000 ms (six minutes) for the writer lock. Only the writer lock is
                // ever taken, so it serialises callers across all instances.
                try
                {
                    //lock the whole block
                    rwLock.AcquireWriterLock(360000);

                    // Opening this shared connection also opens it for the update and insert
                    // commands used below.
                    findRefStartCommand.Connection.Open();
                    findRefStartCommand.Parameters[0].Value = prefix;

                    SqlDataReader refStartReader = findRefStartCommand.ExecuteReader();

                    if (refStartReader.HasRows)
                    {
                        refStartReader.Read();
                        refNumber = (int)refStartReader["uniquenumber"];

                        refStartReader.Close();

                        if (!peek)
                        {
                            // Index 0 is @uniqueNumber and index 1 is @refStart, following the
                            // order they were added in CreatePreparedStatements.
                            updateCommand.Parameters[0].Value = refNumber + 1;
                            updateCommand.Parameters[1].Value = prefix;

                            updateCommand.ExecuteNonQuery();
                        }
                    }
                    else
                    {
                        //reference prefix doesnt exist, add it
                        refStartReader.Close();


                        // A peek at a new prefix returns StartAt without creating the row. The
                        // first real request then issues that same number.
                        if (!peek)
                        {
                            insertCommand.Parameters[0].Value = prefix;
                            insertCommand.Parameters[1].Value = (refNumber + 1); //the number we have selected is now used, the next num to use is + 1

                            insertCommand.ExecuteNonQuery();
                        }
                    }

                    refStartReader.Close();
                    // Both commands hold the same connection, so the second Close finds it already
                    // closed.
                    findRefStartCommand.Connection.Close();
                    insertCommand.Connection.Close();

                    string refNumberAsString = refNumber.ToString();

                    nextRefNumber.Append(refNumberAsString);

                    // Zeros are put in front up to the padding width. Example: 7 with padding 3
                    // becomes "007". A number already wider than the padding, such as 1234, is
                    // left as it is.
                    int padding = refFormatString.UniqueNumPadding - refNumberAsString.Length;

                    for (int i = 0; i < padding; i++)
                    {
                        nextRefNumber.Insert(startingNumber, "0");
                    }

                    refStringBuilder.Append(prefix);
                    refStringBuilder.Append(nextRefNumber.ToString());

                    return refStringBuilder.ToString();

                }
                catch (Exception ex)
                {
                    // After logging, the shared connection is closed if it is still open, and the
                    // method returns an empty string below.
                    CMSLogger.Logger.Error(ex);

                    if (findRefStartCommand.Connection.State == ConnectionState.Open)
                    {
                        try { findRefStartCommand.Connection.Close(); insertCommand.Connection.Close(); }
                        catch (Exception) { }
                    }
                }
                finally
                {
                    rwLock.ReleaseWriterLock();
                }

                return string.Empty;
            }

            /// <summary>
            /// Uses its own short-lived connection, separate from the prepared commands and outside
            /// rwLock. It is true when at least one row has this refstart.
            /// </summary>
            private bool RefStartExists(string refstart)
            {
                using (SqlConnection connection = ConnectionManager.GetInstance().MakeSqlConnection())
                {
                    using (SqlCommand refexists = new SqlCommand("select * from oe_reference WHERE refstart = @refstart", connection))
                    {
                        refexists.Connection.Open();
                        refexists.Parameters.Add(new SqlParameter("@refstart", refstart));
                        using (SqlDataReader refReader = refexists.ExecuteReader())
                        {
                            return refReader.Read();
                        }
                    }
                }
            }

            /// <summary>
            /// Stores the number to hand out next for the prefix, or for the shared row when the
            /// format uses a global sequence, inserting the row if it is missing. This bypasses rwLock.
            /// </summary>
            public void UpdateNextNumber(string prefix, int number)
            {
                // If the format does not parse, the given prefix is kept.
                RefFormatString refFormatString = parseClientFormatString(CMSConfigurationSettings.GetConfigString("cms.client.ref.format", "[SURNAME;char=3;padding=3][UN;padding=3]"));
                if (refFormatString != null && refFormatString.UniqueNumGlobal)
                    prefix = GLOBAL_CLIENT_UN;

                // Updates the existing row or inserts one. The stored number is issued next,
                // because GetUniqueRef hands out the stored value before incrementing it.
                if (RefStartExists(prefix))
                {
                    using (SqlConnection connection = ConnectionManager.GetInstance().MakeSqlConnection())
                    {
                        using (SqlCommand sql = new SqlCommand("UPDATE oe_reference SET uniquenumber = @uniqueNum WHERE refstart = @refstart", connection))
                        {
                            sql.Connection.Open();
                            sql.Parameters.Add(new SqlParameter("@refstart", prefix));
                            sql.Parameters.Add(new SqlParameter("@uniqueNum", number));
                            sql.ExecuteNonQuery();
                        }
                    }
                }
                else
                {
                    using (SqlConnection connection = ConnectionManager.GetInstance().MakeSqlConnection())
                    {
                        using (SqlCommand sql = new SqlCommand("INSERT into oe_reference (refstart, uniquenumber) VALUES (@refstart, @uniqueNum)", connection))
                        {
                            sql.Connection.Open();
                            sql.Parameters.Add(new SqlParameter("@refstart", prefix));
                            sql.Parameters.Add(new SqlParameter("@uniqueNum", number));
                            
                            sql.ExecuteNonQuery();
                        }
                    }
                }
            }

            /// <summary>
            /// Gives the next reference for a prefix without changing any row. Returns an empty
            /// string, not null, when the format does not parse.
            /// </summary>
            public string PeekNextReference(string prefix)
            {
                string clientRefFormat      = CMSConfigurationSettings.GetConfigString("cms.client.ref.format", "[SURNAME;char=3;padding=3][UN;padding=3]");

                RefFormatString refFormatString = parseClientFormatString(clientRefFormat);

                if (refFormatString != null)
                {
                    string refnumber            = null;

                    if (refFormatString.UniqueNumGlobal)
                    {
                        // As in GetNextReference, the shared counter's placeholder key is replaced
                        // with the caller's prefix.
                        string uniquenumber         = GetUniqueRef(GLOBAL_CLIENT_UN, refFormatString, true);

                        refnumber                   = uniquenumber.Replace(GLOBAL_CLIENT_UN, prefix);
                    }
                    else
                    {
                        refnumber                   = GetUniqueRef(prefix, refFormatString, true);
                    }

                    return refnumber;
                }

                return string.Empty;
            }

            /// <summary>
            /// Ensures the counter table exists, creating it when the lookup finds nothing. Returns
            /// false when no connection is available or when any step throws, in which case the
            /// error is logged.
            /// </summary>
            private bool ValidateDatabase()
            {
                SqlConnection sqlConn = ConnectionManager.GetInstance().MakeSqlConnection();

                if (sqlConn == null)
                {
                    return false;
                }

                bool exists = false;

                try
                {
  
                    sqlConn.Open();

                    //find the table in the system objects
                    SqlCommand checkExists     = new SqlCommand(null, sqlConn);
                    // Looks the name up in sysobjects, so any database object with this name
                    // counts as the table.
                    checkExists.CommandText = "SELECT * FROM sysobjects WHERE name='oe_reference'";

                    SqlDataReader tableExists = checkExists.ExecuteReader();
                    exists = tableExists.Read();
                    tableExists.Close();

                    if (exists)
                    {
                        return true;
                    }

                    //create the new reference system
                    SqlCommand createRefTable = new SqlCommand(null, sqlConn);
                    createRefTable.CommandText = "CREATE TABLE OE_REFERENCE(refstart [NVarChar](50) not null, uniquenumber int not null)";
                    createRefTable.ExecuteNonQuery();

                    // The same lookup runs again after CREATE TABLE. The method returns true only
                    // if the new table is now found.
                    tableExists = checkExists.ExecuteReader();
                    exists = tableExists.Read();
                    tableExists.Close();
                    
                    sqlConn.Close();

                    return exists;
                }

                catch (Exception ex)
                {
                    CMSLogger.Logger.Error(ex);
                    return false;
                }
                finally
                {
                    // Closes the connection on every path out of the method, including the early
                    // return when the table already exists.
                    if (sqlConn.State == ConnectionState.Open)
                        sqlConn.Close();
                }
            }
        }

        #endregion

    }
}

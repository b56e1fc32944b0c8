/*
 * Builds case references for the case-reference plugin interfaces, either from a bracket format
 * such as [CLIENTREF][UN;padding=3] or, when the configured format carries a type=datetime
 * segment, through DateTimeSequenceReferenceGenerator. For the bracket format, the nested
 * CaseReferenceGeneratorSQL parses the format into a RefFormatString and takes the client's
 * reference as the prefix. It then reads and advances a per-prefix counter in the oe_reference
 * table, whose row holds the next number to issue. Each plugin call builds a new generator, and
 * all generators in the process serialise counter access through one static writer lock.
 */
using System;
using System.Collections.Generic;
using System.Text;
using CMS.Business;
using CMS.Business.Util;
using CMS.Business.Case;
using CMS.Business.DataDriven.Case;
using CMS.Business.Client;
using System.Data.SqlClient;
using System.Data;
using System.Linq;
using System.Threading;
using CMS.Data;

namespace OERefGeneratorLibrary
{
	public class OECaseRefLibrary : CMS.Business.Plugin.ICaseReferencePlugin, CMS.Business.Plugin.IUpdateableCaseReferencePlugin
	{
		public OECaseRefLibrary()
		{
		}

		public bool OverwriteExistingReference
		{
			get { return false; }
		}

		public bool IsSupported
		{
			// Generation is off unless the cms.generate.case.reference setting is true; a missing
			// setting counts as false.
			get { return CMS.Config.CMSConfigurationSettings.GetConfigBoolean("cms.generate.case.reference", false); }
		}

		/// <summary>
		/// Consumes a number: the stored counter for the prefix advances by one.
		/// </summary>
		public string NextReference(IDataDrivenCaseInfo caseInfo)
		{
			CaseReferenceGeneratorSQL generator = new CaseReferenceGeneratorSQL();
			return generator.GetNextReference(caseInfo);
		}

		/// <summary>
		/// Returns the reference NextReference would give now, without writing the counter.
		/// </summary>
		public string PeekNextReference(IDataDrivenCaseInfo caseInfo)
		{
			CaseReferenceGeneratorSQL generator = new CaseReferenceGeneratorSQL();
			return generator.PeekNextReference(caseInfo);
		}

		/// <summary>
		/// No presentation for plugin.
		/// </summary>
		public Type PluginInstance
		{
			get { return null; }
		}

        /// <summary>
        /// Moves the prefix's counter past a reference that was assigned elsewhere, so later
        /// generated numbers do not repeat it. Example: prefix ABC and reference ABC042 give 42; if
        /// the stored next number is 40, it becomes 43, and a stored 50 is left alone. With no row
        /// for the prefix, PeekNextNumber yields 0 and a row holding val + 1 is inserted.
        /// </summary>
        public void UpdateReference(string reference, string prefix)
        {
            CaseReferenceGeneratorSQL generator = new CaseReferenceGeneratorSQL();
            // Replace removes every occurrence of the prefix; whatever remains, including any
            // separator text, must parse as an int or int.Parse throws.
            int val = int.Parse(reference.Replace(prefix, string.Empty));
            int nextNumber = generator.PeekNextNumber(prefix);
 
            // The counter holds the next number to issue, so it only needs raising when the given
            // reference reached or passed it.
            if (val >= nextNumber)
            {
                generator.UpdateNextNumber(prefix,val + 1);
            }
        }

		/// <summary>
		/// Counter store and reference builder for the bracket format. A generator whose
		/// constructor returned early keeps rwLock null, and GetUniqueRef then returns an empty
		/// string instead of a reference.
		/// </summary>
		public class CaseReferenceGeneratorSQL
		{
			/// <summary>
			/// Prepared in CreatePreparedStatements on one connection object; GetUniqueRef opens
			/// that connection once and runs these commands on it.
			/// </summary>
			protected SqlCommand updateCommand = null;
			protected SqlCommand findCommand = null;
			protected SqlCommand insertCommand = null;
            protected SqlCommand findRefStartCommand = null;
			private ReaderWriterLock rwLock = null;
			/// <summary>
			/// Static, so every generator in the process shares it and the read-then-write in
			/// GetUniqueRef is serialised; the lock is in-process only, and PeekNextNumber and
			/// UpdateNextNumber do not take it.
			/// </summary>
			private static readonly ReaderWriterLock sharedLock = new ReaderWriterLock();
			private string CLIENTREF = "CLIENTREF";
            /// <summary>
            /// Key of the single counter row shared by all clients when the format asks for a
            /// global sequence; the key text is swapped for the client prefix after the number is
            /// built.
            /// </summary>
            private string GLOBAL_CASE_UN = "GLOBAL_CASE_UN";

			public CaseReferenceGeneratorSQL()
			{
				// If we cannot validate that the a database exists then we cannot do a 
				// unique reference generator
				if(ValidateDatabase() == false)
				{
					// rwLock stays null on this path, which makes GetUniqueRef return an empty
					// reference.
					return;
				}

				SqlConnection connection = ConnectionManager.GetInstance().MakeSqlConnection();
				{
					if (connection == null)
					{
						return;
					}

					// Opened only so Prepare can run; the commands keep this connection object and
					// GetUniqueRef reopens it.
					connection.Open();

					// Create the prepared statements that we will use whenever we need
					// to access the next refernece last used.
					CreatePreparedStatements(connection);

					connection.Close();
				}

				// Use the shared read/write lock for controlling access to the data
				// to generate the unique values.
				rwLock = sharedLock;
			}

			/// <summary>
			/// Prepares the SQL that GetUniqueRef uses. The parameter values set here are
			/// overwritten before each run. Parameter order matters because GetUniqueRef sets them
			/// by index: the update takes the number at 0 and the prefix at 1, and the insert takes
			/// the prefix at 0 and the number at 1.
			/// </summary>
			private void CreatePreparedStatements(SqlConnection connection)
			{
                this.findCommand = new SqlCommand(null, connection);
                this.findCommand.CommandText = "SELECT refstart from oe_reference";
                this.findCommand.Prepare();

                this.findRefStartCommand = new SqlCommand(null, connection);
                this.findRefStartCommand.CommandText = "SELECT * from oe_reference WHERE refstart = @refstart";
                // Prepare needs explicit sizes for variable-length parameters, so NVarChar 50
                // matches the refstart column that ValidateDatabase creates.
                this.findRefStartCommand.Parameters.Add("@refstart", SqlDbType.NVarChar, 50).Value = 0;
                this.findRefStartCommand.Prepare();

                this.insertCommand = new SqlCommand(null, connection);
                this.insertCommand.CommandText = "INSERT INTO oe_reference (refstart, uniqueNumber) VALUES (@refstart, @uniqueNumber)";
                this.insertCommand.Parameters.Add("@refstart", SqlDbType.NVarChar, 50).Value = string.Empty;
                this.insertCommand.Parameters.Add("@uniqueNumber", SqlDbType.Int).Value = 0;
                this.insertCommand.Prepare();
                
				this.updateCommand = new SqlCommand(null, connection);
                
                this.updateCommand.CommandText = "UPDATE oe_reference SET uniquenumber=@uniqueNumber WHERE refstart = @refStart";
                this.updateCommand.Parameters.Add("@uniqueNumber", SqlDbType.Int).Value = 0;
                this.updateCommand.Parameters.Add("@refStart", SqlDbType.NVarChar, 50).Value = 0;
				this.updateCommand.Prepare();
			}

			/// <summary>
			/// Parses the bracket format and returns null when the string has no ']'. Trace for
			/// [CLIENTREF][UN;padding=3]: the first ']' is at 10, so flags is CLIENTREF and the
			/// separator is empty. formatAttrs is [UN;padding=3], which splits and strips to UN and
			/// padding=3. The result has type UN, padding 3, StartAt left at 1, and a per-prefix
			/// sequence.
			/// </summary>
			private RefFormatString ParseCaseFormatString(string caseRefFormat)
			{
				RefFormatString refFormatString = new RefFormatString();

				if (caseRefFormat.Contains(']'))
				{
					// Some standard vars we can capture
					int unClosePos = caseRefFormat.IndexOf("]");
					// The format must start with '[', because the flag text is taken from index 1.
					int flagStart = 1;
					// Position of the second bracket group; the text between the groups becomes
					// the separator, e.g. [CLIENTREF]/[UN;padding=3] gives '/'.
					int secondFlagPos = caseRefFormat.IndexOf('[', unClosePos + 1);

					// Get the flags parameters					
					string flags = caseRefFormat.Substring(flagStart, unClosePos - 1);
					
					// Get the freeform text
					refFormatString.Seperator = caseRefFormat.Substring(unClosePos + 1, secondFlagPos - unClosePos - 1);

					string formatAttrs = caseRefFormat.Substring(secondFlagPos);

					string [] flagList = flags.Split(new char[] { ';' });

					refFormatString.Flags = new List<RefFormatString.RefFormatStringFlag>();

					// Only the first ';'-separated entry of the leading bracket becomes a flag; it
					// is upper-cased so GetPrefix can match CLIENTREF.
					if (flagList.Length > 0)
					{
						RefFormatString.RefFormatStringFlag flag = new RefFormatString.RefFormatStringFlag();
						flag.Flag = flagList[0].ToUpper();
						refFormatString.Flags.Add(flag);
					}

					string [] uniqueNumList = formatAttrs.Split(new char[] { ';' });

					for (int index = 0; index < uniqueNumList.Length; index++)
					{
						uniqueNumList[index] = uniqueNumList[index].Replace("[",string.Empty).Replace("]", string.Empty).Trim();
					}
					refFormatString.UniqueNumType = uniqueNumList[0];
                    
					// A padding attribute is required here, matched case-insensitively: First
					// throws when none is present, and a value that is not an integer becomes -1,
					// which means no zero padding.
					refFormatString.UniqueNumPadding = GetAttributeValue(uniqueNumList.Where(attr => attr.ToLower().StartsWith("padding")).First(),'=');
					
					// optional
					string startAt = uniqueNumList.Where(attr => attr.ToLower().StartsWith("startat")).FirstOrDefault();
					if (!string.IsNullOrEmpty(startAt))
					{
						refFormatString.StartAt = GetAttributeValue(startAt, '=');
					}

					// Unlike padding and startat, this match is case-sensitive: only an attribute
					// starting with lower-case sequence and containing global, such as
					// sequence=global, switches to the shared counter.
					string seq = uniqueNumList.FirstOrDefault(attr => attr.StartsWith("sequence"));
					
					if (seq != null)
					{
						if (seq.Contains("global"))
						{
							refFormatString.UniqueNumGlobal = true;
						}
					}

					return refFormatString;
				}

				return null;
			}

			/// <summary>
			/// Returns the client's reference when the CLIENTREF flag is present, otherwise an
			/// empty string; the case info must also be an ICaseInfo, because its ClientId selects
			/// the client.
			/// </summary>
			private string GetPrefix(RefFormatString refFormatString, IDataDrivenCaseInfo ddCaseInfo)
			{
				string prefix = string.Empty;

				foreach (RefFormatString.RefFormatStringFlag refFormatFlag in refFormatString.Flags)
				{
					if (refFormatFlag.Flag.Equals(CLIENTREF))
					{
						ICaseInfo caseInfo = ddCaseInfo as ICaseInfo;
						IClientInfo client = ClientMgmtSession.Session.GetClientByID(caseInfo.ClientId);
						prefix = client.Reference;
					}
				}

				return prefix;
			}

			/// <summary>
			/// Parses the text after the first split character as an int, e.g. padding=3 gives 3
			/// and padding=abc gives -1; the string must contain the split character, or indexing
			/// [1] throws.
			/// </summary>
			private int GetAttributeValue(string stringToSplit, char splitChar)
			{
				string[] splitValue = stringToSplit.Split(new char[] { splitChar });

				int val = -1;
				
				if (!int.TryParse(splitValue[1], out val))
				{
					return -1;
				}

				return val;
			}
			
			/// <summary>
			/// Obtain the next available unique reference in the database.
			/// </summary>
			/// <returns>A system wide unique reference number string.</returns>
			public string GetNextReference(IDataDrivenCaseInfo caseInfo)
			{
                string caseRefFormat = CMS.Config.CMSConfigurationSettings.GetConfigString("cms.case.ref.format", "[CLIENTREF][UN;padding=3]");			                

                // Checked case-insensitively; type=datetime hands the whole call to the date-based
                // generator, and any other type falls through to bracket parsing.
                if (caseRefFormat.ToUpper().Contains("TYPE="))
                {
                    string type = ReferenceGeneratorUtil.GetReferenceGeneratorType(caseRefFormat);
                    string format = ReferenceGeneratorUtil.GetReferenceGeneratorFormat(caseRefFormat);

                    if (string.Compare(type, "datetime", true) == 0)
                    {
                        return new DateTimeSequenceReferenceGenerator().GetNextReference(format, caseInfo);
                    }
                }

                RefFormatString parsedCaseRefFormat = ParseCaseFormatString(caseRefFormat);
				string prefix = GetPrefix(parsedCaseRefFormat, caseInfo);
                string  caseRef = null;

				// Global sequence: one counter row under GLOBAL_CASE_UN, e.g. GLOBAL_CASE_UN007
				// becomes ABC007 for prefix ABC.
				if (parsedCaseRefFormat.UniqueNumGlobal)
                {
                    string globalCaseRef = GetUniqueRef(GLOBAL_CASE_UN, parsedCaseRefFormat, false);

                    caseRef = globalCaseRef.Replace(GLOBAL_CASE_UN, prefix);
                }
                else
                {
                    // Per-prefix sequence: each client reference keeps its own counter row.
                    caseRef = GetUniqueRef(prefix, parsedCaseRefFormat, false);
                }

				return caseRef;
			}
			
			public string PeekNextReference(IDataDrivenCaseInfo caseInfo)
			{
                string caseRefFormat = CMS.Config.CMSConfigurationSettings.GetConfigString("cms.case.ref.format", "[CLIENTREF][UN;padding=3]");			                
                // Here the bracket format is parsed before the type check, so parsing runs even
                // when the datetime generator handles the call.
                RefFormatString  parsedCaseRefFormat = ParseCaseFormatString(caseRefFormat);

                if (caseRefFormat.ToUpper().Contains("TYPE="))
                {
                    string type = ReferenceGeneratorUtil.GetReferenceGeneratorType(caseRefFormat);
                    string format = ReferenceGeneratorUtil.GetReferenceGeneratorFormat(caseRefFormat);

                    if (string.Compare(type, "datetime", true) == 0)
                    {
                        return new DateTimeSequenceReferenceGenerator().PeekNextReference(format, caseInfo);
                    }
                }

				string prefix = GetPrefix(parsedCaseRefFormat,caseInfo);
				string  caseRef = null;

				if (parsedCaseRefFormat.UniqueNumGlobal)
				{
					string globalCaseRef = GetUniqueRef(GLOBAL_CASE_UN, parsedCaseRefFormat, true);

					caseRef = globalCaseRef.Replace(GLOBAL_CASE_UN, prefix);
				}
				else
				{
					caseRef = GetUniqueRef(prefix, parsedCaseRefFormat, true);
				}

				return caseRef;
			}

			/// <summary>
			/// Returns the stored next number from the first row matching the prefix, or 0 when no
			/// row exists; it uses its own connection.
			/// </summary>
			public int PeekNextNumber(string prefix)
			{
				using (SqlConnection connection = CMS.Business.Util.ConnectionManager.GetInstance().MakeSqlConnection())
				{
					using (SqlCommand cmd = new SqlCommand("SELECT * from oe_reference WHERE refstart = @refstart", connection))
					{
						cmd.Connection.Open();
						cmd.Parameters.Add("@refstart", prefix);

						using (SqlDataReader reader = cmd.ExecuteReader())
						{
							while(reader.Read())
							{
								return (int)reader["uniquenumber"];
							}
						}
					}
				}

				return 0;
			}

            /// <summary>
            /// True when at least one oe_reference row has this refstart.
            /// </summary>
            private bool RefStartExists(string refstart)
            {
                using (SqlConnection connection = CMS.Business.Util.ConnectionManager.GetInstance().MakeSqlConnection())
                {
                    using (SqlCommand cmd = new SqlCommand("select * from oe_reference WHERE refstart = @refstart", connection))
                    {
                        cmd.Connection.Open();
                        cmd.Parameters.Add(new SqlParameter("@refstart", refstart));

                        using (SqlDataReader reader = cmd.ExecuteReader())
                        {
                            return reader.Read();
                        }
                    }
                }
            }

            /// <summary>
            /// Sets the prefix's stored next number by updating the existing row or inserting one;
            /// the existence check and the write run on separate connections.
            /// </summary>
            public void UpdateNextNumber(string prefix, int number)
            {
                if (RefStartExists(prefix))
                {
                    using (SqlConnection connection = CMS.Business.Util.ConnectionManager.GetInstance().MakeSqlConnection())
                    {
                        using (SqlCommand cmd = new SqlCommand("UPDATE oe_reference SET uniquenumber = @uniqueNum WHERE refstart = @refstart", connection))
                        {                    
                            cmd.Connection.Open();                            
                            cmd.Parameters.Add(new SqlParameter("@refstart", prefix));
                            cmd.Parameters.Add(new SqlParameter("@uniqueNum", number));
                            cmd.ExecuteNonQuery();
                        }                        
                    }
                }
                else
                {
                    using (SqlConnection connection = CMS.Business.Util.ConnectionManager.GetInstance().MakeSqlConnection())
                    {
                        using (SqlCommand cmd = new SqlCommand("INSERT into oe_reference (refstart, uniquenumber) VALUES (@refstart, @uniqueNum)", connection))
                        {
                            cmd.Connection.Open();
                            cmd.Parameters.Add(new SqlParameter("@refstart", prefix));
                            cmd.Parameters.Add(new SqlParameter("@uniqueNum", number));
                            cmd.ExecuteNonQuery();
                        }
                    }
                }
            }

			/// <summary>
			/// Reads the prefix's next number under the shared writer lock and, unless peeking,
			/// stores that number plus one, so the row always holds the next number to issue. With
			/// no row, StartAt is used and a row holding StartAt + 1 is inserted. Example: prefix
			/// ABC, empty separator, number 7 and padding 3 give ABC007. Exceptions are logged, and
			/// an empty string is returned.
			/// </summary>
			private string GetUniqueRef(string prefix, RefFormatString refFormatString, bool peek)
			{
                int uniqueRef = refFormatString.StartAt;
				StringBuilder fullRef = new StringBuilder();
				fullRef.Append(prefix);
				fullRef.Append(refFormatString.Seperator);
 
				if (rwLock == null)
					return string.Empty;

				try
				{
					// Waits up to 360000 ms, six minutes, for exclusive access.
					rwLock.AcquireWriterLock(360000);
					
					// Opening this connection also opens the one that insertCommand and
					// updateCommand use below.
					findRefStartCommand.Connection.Open();
					findRefStartCommand.Parameters[0].Value = prefix;
					SqlDataReader reader = findRefStartCommand.ExecuteReader();
					
					if (reader.HasRows)
					{
						reader.Read();

						uniqueRef = (int)reader["uniquenumber"];
						// The reader must be closed before the update can run on the same
						// connection.
						reader.Close();
                        
						if (!peek)
						{
							updateCommand.Parameters[0].Value = uniqueRef + 1;
							updateCommand.Parameters[1].Value = prefix;
							updateCommand.ExecuteNonQuery();
						}
					}
					else
					{
					    reader.Close();

						if (!peek)
						{
							insertCommand.Parameters[0].Value = prefix;
							insertCommand.Parameters[1].Value = uniqueRef + 1;
							insertCommand.ExecuteNonQuery();
						}
					}

					// These Close calls all act on the same reader and connection; closing one
					// that is already closed has no effect.
					reader.Close();
					findRefStartCommand.Connection.Close();
					insertCommand.Connection.Close();
					updateCommand.Connection.Close();
					
					string uniqueRefAsString = uniqueRef.ToString();
                    // Negative when the number already has more digits than the padding, so the
                    // loop adds no zeros.
                    int padCount = refFormatString.UniqueNumPadding - uniqueRefAsString.Length;
                    
                    for (int i = 0; i < padCount; ++i)
					{
						fullRef.Append("0");
                    }

                    fullRef.Append(uniqueRefAsString);
                                        
					return fullRef.ToString();
				}
				catch (Exception e)
				{
					CMSLogger.Logger.Error(e);

					if (findRefStartCommand.Connection.State == ConnectionState.Open)
					{
						try
						{
							findRefStartCommand.Connection.Close();
							insertCommand.Connection.Close();
							updateCommand.Connection.Close();
						}
						catch (Exception ){}
					}
				}
				finally
				{
					// Released whether the lookup succeeded or failed.
					rwLock.ReleaseWriterLock();
				}

				return string.Empty;
			}

			/// <summary>
			/// Validate the existance of the oe_reference table in the CMS database.
			/// </summary>
			/// <returns>True on success.</returns>
			private bool ValidateDatabase()
			{
				SqlConnection connection = CMS.Business.Util.ConnectionManager.GetInstance().MakeSqlConnection();

				// Make sure we have some database connection information before
				// trying to get a connection.
				if (connection == null)
				{
					return false;
				}

				try
				{
					connection.Open();

					// Check whether the reference table already exists.
                    
					SqlCommand validateCommand = new SqlCommand(null, connection);
					validateCommand.CommandText = "SELECT * FROM sysobjects WHERE name='oe_reference'";
                    
					SqlDataReader reader = validateCommand.ExecuteReader();

					bool val = reader.Read();
					reader.Close();

					if (val)
					{
						return true;
					}
					else
					{
						SqlCommand createTable = new SqlCommand(null, connection);
                        createTable.CommandText = "CREATE TABLE OE_REFERENCE(refstart [NVarChar](50) not null, uniquenumber int not null)";
                        createTable.ExecuteNonQuery();

						// Repeating the lookup confirms that the create took effect, and its
						// result is returned.
						reader = validateCommand.ExecuteReader();
						val = reader.Read();
						reader.Close();
						connection.Close();

						return val;
					}
				}
				catch (Exception e)
				{
					CMSLogger.Logger.Error(e);
					return false;
				}
				finally 
				{
					// Covers the return-true path and the exception path, which leave the
					// connection open.
					if (connection.State == ConnectionState.Open)
                    {
						connection.Close();
                    }
				}
			}
		}
	}
}

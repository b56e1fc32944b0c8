using System;
using System.Collections;
using System.Diagnostics;
using System.Data.SqlClient;
using CMS.Business.Util;
using CMS.Business.User;
using CMS.Business.Diary;
using CMS.Data.User;

namespace CMS.Data.Diary
{
	/// <summary>
	/// Stores the relations between grouped diary entries.
	/// </summary>
	public class DiaryRelationDataSession
	{
		/// <summary>
		/// Returns the single instance of the DiaryRelationDataSession object.
		/// </summary>
		public static DiaryRelationDataSession Instance
		{
			get
			{
				return instance;
			}
		}

		/// <summary>
		/// Creating the instance here runs the constructor, and so the table check, the first time
		/// the class is used. A failed check is only logged, and the instance is still used.
		/// </summary>
		private static DiaryRelationDataSession instance = new DiaryRelationDataSession();

		// A private contructor so the caller cannot access it and therefore
		// ensures that this is a singleton.
		private DiaryRelationDataSession()
		{
			CMSLogger.Logger.Debug("Initialising DiaryRelationDataSession");
			//check the database has the required fields and tables, so far done this way rather that at server setup
			if(! ValidateDatabase())
			{
				CMSLogger.Logger.Error("Could not validate the database for Diary Relations");
			}

			CMSLogger.Logger.Debug("DiaryRelationDataSession initialised");
		}

		/// <summary>
		/// Checks that required fields and table are there if any are missing adds them
		/// currently this is not done at server setup as there was concerns about connection scope holding open between msaccess and sqldataclient
		/// </summary>
		/// <returns>true if fields and tables did exist already or have been added succesfully, if error occurs returns false</returns>
		private bool ValidateDatabase()
		{
			SqlConnection con = null;
			bool tableExists;
			try
			{
				con = ConnectionManager.NewConnection;
				if(con == null) return false;

				con.Open();
				SqlCommand checkForTable = new SqlCommand();
				checkForTable.Connection = con;
				checkForTable.CommandText = "SELECT * FROM sysobjects WHERE name='diary_info'";

				//close the connection from above
				con.Close();

				//try to open agaign
				con.Open();
				SqlDataReader dr = checkForTable.ExecuteReader();
				// The table counts as present if any sysobjects row is named diary_info.
				tableExists = dr.Read();
				dr.Close();
				con.Close();
			}
			catch(Exception e)
			{
				CMSLogger.Logger.Error(e);
				if(con != null) con.Close();
				return false;
			}

			if(tableExists)
			{
				//everything exists already!
				return true;
			}
			else
			{
				//the table doesnt exist so create it
				try
				{
					SqlCommand addTable = new SqlCommand();
					addTable.Connection = con;
					// Each row links one entry (infoid) to a group (id). All entries in one group
					// share the same id.
					addTable.CommandText = "CREATE TABLE diary_info (id int not null, infoid int not null)";
					con.Open();
					addTable.ExecuteNonQuery();
					con.Close();
				}
				catch(Exception e)
				{
					CMSLogger.Logger.Error(e);

					return false;
				}
				return true;
			}
		}//finish of method Validate

		/// <summary>
		/// Associates all the infos at the given index in the infos variable lists
		/// </summary>
		/// <param name="infos">a list, each entry is a list of related infos</param>
		public void GroupInfos(ArrayList infos)
		{
			try
			{
				using(SqlConnection con = ConnectionManager.NewConnection)
				{
					using(SqlCommand insertRelation = new SqlCommand(string.Empty,con))
					{
                        //get unique value
                        int id = UidGenerater.Instance.Next;

						// Every entry in this call gets the same group id. An empty list inserts
						// nothing. If an insert fails, the error is logged and the rows already
						// inserted stay.
						foreach(IInfo info in infos)
						{
							con.Open();
							insertRelation.CommandText = string.Format("INSERT INTO [diary_info] ([id], [infoid]) VALUES ({0}, {1})", id, info.ID);
							insertRelation.ExecuteNonQuery();
							con.Close();
						}		
					}
				}//finish of using(using(from this)
			}//finish of try
			catch(Exception e)
			{				
				CMSLogger.Logger.Error(e);
			}
		}//finish of method GroupInfos


		/// <summary>
		/// Finds the related infos for the given entry
		/// </summary>
		/// <param name="info">the info to find related infos for</param>
		/// <returns>an arraylist of the ids of these related infos</returns>
		public ArrayList FindRelatedInfoIDs(IInfo info)
		{
			try
			{
				using(SqlConnection con = ConnectionManager.NewConnection)
				{
					using(SqlCommand findInfoIDsSharing = new SqlCommand(string.Format("SELECT * FROM diary_info WHERE infoid={0}",info.ID),con))
					{
						findInfoIDsSharing.Connection.Open();
						SqlDataReader dr = findInfoIDsSharing.ExecuteReader();
						// If the entry is in no group, the result is an empty list.
						if(! dr.Read())
						{
							//couldnt find it
							dr.Close();
							findInfoIDsSharing.Connection.Close();
							return new ArrayList(0);
						}
						else
						{
							//found it, need the id from this and then can find the rest
							int id = (int) dr["id"];
							dr.Close();
							//now find rest
							findInfoIDsSharing.CommandText = string.Format("SELECT * FROM diary_info WHERE id={0}",id);
							dr = findInfoIDsSharing.ExecuteReader();
							ArrayList ret = new ArrayList();
							while(dr.Read())
							{
								// The result includes the given entry itself, as boxed ints.
								ret.Add(dr["infoid"]);
							}
							dr.Close();
							findInfoIDsSharing.Connection.Close();
							return ret;
						}
					}
				}//end of using(using(from this)
			}//end of try
			catch(Exception e)
			{
				CMS.Business.Util.CMSLogger.Logger.Error(e);
				// Errors give an empty list, the same result as an entry with no group.
				return new ArrayList(0);
			}
		}//end of method FindRelatedInfoIDs

		/// <summary>
		/// Deletes the given info from the datasession
		/// </summary>
		/// <param name="info">the info object to delete, id is all that is necessary</param>
		public void DeleteForInfo(IInfo info)
		{
			try
			{
				
				using(SqlConnection con = ConnectionManager.NewConnection)
				{
					// This removes all of this entry's links. The other entries in its groups keep
					// their rows.
					using(SqlCommand deleteFromInfoID = new SqlCommand(string.Format("DELETE FROM diary_info WHERE infoid={0}",info.ID),con))
					{
						deleteFromInfoID.Connection.Open();
						deleteFromInfoID.ExecuteNonQuery();
						deleteFromInfoID.Connection.Close();
					}
				}
			}
			catch(Exception e)
			{
				CMSLogger.Logger.Error(e);
			}
		}//end of method DeleteForInfo

		/// <summary>
		/// Gets all the relations, these need to be on the same thread so table scoped lock bug doesnt occur
		/// </summary>
		/// <param name="diaryEntry">the diary to get user ids from</param>
		/// <returns>a list of users associated with diary entry 'diaryEntry'</returns>
		public ArrayList GetAllRecipients(DiaryEntryInfo diaryEntry)
		{
			ArrayList ret = new ArrayList();
			System.Collections.Generic.List<int> userids = new System.Collections.Generic.List<int>(); 
			try
			{
				//now get all my information
				ArrayList userIDs = FindRelatedInfoIDs(diaryEntry);
				//need to find the associated users to each of these as well!
				using(SqlConnection con = ConnectionManager.NewConnection)
				{
					// Each related entry's owner is looked up. Owners already seen are skipped, so
					// the list keeps the order in which they are first found. For example, entries
					// owned by users 3, 5 and 3 give 3, 5.
					for(int i = 0; i < userIDs.Count; i++)
					{
						using(SqlCommand findUser = new SqlCommand(string.Format("SELECT userid from diaryentry WHERE id = {0}", (int) userIDs[i]), con))
						{
							findUser.Connection.Open();
							SqlDataReader dr = findUser.ExecuteReader();
							while(dr.Read())
							{
								int userid = (int) dr["userid"];
								if(! userids.Contains(userid))
								{
									userids.Add(userid);
								}
							}
							dr.Close();
							findUser.Connection.Close();
						}
					}
				}
				
				//now turn each userID into an IUserInfo so this method is clean from a data level (en)
				foreach(int id in userids)
				{
					IUserInfo userinfo = UserDataSession.Instance.FindByPrimaryKey(id);
					//if for some reason it doesnt exist
					if(userinfo == null || userinfo.ID == UserInfo.EmptyUser.ID) 
					{	//skip									
						continue;
					}
					ret.Add(userinfo);
				}
			}//end of try
			catch(Exception e)
			{
				CMSLogger.Logger.Error(e);
			}
			// After an error, this holds only the users added before it, which may be none.
			return ret;
		}//end of method GetAllRecipients
	}//end of class DiaryRelationDataSession
}//end of namespace Diary

/*
 * Looks up addresses through an external address-capture web service, reading each XML response
 * into a DataSet. RetrieveAddresses sends a Find request for free text and returns suggestion ids
 * mapped to display text, calling Find again to expand any postcode result into its addresses.
 * RetrieveFullAddress sends a Retrieve request for one id and returns that address's fields. Both
 * take the API key from configuration and treat a lone four-column table whose first column is
 * Error as a service error.
 */
using CMS.Business.Exceptions;
using CMS.Business.Util;
using CMS.Config;
using System;
using System.Data;
using System.Collections.Generic;
using System.Web;
using System.Linq;

namespace CMS.Postcode.Integration.Capscan
{
	/// <summary>
	/// Exposes the lookups as a management session whose Name is a fixed identifier.
	/// </summary>
	public class CapscanService : Business.AMgmtSession
	{
        public override string Name
        {
            get { return "CapscanService"; }
        }

        /// <summary>
        /// Issues a Find request limited to one container, which lists the addresses under a
        /// postcode suggestion. ReadXml downloads and parses the response, so network or parse
        /// failures reach the caller as exceptions.
        /// </summary>
        private DataSet Find(string apiKey, string text, string countryCode, int limit, string container)
        {
                string request = "https://api.addressy.com/Capture/Interactive/Find/v1.10/dataset.ws?";
                request += "&Key=" + HttpUtility.UrlEncode(apiKey);
                request += "&Text=" + HttpUtility.UrlEncode(text);
                request += "&Countries=" + HttpUtility.UrlEncode(countryCode);
                request += "&Language=" + HttpUtility.UrlEncode("ENG");
                request += "&Limit=" + HttpUtility.UrlEncode(limit.ToString());

                // Without a container the request is a plain text search.
                if (!string.IsNullOrEmpty(container))
                {
                    request += "&Container=" + HttpUtility.UrlEncode(container);
                }

                DataSet response = new DataSet();

                response.ReadXml(request);
                return response;
        }

        public Dictionary<string, string> RetrieveAddresses(string text)
        {
            //Your unique Capture+ key.
            string apiKey = CMSConfigurationSettings.GetConfigString("cms.capscan.api.key", "");
            // An empty or absent key is logged and rejected before any request is sent.
            if (apiKey.Equals(""))
            { CMSLogger.Logger.Error("API Key is invalid"); throw new CMSException("API Key is invalid"); }

            //Country Codes used in Find request.
            string CountryCodes = CMSConfigurationSettings.GetConfigString("cms.capscan.country", "gb");

            //Maximum number of results.
            int Limit = CMSConfigurationSettings.GetConfigInt("cms.capscan.limit", 10);

            Dictionary<string, string> addresses = new Dictionary<string, string>();

            try
                {
                string request = "https://api.addressy.com/Capture/Interactive/Find/v1.10/dataset.ws?";
                request += "&Key=" + HttpUtility.UrlEncode(apiKey);
                request += "&Text=" + HttpUtility.UrlEncode(text);
                request += "&Countries=" + HttpUtility.UrlEncode(CountryCodes);
                request += "&Limit=" + HttpUtility.UrlEncode(Limit.ToString());
                request += "&Language=" + HttpUtility.UrlEncode("ENG");

                DataSet response = new DataSet();

                response.ReadXml(request);

                // The service reports failure as one table whose first column is named Error. The
                // message joins the other three fields of its first row with ". ".
                if(response.Tables.Count == 1 && response.Tables[0].Columns.Count == 4 && response.Tables[0].Columns[0].ColumnName=="Error")
                {
                    string errorMessage = response.Tables[0].Rows[0].ItemArray[1].ToString() + ". " + response.Tables[0].Rows[0].ItemArray[2].ToString() + ". " + response.Tables[0].Rows[0].ItemArray[3].ToString();
                    CMSLogger.Logger.Error(errorMessage);
                    throw new CMSException(errorMessage);
                }

                foreach (System.Data.DataTable table in response.Tables)
                {
                    foreach (System.Data.DataRow row in table.Rows)
                    {
                        // Column 0 holds the suggestion id, column 1 its type, and columns 2 and 4
                        // the text shown to the user; rows of any other type are skipped.
                        bool IsAddress = ((string)row.ItemArray[1] == "Address");
                        bool IsPostcode = ((string)row.ItemArray[1] == "Postcode");

                        if (IsPostcode) // need to expand postcode result into multiple addresses
                        {
                            // The postcode row's id serves as both search text and container, and
                            // every returned row is added whatever its type.
                            DataSet addressResult = Find(apiKey, (string)row.ItemArray[0], CountryCodes, Limit, (string)row.ItemArray[0]);
                            foreach (System.Data.DataTable addrTable in addressResult.Tables)
                            {
                                foreach (System.Data.DataRow addrRow in addrTable.Rows)
                                {
                                    // Dictionary.Add throws on a repeated id, and the catch below
                                    // logs and rethrows that exception.
                                    addresses.Add((string)addrRow.ItemArray[0], (string)addrRow.ItemArray[2] + ", " + (string)addrRow.ItemArray[4]);
                                }
                            }
                        }
                        else if (IsAddress)
                        {
                            // For example, a row with id A, column 2 "1 High St" and column 4
                            // "Town" is stored as A mapped to "1 High St, Town".
                            addresses.Add((string)row.ItemArray[0], ((string)row.ItemArray[2] + ", " + (string)row.ItemArray[4]));
                        }
                    }
                }
                return addresses;
                }
                catch (Exception ex)
                {
                    // Every failure, including a service error, is logged by its message and then
                    // rethrown.
                    CMSLogger.Logger.Error(ex.Message);
                    throw ex;
                }
        }

        public Dictionary<string, object> RetrieveFullAddress(string addressID)
        {
            //Your unique Capture+ key.
            string apiKey = CMSConfigurationSettings.GetConfigString("cms.capscan.api.key", "");
            // Unlike RetrieveAddresses, a missing key here throws a plain Exception without
            // logging.
            if (apiKey.Equals(""))
            { throw new Exception("API Key is invalid"); }

            try
            {
                string request = "https://api.addressy.com/Capture/Interactive/Retrieve/v1.00/dataset.ws?";
                request += "&Key=" + HttpUtility.UrlEncode(apiKey);
                request += "&Id=" + HttpUtility.UrlEncode(addressID);

                DataSet response = new DataSet();
                response.ReadXml(request);

                if(response.Tables.Count == 1 && response.Tables[0].Columns.Count == 4 && response.Tables[0].Columns[0].ColumnName=="Error")
                {
                    string errorMessage = response.Tables[0].Rows[0].ItemArray[1].ToString() + ". " + response.Tables[0].Rows[0].ItemArray[2].ToString() + ". " + response.Tables[0].Rows[0].ItemArray[3].ToString();
                    CMSLogger.Logger.Error(errorMessage);
                    throw new CMSException(errorMessage);
                }

                foreach (System.Data.DataTable table in response.Tables)
                {
                    foreach (System.Data.DataRow row in table.Rows)
                    {
                        //Skip non-English rows that have an English alternative.
                        if (row["LanguageAlternatives"].ToString().IndexOf("eng", StringComparison.OrdinalIgnoreCase) >= 0 && !row["Language"].ToString().Equals("eng", StringComparison.OrdinalIgnoreCase))
                        {
                            continue;
                        }

                        //Null out duplicate Administrative Areas.
                        if (row["AdminAreaName"].ToString().Equals(row["City"].ToString(), StringComparison.OrdinalIgnoreCase))
                            row["AdminAreaName"] = string.Empty;

                        // Returns the first row that survives the filters as a map from column
                        // name to value; a field missing from the response comes through as
                        // DBNull.Value.
                        Dictionary<string, object> address = row.Table.Columns.Cast<DataColumn>().ToDictionary(c => c.ColumnName, c => row[c]);
                        return address;
                    }
                }
                // Null means the response had no rows or every row was skipped.
                return null;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// Checks whether Capscan integration is enabled or not.
        /// </summary>
        public bool Enabled()
        {
            // Integration counts as enabled exactly when the API key setting is non-empty; no
            // request is made.
            string apiKey = CMSConfigurationSettings.GetConfigString("cms.capscan.api.key", "");
            if (apiKey.Equals(""))
            { return false; }
            return true;
        }
	}
}

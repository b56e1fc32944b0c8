/*
 * Sends SMS text messages through an HTTP form-post API, and queries account credit and delivery
 * status the same way, using a username, password and country-code prefix kept in a remote
 * configuration store. The constructor resolves the configuration session and reads each of the
 * three keys. Where a key is absent it creates the key with an empty default, then caches the
 * values in fields. SendSMS and GetReceiptStatus build their request bodies from those cached
 * fields, while the Username, Password and CountryCodePrefix getters, and so the credit check,
 * read the store afresh on every call. SaveConfiguration writes all three keys and refreshes the
 * cache so both views agree. Each remote call encodes a form body, posts it, requires an HTTP 200
 * response and reads the reply as UTF-8 text.
 */
using System;
using System.Net;
using System.Text;
using System.Collections.Generic;
using CMS.Business.Configuration;
using CMS.Business.Exceptions;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Business.Tag;
using log4net;

namespace CMS.SMS.Shared.Neon
{
    /// <summary>
    /// Names of the three remote configuration keys, plus the values written when a key is missing;
    /// every default is an empty string, and an empty username is what IsConfigured reports as not
    /// configured.
    /// </summary>
    public static class NeonSMSConfigKeys
    {
        public const string UserNameKey = "cms.sms.neon.username";
        public const string PasswordKey = "cms.sms.neon.password";
        public const string CountryCodePrefixKey = "cms.sms.neon.countrycodeprefix";
        public static readonly string UserNameKeyDefault = string.Empty;
        public static readonly string PasswordKeyDefault = string.Empty;
        public static readonly string CountryCodePrefixKeyDefault = string.Empty;
    }

    public class NeonSMSSender : ISMSSender
    {
        private ILog _logger = null;
        /// <summary>
        /// Resolved once in the constructor and used for every later key read and write, including
        /// those made by the property getters.
        /// </summary>
        private IRemoteConfiguration _remoteConfigSession = null;
        /// <summary>
        /// Cached username; when empty, IsConfigured is false, so SendSMS and GetReceiptStatus
        /// throw SMSNotConfiguredException before building any request.
        /// </summary>
        private string _username = string.Empty;
        private string _password = string.Empty;
        private string _countryCodePrefix = string.Empty;

        public NeonSMSSender() : base()
        {
            _logger = CMSLogger.Logger;

            // The resolver result is cast, so a session of another type would throw
            // InvalidCastException here and no sender is created.
            _remoteConfigSession = (IRemoteConfiguration) SessionResolver.Resolve( typeof( IRemoteConfiguration ), 
                ConfigurationMgmtSessionName.NAME );

            // A null key means the store has no entry yet: it is created with its empty default so
            // the key exists in the store from then on, and the field takes that default.
            IConfigKey usernameKey = _remoteConfigSession.ReadKey( NeonSMSConfigKeys.UserNameKey );
            if (usernameKey == null)
            {
                // add it with an empty value as a default.
                _remoteConfigSession.CreateOrUpdateKey( NeonSMSConfigKeys.UserNameKey, 
                    NeonSMSConfigKeys.UserNameKeyDefault, string.Empty, true );
                
                _username = NeonSMSConfigKeys.UserNameKeyDefault;
            }
            else
            {
                _username = usernameKey.Value;
            }

            IConfigKey passwordKey = _remoteConfigSession.ReadKey( NeonSMSConfigKeys.PasswordKey );
            if (passwordKey == null)
            {
                // add it with an empty value as a default.
                _remoteConfigSession.CreateOrUpdateKey( NeonSMSConfigKeys.PasswordKey, 
                    NeonSMSConfigKeys.PasswordKeyDefault, string.Empty, true );
                _password = NeonSMSConfigKeys.PasswordKeyDefault;
            }
            else
            {
                _password = passwordKey.Value;
            }
                       
            IConfigKey countryCodePrefixKey = _remoteConfigSession.ReadKey( NeonSMSConfigKeys.CountryCodePrefixKey );
            if (countryCodePrefixKey == null)
            {
                // add it with an empty value as a default.
                _remoteConfigSession.CreateOrUpdateKey( NeonSMSConfigKeys.CountryCodePrefixKey, 
                    NeonSMSConfigKeys.CountryCodePrefixKeyDefault, string.Empty, true );

                _countryCodePrefix = NeonSMSConfigKeys.CountryCodePrefixKeyDefault;
            }
            else
            {
                _countryCodePrefix = countryCodePrefixKey.Value;
            }
        }

        /// <summary>
        /// Writes all three values to the remote store first, then updates the cached fields so
        /// later sends use the new credentials without a new sender. If an UpdateKey call throws,
        /// the cache keeps its old values, while keys written before the failure stay changed in
        /// the store.
        /// </summary>
        public void SaveConfiguration( string username, string password, string countryCodePrefix )
        {
            _remoteConfigSession.UpdateKey( NeonSMSConfigKeys.UserNameKey, username );
            _remoteConfigSession.UpdateKey( NeonSMSConfigKeys.PasswordKey, password );
            _remoteConfigSession.UpdateKey( NeonSMSConfigKeys.CountryCodePrefixKey, countryCodePrefix );
            _username = username;
            _password = password;
            _countryCodePrefix = countryCodePrefix;
        }

        /// <summary>
        /// Cuts the message into 140-character chunks and posts one request per chunk to all
        /// compatible recipients at once, adding one result per chunk that holds the raw response
        /// text. For example a 300-character message becomes chunks of 140, 140 and 20 characters:
        /// three requests and three results. An empty message still makes one request with empty
        /// text, because the do-while tests the position only after the first pass.
        /// </summary>
        public List<SMSSendingResult> SendSMS( List<SMSRecipient> recipients, string message, IUserInfo userInfo )	
        {
            List<SMSSendingResult> results = new List<SMSSendingResult>();

            if (!this.IsConfigured)
            {
                throw new SMSNotConfiguredException();
            }
         
            // position is the start index of the next chunk; loopCount counts passes and bounds
            // the loop.
            int loopCount = 0;
            int position = 0;

            do
            {
                string chunkMessage = string.Empty;
                // The last chunk takes whatever remains: with 300 characters and position 280, 280
                // + 140 exceeds 300, so Substring takes the remaining 20.
                if (position + 140 > message.Length)
                {
                    chunkMessage = message.Substring( position, message.Length - position );
                }else{
                    chunkMessage = message.Substring( position, 140 );
                }

                position += 140;
                // When the count reaches 100 the loop ends before that pass sends anything, so at
                // most 99 chunks, 13,860 characters, are sent.
                loopCount++;
                                
                // just incase to avoid infinite loop.
                if (loopCount == 100)
                {
                    break;
                }
         
                StringBuilder phoneNumbersString = new StringBuilder();

                foreach (SMSRecipient recipient in recipients)
                {
                    // Recipients not flagged Compatible are left out; if none are, the request
                    // still goes out with no to[] fields.
                    if (recipient.Compatible)
                    {
                        // Each compatible number adds one repeated to[] field, so every chunk goes
                        // to the same full recipient list in one request.
                        phoneNumbersString.Append( "&to[]=" + recipient.FormatterNumber );
                    }
                }

                // Username, password and chunk text are percent-escaped with Uri.EscapeDataString,
                // so characters such as & or = inside them cannot split the form fields.
                String encodedData = "user=" + Uri.EscapeDataString( _username ) + "&clipwd=" + Uri.EscapeDataString( _password ) + "&text=" + Uri.EscapeDataString( chunkMessage ) + phoneNumbersString.ToString();

                byte[] requestData = Encoding.ASCII.GetBytes( encodedData.ToString() );

                HttpWebRequest sendMessageHttpUrl = (HttpWebRequest) WebRequest.Create( "http://api.neonsolutions.ie/sms.php" );

                sendMessageHttpUrl.Method = "POST";
                sendMessageHttpUrl.ContentType = "application/x-www-form-urlencoded";
                sendMessageHttpUrl.ContentLength = encodedData.Length;
                // The length that stands is the byte count of the ASCII-encoded body actually
                // written.
                sendMessageHttpUrl.ContentLength = requestData.Length;

                // send
                System.IO.Stream requestStream = sendMessageHttpUrl.GetRequestStream();

                requestStream.Write( requestData, 0, requestData.Length );
                requestStream.Flush();
                // Closing the request stream completes the body; only then is GetResponse called
                // to send it and wait for the reply.
                requestStream.Close();

                // HttpWebRequest.GetResponse throws WebException itself for error statuses, and
                // nothing here catches it, so such a failure leaves SendSMS and the results
                // gathered for earlier chunks are not returned.
                using (HttpWebResponse response = (HttpWebResponse) sendMessageHttpUrl.GetResponse())
                {
                    // wait for the response
                    if (sendMessageHttpUrl.HaveResponse)
                    {
                        // If not 200-OK then error
                        if (response.StatusCode != HttpStatusCode.OK)
                        {
                            String error = "SendSMS - server returned status " + response.StatusCode.ToString();
                            _logger.Error( error );
                            throw new SMSServerCommunicationException( error );
                        }

                        System.IO.Stream resultStream = response.GetResponseStream();
                        System.IO.StreamReader stremReader = new System.IO.StreamReader( resultStream, Encoding.UTF8 );

                        string result = stremReader.ReadToEnd();

                        // Every chunk that gets a 200 reply is recorded as sent, with the response
                        // text kept unparsed as its result data.
                        results.Add( new SMSSendingResult( true, result ) );
                    }
                    else
                    {
                        String error = "Failed to get response from SMS server";
                        _logger.Error( error );
                        throw new SMSServerCommunicationException( error );
                    }
                }
            } while (position < message.Length);

            return results;
        }

        /// <summary>
        /// Checks credentials by asking the service for the account's credit balance. An empty
        /// argument falls back to the value read from the store, so TestConnection with blank
        /// arguments tests the saved credentials. Every failure, including the
        /// SMSNotConfiguredException raised here, is logged and rethrown wrapped in
        /// SMSServerCommunicationException.
        /// </summary>
        private double GetRemainingCredits( string alternativeUsername, string alternativePassword )
        {
            try
            {
                // Choosing this.Username when the two compare equal gives the same text, so only a
                // null or empty argument changes the choice.
                string usernameToTest = (string.IsNullOrEmpty( alternativeUsername ) ||
                    string.Compare( alternativeUsername, this.Username ) == 0) ?
                    this.Username : alternativeUsername;

                string passwordToTest = (string.IsNullOrEmpty( alternativePassword ) ||
                    string.Compare( alternativePassword, this.Password ) == 0) ?
                    this.Password : alternativePassword;

                // Only a username is required; an empty password is still sent as an empty clipwd
                // field.
                if (string.IsNullOrEmpty( usernameToTest ))
                {
                    throw new SMSNotConfiguredException();
                }

                String encodedData = "user=" + Uri.EscapeDataString( usernameToTest ) + "&clipwd=" + Uri.EscapeDataString( passwordToTest );

                byte[] requestData = Encoding.ASCII.GetBytes( encodedData.ToString() );

                HttpWebRequest sendMessageHttpUrl = (HttpWebRequest) WebRequest.Create(
                    "http://api.neonsolutions.ie/tools/getcredits.php " );

                sendMessageHttpUrl.Method = "POST";
                sendMessageHttpUrl.ContentType = "application/x-www-form-urlencoded";
                sendMessageHttpUrl.ContentLength = encodedData.Length;
                // Bypassing the cache forces a fresh request, so the balance returned is never a
                // cached one.
                sendMessageHttpUrl.CachePolicy = new System.Net.Cache.RequestCachePolicy(
                    System.Net.Cache.RequestCacheLevel.BypassCache );
                sendMessageHttpUrl.ContentLength = requestData.Length;

                // send
                System.IO.Stream requestStream = sendMessageHttpUrl.GetRequestStream();

                requestStream.Write( requestData, 0, requestData.Length );
                requestStream.Flush();
                requestStream.Close();

                using (HttpWebResponse response = (HttpWebResponse) sendMessageHttpUrl.GetResponse())
                {
                    // wait for the response
                    if (sendMessageHttpUrl.HaveResponse)
                    {
                        // If not 200-OK then error
                        if (response.StatusCode != HttpStatusCode.OK)
                        {
                            String error = "GetRemainingCredits - server returned status " + response.StatusCode.ToString();
                            _logger.Error( error );
                            throw new SMSServerCommunicationException( error );
                        }

                        System.IO.Stream resultStream = response.GetResponseStream();
                        System.IO.StreamReader stremReader = new System.IO.StreamReader( resultStream, Encoding.UTF8 );

                        string result = stremReader.ReadToEnd();
                       
                        // OK:Credits
                        if (result.StartsWith( "OK:" ))
                        {
                            string total = result.Replace( "OK:", string.Empty );
                            total = total.Trim();

                            double creditTotal = 0.0;

                            // TryParse uses the current culture and leaves 0 when the text is not
                            // a number, so an unreadable balance comes back as zero credits rather
                            // than as an error.
                            double.TryParse( total, out creditTotal );

                            return creditTotal;                      
                        }
                        else
                        {
                            string error = "NeonSMSSender found unexpected result for GetRemainingCredits " + result;
                            _logger.Error( error );
                            throw new SMSServerCommunicationException( error );
                        }
                    }
                    else
                    {
                        String error = "Failed to get response from SMS server";
                        _logger.Error( error );
                        throw new SMSServerCommunicationException( error );
                    }
                }
            }
            catch(Exception exception)
            {
                _logger.Error( exception );
                throw new SMSServerCommunicationException( "Failed to get remaining SMS credits", exception );
            }
        }     

        /// <summary>
        /// Both arguments are read from the remote store, so this checks the saved credentials, not
        /// the cached fields.
        /// </summary>
        public double GetRemainingCredits()
        {
            return GetRemainingCredits( this.Username, this.Password );
        }

        /// <summary>
        /// Looks up the delivery status of a sent message by its id. An empty id returns Unknown
        /// without any request. The reply must start with msgid and split into at least 13
        /// comma-separated fields; the twelfth, index 11, is returned as the status text. Every
        /// failure is logged and rethrown as SMSServerCommunicationException.
        /// </summary>
        public string GetReceiptStatus( string internalSMSId )
        {
            if (string.IsNullOrEmpty( internalSMSId ))
            {
                return "Unknown";
            }

            try
            {
                if (!this.IsConfigured)
                {
                    throw new SMSNotConfiguredException();
                }

                String encodedData = "user=" + Uri.EscapeDataString( _username ) + "&clipwd=" + Uri.EscapeDataString( _password ) + "&msgid=" + internalSMSId;

                byte[] requestData = Encoding.ASCII.GetBytes( encodedData.ToString() );

                HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(
                    "http://api.neonsolutions.ie/export/status.php" );

                httpWebRequest.Method = "POST";
                httpWebRequest.ContentType = "application/x-www-form-urlencoded";
                httpWebRequest.ContentLength = encodedData.Length;
                httpWebRequest.CachePolicy = new System.Net.Cache.RequestCachePolicy(
                    System.Net.Cache.RequestCacheLevel.BypassCache );
                httpWebRequest.ContentLength = requestData.Length;

                // send
                System.IO.Stream requestStream = httpWebRequest.GetRequestStream();

                requestStream.Write( requestData, 0, requestData.Length );
                requestStream.Flush();
                requestStream.Close();

                using (HttpWebResponse response = (HttpWebResponse)httpWebRequest.GetResponse())
                {
                    // wait for the response
                    if (httpWebRequest.HaveResponse)
                    {
                        // If not 200-OK then error
                        if (response.StatusCode != HttpStatusCode.OK)
                        {
                            String error = "GetReceiptStatus - server returned status " + response.StatusCode.ToString();
                            _logger.Error( error );
                            throw new SMSServerCommunicationException( error );
                        }

                        System.IO.Stream resultStream = response.GetResponseStream();
                        System.IO.StreamReader stremReader = new System.IO.StreamReader( resultStream, Encoding.UTF8 );

                        string result = stremReader.ReadToEnd();

                        if (result.StartsWith( "msgid" ))
                        {
                            // RemoveEmptyEntries drops empty fields, so an empty column shifts
                            // later ones left and changes which value lands at index 11.
                            string[] parts = result.Split( new string[] { "," }, StringSplitOptions.RemoveEmptyEntries );

                            if (parts.Length >= 13)
                            {
                                return parts[11];
                            }
                            else
                            {
                                throw new SMSServerCommunicationException( "GetReceiptStatus data in incorrect format " + result );
                            }
                        }
                        else
                        {
                            String error = "NeonSMSSender found unexpected result for GetReceiptStatus " + result;
                            _logger.Error( error );
                            throw new SMSServerCommunicationException( error );
                        }
                    }
                    else
                    {
                        String error = "Failed to get response from SMS server";
                        _logger.Error( error );
                        throw new SMSServerCommunicationException( error );
                    }
                }
            }
            catch (Exception exception)
            {
                _logger.Error( exception );
                throw new SMSServerCommunicationException( "Failed to get remaining SMS credits", exception );
            }
        }

        /// <summary>
        /// Only the cached username decides this; a missing password does not make the sender
        /// unconfigured.
        /// </summary>
        public bool IsConfigured
        {
            get
            {
                return !string.IsNullOrEmpty( _username );
            }
        }

        /// <summary>
        /// The credit balance is discarded: success is simply the absence of an exception, and any
        /// failure arrives as SMSServerCommunicationException.
        /// </summary>
        public void TestConnection( string username, string password )
        {
            GetRemainingCredits( username, password );
        }

        /// <summary>
        /// The getter reads the remote store on every call while the setter changes only the cached
        /// field, so a set followed by a get can return different values; SaveConfiguration keeps
        /// both in step.
        /// </summary>
        public string Username
        {
            get
            {
                return GetUsername();
            }
            set
            {
                _username = value;
            }
        }

        public string Password
        {
            get
            {
                return GetPassword();
            }
            set
            {
                _password = value;
            }
        }

        public string CountryCodePrefix
        {
            get
            {
                return GetCountryCodePrefix();
            }
            set
            {
                _countryCodePrefix = value;
            }
        }

        /// <summary>
        /// Same read-or-create-default step as the constructor, but the value is returned instead
        /// of cached; GetPassword and GetCountryCodePrefix below work the same way.
        /// </summary>
        private string GetUsername()
        {
            IConfigKey usernameKey = _remoteConfigSession.ReadKey( NeonSMSConfigKeys.UserNameKey );
            if (usernameKey == null)
            {
                // add it with an empty value as a default.
                _remoteConfigSession.CreateOrUpdateKey( NeonSMSConfigKeys.UserNameKey,
                    NeonSMSConfigKeys.UserNameKeyDefault, string.Empty, true );

                return NeonSMSConfigKeys.UserNameKeyDefault;
            }
            else
            {
                return usernameKey.Value;
            }
        }

        private string GetPassword()
        {
            IConfigKey passwordKey = _remoteConfigSession.ReadKey( NeonSMSConfigKeys.PasswordKey );
            if (passwordKey == null)
            {
                // add it with an empty value as a default.
                _remoteConfigSession.CreateOrUpdateKey( NeonSMSConfigKeys.PasswordKey,
                    NeonSMSConfigKeys.PasswordKeyDefault, string.Empty, true );
                
                return NeonSMSConfigKeys.PasswordKeyDefault;
            }
            else
            {
                return passwordKey.Value;
            }
        }

        private string GetCountryCodePrefix()
        {
            IConfigKey countryCodePrefixKey = _remoteConfigSession.ReadKey( NeonSMSConfigKeys.CountryCodePrefixKey );
            if (countryCodePrefixKey == null)
            {
                // add it with an empty value as a default.
                _remoteConfigSession.CreateOrUpdateKey( NeonSMSConfigKeys.CountryCodePrefixKey,
                    NeonSMSConfigKeys.CountryCodePrefixKeyDefault, string.Empty, true );
                
                return NeonSMSConfigKeys.CountryCodePrefixKeyDefault;
            }
            else
            {
                return countryCodePrefixKey.Value;
            }
        }
    }
}

/*
 * Reads configuration values through a remote configuration session and keeps each value it reads
 * in a local dictionary for the life of the instance. The indexer fetches a key once, and the
 * typed getters parse that string. They fall back to the caller's default when the string is empty
 * or does not parse. The update methods write the local copy first and then push the change to the
 * remote session.
 */
using System;
using System.Collections.Generic;
using CMS.Business.Configuration;
using CMS.Business.Util;
using CMS.Config;

namespace CMS.Config {
    public class CMSRemoteConfigurationProperties {
        private Dictionary<String, String> properties;

        public String this[String key] {
            get
            {
	            if ( !properties.ContainsKey( key ) )
	            {
		            lock ( this )
		            {							
			            // A key the remote does not have is stored as an empty string, so this
			            // instance never queries the remote for it again.
			            properties[ key ] = remoteConfigSession.GetConfigString( key, String.Empty );
		            }
		        }

	        	return properties[ key ];
	        }
        }

        private IRemoteConfiguration remoteConfigSession = null;


        public CMSRemoteConfigurationProperties() {
            properties = new Dictionary<string, string>();
            // The session is resolved once here, and every later cache miss and update goes
            // through it.
            remoteConfigSession = (IRemoteConfiguration) SessionResolver.Resolve( typeof(IRemoteConfiguration), ConfigurationMgmtSessionName.NAME );
        }

        public int GetConfigInt( String key, int defaultValue ) {
            String value = this[ key ];
            if ( String.IsNullOrEmpty( value ) ) {
                return defaultValue;
            }

            int retVal = defaultValue;
            try {
	            // For example, "42" gives 42. Both "4x" and "99999999999" (which overflows) throw
	            // inside the try and leave the default.
	            retVal = int.Parse( value );
	        } catch ( Exception ) {
		        // leaving this empty
	        }
	        return retVal;
        }

        public bool GetConfigBoolean( String key, bool defaultValue ) {
            String value = this[ key ];
            if ( String.IsNullOrEmpty( value ) ) {
                return defaultValue;
            }

            bool retVal = defaultValue;
            try {
	            retVal = bool.Parse( value );
	        } catch ( Exception ) {
		        // leaving this empty
	        }
	        return retVal;
        }

        public long GetConfigLong( String key, long defaultValue ) {
            String value = this[ key ];
            if ( String.IsNullOrEmpty( value ) ) {
                return defaultValue;
            }

            long retVal = defaultValue;
            try {
	            retVal = long.Parse( value );
	        } catch ( Exception ) {
		        // leaving this empty
	        }
	        return retVal;
        }

        public String GetConfigString( String key, String defaultValue ) {
            String value = this[ key ];
            if ( String.IsNullOrEmpty( value ) ) {
                return defaultValue;
            }

            return value;
        }

        /**
        * Don't sync CMS.exe with same key unless the key is already updated into CMS
        **/
        public void UpdateKey(String key, String value) {
            // The local value is written before the remote call, so if the remote update throws,
            // this instance still returns the new value.
            properties[ key ] = value;
            remoteConfigSession.UpdateKey( key, value );
        }

        /**
        * Don't sync CMS.exe with same key unless the key is already updated into CMS
        **/
        public void CreateOrUpdateKey(String key, String value, String tag) {
            properties[ key ] = value;
            remoteConfigSession.CreateOrUpdateKey( key, value, tag, true );
        }
    }
}

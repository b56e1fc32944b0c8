/*
 * Validates signed JSON Web Tokens against an OpenID Connect provider whose domain and client ID
 * come from remote configuration. The constructor records the audience and the discovery URL. Each
 * OAuthValidate call may refresh the issuer and signing key from discovery and caches them on the
 * instance for later calls.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;

using Microsoft.IdentityModel.JsonWebTokens;
using Microsoft.IdentityModel.Tokens;
using Newtonsoft.Json.Linq;

using CMS.Config;
using CMS.Business.Configuration;
using CMS.Business.Util;

namespace CMS.Business.User
{
  public class OAuthTokenValidator
  {
    private bool hasValues = false;
    private string validIssuer = null;
    private string validAudience = null;
    private string configurationURL = null;
    private JsonWebKey IssuerSigningKey = null;

    public OAuthTokenValidator()
    {
      IRemoteConfiguration managementSession = SessionResolver.Resolve(typeof(IRemoteConfiguration), ConfigurationMgmtSessionName.NAME) as IRemoteConfiguration;
      validAudience = managementSession.GetConfigString("cms.oauth.clientid", null);
      // The discovery document sits at the well-known path defined by OpenID Connect under the
      // configured domain.
      configurationURL = "https://" + managementSession.GetConfigString("cms.oauth.domain", null) + "/.well-known/openid-configuration";

      if (string.IsNullOrEmpty(validAudience))
      {
        CMSLogger.Logger.Warn("OAuth Token Validator - OAuth is not configured");
      }
      else
      {
        CMSLogger.Logger.Info("OAuth Token Validator - Configured successfully");
      }
    }

    public bool OAuthValidate (string JWTToken, string kid)
    {
      bool validated = false;

      // Discovery and the signing key are fetched until one call succeeds, and again whenever a
      // token carries a kid other than that of the cached key.
      if (!hasValues || IssuerSigningKey.Kid != kid) {
        // Any failure below clears hasValues, so this call returns false and the next call
        // downloads again. This includes Single finding zero keys, or several, with the token's
        // kid.
        try
        {
          using (WebClient autoConfigWC = new WebClient())
          {
            string json = autoConfigWC.DownloadString(this.configurationURL);
            JObject ac = JObject.Parse(json);

            validIssuer = ac.SelectToken("issuer").ToString();
            string jwks_uri = ac.SelectToken("jwks_uri").ToString();
            
            json = autoConfigWC.DownloadString(jwks_uri);
            ac = JObject.Parse(json);
            List<JToken> keys = ac.SelectTokens("keys").Children().ToList();
            // Only the key whose kid matches the token's is kept, so a token signed with a
            // different key forces another download.
            string key = keys.Single(k => k.SelectToken("kid").ToString() == kid).ToString();

            IssuerSigningKey = new JsonWebKey(key);
            
            hasValues = true;
          }
        }
        catch (System.Exception e)
        {
          hasValues = false;
          CMSLogger.Logger.Error("OAuth Validation Error - " + e.Message);
        }
      }

      if (hasValues)
      {
        // Audience, issuer and signature are checked against the cached values along with the
        // handler's default checks, and the outcome is read from IsValid.
        JsonWebTokenHandler tokenHandler = new JsonWebTokenHandler();
        var tokenValidationParameters = new TokenValidationParameters()
        {
          ValidAudience = validAudience,
          ValidIssuer = validIssuer,
          IssuerSigningKey = IssuerSigningKey
        };

        var result = tokenHandler.ValidateToken(JWTToken, tokenValidationParameters);
        validated = result.IsValid;
      }

      return validated;
    }
  }
}

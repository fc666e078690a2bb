/*
 * Exchanges either a typed sign-in code or the stored refresh token at the token endpoint for an
 * access token, which callers read from accessToken. Whether a refresh token is already stored
 * decides which grant is sent, and only a first sign-in saves the returned refresh token, so later
 * runs need no code.
 */
using Newtonsoft.Json.Linq;
using SendToGoogleDrive.Properties;
using System;
using System.Collections.Generic;

namespace SendToGoogleDrive
{
    // Google sign-in, OAuth 2.0 for installed programs: a code the first time, the kept refresh token after.
    public class Autentication
    {
        public string accessToken { get; set; }

        public Autentication(string myCode)
        {
            // When a refresh token is stored, myCode is ignored, so callers pass an empty string
            // then.
            bool myFirstSignIn = String.IsNullOrEmpty(Settings.Default.RefreshToken);
            List<string> formFields = new List<string>();
            formFields.Add("client_id=" + Resource.ClientId);
            formFields.Add("client_secret=" + Resource.ClientSecret);
            if (myFirstSignIn)
            {
                formFields.Add("grant_type=authorization_code");
                formFields.Add("code=" + Uri.EscapeDataString(myCode));
                formFields.Add("redirect_uri=" + Resource.RedirectURI);
            }
            else
            {
                formFields.Add("grant_type=refresh_token");
                formFields.Add("refresh_token=" + Uri.EscapeDataString(Settings.Default.RefreshToken));
            }
            // The form body is the fields joined with &, and only the code and the refresh token
            // are percent-escaped.
            JObject data = JObject.Parse(HttpWeb.Post(Resource.TokenURL,
                "application/x-www-form-urlencoded", String.Join("&", formFields.ToArray())));
            accessToken = data.SelectToken("access_token").ToString();
            if (myFirstSignIn)
            {
                // On the refresh grant the reply is not searched for a new refresh token, so the
                // stored one stays unchanged.
                Settings.Default.RefreshToken = data.SelectToken("refresh_token").ToString();
                Settings.Default.Save();
            }
        }
    }
}

/*
 * Holds the endpoints, the OAuth client values and a page size as static fields read by the other
 * classes.
 */
using System;

namespace SendToGoogleDrive.Properties
{
    // The program's resource strings. GOOGLE_API_URL, when set, replaces https://www.googleapis.com.
    internal static class Resource
    {
        public static string GoogleAPIURL = Environment.GetEnvironmentVariable("GOOGLE_API_URL") ?? "https://www.googleapis.com";
        /// <summary>
        /// Static initializers run in textual order, so GoogleAPIURL must stay above the URLs built
        /// from it.
        /// </summary>
        public static string GoogleDriveAPIURL = GoogleAPIURL + "/drive/v2/files";
        public static string TokenURL = GoogleAPIURL + "/oauth2/v4/token";
        public static string AuthURL = "https://accounts.google.com/o/oauth2/auth";
        public static string RedirectURI = "urn:ietf:wg:oauth:2.0:oob";
        public static string ClientId = "YOUR_CLIENT_ID";
        public static string ClientSecret = "YOUR_CLIENT_SECRET";
        public static int maxResults = 1000;
    }
}

/*
 * Sends GET and POST requests and returns each response body as a string. An HTTP error or network
 * failure comes out as the WebException thrown by GetResponse, which Program catches.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;

namespace SendToGoogleDrive
{
    public class HttpWeb
    {
        public string Get(string url)
        {
            return Read(WebRequest.Create(url));
        }

        public static string PostJson(string url, List<string> fields)
        {
            // The fragments are joined with single spaces, so the caller must supply all JSON
            // punctuation, commas included.
            return Post(url, "application/json", String.Join(" ", fields.ToArray()));
        }

        public static string Post(string url, string contentType, string body)
        {
            WebRequest myRequest = WebRequest.Create(url);
            myRequest.Method = "POST";
            myRequest.ContentType = contentType;
            // Disposing the writer flushes and closes the request stream before GetResponse runs,
            // so the whole body is sent first.
            using (StreamWriter myWriter = new StreamWriter(myRequest.GetRequestStream()))
            {
                myWriter.Write(body);
            }
            return Read(myRequest);
        }

        static string Read(WebRequest myRequest)
        {
            using (StreamReader myReader = new StreamReader(myRequest.GetResponse().GetResponseStream()))
            {
                return myReader.ReadToEnd();
            }
        }
    }
}

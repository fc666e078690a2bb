/*
 * Runs one command: it signs in, optionally acts on args, then prints every folder from Folder.Get
 * as id, a space and name. It returns 0, or 1 after printing a WebException's message. Without a
 * stored refresh token it first prints a sign-in address and reads the code from the console.
 * "select ID" only stores the id, and "create NAME" makes a folder under the stored id or under
 * root.
 */
using SendToGoogleDrive.Properties;
using System;
using System.Collections.Generic;
using System.Net;

namespace SendToGoogleDrive
{
    class Program
    {
        public static int Main(string[] args)
        {
            try
            {
                string myCode = "";
                if (String.IsNullOrEmpty(Settings.Default.RefreshToken))
                {
                    List<string> urlFields = new List<string>();
                    urlFields.Add("response_type=code");
                    urlFields.Add("client_id=" + Resource.ClientId);
                    urlFields.Add("redirect_uri=" + Resource.RedirectURI);
                    // The scope is written already percent-encoded because the fields go into the
                    // query unescaped.
                    urlFields.Add("scope=https%3A%2F%2Fwww.googleapis.com%2Fauth%2Fdrive");
                    Console.WriteLine("Sign in at this address, then type the code:");
                    Console.WriteLine(Resource.AuthURL + "?" + String.Join("&", urlFields.ToArray()));
                    myCode = Console.ReadLine();
                }
                Autentication myAutentication = new Autentication(myCode);
                if (args.Length == 2 && args[0] == "select")
                {
                    // The id is not checked here, and a bad one fails only at a later create.
                    Settings.Default.folderid = args[1];
                    Settings.Default.Save();
                }
                if (args.Length == 2 && args[0] == "create")
                {
                    string myFolderId = String.IsNullOrEmpty(Settings.Default.folderid) ? "root" : Settings.Default.folderid;
                    Folder.CreateFolder(myAutentication, new Folder { id = myFolderId }, args[1]);
                }
                foreach (Folder myFolder in Folder.Get(myAutentication))
                {
                    Console.WriteLine(myFolder.id + " " + myFolder.name);
                }
                return 0;
            }
            catch (WebException e)
            {
                Console.WriteLine(e.Message);
                return 1;
            }
        }
    }
}

/*
 * Creates Google Drive folders by posting JSON metadata, and lists the user's folders as a flat,
 * indented tree for display. Get fetches all folders in one query and keeps the editable,
 * non-trashed ones that have a parent. It puts a synthetic "root" entry first, then adds each
 * folder whose first parent is the root, sorted by name, followed by its descendants from the
 * recursive getChildren. Both calls need the access token held by the Autentication object. Get
 * changes folder names in place by adding indentation.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SendToGoogleDrive.Properties;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SendToGoogleDrive
{
    public class Folder
    {
        public string id { get; set; }
        public string name { get; set; }
        public string role { get; set; }
        public string parentId { get; set; }
        public string isRoot { get; set; }

        /// <summary>
        /// Builds the request body line by line; JsonConvert.ToString quotes and escapes the title
        /// and parent id, so characters such as quotes still give valid JSON.
        /// </summary>
        public static void CreateFolder(Autentication myAutentication, Folder myfolder, string myFolderName)
        {
            List<string> fileFields = new List<string>();
            fileFields.Add("{");
            fileFields.Add("\"title\": " + JsonConvert.ToString(myFolderName) + ",");
            fileFields.Add("\"parents\": [{\"id\":" + JsonConvert.ToString(myfolder.id) + "}],");
            fileFields.Add("\"mimeType\": \"application/vnd.google-apps.folder\"");
            fileFields.Add("}");
            // The parse result is discarded; it throws on malformed JSON before any request is
            // sent.
            JObject.Parse(String.Join(" ", fileFields.ToArray()));
            string url = Resource.GoogleDriveAPIURL +
                "?oauth_token=" + myAutentication.accessToken;
            HttpWeb.PostJson(url, fileFields);
        }

        public static List<Folder> Get(Autentication myAutentication)
        {
            List<Folder> Folders = new List<Folder>();

            List<string> fileFields = new List<string>();
            fileFields.Add("maxResults=" + Resource.maxResults);
            // The q value is the URL-encoded form of mimeType =
            // 'application/vnd.google-apps.folder', so only folders are returned.
            fileFields.Add("q=mimeType+%3D+'application%2Fvnd.google-apps.folder'");
            fileFields.Add("key=YOUR_API_KEY");
            fileFields.Add("oauth_token=" + myAutentication.accessToken);
            string url = Resource.GoogleDriveAPIURL +
                "?" + String.Join("&", fileFields.ToArray());

            HttpWeb webReader = new HttpWeb();
            string returnString = webReader.Get(url);
            JObject data = JObject.Parse(returnString);
            JArray items = (JArray)data.SelectToken("items");

            // This entry goes in first so it is always the first item of outFolder. Its isRoot of
            // "" matches neither "true" nor "false" in the later filters.
            Folders.Add(new Folder
            {
                id = "root",
                name = "root",
                role = "owner",
                parentId = "",
                isRoot = ""
            });

            foreach (var item in items)
            {
                var explicitlyTrashed = item.SelectToken("explicitlyTrashed");
                // Keeps only folders the user can edit, that have no explicitlyTrashed field and
                // that have at least one parent. Only the first parent is used for nesting.
                if (item.SelectToken("editable").ToString().ToLower() == "true"
                    && explicitlyTrashed == null
                    && item.SelectToken("parents").HasValues)
                {
                    var parent = item.SelectToken("parents").FirstOrDefault();
                    var parentid = parent.SelectToken("id");
                    var isRoot = parent.SelectToken("isRoot");

                    Folders.Add(new Folder
                    {
                        id = item.SelectToken("id").ToString(),
                        name = item.SelectToken("title").ToString(),
                        role = item.SelectToken("userPermission").SelectToken("role").ToString(),
                        parentId = parentid.ToString(),
                        isRoot = isRoot.ToString()
                    });
                }
            }

            List<Folder> outFolder = new List<Folder> ();
            outFolder.Add( Folders.First());
            // Each top-level folder gets five spaces. For example, root child "A" becomes "
            // A", and its child "B" becomes "          B" through getChildren.
            foreach (var rootItem in Folders.Where(a => a.isRoot.ToLower() == "true").OrderBy(a => a.name))
            {
                rootItem.name = "     " +rootItem.name;
                outFolder.Add(rootItem);
                var children = getChildren(Folders, rootItem,"     ");
                outFolder.AddRange(children);
            }

            return outFolder;
        }

        /// <summary>
        /// Works depth-first, so each child is followed straight away by its own subtree, with five
        /// more spaces per level. Names are changed in place on the shared Folder objects. Children
        /// keep the order the API returned them in.
        /// </summary>
        public static List<Folder> getChildren(List<Folder> myFolders, Folder parent, string indent)
        {
            List<Folder> outFolders = new List<Folder>();
            string myindenet = indent +"     ";
            foreach (Folder item in myFolders.Where(a => a.isRoot.ToLower() == "false" && a.parentId == parent.id))
            {
                item.name = myindenet + item.name;
                outFolders.Add(item);
                var children = getChildren(myFolders, item,myindenet);
                outFolders.AddRange(children);
            }
            return outFolders;
        }
    }
}

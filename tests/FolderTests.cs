/*
 * Exercises sign-in, folder creation, listing and the command line against the endpoints in
 * Resource. The constructor clears both stored settings, so each test starts with a first sign-in
 * that stores a refresh token for its later calls. Listed names are expected to be indented five
 * spaces per level below root.
 */
using SendToGoogleDrive;
using SendToGoogleDrive.Properties;
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

public class FolderTests
{
    public FolderTests()
    {
        Settings.Default.RefreshToken = "";
        Settings.Default.folderid = "";
    }

    [Fact]
    public void SignInKeepsAndUsesTheRefreshToken()
    {
        Assert.NotEmpty(new Autentication("code").accessToken);
        string myRefreshToken = Settings.Default.RefreshToken;
        Assert.NotEmpty(myRefreshToken);
        // With a refresh token stored, the code is ignored and the token is not replaced, and once
        // the token is cleared, the empty code makes the token request fail.
        Assert.NotEmpty(new Autentication("").accessToken);
        Assert.Equal(myRefreshToken, Settings.Default.RefreshToken);
        Settings.Default.RefreshToken = "";
        Assert.Throws<WebException>(() => new Autentication(""));
    }

    [Fact]
    public void GetListsTheTreeIndented()
    {
        Autentication myAutentication = new Autentication("code");
        Folder.CreateFolder(myAutentication, new Folder { id = "root" }, "Tree B");
        // Tree B is made first yet is expected after Tree A, so siblings must be listed by name,
        // not by creation order.
        Folder.CreateFolder(myAutentication, new Folder { id = "root" }, "Tree A");
        Folder myParent = Folder.Get(myAutentication).First(a => a.name.Trim() == "Tree A");
        Folder.CreateFolder(myAutentication, myParent, "Tree A child");
        // A folder with no parents must not disturb the listing: root stays first and the Tree
        // entries keep their order.
        HttpWeb.Post(Resource.GoogleDriveAPIURL + "?oauth_token=" + myAutentication.accessToken, "application/json",
            "{\"title\": \"Shared\", \"parents\": [], \"mimeType\": \"application/vnd.google-apps.folder\"}");
        var myFolders = Folder.Get(myAutentication);
        Assert.Equal("root", myFolders[0].name);
        Assert.Equal(new[] { "     Tree A", "          Tree A child", "     Tree B" },
            myFolders.Select(a => a.name).Where(a => a.Contains("Tree")));
    }

    [Fact]
    public void CreateFolderKeepsQuotesAndBackslashes()
    {
        Autentication myAutentication = new Autentication("code");
        Folder.CreateFolder(myAutentication, new Folder { id = "root" }, @"My ""Docs"" C:\new");
        Assert.Contains(Folder.Get(myAutentication), a => a.name == @"     My ""Docs"" C:\new");
    }

    [Fact]
    public void MainCreatesUnderTheSelectedFolder()
    {
        new Autentication("code");
        StringWriter myOut = new StringWriter();
        Console.SetOut(myOut);
        Assert.Equal(0, Program.Main(new[] { "create", "Main outer" }));
        // Main prints id, a space and the indented name, so a depth-one name follows six spaces
        // and a depth-two name follows eleven.
        string myId = Regex.Match(myOut.ToString(), @"(\w+) {6}Main outer").Groups[1].Value;
        Assert.Equal(0, Program.Main(new[] { "select", myId }));
        Assert.Equal(0, Program.Main(new[] { "create", "Main inner" }));
        Assert.Matches(myId + @" {6}Main outer\s+\w+ {11}Main inner", myOut.ToString());
        // Selecting an unknown id still exits with 0, and the failure appears as exit code 1 on
        // the next create.
        Assert.Equal(0, Program.Main(new[] { "select", "missing" }));
        Assert.Equal(1, Program.Main(new[] { "create", "Main lost" }));
    }
}

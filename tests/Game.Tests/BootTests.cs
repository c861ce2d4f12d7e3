/*
 * Boots the player from scene 0 against the loopback file server and checks where the boot lands:
 * the persistent folder, CGameVersion.Version_Current, the active scene, the log and the message
 * box. Each test starts from Run.Clean or Run.Start and fills the server folder with
 * local.apk.rev, version.txt and any patch zips. It then calls Run.Boot and steps frames with
 * Run.Until or Run.Frames. Reaching the game is detected by the 'init ran' line that Script's
 * Execute_init prints.
 */
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The boot from scene 0 against the update server: version gate, patches, part packs,
// the legacy version check.
public class BootTests
{
    const string Script = "function Execute_init(p) print('init ran') end function Execute_eventDispatch(id, p) end";

    /// <summary>Writes a patch zip to the server: the change list "version" and the ".patch" files.</summary>
    static string Zip(string name, string list, params string[] entries)
    {
        string path = Run.Server + "/" + name + ".zip";
        using (ZipArchive zip = ZipFile.Open(path, ZipArchiveMode.Create))
        {
            // The change list is written to a "list" file in the server folder and packed as
            // "version"; every named entry must already exist in the server folder, or
            // CreateEntryFromFile throws.
            zip.CreateEntryFromFile(Write(Run.Server + "/list", list), "version");
            foreach (string entry in entries)
                zip.CreateEntryFromFile(Run.Server + "/" + entry, entry);
        }
        // Reads the finished archive after it is closed and returns its length and lowercase hex
        // MD5 joined by a comma, for example "9,<md5>" for a 9-byte file, as a version.txt line
        // carries them.
        using (FileStream f = File.OpenRead(path))
            return new FileInfo(path).Length + "," + System.Convert.ToHexString(MD5.HashData(f)).ToLowerInvariant();
    }

    static string Write(string path, string text)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllText(path, text);
        return path;
    }

    static GameObject MessageBox { get { return GameObject.Find("UI Root/ui_MessageBox(Clone)"); } }

    static void Click(string button)
    {
        GameObject.Find("UI Root/ui_MessageBox(Clone)/" + button).SendMessage("OnClick");
    }

    [Fact]
    public void EqualVersionsEnterTheGame()
    {
        Run.Start(Script);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.True(Run.Logged("init ran"));
    }

    [Fact]
    public void ANewerVersionAddsPatchesAndDeletesFilesThenEntersTheGame()
    {
        Run.Clean();
        Write(Run.Persistent + "/version", "2");
        Write(Run.Persistent + "/data/a.txt", "hello old\n");
        Write(Run.Persistent + "/gone.txt", "bye");
        Write(Run.Server + "/old", "hello old\n");
        Write(Run.Server + "/new", "hello new world\n");
        // bsdiff has to be on the PATH; it writes the binary diff from old to new that should turn
        // the local data/a.txt into "hello new world".
        Process.Start("bsdiff", Run.Server + "/old " + Run.Server + "/new " + Run.Server + "/data#a.txt.patch").WaitForExit();
        Write(Run.Server + "/new.txt.patch", "added");
        Write(Run.Server + "/version.patch", "3");
        // The list begins with the target version; A d adds a folder, A f adds a file, M f
        // modifies one and D f deletes one, and each patch entry's name puts # where its path has
        // a slash.
        string zip = Zip("3", "3\nA d data\nA f new.txt\nM f data/a.txt\nD f gone.txt\nA f version\n",
            "new.txt.patch", "data#a.txt.patch", "version.patch");
        Write(Run.Server + "/local.apk.rev", "1.0.0");
        // The local version is 2, so the test expects only the 2-3 line, whose size and hash come
        // from Zip, to be installed.
        Write(Run.Server + "/version.txt", "base=\n1-2:2,10,x\n2-3:3," + zip + "\n");

        Run.Boot(Script);
        Run.Until(() => Run.Logged("init ran"));
        Assert.Equal("hello new world\n", File.ReadAllText(Run.Persistent + "/data/a.txt"));
        Assert.Equal("added", File.ReadAllText(Run.Persistent + "/new.txt"));
        Assert.False(File.Exists(Run.Persistent + "/gone.txt"));
        Assert.Equal("3", File.ReadAllText(Run.Persistent + "/version"));
        Assert.Equal("3", CGameVersion.Version_Current);
    }

    [Fact]
    public void AFailedPatchInstallDoesNotEnterTheGame()
    {
        Run.Clean();
        Write(Run.Persistent + "/version", "2");
        Write(Run.Server + "/3.zip", "not a zip");
        string md5 = System.Convert.ToHexString(MD5.HashData(File.ReadAllBytes(Run.Server + "/3.zip"))).ToLowerInvariant();
        Write(Run.Server + "/local.apk.rev", "1.0.0");
        // 9 is the length of "not a zip" and the md5 is that of the served file, so the entry
        // matches and only the archive contents are bad.
        Write(Run.Server + "/version.txt", "base=\n2-3:3,9," + md5 + "\n");

        Run.Boot(Script);
        Run.Frames(1);
        UILabel info = GameObject.Find("StartView/label_info").GetComponent<UILabel>();
        Run.Until(() => info.text == GlobalLanguage.LAN_Double_Click_Update);
        Run.Frames(30);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void AnOldAppGetsTheMessageBoxAndARetryGoesOn()
    {
        Run.Clean();
        Write(Run.Persistent + "/version", "1");
        // A server revision of 2.0.0 against the 1.0.0 that lets the other tests through brings up
        // the old-app message.
        Write(Run.Server + "/local.apk.rev", "2.0.0");
        Write(Run.Server + "/version.txt", "base=\n0-1:1,10,x\n");

        Run.Boot(Script);
        Run.Until(() => MessageBox != null && MessageBox.activeSelf);
        Assert.Equal(GlobalLanguage.LAN_APK_OLD_ERROR, GameObject.Find("UI Root/ui_MessageBox(Clone)/info").GetComponent<UILabel>().text);
        Run.Frames(30);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);

        // Lowering the server revision before pressing btn lets the retry pass the gate and reach
        // init.
        Write(Run.Server + "/local.apk.rev", "1.0.0");
        Click("btn");
        Run.Until(() => Run.Logged("init ran"));
    }

    [Fact]
    public void AnUnreachableServerGivesTheMessageBox()
    {
        Run.Clean();
        GlobalConfigure.init_user_setting_data();
        // The user settings select a network whose update address the test expects to fail;
        // pressing btn retries and brings the box up again, still in scene 0.
        GlobalConfigure.set_value("USER_SETTINGS_INI", "[network_selections]\ndefault_settings=net\n[net]\nHTTP_ASSET_UPGRADE=http://127.0.0.1:9/\n");
        Run.Boot(Script);
        Run.Until(() => MessageBox != null && MessageBox.activeSelf);
        Click("btn");
        Run.Until(() => MessageBox != null && MessageBox.activeSelf);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void LuaInstallsAPartPackAndAnUnknownPartFails()
    {
        Run.Clean();
        Write(Run.Server + "/ui#panel.txt.patch", "panel");
        Write(Run.Server + "/ui_version.patch", "1");
        string zip = Zip("ui_1", "1\nA d ui\nA f ui/panel.txt\nA f ui_version\n", "ui#panel.txt.patch", "ui_version.patch");
        File.WriteAllText(Run.Server + "/local.apk.rev", "1.0.0");
        Write(Run.Server + "/version.txt", "base=\n1-2:2,10,x\nui=\n0-1:1," + zip + "\n");
        Write(Run.Persistent + "/version", "2");
        Run.Boot(Script);
        Run.Until(() => CLuaMain.getInstance().luaBase != null);

        Run.Lua(@"local v = CGameVersion.getInstance()
            v:start_install_partPackage('ui', function(ok) print('ui installed ' .. tostring(ok)) end, false)
            v:start_install_partPackage('nope', function(ok) print('nope installed ' .. tostring(ok)) end, false)");
        Run.Until(() => Run.Logged("ui installed"));
        Assert.True(Run.Logged("ui installed true"));
        // The pack 'nope' has no section in version.txt, and its callback still runs, with false.
        Assert.True(Run.Logged("nope installed false"));
        Assert.Equal("panel", File.ReadAllText(Run.Persistent + "/ui/panel.txt"));
        Assert.Equal(true, Run.Lua("return CGameVersion.getInstance():checkPartPackageExist('ui')")[0]);
        Assert.Equal("2", CGameVersion.Version_Current);
    }

    [Fact]
    public void TheLegacyCheckComparesTablesAndUpdatesOrGoesOn()
    {
        Run.Clean();
        Write(Run.Persistent + "/version", "1");
        Write(Run.Persistent + "/version.txt", "version=1.00\nold.txt=1\n");
        Write(Run.Persistent + "/old.txt", "old");
        Write(Run.Server + "/local.apk.rev", "2.0.0");
        Write(Run.Server + "/version/version.php", "1.01");
        Write(Run.Server + "/version/version.txt", "version=1.01\nmap.txt=2\n");
        // The local table lists old.txt at version 1.00, the server table lists map.txt, and
        // version.php gives the server version 1.01.
        Write(Run.Server + "/map.txt", "map");

        Run.Boot(Script);
        Run.Until(() => MessageBox != null && MessageBox.activeSelf);
        // one tap, held for a few frames, starts no check
        Player.Input("1 touch 0 640 360 began\n6 touch 0 640 360 ended");
        Run.Frames(20);
        Assert.True(GameObject.Find("Boot").GetComponent<CVersionManager>().label_info.gameObject.activeSelf);
        DoubleTap();
        Run.Until(() => Run.Logged("init ran"));
        Assert.Equal("map", File.ReadAllText(Run.Persistent + "/map.txt"));
        Assert.False(File.Exists(Run.Persistent + "/old.txt"));
        // After the update map.txt is fetched, old.txt, absent from the server table, is removed,
        // and the local table carries 1.01.
        Assert.Contains("version=1.01", File.ReadAllText(Run.Persistent + "/version.txt"));

        Run.Boot(Script);
        Run.Until(() => MessageBox != null && MessageBox.activeSelf);
        Write(Run.Server + "/version/version.php", "1.01");
        DoubleTap();
        Run.Until(() => Run.Logged("init ran"));
    }

    static void DoubleTap()
    {
        // Two began/ended pairs on frames 1 to 4 at one point make a double tap, unlike the held
        // single tap above.
        Player.Input("1 touch 0 640 360 began\n2 touch 0 640 360 ended\n3 touch 0 640 360 began\n4 touch 0 640 360 ended");
    }
}

/*
 * Runs the program under the frame loop against a local HTTP file server that serves the cdn
 * folder inside the test's data folder, covering form posts, in-game update group downloads,
 * resuming a broken download, and native calls made off the device. Each test starts the game with
 * MAIN_LUA, whose handlers append tagged entries to a Lua log table. Serve writes the files plus a
 * manifest listing their md5, size and version, and managers request that manifest. A group then
 * needs StartDownload and later DoNext before its files are fetched. The tests read the log back
 * through Call and wait on it with Pump.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Framework;
using Framework.Download;
using Framework.HotUpdate;
using Framework.InGameUpdate;
using LuaInterface;
using Servers;
using UnityEngine;
using Xunit;

/// <summary>
/// xUnit makes a new instance for each test, so each test gets its own data folder and server, and
/// Dispose stops that server.
/// </summary>
public class DownloadTests : IDisposable
{
    // Each handler is named after its event and gets a target table first, whose tag tells the
    // managers of a test apart (the event ids are shared by every manager).
    private const string MAIN_LUA = @"
        log = {}
        progress = {}
        function Main() end
        function Target(tag) return {tag = tag} end
        local function add(self, ...) log[#log + 1] = table.concat({self.tag, ...}, ' ') end
        function RequestDownloadManifestSuccess(self) add(self, 'RequestDownloadManifestSuccess') end
        function StartDownloadNotify(self, group, received, total) add(self, 'StartDownloadNotify', group, received, total) end
        function GroupDownloadProgress(self, received, total) progress[#progress + 1] = received .. '/' .. total end
        function GroupDownloadFail(self, url, errorCode) add(self, 'GroupDownloadFail', url, errorCode) end
        function GroupDownloadSuccess(self, group) add(self, 'GroupDownloadSuccess', group) end
        function OnNative(self, message) add(self, 'OnNative', message) end
        function Form() return {name = 'hero', level = 5} end
        function Log() return table.concat(log, '|') end
        function Progress() return table.concat(progress, '|') end";

    /// <summary>
    /// In the first download test a is 4 bytes and b is 8, which is where the group total of 12 in
    /// its StartDownloadNotify entry comes from.
    /// </summary>
    private static readonly string[] GROUP = { "ui/a.ab", "ui/b.ab" };

    /// <summary>
    /// The cdn folder under this folder is what the server serves, and Write also puts the game's
    /// own files here.
    /// </summary>
    private readonly string data = TestGame.Data();
    private readonly HttpFileServer server;
    private readonly string manifestUrl;
    private GameMain main;

    public DownloadTests()
    {
        Directory.CreateDirectory(Path.Combine(data, "cdn"));
        // The port passed in is 0, and every URL the tests build reads server.Port back instead.
        server = new HttpFileServer(0, Path.Combine(data, "cdn"));
        manifestUrl = "http://127.0.0.1:" + server.Port + "/manifest/app/ingameupdate.manifest";
    }

    public void Dispose()
    {
        server.Dispose();
    }

    /// <summary>
    /// Runs the start with MAIN_LUA, the scene holding NativeMgr and HttpConnnection.
    /// </summary>
    private void StartGame()
    {
        Write("Lua/Main.lua", MAIN_LUA);
        // This version, 1.0.0, is the one the download test later finds in the local cache version
        // data.
        Write("StreamingAssets/version", "{\"version\": \"1.0.0\"}");
        main = TestGame.Start(data);
        GameObject scene = new GameObject("Scene");
        scene.AddComponent<NativeMgr>();
        scene.AddComponent<HttpConnnection>();
        EngineLoop.RunFrame(1f / 30f);
    }

    /// <summary>
    /// A manager with the Lua handlers of the events, tagged.
    /// </summary>
    private InGameUpdateMgr Manager(string tag, params InGameUpdateEventType[] events)
    {
        InGameUpdateMgr mgr = new InGameUpdateMgr();
        foreach (InGameUpdateEventType type in events)
        {
            // The Lua handler is looked up by the enum member's name, so those names must match
            // MAIN_LUA's functions. The tag table is passed first, so each log entry starts with
            // the tag. Events that are not passed in get no listener.
            mgr.AddListener(type, main.luaState.GetFunction(type.ToString()), Target(tag));
        }
        return mgr;
    }

    private LuaTable Target(string tag)
    {
        return main.luaState.GetFunction("Target").Invoke<string, LuaTable>(tag);
    }

    private void Write(string path, string text)
    {
        path = Path.Combine(data, path);
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllText(path, text);
    }

    /// <summary>
    /// Serves the files (path, then text) under cdn/res/ and the manifest listing them.
    /// </summary>
    private void Serve(string version, params string[] files)
    {
        List<DownloadFileInfo> assets = new List<DownloadFileInfo>();
        for (int i = 0; i < files.Length; i += 2)
        {
            Write("cdn/res/" + files[i], files[i + 1]);
            // md5 and size come from the text itself, and for these ASCII texts size is the byte
            // count. For example, "aaaa" gives 4 and "bbbbbbbb" gives 8.
            assets.Add(new DownloadFileInfo { path = files[i], md5 = MD5Hash.Get(files[i + 1]), size = files[i + 1].Length, ver = version });
        }
        // Each call overwrites the manifest, so a file from an earlier Serve stays on disk but
        // goes unlisted. packageUrl makes downloads GET /res/<path>, which is what Gets counts.
        Write("cdn/manifest/app/ingameupdate.manifest", JsonUtility.ToJson(new DownloadManifestData
        {
            version = version,
            assets = assets.ToArray(),
            packageUrl = "http://127.0.0.1:" + server.Port + "/res/",
        }));
    }

    private string Call(string function)
    {
        // The int 0 is a dummy argument, because the Lua functions called here take none.
        return main.luaState.GetFunction(function).Invoke<int, string>(0);
    }

    /// <summary>
    /// Runs frames until the Lua log holds the entry.
    /// </summary>
    private void PumpUntilLogged(string entry)
    {
        // Entries must match whole, after splitting on '|', and a failure message shows the entire
        // log.
        Assert.True(Pump(() => Call("Log").Split('|').Contains(entry)), entry + " not in " + Call("Log"));
    }

    /// <summary>
    /// Runs frames, for 5 s at the most, until the condition holds.
    /// </summary>
    private static bool Pump(Func<bool> until)
    {
        // Each of the at most 2500 frames advances game time by 1/30 s and sleeps 2 ms, giving the
        // server and pending requests real time to answer.
        for (int i = 0; i < 2500 && !until(); i++)
        {
            EngineLoop.RunFrame(1f / 30f);
            Thread.Sleep(2);
        }
        // The condition is checked once more after the loop, so the result reflects the last frame
        // run.
        return until();
    }

    private int Gets(string path)
    {
        // This is a prefix match, so a range request such as "GET /res/ui/b.ab bytes=5-" also
        // counts toward ui/b.ab.
        return server.Requests.Count(r => r.StartsWith("GET /res/" + path));
    }

    private string Local(string path)
    {
        return File.ReadAllText(FileUtils.LocalResRootPath + path);
    }

    [Fact]
    public void FormPostsAnswerTheirCallbacks()
    {
        StartGame();
        Dictionary<string, string> answers = new Dictionary<string, string>();
        HttpConnCallback Answer(string label) => (ok, text) => answers[label] = ok + " " + text;
        string url = "http://127.0.0.1:" + server.Port + "/login";
        WWWForm form = new WWWForm();
        // WWWForm escapes with Uri.EscapeDataString, so the space is sent as %20, as the expected
        // answers show.
        form.AddField("name", "hero one");

        HttpConnnection.Instance.RequestWithForm(url, form, Answer("form"));
        HttpConnnection.Instance.RequestWithForm(url, form, "X-Token", "t", Answer("header"));
        HttpConnnection.Instance.RequestWithLuaTable(url, main.luaState.GetFunction("Form").Invoke<int, LuaTable>(0), Answer("table"));
        Assert.True(Pump(() => answers.Count == 3));

        Assert.Equal("True name=hero%20one", answers["form"]);
        Assert.Equal("True name=hero%20one", answers["header"]);
        // Substring(5) drops "True ", and the fields are sorted because the Lua table's field
        // order is not fixed.
        string[] fields = answers["table"].Substring(5).Split('&');
        Assert.StartsWith("True ", answers["table"]);
        Assert.Equal(new[] { "level=5", "name=hero" }, fields.OrderBy(f => f).ToArray());
    }

    [Fact]
    public void APostWithNoAnswerInTimeFails()
    {
        // This listener is started but never reads or answers, so the 0.2 s timeout given to the
        // post is what ends it.
        TcpListener silent = new TcpListener(IPAddress.Loopback, 0);
        silent.Start();
        try
        {
            StartGame();
            string answer = null;
            HttpConnnection.Instance.RequestWithForm("http://127.0.0.1:" + ((IPEndPoint)silent.LocalEndpoint).Port + "/slow",
                new WWWForm(), (ok, text) => answer = ok + " " + text, 0.2f);
            Assert.True(Pump(() => answer != null));
            Assert.Equal("False Request aborted", answer);
        }
        finally
        {
            // The listener is stopped in finally, so it is closed even when an assertion fails.
            silent.Stop();
        }
    }

    [Fact]
    public void AGroupDownloadsIntoTheLocalRootAndAnUpdatedFileIsFetchedAgain()
    {
        StartGame();
        InGameUpdateMgr mgr = Manager("m", InGameUpdateEventType.RequestDownloadManifestSuccess, InGameUpdateEventType.StartDownloadNotify,
            InGameUpdateEventType.GroupDownloadProgress, InGameUpdateEventType.GroupDownloadSuccess);
        Serve("1", "ui/a.ab", "aaaa", "ui/b.ab", "bbbbbbbb", "ui/c.ab", "cc");
        // c.ab is served but is not in GROUP. It is fetched later as group h.
        mgr.RequestDownloadManifest("127.0.0.1:" + server.Port, "app", 1, "c");
        PumpUntilLogged("m RequestDownloadManifestSuccess");
        // Before any StartDownload, the group counts as never downloaded even though the manifest
        // lists its files.
        Assert.Equal(AssetsDownloadState.DidNotDownloaded, mgr.GetAssetsDownloadState("g", GROUP));

        Assert.True(mgr.StartDownload("g", GROUP));
        Assert.Equal(AssetsDownloadState.Downloading, mgr.GetAssetsDownloadState("g", GROUP));
        // The entry reads 0 bytes received of 12, the sum of a and b. The group then waits for
        // DoNext before fetching anything.
        PumpUntilLogged("m StartDownloadNotify g 0 12");
        // A group started while g waits for DoNext goes after it.
        Assert.True(mgr.StartDownload("h", new[] { "ui/c.ab" }));
        mgr.DoNext();
        PumpUntilLogged("m GroupDownloadSuccess g");
        // Every progress entry is measured against g's total of 12.
        Assert.All(Call("Progress").Split('|'), p => Assert.EndsWith("/12", p));
        PumpUntilLogged("m StartDownloadNotify h 0 2");
        mgr.DoNext();
        PumpUntilLogged("m GroupDownloadSuccess h");
        Assert.Equal("cc", Local("ui/c.ab"));
        Assert.Equal(AssetsDownloadState.Latest, mgr.GetAssetsDownloadState("g", GROUP));
        Assert.Equal("bbbbbbbb", Local("ui/b.ab"));
        // Once the group is done, the temporary download folder is gone.
        Assert.False(Directory.Exists(FileUtils.LocalTempResRootPath2));
        // The version data file is named by the md5 of "localcache_versiondata" and records the
        // game version from StreamingAssets, not the manifest version.
        LocalCacheVersionData versionData = JsonUtility.FromJson<LocalCacheVersionData>(Local(MD5Hash.Get("localcache_versiondata")));
        Assert.Equal("1.0.0", versionData.version);
        Assert.Subset(new HashSet<string>(versionData.fileNames), new HashSet<string>(GROUP));

        // A new version of b: only b is fetched, and the local manifest takes its md5.
        Serve("2", "ui/a.ab", "aaaa", "ui/b.ab", "BBBBBBBBBB");
        mgr.RequestDownloadManifest(manifestUrl);
        // Only b's md5 changed, which is enough to move the group to HasNewUpdate.
        Assert.True(Pump(() => mgr.GetAssetsDownloadState("g", GROUP) == AssetsDownloadState.HasNewUpdate));
        mgr.StartDownload("g", GROUP);
        // The total is now 10, since only the new b is fetched.
        PumpUntilLogged("m StartDownloadNotify g 0 10");
        mgr.DoNext();
        Assert.True(Pump(() => mgr.GetAssetsDownloadState("g", GROUP) == AssetsDownloadState.Latest));
        Assert.Equal("BBBBBBBBBB", Local("ui/b.ab"));
        DownloadManifestData local = JsonUtility.FromJson<DownloadManifestData>(Local(InGameUpdateDefs.kLocalDownloadManifestDataFile));
        Assert.Equal(MD5Hash.Get("BBBBBBBBBB"), local.Find("ui/b.ab").md5);
        // a is fetched once in all, and b once per version.
        Assert.Equal(new[] { 1, 2 }, new[] { Gets("ui/a.ab"), Gets("ui/b.ab") });

        // Nothing left to fetch: the group is reported done at once.
        mgr.StartDownload("g", GROUP);
        // The count of three includes the successes for version 1 and version 2.
        Assert.True(Pump(() => Call("Log").Split('|').Count(e => e == "m GroupDownloadSuccess g") == 3));
        Assert.Equal(AssetsDownloadState.Latest, mgr.GetAssetsDownloadState("g", GROUP));
    }

    [Fact]
    public void AMissingFileReachesTheLuaFailHandlerAndDoNextGoesOnWithTheRest()
    {
        StartGame();
        // No handlers for the start and progress events: they are skipped.
        InGameUpdateMgr mgr = Manager("m", InGameUpdateEventType.RequestDownloadManifestSuccess,
            InGameUpdateEventType.GroupDownloadFail, InGameUpdateEventType.GroupDownloadSuccess);
        Serve("1", "ui/a.ab", "aaaa", "ui/b.ab", "bbbb");
        // Deleting b leaves the manifest listing a file the server answers with 404.
        File.Delete(Path.Combine(data, "cdn/res/ui/b.ab"));
        mgr.RequestDownloadManifest(manifestUrl);
        PumpUntilLogged("m RequestDownloadManifestSuccess");
        mgr.StartDownload("g", GROUP);
        mgr.DoNext();
        PumpUntilLogged("m GroupDownloadFail http://127.0.0.1:" + server.Port + "/res/ui/b.ab 404");
        // A failed group stays Downloading, waiting for another DoNext.
        Assert.Equal(AssetsDownloadState.Downloading, mgr.GetAssetsDownloadState("g", GROUP));

        Write("cdn/res/ui/b.ab", "bbbb");
        mgr.DoNext();
        PumpUntilLogged("m GroupDownloadSuccess g");
        Assert.Equal(AssetsDownloadState.Latest, mgr.GetAssetsDownloadState("g", GROUP));
        // The retry fetches only b. a, already stored, is not requested again.
        Assert.Equal(new[] { 1, 2 }, new[] { Gets("ui/a.ab"), Gets("ui/b.ab") });
    }

    [Fact]
    public void AnInterruptedDownloadGoesOnFromItsBreakpointAfterARestart()
    {
        StartGame();
        InGameUpdateMgr first = Manager("first", InGameUpdateEventType.RequestDownloadManifestSuccess, InGameUpdateEventType.GroupDownloadFail);
        Serve("1", "ui/a.ab", "aaaa", "ui/b.ab", "0123456789");
        // The served b is cut to five bytes while the manifest lists ten, so first's download of b
        // ends short and Lua hears error code 0 rather than an HTTP status.
        Write("cdn/res/ui/b.ab", "01234");
        first.RequestDownloadManifest(manifestUrl);
        PumpUntilLogged("first RequestDownloadManifestSuccess");
        first.StartDownload("g", GROUP);
        first.DoNext();
        PumpUntilLogged("first GroupDownloadFail http://127.0.0.1:" + server.Port + "/res/ui/b.ab 0");

        // The next start of the game: a new manager finds a and half of b in the breakpoint file.
        Write("cdn/res/ui/b.ab", "0123456789");
        InGameUpdateMgr second = Manager("second", InGameUpdateEventType.RequestDownloadManifestSuccess,
            InGameUpdateEventType.StartDownloadNotify, InGameUpdateEventType.GroupDownloadSuccess);
        second.RequestDownloadManifest(manifestUrl);
        PumpUntilLogged("second RequestDownloadManifestSuccess");
        second.StartDownload("g", GROUP);
        // 9 of 14 is a's 4 bytes plus the 5 bytes of b already kept, out of 4 + 10.
        PumpUntilLogged("second StartDownloadNotify g 9 14");
        second.DoNext();
        PumpUntilLogged("second GroupDownloadSuccess g");
        Assert.Equal("0123456789", Local("ui/b.ab"));
        Assert.Equal("aaaa", Local("ui/a.ab"));
        // The second b request asks only for the bytes from offset 5 on.
        Assert.Equal(new[] { "GET /res/ui/a.ab", "GET /res/ui/b.ab", "GET /res/ui/b.ab bytes=5-" },
            server.Requests.Where(r => r.StartsWith("GET /res/")).ToArray());
    }

    [Fact]
    public void NativeCallsOffTheDeviceGiveTheirDefaultsAndNativeMessagesReachLua()
    {
        StartGame();
        NativeMgr native = NativeMgr.Instance;
        Assert.Equal("none", native.CallStaticStringDefault("a.B", "m", "{}", "none"));
        Assert.Equal(-2, native.CallStaticIntDefault("a.B", "m", "{}", -2));
        Assert.True(native.CallStaticBoolDefault("a.B", "m", "{}", true));
        Assert.Equal(-1L, native.CallStaticLongDefault("a.B", "m", "{}", -1L));
        Assert.Equal(0.5f, native.CallStaticFloatDefault("a.B", "m", "{}", 0.5f));
        // With no default given, the off-device call throws instead of returning a value.
        Assert.ThrowsAny<Exception>(() => native.CallStaticLong("a.B", "m", "{}"));

        // This message comes before any callback is set, so it reaches no Lua handler and the log
        // ends up holding only "hello".
        native.HandleNative("before any callback");
        native.SetCallback(main.luaState.GetFunction("OnNative"), Target("n"));
        native.HandleNative("hello");
        Assert.Equal("n OnNative hello", Call("Log"));
    }
}

/*
 * Exercises the resource layer on a test data directory: ResourceCache loading bundles and plain
 * files, the bundle manifest, dynamic images built on the cache, an image fetched over HTTP, and
 * map data with A* path finding. Bundle files here are JSON text written with Bundle, and PNGs are
 * only the header that Png builds. Each test either starts a whole game so Lua's Main drives the
 * loads, or calls Cache, which resets the engine and initialises the singleton cache for one load
 * mode. Either way, loads complete while Frames runs engine frames, so the asserts come after
 * enough frames.
 */
using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Framework;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ResourceTests
{
    /// <summary>
    /// Bundle files in this test data are JSON text: an object whose assets array holds the given
    /// asset objects.
    /// </summary>
    private static string Bundle(params string[] assets)
    {
        return "{\"assets\": [" + string.Join(",", assets) + "]}";
    }

    private static byte[] Png(int width, int height)
    {
        // Holds only the 8-byte PNG signature and the start of the IHDR chunk: length 13, type,
        // then width and height as 4-byte big-endian values at offsets 16 and 20.
        byte[] png = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A, 0, 0, 0, 13, 0x49, 0x48, 0x44, 0x52, 0, 0, 0, 0, 0, 0, 0, 0 };
        // Only the low two bytes of each size are set and the upper two stay zero, so sizes up to
        // 65535 come out right. For example, 48 gives the bytes 0 and 48.
        png[18] = (byte)(width >> 8); png[19] = (byte)width;
        png[22] = (byte)(height >> 8); png[23] = (byte)height;
        return png;
    }

    private static GameMain Start(string data)
    {
        GameMain main = TestGame.Start(data);
        // 30 frames at 0.05 s give Lua's Main and its chained loads time to finish before the test
        // reads the results.
        Frames(30);
        return main;
    }

    private static ResourceCache Cache(string data, int loadMode)
    {
        EngineLoop.Reset();
        EngineLoop.SetPaths(data);
        // The tests pass 1 for bundle loading and 0 for direct files, matching resLoadMode in the
        // ResourceLoadMode.txt files of the Lua tests.
        ResourceCache.Instance.Init(new GameObject("cache"), (ResourceLoadMode)loadMode);
        return ResourceCache.Instance;
    }

    internal static void Frames(int count)
    {
        TestGame.Frames(count, 0.05f);
    }

    [Fact]
    public void LuaLoadsBundlesWithTheirDependenciesThroughTheStart()
    {
        // ResourceLoadMode.txt turns on bundle mode for resources and Lua. The manifest in lmain
        // says lhero.prefab.ab depends on lskin.ab, and lnotes.txt sits beside the bundles as a
        // plain file.
        string data = TestGame.Data(
            "ResourceLoadMode.txt", "isLuaBundle=1;resLoadMode=1;",
            "StreamingAssets/lmain.ab", Bundle(@"{""name"": ""assetbundlemanifest"", ""type"": ""manifest"", ""bundles"": [
                {""name"": ""lhero.prefab.ab"", ""dependencies"": [""lskin.ab""]}, {""name"": ""lskin.ab""}, {""name"": ""lscripts.ab""}]}"),
            "StreamingAssets/lhero.prefab.ab", Bundle(@"{""name"": ""lhero.prefab"", ""type"": ""prefab""}"),
            "StreamingAssets/lskin.ab", Bundle(@"{""name"": ""skin/face.png"", ""type"": ""texture"", ""width"": 64, ""height"": 32}",
                @"{""name"": ""skin/note.txt"", ""type"": ""text"", ""text"": ""n""}"),
            "StreamingAssets/lscripts.ab", Bundle(@"{""name"": ""game/hello.lua"", ""type"": ""text"", ""text"": ""return 'hi from a bundle'""}"),
            "StreamingAssets/lnotes.txt", "plain text",
            "Lua/Main.lua", @"
                result = {}
                function Main()
                    local cache = Framework.ResourceCache.Instance
                    cache:LoadMainManifest('lmain', function(ok)
                        result.manifest = ok
                        cache:GetResource('lhero.prefab', function(res) result.hero = res end)
                        cache:GetResource('lscripts', function(res)
                            cache:AddLuaBundle('scripts', res.assetBundle)
                            result.script = require('game.hello')
                        end)
                        cache:GetResource('lnotes.txt', function(res) result.notes = res:GetText() end, nil, 2)
                        cache:GetResource('lnowhere', function(res) result.missing = res end)
                    end)
                end");
        // Main loads the manifest and, in its callback, asks for the hero, the script bundle, the
        // text file and a name with no file behind it.
        GameMain main = Start(data);

        // The hero holds one reference and the skin two. The hero's bundle bytes are already
        // unloaded while the skin's are kept. DestroyResource('lskin') still leaves the skin in
        // the cache, and Retain keeps the hero through DestroyUnusedResources. After Release, one
        // more pass destroys both. A failed load is not kept in the cache.
        main.luaState.DoString(@"
            local cache = Framework.ResourceCache.Instance
            local hero, skin = result.hero, cache:GetResourceNoLoadIfNotExists('lskin')
            assert(result.manifest == true and cache.resLoadMode == 1 and cache.isLuaBundle)
            assert(hero.IsSuccess and hero.ResPath == 'lhero.prefab' and tostring(hero:GetAsset()) == 'lhero (UnityEngine.GameObject)')
            assert(hero.RefCount == 1 and hero.bytesUnloaded and skin.RefCount == 2 and hero:GetDependencies()[0] == skin)
            assert(tostring(skin:GetAsset('face')) == 'face (UnityEngine.Texture2D)' and not skin.bytesUnloaded)
            assert(result.script == 'hi from a bundle' and result.notes == 'plain text')
            assert(not result.missing.IsSuccess and result.missing.ErrorText:find('lnowhere.ab', 1, true))
            assert(cache:GetResourceNoLoadIfNotExists('lnowhere') == nil)

            cache:DestroyResource('lskin')
            assert(cache:GetResourceNoLoadIfNotExists('lskin') == skin)
            hero:Retain()
            cache:DestroyUnusedResources()
            assert(cache:GetResourceNoLoadIfNotExists('lhero.prefab') == hero and not skin.IsDestroy)
            hero:Release()
            cache:DestroyUnusedResources()
            assert(hero.IsDestroy and skin.IsDestroy and cache:GetResourceNoLoadIfNotExists('lskin') == nil)
            assert(cache:GetResourceNoLoadIfNotExists('lmain').RefCount == 2)");
    }

    [Fact]
    public void LuaLoadsFilesInDirectModeThroughTheStart()
    {
        // Mode 0 reads files from StreamingAssets by their full names. 'none' names no manifest,
        // yet its callback reports true.
        string data = TestGame.Data(
            "ResourceLoadMode.txt", "isLuaBundle=0;resLoadMode=0;",
            "StreamingAssets/dtext.txt", "direct text",
            "StreamingAssets/dhero.prefab", "",
            "Lua/Main.lua", @"
                result = {}
                function Main()
                    local cache = Framework.ResourceCache.Instance
                    cache:LoadMainManifest('none', function(ok) result.manifest = ok end)
                    cache:GetResource('dtext.txt', function(res) result.text = res:GetText() end, nil, 2)
                    cache:GetResource('dicon.png', function(res) result.icon = res end, nil, 3)
                    cache:GetResource('dhero.prefab', function(res) result.hero = res end)
                    cache:GetResource('dnowhere.txt', function(res) result.missing = res end)
                end");
        // The icon needs raw bytes, so it is written after Data has created the directory.
        File.WriteAllBytes(Path.Combine(data, "StreamingAssets", "dicon.png"), Png(48, 20));
        GameMain main = Start(data);

        // The missing file is tried MAX_TRY_COUNT times before it fails. An empty .prefab file
        // still yields a GameObject named after the file.
        main.luaState.DoString(@"
            assert(result.manifest == true and result.text == 'direct text')
            assert(tostring(result.hero:GetAsset()) == 'dhero (UnityEngine.GameObject)' and result.hero.RefCount == 1)
            assert(not result.missing.IsSuccess and result.missing.TryLoadCount == result.missing.MAX_TRY_COUNT)
            assert(result.missing.ErrorText:find('dnowhere.txt] failed', 1, true))");
        Texture2D icon = (Texture2D)ResourceCache.Instance.GetResourceNoLoadIfNotExists("dicon.png").GetAsset();
        // The size comes from the header bytes that Png wrote.
        Assert.Equal(new[] { 48, 20 }, new[] { icon.width, icon.height });
    }

    [Fact]
    public void ManifestAnswersDependenciesCountsAndHashesAndTheCacheSettingsAreShared()
    {
        ResourceCache cache = Cache(TestGame.Data("StreamingAssets/mmain.ab", Bundle(@"{""name"": ""m"", ""type"": ""manifest"", ""bundles"": [
            {""name"": ""ma.ab"", ""hash"": ""00112233445566778899AABBCCDDEEFF"", ""dependencies"": [""mb.ab""]},
            {""name"": ""mx.ab"", ""dependencies"": [""mb.ab""]}, {""name"": ""mb.ab"", ""dependencies"": [""mc.ab""]}, {""name"": ""mc.ab""}]}")), 1);
        cache.LoadMainManifest("mmain");
        // The frames let the manifest load finish before AssetBundleDependency is queried.
        Frames(3);

        AssetBundleDependency dependency = AssetBundleDependency.Instance;
        // Names work with or without the .ab suffix and come back without it. GetAllDependencies
        // follows ma to mb and on to mc.
        Assert.Equal(new[] { "mb" }, dependency.GetDirectDependencies("ma"));
        Assert.Equal(new[] { "mb", "mc" }, dependency.GetAllDependencies("ma.ab"));
        Assert.Empty(dependency.GetDirectDependencies("mc"));
        // mb is referenced by ma and mx, mc by mb alone, and nothing references ma.
        Assert.Equal(new[] { 2, 1, 0 }, new[] { dependency.GetReferencedCount("mb"), dependency.GetReferencedCount("mc.ab"), dependency.GetReferencedCount("ma") });
        // The hash comes back in lower case.
        Assert.Equal("00112233445566778899aabbccddeeff", dependency.GetAssetBundleHash("ma.ab"));
        Hash128 hash;
        // mx has no hash in the manifest, yet the call returns true with a default Hash128.
        Assert.True(dependency.GetAssetBundleHash128("mx.ab", out hash));
        Assert.Equal("00000000000000000000000000000000", hash.ToString());

        // Hours are kept as seconds, so 2 hours reads back as 7200.
        cache.UnityCachingExpirationDelayInHours = 2;
        cache.UnityCachingMaximumStorageSpaceInMb = 2048;
        Assert.Equal(7200, cache.UnityCachingExpirationDelayInSecs);
        Assert.Equal(2048, cache.UnityCachingMaximumStorageSpaceInMb);
    }

    [Fact]
    public void GetAssetAsyncCallsBackForUnfinishedResourcesAndLoadsByName()
    {
        ResourceCache cache = Cache(TestGame.Data("StreamingAssets/amulti.ab", Bundle(@"{""name"": ""a/one.txt"", ""type"": ""text"", ""text"": ""1""}",
            @"{""name"": ""a/two.txt"", ""type"": ""text"", ""text"": ""2""}")), 1);
        // With no callback, GetResource starts the load and returns the still unfinished resource
        // at once.
        Resource res = cache.GetResource("amulti", (ResourceListener.CompleteHandler)null);
        int nulls = 0;
        for (int i = 0; i < 4; i++)
        {
            // Asked before the load has ended, each of the four requests gets null.
            cache.GetAssetAsync(res, asset => nulls += asset == null ? 1 : 0);
        }
        Frames(3);
        Assert.Equal(4, nulls);

        TextAsset two = null, first = null;
        // The asset name is matched without regard to case, and leaving the name out gives the
        // bundle's first asset.
        cache.GetAssetAsync(res, asset => two = (TextAsset)asset, "A/Two.txt");
        cache.GetAssetAsync(res, asset => first = (TextAsset)asset);
        Frames(3);
        Assert.Equal("2", two.text);
        Assert.Equal("1", first.text);

        // Run with no callback, as a Lua coroutine runs it, it ends without an error.
        IEnumerator run = res.GetAssetAsync();
        while (run.MoveNext())
        {
        }
    }

    [Fact]
    public void AFileThatIsNoBundleFailsAfterItsTries()
    {
        ResourceCache cache = Cache(TestGame.Data("StreamingAssets/broken.ab", "not a bundle"), 1);
        Resource done = null;
        // Text that is no bundle fails every try, and the callback still runs with the failed
        // resource.
        cache.GetResource("broken", res => done = res);
        Frames(3);

        Assert.False(done.IsSuccess);
        Assert.Contains("broken.ab] failed", done.ErrorText);
        Assert.Null(done.assetBundle);
        // The failed resource is not kept, and its GetAssetAsync enumerator ends at once.
        Assert.Null(cache.GetResourceNoLoadIfNotExists("broken"));
        Assert.False(done.GetAssetAsync().MoveNext());
    }

    [Fact]
    public void DynamicImagesShowABundledTextureAndReportItsSize()
    {
        string data = TestGame.Data("StreamingAssets/big.png.ab", Bundle(@"{""name"": ""big.png"", ""type"": ""texture"", ""width"": 256, ""height"": 128}"));
        Cache(data, 1);
        GameObject bgObject = new GameObject("bg"), iconObject = new GameObject("icon");
        ImageBigBG bg = ImageBigBG.Get(bgObject);
        ImageDynIcon icon = ImageDynIcon.Get(iconObject);
        string bgSize = null, iconSize = null;
        bg.SetWrapMode(TextureWrapMode.Clamp);
        bg.SetImage("big.png", (w, h) => bgSize = w + "x" + h);
        // The image stays disabled until its texture has loaded.
        Assert.False(bg.image.enabled);
        Frames(3);
        // The icon asks for the same url after the bg load has ended and gets the same sprite.
        icon.SetImage("big.png", (w, h) => iconSize = w + "x" + h);

        Assert.Equal("256x128", bgSize);
        Assert.Equal("256x128", iconSize);
        Assert.True(bg.image.enabled && icon.image.enabled);
        Assert.Same(bg.image.sprite, icon.image.sprite);
        Assert.Equal(TextureWrapMode.Clamp, bg.image.sprite.texture.wrapMode);
        Resource res = ResourceCache.Instance.GetResourceNoLoadIfNotExists("big.png");
        // Two references are held while both images show the sprite.
        Assert.Equal(2, res.RefCount);

        bg.ClearImage();
        DynImageCache.Instance.ReleaseAllUnused();
        // With the icon still showing the sprite, releasing unused images leaves the count at 2.
        // It drops to 1 only once both images are cleared.
        Assert.Equal(2, res.RefCount);
        icon.ClearImage();
        DynImageCache.Instance.ReleaseAllUnused();
        Assert.False(icon.image.enabled);
        Assert.Equal(1, res.RefCount);

        // A url whose load failed is asked for again when another image shows it.
        icon.SetImage("late.png");
        Frames(3);
        // The bundle appears only after the first request failed, and the bg's request then loads
        // it.
        File.WriteAllText(Path.Combine(data, "StreamingAssets", "late.png.ab"), Bundle(@"{""name"": ""late.png"", ""type"": ""texture"", ""width"": 16, ""height"": 8}"));
        bg.SetImage("late.png", (w, h) => bgSize = w + "x" + h);
        Frames(3);
        Assert.Equal("16x8", bgSize);
        Assert.True(bg.image.enabled);
    }

    /// <summary>
    /// Answers one GET on 127.0.0.1 with the body, then stops (after 10 s without a request too).
    /// </summary>
    private static string ServeOnce(byte[] body)
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        Task.Run(async () =>
        {
            try
            {
                // The 10 s token ends the wait for a request, and finally stops the listener
                // whether or not a request came.
                using (TcpClient client = await listener.AcceptTcpClientAsync(new CancellationTokenSource(10000).Token))
                {
                    NetworkStream stream = client.GetStream();
                    byte[] buffer = new byte[4096];
                    string request = "";
                    // Reads until the blank line that ends the request headers. The request itself
                    // is not checked.
                    while (!request.Contains("\r\n\r\n"))
                    {
                        request += Encoding.ASCII.GetString(buffer, 0, stream.Read(buffer, 0, buffer.Length));
                    }
                    // Content-Length and Connection: close tell the client where the body ends,
                    // and disposing the client closes the connection.
                    stream.Write(Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n"));
                    stream.Write(body);
                }
            }
            finally
            {
                listener.Stop();
            }
        });
        // The listener is already bound, so the port is known before any client connects. The path
        // in the url is never checked.
        return "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/icon.png";
    }

    [Fact]
    public void ImageWWWShowsAnHttpImageAndStopsRetryingOnceCleared()
    {
        EngineLoop.Reset();
        // The cache component is created before the image that loads through it.
        new GameObject("WWWImageCache").AddComponent<WWWImageCache>();
        ImageWWW image = ImageWWW.Get(new GameObject("photo"));
        bool loaded = false;
        image.SetImage(ServeOnce(Png(30, 40)), () => loaded = true);
        // Up to 200 frames with 5 ms sleeps give the server task time to answer.
        for (int i = 0; i < 200 && !loaded; i++)
        {
            Thread.Sleep(5);
            EngineLoop.RunFrame(0.05f);
        }
        Assert.True(loaded);
        Assert.Equal(40, image.image.sprite.texture.height);

        // A url that cannot load leaves a retry scheduled by Invoke as _DelayLoad. ClearImage
        // cancels the retry and removes the sprite.
        image.SetImage("file:///nowhere/photo.png");
        Frames(2);
        Assert.True(image.IsInvoking("_DelayLoad"));
        image.ClearImage();
        Assert.False(image.IsInvoking("_DelayLoad"));
        Assert.Null(image.image.sprite);
    }

    [Fact]
    public void MapDataLoadsAMapAndThePathFinderGoesAroundWalls()
    {
        // 7x5 open cells with a wall at x=3 from y=0 to y=3, and a closed pocket at (6,9).
        MapData source = new MapData { gridWidth = 0.5f, gridHeight = 0.25f };
        for (int x = 0; x < 7; x++)
        {
            for (int y = 0; y < 5; y++)
            {
                if (x != 3 || y == 4)
                {
                    source.SetWalkable(x, y);
                }
            }
        }
        // Row 9 lies beyond the 5 rows filled above, so (6,9) has no walkable neighbour.
        source.SetWalkable(6, 9);
        string data = TestGame.Data();
        Directory.CreateDirectory(Path.Combine(data, "StreamingAssets"));
        // Encode serialises the map into the bytes that Load reads back.
        File.WriteAllBytes(Path.Combine(data, "StreamingAssets", "map1.bytes"), source.Encode().Buff);
        Cache(data, 0);
        MapData map = new MapData();
        // Load completes through the direct-mode cache, hence the frames before any check.
        map.Load("map1.bytes", null, null);
        Frames(3);
        Assert.Equal(0.25f, map.gridHeight);
        Assert.True(map.IsWalkable(3, 4) && !map.IsWalkable(3, 3));

        AStarPathFinder finder = new AStarPathFinder();
        finder.SetMapData(map);
        AStarPathResult path = new AStarPathResult();
        // The wall leaves (3,4) as the only gap, so the path must pass it. It is the first point
        // listed, and the path ends at the goal.
        Assert.True(finder.Find(0, 0, 6, 0, path));
        Assert.StartsWith("(3,4) ", Points(path));
        Assert.EndsWith(" (6,0)", Points(path));

        path.Clear();
        // With the extra argument 2, the path ends at (6,2) instead of (6,0).
        Assert.True(finder.Find(0, 0, 6, 0, path, 2));
        Assert.EndsWith(" (6,2)", Points(path));

        path.Clear();
        // The goal (3,2) is a wall cell, yet Find succeeds and the path ends at (2,1).
        Assert.True(finder.Find(0, 0, 3, 2, path));
        Assert.EndsWith("(2,1)", Points(path));

        path.Clear();
        // The pocket cannot be reached, so Find fails and leaves the path empty.
        Assert.False(finder.Find(0, 0, 6, 9, path));
        Assert.Equal(0, path.Length);
    }

    private static string Points(AStarPathResult path)
    {
        // Formats each grid point as (x,y), joined by spaces, so the asserts can check both ends
        // of a route.
        string[] points = new string[path.Length];
        for (int i = 0; i < path.Length; i++)
        {
            points[i] = "(" + path.GetPathPoint(i).gridX + "," + path.GetPathPoint(i).gridY + ")";
        }
        return string.Join(" ", points);
    }
}

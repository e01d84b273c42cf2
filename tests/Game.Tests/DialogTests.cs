/*
 * Drives the quit dialog, its ad promotions and small link widgets through scripted scenes built
 * with the SceneTest helpers, with keys, taps and frame steps sent through EngineHost. For the
 * promotion tests, Server writes an XML game list and a PNG made by Png into a temp folder.
 * LoadAdsInApp_ZoneB or LoadAdsInApp reads that list, and Until polls frames until the static
 * AppInAppGetter lists are filled. Dialog then builds a DialogQuit from ten named parts. Shown
 * reports which parts are active, so each layout is checked as a list of names. EngineHost records
 * opened URLs, quits and logged errors for the assertions.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class DialogTests : SceneTest
{
    /// <summary>
    /// Polls the condition for up to 10 seconds of wall time, advancing one frame and sleeping 5 ms
    /// per turn, then asserts it once more so that a timeout fails the test.
    /// </summary>
    static void Until(Func<bool> done)
    {
        var clock = Stopwatch.StartNew();
        while (!done() && clock.ElapsedMilliseconds < 10000) { Step(); Thread.Sleep(5); }
        Assert.True(done());
    }

    static void Escape()
    {
        // Sends one Escape press and then runs a frame, so any handler that reacts to the key has
        // finished before the caller asserts.
        EngineHost.Key(KeyCode.Escape);
        Step();
    }

    static GameObject Connection(bool connected)
    {
        // Creates the LoadAdsApp object with a disabled TestConnect whose Connected value is set
        // by hand.
        GameObject ads = Obj("LoadAdsApp");
        Add<TestConnect>(ads, t => { t.Connected = connected; t.enabled = false; });
        return ads;
    }

    /// <summary>A promotion server's answer in files: the XML, and a PNG of 2 x 2 tiles (red, green / blue, white).</summary>
    static string Server(string ids = "a,b,c,d", string image = "tiles.png")
    {
        // The XML's image element names the file given in image, so passing a name other than
        // tiles.png points at a file that was never written.
        string dir = Directory.CreateTempSubdirectory().FullName, png = Path.Combine(dir, "tiles.png"), xml = Path.Combine(dir, "apps.xml");
        // PNG rows run top to bottom, so rows y < 2 form the top band: red then green, with blue
        // then white below.
        File.WriteAllBytes(png, Png(4, 4, (x, y) => y < 2 ? (x < 2 ? 0xFF0000FF : 0x00FF00FF) : (x < 2 ? 0x0000FFFF : 0xFFFFFFFF)));
        // The ids are written as one comma-separated text, such as "a,b,c,d".
        File.WriteAllText(xml, $"<?xml version=\"1.0\"?><apps><ids>{ids}</ids><image>{new Uri(Path.Combine(dir, image))}</image></apps>");
        // Returns the file URI of the XML, which the loaders take as their LinkServer.
        return new Uri(xml).ToString();
    }

    static byte[] Png(int w, int h, Func<int, int, uint> rgba)
    {
        // Raw scanlines: each row is one filter byte (0, no filter) followed by w RGBA pixels of
        // four bytes each.
        var raw = new MemoryStream();
        for (int y = 0; y < h; y++)
        {
            raw.WriteByte(0);
            // Reversing BitConverter's bytes on a little-endian host gives big-endian order, so
            // 0xFF0000FF is written as R=FF, G=00, B=00, A=FF.
            for (int x = 0; x < w; x++) raw.Write(BitConverter.GetBytes(rgba(x, y)).Reverse().ToArray());
        }
        var packed = new MemoryStream();
        // leaveOpen is true, so disposing the zlib stream flushes the compressed data into packed
        // and leaves packed readable.
        using (var z = new ZLibStream(packed, CompressionLevel.Optimal, true)) z.Write(raw.ToArray());
        var png = new MemoryStream();
        // The fixed PNG file signature, which has to come before the first chunk.
        png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
        void Chunk(string type, byte[] data)
        {
            byte[] body = Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
            uint crc = 0xFFFFFFFF;
            // Bitwise CRC-32 over chunk type plus data, as PNG requires; the mask -(crc & 1)
            // applies the polynomial only when the low bit is set.
            foreach (byte b in body) { crc ^= b; for (int k = 0; k < 8; k++) crc = (crc >> 1) ^ (0xEDB88320 & (uint)-(int)(crc & 1)); }
            // Chunk length counts the data only, big-endian, while the CRC covers the type too and
            // is written inverted.
            png.Write(BitConverter.GetBytes(data.Length).Reverse().ToArray());
            png.Write(body);
            png.Write(BitConverter.GetBytes(~crc).Reverse().ToArray());
        }
        // IHDR: width and height big-endian, then bit depth 8, colour type 6 (RGBA), and
        // compression, filter and interlace all 0.
        Chunk("IHDR", BitConverter.GetBytes(w).Reverse().Concat(BitConverter.GetBytes(h).Reverse()).Concat(new byte[] { 8, 6, 0, 0, 0 }).ToArray());
        Chunk("IDAT", packed.ToArray());
        Chunk("IEND", new byte[0]);
        return png.ToArray();
    }

    /// <summary>
    /// Set by Dialog and read by the tests and Shown.
    /// </summary>
    GameObject dialog, cam;
    GameObject[] parts;

    void Dialog(bool banner)
    {
        dialog = Obj("DialogQuit");
        cam = Obj("CamLanscape");
        // Parts are placed at x = index - 5 with a collider, so rateButt is at -5, no1 at -1, yes1
        // at 1 and img1 at 3; the taps in the tests depend on these positions.
        parts = "rateButt bg1 bg2 frames no1 no2 yes1 yes2 img1 img2".Split(' ').Select((n, i) => Obj(n, i - 5, 0, dialog.transform, 1)).ToArray();
        Add<AppInAppAdsZoneB>(parts[8]);
        Add<AppInAppAdsZoneB>(parts[9]);
        var d = Add<DialogQuit>(dialog);
        // Binds each public GameObject field of DialogQuit to the part with the same name; First
        // throws if a field has no matching part.
        foreach (var f in typeof(DialogQuit).GetFields().Where(f => f.FieldType == typeof(GameObject)))
            f.SetValue(d, parts.First(p => p.name == f.Name));
        // Only no1, yes1 and rateButt get button handlers, each sending its message to the dialog.
        Add<PressButtonInDialogQuit>(parts[4], p => { p.mess = "ContinueGame"; p.OJReceive = dialog; });
        Add<PressButtonInDialogQuit>(parts[6], p => { p.mess = "QuitGame"; p.OJReceive = dialog; });
        Add<PressButtonInDialogQuit>(parts[0], p => { p.mess = "MoreGame"; p.OJReceive = dialog; });
        Add<FullScreen>(cam, f => { f.DialogQuit = dialog; f.EnableBanner = banner; });
        Play(cam);
    }

    /// <summary>
    /// Names of the active parts in creation order, which is the order the expected arrays use.
    /// </summary>
    string[] Shown() => parts.Where(p => p.activeSelf).Select(p => p.name).ToArray();

    [Fact]
    public void BackKeyClosesPopupsFirstThenTogglesTheQuitDialog()
    {
        GameObject raycaster = Obj("canvas"), terms2 = Obj("TermOfUse2"), terms1 = Obj("TermOfUse1"), xml = Obj("xmlTems"), quit = Obj("quit");
        var gr = Add<UnityEngine.UI.GraphicRaycaster>(raycaster);
        Add<TermOfUse>(terms2);
        Add<TermOfUse>(terms1);
        Add<FullScreen>(Camera.main.gameObject, f => { f.DialogQuit = quit; f.EnableBanner = true; });
        Play(raycaster, terms2, terms1, xml);
        Step();
        // Starting the canvas along with the popups sets its raycaster to block on all object
        // types.
        Assert.Equal(UnityEngine.UI.GraphicRaycaster.BlockingObjects.All, gr.blockingObjects);
        Assert.True(MyAdsManager.BannerShown);
        // Each Escape closes one popup, in the order terms2, terms1, xml, and none of these
        // presses opens the quit dialog.
        foreach (GameObject closed in new[] { terms2, terms1, xml })
        {
            Escape();
            Assert.False(closed.activeSelf);
            Assert.False(quit.activeSelf);
        }
        // With no popups left, Escape opens the dialog, pausing audio and time and hiding the
        // banner; the next Escape undoes all three.
        Escape();
        Assert.True(quit.activeSelf);
        Assert.True(AudioListener.pause);
        Assert.Equal(0, Time.timeScale);
        Assert.False(MyAdsManager.BannerShown);
        Escape();
        Assert.False(quit.activeSelf);
        Assert.False(AudioListener.pause);
        Assert.Equal(1, Time.timeScale);
        Assert.True(MyAdsManager.BannerShown);
    }

    [Fact]
    public void ConnectedQuitDialogPromotesTheStudiosGames()
    {
        GameObject ads = Connection(true);
        Add<LoadAdsInApp_ZoneB>(ads, l => l.LinkServer = Server());
        Play(ads);
        // The last slot is checked as well as the count, because the length can be set before all
        // entries are filled.
        Until(() => AppInAppGetter.LengthZoneB == 4 && AppInAppGetter.games_zoneB[3] != null);
        // Expected (link, texture x, texture y, red, green) per game. Texture y counts from the
        // bottom, so the PNG's top-left red tile is at (0, 2), green at (2, 2), blue at (0, 0) and
        // white at (2, 0).
        var tiles = new[] { ("a", 0, 2, 1, 0), ("b", 2, 2, 0, 1), ("c", 0, 0, 0, 0), ("d", 2, 0, 1, 1) };
        for (int i = 0; i < 4; i++)
        {
            GameInit game = AppInAppGetter.games_zoneB[i];
            Rect r = game.GetImage().textureRect;
            Color c = game.GetImage().texture.GetPixel((int)r.x, (int)r.y);
            Assert.Equal(tiles[i], (game.GetLink(), (int)r.x, (int)r.y, (int)c.r, (int)c.g));
        }

        Dialog(true);
        Escape();
        // Connected layout: the first set of background, no and yes parts, plus the frame, the
        // rate button and both promotion images.
        Assert.Equal("rateButt bg1 frames no1 yes1 img1 img2".Split(' '), Shown());
        string id = parts[8].GetComponent<AppInAppAdsZoneB>().linkConnect;
        Assert.Contains(id, "abcd");
        // The image part must show the sprite and link of one loaded game.
        Assert.Contains(AppInAppGetter.games_zoneB, g => g.GetLink() == id && g.GetImage() == parts[8].GetComponent<SpriteRenderer>().sprite);
        // Tapping img1 at x 3 opens that game's page; tapping rateButt at x -5 opens the fixed
        // package page.
        Tap(3, 0);
        Tap(-5, 0);
        Assert.Equal(new[] { "market://details?id=" + id, "market://details?id=com.example.BabyKitchenTime" }, EngineHost.OpenedUrls);
        // Tapping no1 closes the dialog and restores time, audio and the banner.
        Tap(-1, 0);
        Assert.False(dialog.activeSelf);
        Assert.Equal(1, Time.timeScale);
        Assert.False(AudioListener.pause);
        Assert.True(MyAdsManager.BannerShown);
        Escape();
        // Tapping yes1 quits, and time scale is back at 1 when the quit happens.
        Tap(1, 0);
        Assert.True(EngineHost.Quitted);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void OfflineOrGamelessQuitDialogFallsBackAndTheExitAddonPauses()
    {
        GameObject ads = Connection(false);
        Play(ads);
        Dialog(false);
        Escape();
        // When offline, only the second set of background, no and yes parts is shown, with no
        // images.
        Assert.Equal("bg2 no2 yes2".Split(' '), Shown());
        Escape();
        Assert.False(MyAdsManager.BannerShown);

        // A connection with zero loaded games still uses the fallback layout, but both image parts
        // are active.
        AppInAppGetter.SetLengthGameZoneB(0);
        ads.GetComponent<TestConnect>().Connected = true;
        Escape();
        Assert.Equal("bg2 no2 yes2 img1 img2".Split(' '), Shown());

        GameObject addon = Obj("addon"), banner = Obj("banner");
        Add<BannerControl>(banner);
        Add<DialogExitAddon>(addon);
        // Starting the exit addon pauses audio and time; Escape destroys it and resumes both.
        Play(banner, addon);
        Step();
        Assert.True(AudioListener.pause);
        Assert.Equal(0, Time.timeScale);
        Escape();
        Step();
        Assert.True(addon == null);
        Assert.False(AudioListener.pause);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void QuitDialogFallsBackWhenThePictureFailsAndHasFewGames()
    {
        GameObject ads = Connection(true);
        // Only two ids, and an image path that does not exist, so the sprites cannot load.
        Add<LoadAdsInApp_ZoneB>(ads, l => l.LinkServer = Server("a,b", "none.png"));
        Play(ads);
        Until(() => AppInAppGetter.LengthZoneB == 2 && AppInAppGetter.games_zoneB[0] != null);
        Dialog(true);
        // Ten open and close cycles before the last open check that repeated toggles keep the
        // fallback layout and log no errors.
        for (int i = 0; i < 10; i++) { Escape(); Escape(); }
        Escape();
        Assert.Equal("bg2 no2 yes2 img1 img2".Split(' '), Shown());
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void QuitAndCloseButtons()
    {
        // Buttons sit at (-3,0), (3,0), (0,3) and (0,-3), and cont is a child of popup, so each
        // tap below hits exactly one of them.
        GameObject quit = Obj("quit", -3, 0, box: 1), exit = Obj("exit", 3, 0, box: 1), closer = Obj("closer", 0, 3, box: 1), popup = Obj("popup"), cont = Obj("cont", 0, -3, box: 1, parent: popup.transform);
        Add<QuitButton>(quit);
        Add<ExitClick>(exit);
        Add<ExitOnClick>(closer, e => e.thing2Del = exit);
        Add<CoutineButton>(cont);
        Play(quit, exit, closer, popup);
        // Tapping cont destroys popup, and tapping closer destroys exit; after a frame both
        // compare equal to null.
        Tap(0, -3);
        Tap(0, 3);
        Step();
        Assert.True(popup == null && exit == null);
        Assert.False(EngineHost.Quitted);
        // Only the quit button at (-3,0) ends the game.
        Tap(-3, 0);
        Assert.True(EngineHost.Quitted);
    }

    [Fact]
    public void ConnectionCheckAsksAgainAndFollowsTheAnswer()
    {
        GameObject ads = Obj("LoadAdsApp");
        var test = Add<TestConnect>(ads, t => t.Connected = true);
        Play(ads);
        // Without the local proxy, the running check first has to report no connection.
        Until(() => !test.Connected);

        // Port 0 lets the OS choose a free loopback port, which is read back for http_proxy.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int asked = 0;
        Task.Run(async () =>
        {
            while (true)
            {
                using TcpClient client = await listener.AcceptTcpClientAsync();
                NetworkStream s = client.GetStream();
                var buffer = new byte[4096];
                string request = "";
                while (!request.Contains("\r\n\r\n")) request += Encoding.ASCII.GetString(buffer, 0, await s.ReadAsync(buffer));
                if (request.Contains("google.com")) Interlocked.Increment(ref asked);
                // Content-Length 2 matches the "ok" body, and Connection: close makes every check
                // open a new connection.
                await s.WriteAsync(Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 2\r\nConnection: close\r\n\r\nok"));
            }
        });
        // The connection check reaches the local listener only if its HTTP client honours
        // http_proxy.
        Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
        try
        {
            Until(() => test.Connected);
            int first = asked;
            // After 1.6 s of game time the counter must rise above its earlier value, which shows
            // the check runs again instead of once.
            Step(1.6f);
            Until(() => asked > first);
        }
        finally
        {
            // Restores the process-wide environment variable and stops the listener, even if a
            // wait fails.
            Environment.SetEnvironmentVariable("http_proxy", null);
            listener.Stop();
        }
    }

    [Fact]
    public void MenuPromotionCyclesTheTilesWhileConnected()
    {
        GameObject ads = Connection(true), first = Obj("first", -3, 0, box: 1), bg = Obj("bg"), end = Obj("end", 3, 0, box: 1);
        AppInAppGetter.SetLengthGameZoneACEnd(0);
        Add<LoadAdsInApp>(ads, l => l.LinkServer = Server());
        Add<AppInAppAds>(first, a => { a.isFirst = true; a.renderBG = bg.GetComponent<SpriteRenderer>(); });
        Add<AppInAppAds>(end, a => a.renderBG = bg.GetComponent<SpriteRenderer>());
        Play(ads, bg, first, end);
        // Waits until both the first-zone game and the first end-zone game have images.
        Until(() => AppInAppGetter.GetGame_ZoneAC()?.GetImage() != null && AppInAppGetter.games_zoneACEnd?[0]?.GetImage() != null);
        Step(1);
        var shown = new[] { first, end }.Select(o => (o.GetComponent<AppInAppAds>().linkConnect, o.GetComponent<SpriteRenderer>().sprite.textureRect.x, o.GetComponent<SpriteRenderer>().sprite.textureRect.y)).ToArray();
        // After one second both objects show game c; the first one uses texture origin (0,0),
        // which is the blue tile.
        Assert.Equal(("c", 0f, 0f), shown[0]);
        Assert.Equal("c", shown[1].linkConnect);
        // One more second moves the first object on to game d, and tapping it opens d's page.
        Step(1);
        Assert.Equal("d", first.GetComponent<AppInAppAds>().linkConnect);
        Assert.True(bg.GetComponent<SpriteRenderer>().enabled);
        Tap(-3, 0);
        Assert.Equal("market://details?id=d", EngineHost.OpenedUrls.Single());
        Assert.Empty(EngineHost.Errors);

        // Losing the connection clears the sprite and turns off the collider and the shared
        // background.
        ads.GetComponent<TestConnect>().Connected = false;
        Step();
        Assert.Null(first.GetComponent<SpriteRenderer>().sprite);
        Assert.False(first.GetComponent<Collider2D>().enabled);
        Assert.False(bg.GetComponent<SpriteRenderer>().enabled);
    }

    [Fact]
    public void LinksOpenTheShownPicturesPage()
    {
        GameObject more = Obj("more", -4, 0, box: 1), slides = Obj("slides", 0, 0, box: 1), slider = Obj("slider", 4, 0, box: 1), single = Obj("single");
        Add<OpenUrl>(more);
        // Five pictures p0 to p4 paired with URLs u0 to u4.
        Add<ImageSlides>(slides, s => { s.pics = Enumerable.Range(0, 5).Select(i => Sprite("p" + i)).ToArray(); s.url = Enumerable.Range(0, 5).Select(i => "u" + i).ToArray(); });
        Add<SliderScripts>(slider, s => { s.img = new[] { Sprite("s0"), Sprite("s1") }; s.link = new[] { "l0", "l1" }; });
        // single gets one image and no links, and keeps showing it after Escape.
        Add<SliderScripts>(single, s => s.img = new[] { Sprite("s2") });
        Play(more, slides, slider, single);
        Step();
        Assert.Equal("s1", slider.GetComponent<SpriteRenderer>().sprite.name);
        string before = slides.GetComponent<SpriteRenderer>().sprite.name;
        // Escape moves the slideshow to another picture and moves the two-image slider from s1
        // back to s0.
        Escape();
        string after = slides.GetComponent<SpriteRenderer>().sprite.name;
        Assert.NotEqual(before, after);
        Assert.Equal("s0", slider.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("s2", single.GetComponent<SpriteRenderer>().sprite.name);
        Tap(-4, 0);
        Tap(0, 0);
        Tap(4, 0);
        // The slideshow opens the URL whose digit matches the picture shown; after[1] is that
        // digit, so "p3" gives "u3".
        Assert.Equal(new[] { GameManager.myURL, "u" + after[1], "l0" }, EngineHost.OpenedUrls);
    }
}

// The shop, recommended apps and ads through the example program, and paid purchases in this process.
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Belravio;
using UnityEngine;
using Xunit;

public class ServiceJobTests
{
    /// <summary>
    /// Opens stage 1-1 on a file with no hint items, where Hint opens the shop.
    /// </summary>
    const string OpenShop = "swipe 1;click Level 1;click 1;click Hint;screen";

    [Fact]
    public void ShopShowsHintPacksFromItemMasterAndBuysUnpaid()
    {
        // ×12 starts a purchase that the child answers as unpaid, so the count stays 0. Cancel
        // closes the shop and returns to the game.
        string output = Host.Run(Host.NewPrefs(), OpenShop + ";click ×12;screen;click Cancel;screen");
        // The output is cut at the Hint click so that nothing printed before the shop can match.
        string shop = output.Substring(output.IndexOf("> click Hint", StringComparison.Ordinal));
        Assert.Contains("Shop\nHints\n0\n[button] ×5 · ¥120 (pressable)\n[button] ×12 · ¥240 (pressable)\n[button] ×30 · ¥480 (pressable)", shop);
        Assert.Contains("[store] purchase Hint12 unpaid", output);
        string afterBuy = output.Substring(output.IndexOf("> click ×12", StringComparison.Ordinal));
        Assert.Contains("Hints\n0\n", afterBuy);
        Assert.DoesNotContain("Restore", shop);
        string closed = Host.LastScreen(output);
        Assert.DoesNotContain("Shop", closed);
        Assert.Contains("[button] Menu (pressable)", closed);
    }

    [Fact]
    public void RecommendedAppsListsFetchedAppsAndOpensStorePage()
    {
        // Port 0 asks the system for a free port. The probe is stopped so that HttpListener can
        // take that port for the base URL.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        string baseUrl = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
        probe.Stop();
        using var listener = new HttpListener();
        listener.Prefixes.Add(baseUrl);
        listener.Start();
        byte[] json = Encoding.UTF8.GetBytes("{\"app_info\":[{\"id\":\"a1\",\"title\":\"Block Tap\",\"sub_title\":{\"jp\":\"積み木\",\"en\":\"Blocks\"},"
            + "\"icon_url\":{\"ios\":\"https://img.example/i.png\",\"android\":\"https://img.example/a.png\"},"
            + "\"store_url\":{\"ios\":\"https://store.example/ios/a1\",\"android\":\"https://store.example/android/a1\"}}]}");
        byte[] png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNk+M9QDwADhgGAWjR9awAAAABJRU5ErkJggg==");
        var server = new Thread(() =>
        {
            try
            {
                while (true)
                {
                    var context = listener.GetContext();
                    string path = context.Request.Url.AbsolutePath;
                    // Serves the app list and the icon image; any other path gets 404 with an
                    // empty body.
                    byte[] body = path == "/recommend_apps/recommend-apps.json" ? json : path == "/a.png" ? png : null;
                    context.Response.StatusCode = body == null ? 404 : 200;
                    context.Response.OutputStream.Write(body ?? new byte[0]);
                    context.Response.Close();
                }
            }
            catch (Exception)
            {
                // The listener stopped.
            }
        });
        server.Start();
        try
        {
            // The base URL reaches the child as FILL_WEB_BASE_URL. With ja_JP.UTF-8 the jp
            // subtitle is shown, and the link opened is the android store URL.
            string output = Host.Run(Host.NewPrefs(), "click Recommend;wait 2;screen;click Block Tap;click Close;screen", "ja_JP.UTF-8", baseUrl);
            Assert.Contains("[scene] Recommend\nおすすめアプリ", output);
            Assert.Contains("[button] Block Tap · 積み木 (pressable) icon", output);
            Assert.Contains("> click Block Tap\n[url] https://store.example/android/a1", output);
            Assert.Contains("[scene] Main", Host.LastScreen(output));
        }
        finally
        {
            // Stopping the listener makes GetContext throw, which ends the server loop so that
            // Join returns.
            listener.Stop();
            server.Join();
        }
    }

    [Fact]
    public void AdsShowOnMenusResultsReturnTopAndLongResume()
    {
        // Stage 3 is a hint stage: its first clear shows the hint dialog, then the rectangle.
        string output = Host.Run(Host.NewPrefs(), "swipe 1;click Level 1;click 3;" + Host.Clear("Beginner", 1, 3)
            + ";wait 2;click OK;click Next;click Menu;click Top;pause;~sleep 31;resume", "ja_JP.UTF-8");
        // Host.Run handles ~sleep 31 itself: once the child has echoed pause, 31 real seconds pass
        // before resume is sent. That gap is what brings the Resume interstitial.
        Assert.StartsWith("[ad] banner Banner shown\n", output);
        Assert.Contains("[sound] se_clear\n[ad] banner Banner hidden", output);
        Assert.Contains("> click OK\n[sound] se_select\n[ad] banner Rectangle shown", output);
        Assert.Contains("[ad] banner Banner shown\n[ad] banner Rectangle hidden", output);
        Assert.Contains("> click Top\n[sound] se_select\n[ad] interstitial ReturnTop shown", output);
        Assert.Contains("> resume\n[ad] interstitial Resume shown", output);
    }

    [Fact]
    public void PaidStoreUnlocksModeAddsHintsAndRemovesAds()
    {
        // Feeds each command to the game in this process, in order, as the child would read it.
        static void Play(string commands)
        {
            foreach (string command in commands.Split(';'))
            {
                FillHost.Run(command);
            }
        }

        var output = new StringWriter();
        string prefs = Host.NewPrefs();
        InProcess.Run(prefs, () =>
        {
            // The output and the UI culture are process-wide. They are swapped for the run and
            // restored in finally, along with the paid answer and the video fill, so later tests
            // see them as before.
            TextWriter console = EngineHost.Output;
            CultureInfo culture = CultureInfo.CurrentUICulture;
            EngineHost.Output = output;
            CultureInfo.CurrentUICulture = new CultureInfo("en");
            try
            {
                FillHost.Boot();
                // From here on, purchases are answered as paid.
                StoreIAPModule.AnswerPaidForTest(true);
                Play("swipe 2;click Unlock now;screen;click OK;screen;swipe -1;" + OpenShop + ";click ×5;screen;click OK;"
                    + "click RemoveAds;screen;click OK;click Cancel");
                // No video in stock: the free hint gives its dialog.
                AdMobModule.Fill = false;
                Play("click Free Hint;click OK;screen;click OK");
                AdMobModule.Fill = true;
                // Video fill is back on, yet with ads removed, the clear, Next and Top still bring
                // no ad.
                Play(Host.Clear("Beginner", 1, 1) + ";click Next;click Menu;click Top");
            }
            finally
            {
                StoreIAPModule.AnswerPaidForTest(false);
                AdMobModule.Fill = true;
                EngineHost.Output = console;
                CultureInfo.CurrentUICulture = culture;
            }
        });
        string text = output.ToString();
        string[] screens = text.Split("> screen");
        // screens[0] holds the unlock purchase made before the first screen, and screens[3] holds
        // the ×5 purchase made from the shop.
        Assert.Contains("[store] purchase UnlockExpert paid", screens[0]);
        Assert.Contains("Expert is unlocked!", screens[1]);
        Assert.DoesNotContain("Locked", screens[2]);
        Assert.Contains("[button] Level 1 · 0 / 100 (pressable)", screens[2]);
        Assert.Contains("[store] purchase Hint5 paid", screens[3]);
        Assert.Contains("Hints\n5\n", screens[4]);
        Assert.Contains("Hints: 0 → 5", screens[4]);
        // The RemoveAds purchase, in the same part as the hint result, hides the banner at once.
        Assert.Contains("[store] purchase RemoveAds paid\n[sound] se_select\n[ad] banner Banner hidden", screens[4]);
        Assert.DoesNotContain("Remove Ads", screens[5]);
        Assert.Contains("Ads have been removed.", screens[5]);
        Assert.Contains("No video available", screens[6]);
        Assert.Contains("> click Top", screens[6]);
        // After ads are removed, no ad line appears at all, not even from Top, which the test
        // above shows bringing a ReturnTop interstitial.
        Assert.DoesNotContain("[ad]", screens[5] + screens[6]);
        // What was bought is saved.
        ItemInfoObject saved = null;
        // Reads back from the file what the purchases saved.
        InProcess.Run(prefs, () => saved = PlayerPrefsSerializer.GetEncryptData<ItemInfoObject>("ItemInfoObject.Singleton"));
        Assert.True(saved.HasRemoveAdsItem && saved.HasAreaUnlockItem(fill.StageMode.Expert) && saved.HintItemCount == 5);
    }
}

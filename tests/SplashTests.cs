/*
 * Drives the splash reader OBMENOReadXML against nested XML configs, served from a loopback HTTP
 * listener or written as file URIs, and checks the parsed settings, downloaded images and when
 * MainMenu is asked for. AllInOne builds the outer file, whose rollercoaster linkto names the
 * per-game file that Game builds. Most tests call Splash and then ReadThenMainMenuAfterLoadTime,
 * and Engine.Clear between runs lets one test try several setups.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>The splash scene: a main camera and an object with OBMENOReadXML.</summary>
public class SplashTests : SceneTest
{
    /// <summary>
    /// Image bytes the tests serve and then expect back unchanged on the downloaded textures.
    /// </summary>
    static readonly byte[] Png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg==");
    /// <summary>
    /// Used wherever a download should fail, which sends the reader to its fallbacks.
    /// </summary>
    const string Refused = "http://127.0.0.1:1/gameconfigs.xml";
    readonly string folder = Directory.CreateTempSubdirectory().FullName;

    public override void Dispose()
    {
        base.Dispose();
        Directory.Delete(folder, true);
    }

    string Write(string file, string text)
    {
        File.WriteAllText(Path.Combine(folder, file), text);
        return new Uri(Path.Combine(folder, file)).AbsoluteUri;
    }

    static string AllInOne(string gameUrl)
    {
        return "<gameconfigs><rollercoaster linkto=\"" + gameUrl + "\" /></gameconfigs>";
    }

    static string Game(string st, string icon, string adImage, bool promo = true)
    {
        // Each popup gets left, right and third links, with and without the suffix 1; for example,
        // prefix menu gives leftlinkto menu-left and third1linkto menu-third1, and every icon
        // points at the same image.
        string popup(string prefix) => string.Concat(new[] { "left", "right", "third" }.Select(n =>
            $"{n}linkto=\"{prefix}-{n}\" {n}1linkto=\"{prefix}-{n}1\" {n}iconlinkto=\"{icon}\" {n}icon1linkto=\"{icon}\" "));
        // Passing promo false drops the Promo element; the fallback test uses this to show that
        // PromoCode then keeps PROMO2015.
        return $@"<gameconfigs>
  <g1 st=""{st}"" popupst=""p"" popupstLeft=""l"" popupstRight=""r"" />
  <publisher name=""Test+Publisher"" />
  <MoreGames url=""com.test.more"" need=""true"" />
  <promo ratingpop=""true"" />
  {(promo ? "<Promo code=\"SPRING\" />" : "")}
  <mg1 linkto=""mg1-link"" exitlinkto=""mg1-exit"" />
  <mg2 linkto=""mg2-link"" exitlinkto=""mg2-exit"" />
  <AdDelay seconds=""7"" />
  <menupopup {popup("menu")}/>
  <levelfailpopup {popup("fail")}/>
  <mpad img1=""{adImage}"" img2=""{adImage}"" linkto=""market-link"" />
</gameconfigs>";
    }

    /// <summary>Builds the splash scene, lets Start read the ad setup, then points its URLs here.</summary>
    static OBMENOReadXML Splash(string url, string backupUrl, NetworkReachability network = NetworkReachability.ReachableViaLocalAreaNetwork)
    {
        Make("Main Camera", tag: "MainCamera").AddComponent<Camera>().aspect = 2;
        OBMENOReadXML reader = Make("Splash").AddComponent<OBMENOReadXML>();
        // These statics outlive a test, so they are reset to false before the first frame.
        OBMENOReadXML.ratingpop = OBMENOReadXML.startbutton = "false";
        Frames(0.1f);
        AdIDs.XML_Url = url;
        AdIDs.Backup_XML_Url = backupUrl;
        AdIDs.NextLevelLoadTime = 1;
        // Reachability defaults to LAN; NotReachable makes the reader go straight to MainMenu
        // without reading anything.
        Application.internetReachability = network;
        return reader;
    }

    /// <summary>Runs until the settings are read, then checks MainMenu comes only after LevelLoadTime.</summary>
    static void ReadThenMainMenuAfterLoadTime(OBMENOReadXML reader)
    {
        // Waits up to two seconds of frames for the downloads; MenuPopup is set once the settings
        // are in.
        for (int i = 0; i < 20 && reader.MenuPopup == null; i++) Frames(0.1f);
        Assert.NotNull(reader.MenuPopup);
        AskedForAfter("MainMenu", AdIDs.NextLevelLoadTime);
    }

    [Fact]
    public void OnlineTheAllInOneFileLeadsToTheGamesSettings()
    {
        using Served served = new Served();
        served.Files["all.xml"] = AllInOne(served.Url + "game.xml");
        served.Files["game.xml"] = Game("0_a_b_0", served.Url + "icon.png", Refused);
        served.Files["icon.png"] = Png;
        OBMENOReadXML reader = Splash(served.Url + "all.xml", Refused);
        AdIDs.IsPortraitGame = true;

        ReadThenMainMenuAfterLoadTime(reader);
        Assert.Equal("Test+Publisher", reader.PublisherName);
        Assert.Equal("com.test.more", reader.MoreGamesPackageName);
        Assert.True(reader.NeedMoreGames);
        Assert.Equal("SPRING", reader.PromoCode);
        Assert.Equal(("true", "false"), (OBMENOReadXML.ratingpop, OBMENOReadXML.startbutton));
        Assert.Equal(("mg1-link", "mg1-exit"), (reader.MoreGamesURL, reader.ExitPageURL));
        Assert.Equal(7f, AdIDs.AdDelayTime);
        Assert.Equal(("menu-left", "menu-third1"), (reader.MenuPopup.LeftIconURL, reader.MenuPopup.ThirdIcon1URL));
        Assert.Equal("menu-right1", reader.LevelCompletePopup.RightIcon1URL);
        Assert.Equal("fail-left1", reader.LevelFailPopup.LeftIcon1URL);
        Assert.Equal(Png, reader.MenuPopup.ThirdIcon1Texture.bytes);
        Assert.Equal(Png, reader.LevelCompletePopup.LeftIconTexture.bytes);
        Assert.Equal(Png, reader.LevelFailPopup.RightIconTexture.bytes);
        Assert.Equal(Png, reader.LevelFailPopup.ThirdIcon1Texture.bytes);
    }

    [Fact]
    public void FallsBackToTheBackupUrlThenTheBundledFileAndOfflineGoesStraightOn()
    {
        // The nested Write calls create the inner file first so its URI can go into the outer one.
        // The primary URL fails here, so the backup file is read.
        string all = Write("all.xml", AllInOne(Write("game.xml", Game("0_a_b_0", Refused, Refused, promo: false))));
        OBMENOReadXML reader = Splash(Refused, all);
        ReadThenMainMenuAfterLoadTime(reader);
        Assert.Equal("Test+Publisher", reader.PublisherName);
        Assert.Equal("PROMO2015", reader.PromoCode);
        Assert.Equal("mg2-link", reader.MoreGamesURL);

        Engine.Clear();
        // With both URLs failing, the settings still load, with the publisher Coaster+Games, so
        // the reader fills its popups from a source other than the two URLs.
        reader = Splash(Refused, Refused);
        ReadThenMainMenuAfterLoadTime(reader);
        Assert.Equal("Coaster+Games", reader.PublisherName);

        Engine.Clear();
        // Offline, MainMenu is asked for within one frame and nothing is parsed.
        reader = Splash(Refused, Refused, NetworkReachability.NotReachable);
        Frames(0.1f);
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Frames(1);
        Assert.Null(reader.MenuPopup);
        Assert.DoesNotContain("Error", Log);
    }

    [Fact]
    public void CurrentIdInfoSwitchesTheMenuAdAndNoAdsButton()
    {
        OBMENOReadXML reader = Splash(Write("on.xml", AllInOne(Write("game-on.xml", Game("1_a_b_1", Refused, Refused)))), Refused);
        ReadThenMainMenuAfterLoadTime(reader);
        // The st value 1_a_b_1 turns the menu ad and the no-ads button on and carries a and b as
        // the Appodeal and AdMob data; 0_a_b_0 turns both off.
        Assert.Equal((true, true, "a", "b"), (reader.IsMenuAdOn, reader.IsNoAdsButton, reader.AppodealData, reader.AdmobXmlData));

        Engine.Clear();
        reader = Splash(Write("off.xml", AllInOne(Write("game-off.xml", Game("0_a_b_0", Refused, Refused)))), Refused);
        ReadThenMainMenuAfterLoadTime(reader);
        Assert.Equal((false, false), (reader.IsMenuAdOn, reader.IsNoAdsButton));
    }

    [Fact]
    public void MenuAdCoversTheViewOnceThenOpensTheMarketOrCloses()
    {
        // Registered under Prefabs/MenuAd; the reader is expected to create MenuAd(Clone) from it.
        GameObject prefab = Make("MenuAd");
        prefab.AddComponent<MenuAdButtonHandler>();
        Make("Image", prefab).AddComponent<Renderer>();
        Make("Close", prefab).AddComponent<Renderer>();
        Engine.RegisterPrefab("Prefabs/MenuAd", prefab);
        File.WriteAllBytes(Path.Combine(folder, "ad.png"), Png);
        // The ad image is a local file so the menu ad can load, and st 1 switches the ad on.
        string game = Write("game.xml", Game("1_a_b_1", Refused, new Uri(Path.Combine(folder, "ad.png")).AbsoluteUri));
        OBMENOReadXML reader = Splash(Write("all.xml", AllInOne(game)), Refused);

        // For two seconds MainMenu is not asked for while the ad shows. The image fills the 2:1
        // camera view at 20 by 10, and the close button sits at x 9.
        Frames(2);
        Assert.Null(Application.loadedLevelName);
        Renderer[] shown = UnityEngine.Object.FindObjectOfType<MenuAdButtonHandler>().gameObject.GetComponentsInChildren<Renderer>();
        Assert.Equal((20f, 10f), (shown[0].transform.localScale.x, shown[0].transform.localScale.y));
        Assert.Equal(Png, shown[0].material.mainTexture.bytes);
        Assert.Equal(9f, shown[1].transform.position.x);
        reader.showMenuAddisplay();
        Assert.Single(GameObject.FindGameObjectsWithTag("Untagged"), go => go.name == "MenuAd(Clone)");

        reader.LoadMarketURL();
        Assert.Equal("market-link", Application.openedURL);
        Frames(0.1f);
        Assert.Equal("MainMenu", Application.loadedLevelName);

        // Cleared by hand so the next request can be seen. After CloseMenuAd, MainMenu is not
        // asked for at 0.4 seconds but is by 0.6.
        Application.loadedLevelName = null;
        reader.CloseMenuAd();
        Frames(0.4f);
        Assert.Null(Application.loadedLevelName);
        Frames(0.2f);
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void SaveAdDetailsWritesTheSetupThatGetAdDetailsReadsBack()
    {
        // The test rewrites the shipped EditorDetails.xml, so the finally block restores its text
        // even if an assert fails.
        string file = Application.dataPath + "/Resources/EditorDetails.xml";
        string shipped = File.ReadAllText(file);
        try
        {
            OBMENOReadXML.GetAdDetails();
            AdIDs.XML_Url = "http://127.0.0.1:9/saved.xml";
            AdIDs.Xml_ID = 42;
            AdIDs.IsPortraitGame = true;
            AdIDs.NextLevelLoadTime = 3.5f;
            AdIDs.GameName = "Saved Name";
            OBMENOReadXML.SaveAdDetails();

            // The URL, ID, portrait flag and name are blanked so that GetAdDetails must restore
            // them from the file.
            AdIDs.XML_Url = AdIDs.GameName = null;
            AdIDs.Xml_ID = 0;
            AdIDs.IsPortraitGame = false;
            OBMENOReadXML.GetAdDetails();
            Assert.Equal(("http://127.0.0.1:9/saved.xml", 42, true, 3.5f, "Saved Name"),
                (AdIDs.XML_Url, AdIDs.Xml_ID, AdIDs.IsPortraitGame, AdIDs.NextLevelLoadTime, AdIDs.GameName));
        }
        finally
        {
            File.WriteAllText(file, shipped);
        }
    }

    /// <summary>Serves the test's files over http on 127.0.0.1.</summary>
    sealed class Served : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        public readonly Dictionary<string, object> Files = new Dictionary<string, object>();
        public readonly string Url;

        public Served()
        {
            // Binding a TcpListener to port 0 lets the OS pick a free port, which HttpListener
            // then takes over once the probe stops.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            listener.Prefixes.Add(Url);
            listener.Start();
            // Runs on a background thread so a blocked GetContext cannot keep the process alive.
            new Thread(Serve) { IsBackground = true }.Start();
        }

        void Serve()
        {
            try
            {
                while (true)
                {
                    HttpListenerContext context = listener.GetContext();
                    // The request path without its leading slash is the key, so all.xml is served
                    // at Url plus all.xml. Values are raw bytes or UTF-8 text, and unknown paths
                    // get 404.
                    if (Files.TryGetValue(context.Request.Url.AbsolutePath.TrimStart('/'), out object body))
                        context.Response.OutputStream.Write(body as byte[] ?? System.Text.Encoding.UTF8.GetBytes((string)body));
                    else
                        context.Response.StatusCode = 404;
                    context.Response.Close();
                }
            }
            catch (Exception)
            {
                // The listener was closed.
            }
        }

        public void Dispose()
        {
            // Closing the listener makes the pending GetContext throw, which ends Serve's loop.
            listener.Close();
        }
    }
}

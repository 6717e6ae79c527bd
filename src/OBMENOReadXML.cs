/*
 * Loads a remote XML game configuration, fills ad, promo and popup settings from it, downloads
 * popup icon and menu-ad images, then shows a full-screen menu ad or moves on to the "MainMenu"
 * scene. Start first calls GetAdDetails, which copies the EditorDetails resource into the static
 * AdIDs values. It then runs LoadXmlAllinone, which fetches AdIDs.XML_Url (then the backup URL,
 * then a local resource) and reads a second URL from it. LoadXMLData fetches that second document
 * and hands it to readDataToVariables. That method reads every setting, starts the texture
 * downloads through ReadPopupData and chooses between the menu ad and a timed scene load. Every
 * load replaces the shared static xmlDoc, so readers always see whichever document was loaded
 * last. SaveAdDetails does the reverse of GetAdDetails and writes the AdIDs values back into the
 * EditorDetails XML file.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Xml;
using System.Xml.Serialization;

/// <summary>
/// Runs its work through coroutines started from Start, so it has to live on an active scene object
/// for the load chain to progress.
/// </summary>
public class OBMENOReadXML : OBMENOMoreGames
{
    /// <summary>
    /// Static and shared by every instance; LoadXmlAllinone fills it first, then LoadXMLData
    /// replaces it with the linked document before any settings are read.
    /// </summary>
    internal static XmlDocument xmlDoc;
    internal static XmlDocument XmlDocAllinOne;
    [HideInInspector]
    public string AdmobXmlData = string.Empty;
    [HideInInspector]
    public string AppodealData = string.Empty;
    [HideInInspector]
    public bool CanShowAd = true;
    /// <summary>
    /// Becomes true only after a menu-ad image downloads successfully; showMenuAd returns at once
    /// when it is already true.
    /// </summary>
    private bool isMenuAdShown;
    [HideInInspector]
    public string CurrentIDInfo;
    [HideInInspector]
    public string CurrentIDPopupInfo;
    [HideInInspector]
    public string CurrentIDLeftPopupInfo;
    [HideInInspector]
    public string CurrentIDRightPopupInfo;
    [HideInInspector]
    public string MenuAdImageURL;
    [HideInInspector]
    public bool IsMenuAdOn;
    [HideInInspector]
    public bool IsChartboostOn;
    [HideInInspector]    
    public bool IsNoAdsButton;
    [HideInInspector]
    public Texture2D MenuAdTexture;
    [HideInInspector]
    public Texture2D MoreGamesPopupTexture;
    [HideInInspector]
    public string MoreGamesPackageName;
    [HideInInspector]
    public bool NeedMoreGames;
    [HideInInspector]
    public string PublisherName = "Example+Publisher+Studio";
    [HideInInspector]
    public string PromoCode = "PROMO2015";
    /// <summary>
    /// The "linkto" attribute of gameconfigs/rollercoaster in the first document; it is the URL
    /// that LoadXMLData fetches next.
    /// </summary>
    public string gamexmllink;

    /// <summary>
    /// All three are replaced by new AdDetails instances on every ReadPopupData call and then
    /// filled from the XML.
    /// </summary>
    public AdDetails MenuPopup;
    public AdDetails LevelFailPopup;
    public AdDetails LevelCompletePopup;

    /// <summary>
    /// Slots 1 to 6 pair an icon-image URL with a link URL in the order left, right, left1, right1,
    /// third, third1. All three save*Textures coroutines overwrite them before their first yield.
    /// Because ReadPopupData starts them in the order menu, level complete, level fail, the
    /// level-fail values are the ones left in place.
    /// </summary>
    public static string Texture1url;
    public static string link1url;
    public static string Texture2url;    
    public static string link2url;
    public static string Texture3url;
    public static string link3url;
    public static string Texture4url;
    public static string link4url;

	public static string Texture5url;
	public static string link5url;

	public static string Texture6url;
	public static string link6url;

    /// <summary>
    /// GetAdDetails has to run before LoadXmlAllinone because the coroutine reads AdIDs.XML_Url,
    /// Backup_XML_Url and Resources_XML_FileName.
    /// </summary>
    void Start()
    {
        GetAdDetails();
        StartCoroutine(LoadXmlAllinone());
    }
    
    /// <summary>
    /// Fetches the document at str. On a download error it retries the same URL once, then falls
    /// back to the local resource; with no network route it goes to the local resource directly.
    /// Whichever source fills xmlDoc, it ends by calling readDataToVariables.
    /// </summary>
    public IEnumerator LoadXMLData(string str)
    {
        // Waiting zero seconds still yields, so the rest of the body runs in a later frame rather
        // than inside the StartCoroutine call.
        yield return new WaitForSeconds(0);

        Debug.Log("yes connected");
        if (IsInternetAvailable())
		{
            WWW www = new WWW(str);
            yield return www;


            if (www.error == null)
            {
                Debug.Log("null");
                xmlDoc = new XmlDocument();
                // With no resolver, LoadXml does not fetch external DTDs or entities that the
                // downloaded text refers to.
                xmlDoc.XmlResolver = null;
                xmlDoc.LoadXml(www.text);
            }
            else
            {
                // The second attempt uses the same URL; there is no separate backup address for
                // this document.
                www = new WWW(str);
                yield return www;

                if (www.error == null)
                {
                    xmlDoc = new XmlDocument();
                    xmlDoc.XmlResolver = null;
                    xmlDoc.LoadXml(www.text);
                }
                else
                {
                    // LoadLocalXML catches its own exceptions, so if that fails too, xmlDoc is
                    // left as an empty document and the reads in readDataToVariables will throw.
                    LoadLocalXML();
                }
            }
        }
        else
		{
            LoadLocalXML();
        }

        readDataToVariables();
    }

    /// <summary>
    /// Fetches the primary config from AdIDs.XML_Url, then Backup_XML_Url, then the local resource.
    /// With no network route it skips every config read and loads "MainMenu" straight away.
    /// </summary>
    public IEnumerator LoadXmlAllinone()
    {
        yield return new WaitForSeconds(0);

        Debug.Log("yes connected");
        if (IsInternetAvailable())
		{
            WWW www = new WWW(AdIDs.XML_Url);
            yield return www;


            if (www.error == null)
            {
                Debug.Log("null");
                xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.LoadXml(www.text);
            }
            else
            {
                www = new WWW(AdIDs.Backup_XML_Url);
                yield return www;

                if (www.error == null)
                {
                    xmlDoc = new XmlDocument();
                    xmlDoc.XmlResolver = null;
                    xmlDoc.LoadXml(www.text);
                }
                else
                {
                    LoadLocalXML();
                }
            }
        }
        else
		{
            Application.LoadLevel("MainMenu");
            // Stops the coroutine so nothing below reads a document that was never loaded.
            yield break;
        }

        // Requires a rollercoaster node carrying a "linkto" attribute; if either is missing, the
        // indexing or the .Value access throws here.
        gamexmllink=xmlDoc.SelectNodes("gameconfigs/rollercoaster")[0].Attributes.GetNamedItem("linkto").Value;

        if(gamexmllink!=null)
        {
            Debug.Log(gamexmllink);
            
            // Starts the second fetch; LoadXMLData will overwrite xmlDoc, so nothing else may read
            // the first document after this point.
            StartCoroutine(LoadXMLData(gamexmllink));
        }
        else
        {
            Application.LoadLevel("MainMenu");
        }
    }

    /// <summary>
    /// Copies settings out of xmlDoc into fields and AdIDs. Every node indexed with [0], and every
    /// attribute read, must exist, or the access throws. The steps run in order: ID string,
    /// publisher and more-games data, promo values, ID split, orientation links, optional delay,
    /// popup data, and finally either the menu ad or the delayed scene load.
    /// </summary>
    private void readDataToVariables()
    {
        CurrentIDInfo = xmlDoc.SelectNodes("gameconfigs/g" + AdIDs.Xml_ID)[0].Attributes.GetNamedItem("st").Value;
        CurrentIDPopupInfo = xmlDoc.SelectNodes("gameconfigs/g" + AdIDs.Xml_ID)[0].Attributes.GetNamedItem("popupst").Value;
        CurrentIDLeftPopupInfo = xmlDoc.SelectNodes("gameconfigs/g" + AdIDs.Xml_ID)[0].Attributes.GetNamedItem("popupstLeft").Value;
        CurrentIDRightPopupInfo = xmlDoc.SelectNodes("gameconfigs/g" + AdIDs.Xml_ID)[0].Attributes.GetNamedItem("popupstRight").Value;
        PublisherName = xmlDoc.SelectNodes("gameconfigs/publisher")[0].Attributes.GetNamedItem("name").Value;
            MoreGamesPackageName = xmlDoc.SelectNodes("gameconfigs/MoreGames")[0].Attributes.GetNamedItem("url").Value;
            // bool.Parse accepts "true" or "false" in any letter case and throws FormatException
            // on any other text.
            NeedMoreGames = bool.Parse(xmlDoc.SelectNodes("gameconfigs/MoreGames")[0].Attributes.GetNamedItem("need").Value);

        // The lowercase promo node must exist, but its "ratingpop" and "startbutton" attributes
        // are optional; when one is absent, the static field keeps its "false" default.
        if(xmlDoc.SelectNodes("gameconfigs/promo")[0].Attributes.GetNamedItem("ratingpop")==null)
        {
         
        }
        else
        {
            ratingpop=xmlDoc.SelectNodes("gameconfigs/promo")[0].Attributes.GetNamedItem("ratingpop").Value;
        }

        if (xmlDoc.SelectNodes("gameconfigs/promo")[0].Attributes.GetNamedItem("startbutton") == null)
        {

        }
        else
        {
            startbutton = xmlDoc.SelectNodes("gameconfigs/promo")[0].Attributes.GetNamedItem("startbutton").Value;
        }

        // The Count check makes the capital-P Promo node optional, so PromoCode keeps its previous
        // value when the node is absent.
        if (xmlDoc.SelectNodes("gameconfigs/Promo").Count > 0)
        {
            PromoCode = xmlDoc.SelectNodes("gameconfigs/Promo")[0].Attributes.GetNamedItem("code").Value;
        }
		Debug.Log("current id info : " + CurrentIDInfo + " :: " + PromoCode);
		// For example, "1_abc_def_0" becomes ["1","abc","def","0"]: the menu ad turns on,
		// AppodealData is "abc", AdmobXmlData is "def", and the no-ads button stays off. Fewer
		// than four fields throws IndexOutOfRangeException at str[1], str[2] or str[3].
		string[] str = CurrentIDInfo.Split('_');
        if (str[0] == "1")
        {
			BribeviaDebug.Log("Menu Ad true");
            IsMenuAdOn = true;
        }
		AppodealData = str[1];
		AdmobXmlData = str[2];
        if (str[3] == "1")
        {
            IsNoAdsButton = true;
        }
        // Portrait games read the more-games and exit links from the mg1 node; all other games
        // read them from mg2.
        if (AdIDs.IsPortraitGame)
        {
            MoreGamesURL = xmlDoc.SelectNodes("gameconfigs/mg1")[0].Attributes.GetNamedItem("linkto").Value;
            ExitPageURL = xmlDoc.SelectNodes("gameconfigs/mg1")[0].Attributes.GetNamedItem("exitlinkto").Value;
            
        }
        else
        {
            MoreGamesURL = xmlDoc.SelectNodes("gameconfigs/mg2")[0].Attributes.GetNamedItem("linkto").Value;
            ExitPageURL = xmlDoc.SelectNodes("gameconfigs/mg2")[0].Attributes.GetNamedItem("exitlinkto").Value;
        }
        // AdDelay is optional; when present, float.Parse reads "seconds" using the current
        // culture's number format.
        if (xmlDoc.SelectNodes("gameconfigs/AdDelay").Count > 0)
        {
            string delayTime = xmlDoc.SelectNodes("gameconfigs/AdDelay")[0].Attributes.GetNamedItem("seconds").Value;
            AdIDs.AdDelayTime = float.Parse(delayTime);
        }
        // Must run after the reads above; it starts three download coroutines that continue while
        // the branch below runs.
        ReadPopupData();

        // The menu ad needs both the XML flag and a network route. Otherwise "MainMenu" loads
        // after AdIDs.NextLevelLoadTime seconds.
        if (IsMenuAdOn && IsInternetAvailable())
        {
            StartCoroutine(showMenuAd());
        }
        else
        {
            StartCoroutine(LoadNextLevel(AdIDs.NextLevelLoadTime));
        }
    }

    /// <summary>
    /// Builds the three popups from the XML. The level-complete popup is filled from the same
    /// menupopup node as the menu popup, and the level-fail popup from levelfailpopup. Each popup's
    /// icon downloads start right after its own URLs are set.
    /// </summary>
    public void ReadPopupData()
	{
        MenuPopup = new AdDetails();
        LevelCompletePopup = new AdDetails();
        LevelFailPopup = new AdDetails();

        MenuPopup.LeftIconURL = xmlDoc.SelectNodes("gameconfigs/menupopup")[0].Attributes.GetNamedItem("leftlinkto").Value;
        MenuPopup.RightIconURL = xmlDoc.SelectNodes("gameconfigs/menupopup")[0].Attributes.GetNamedItem("rightlinkto").Value;
        MenuPopup.LeftIcon1URL = xmlDoc.SelectNodes("gameconfigs/menupopup")[0].Attributes.GetNamedItem("left1linkto").Value;
        MenuPopup.RightIcon1URL = xmlDoc.SelectNodes("gameconfigs/menupopup")[0].Attributes.GetNamedItem("right1linkto").Value;

		MenuPopup.ThirdIconURL = xmlDoc.SelectNodes("gameconfigs/menupopup")[0].Attributes.GetNamedItem("thirdlinkto").Value;
		MenuPopup.ThirdIcon1URL = xmlDoc.SelectNodes("gameconfigs/menupopup")[0].Attributes.GetNamedItem("third1linkto").Value;

        MenuPopup.LeftIconTextureURL = xmlDoc.SelectNodes("gameconfigs/menupopup")[0].Attributes.GetNamedItem("lefticonlinkto").Value;
        MenuPopup.RightIconTextureURL = xmlDoc.SelectNodes("gameconfigs/menupopup")[0].Attributes.GetNamedItem("righticonlinkto").Value;
        MenuPopup.LeftIcon1TextureURL = xmlDoc.SelectNodes("gameconfigs/menupopup")[0].Attributes.GetNamedItem("lefticon1linkto").Value;
        MenuPopup.RightIcon1TextureURL = xmlDoc.SelectNodes("gameconfigs/menupopup")[0].Attributes.GetNamedItem("righticon1linkto").Value;

		MenuPopup.thirdIconTextureURL = xmlDoc.SelectNodes("gameconfigs/menupopup")[0].Attributes.GetNamedItem("thirdiconlinkto").Value;
		MenuPopup.thirdIcon1TextureURL = xmlDoc.SelectNodes("gameconfigs/menupopup")[0].Attributes.GetNamedItem("thirdicon1linkto").Value;

		// Runs synchronously up to its first yield, so the static slot fields hold the menu popup
		// URLs until the next save coroutine starts.
		StartCoroutine(saveMenuTextures());

        LevelCompletePopup.LeftIconURL = xmlDoc.SelectNodes("gameconfigs/menupopup")[0].Attributes.GetNamedItem("leftlinkto").Value;
        LevelCompletePopup.RightIconURL = xmlDoc.SelectNodes("gameconfigs/menupopup")[0].Attributes.GetNamedItem("rightlinkto").Value;
        LevelCompletePopup.LeftIcon1URL = xmlDoc.SelectNodes("gameconfigs/menupopup")[0].Attributes.GetNamedItem("left1linkto").Value;
        LevelCompletePopup.RightIcon1URL = xmlDoc.SelectNodes("gameconfigs/menupopup")[0].Attributes.GetNamedItem("right1linkto").Value;

		LevelCompletePopup.ThirdIconURL = xmlDoc.SelectNodes("gameconfigs/menupopup")[0].Attributes.GetNamedItem("thirdlinkto").Value;
		LevelCompletePopup.ThirdIcon1URL = xmlDoc.SelectNodes("gameconfigs/menupopup")[0].Attributes.GetNamedItem("third1linkto").Value;

        LevelCompletePopup.LeftIconTextureURL = xmlDoc.SelectNodes("gameconfigs/menupopup")[0].Attributes.GetNamedItem("lefticonlinkto").Value;
        LevelCompletePopup.RightIconTextureURL = xmlDoc.SelectNodes("gameconfigs/menupopup")[0].Attributes.GetNamedItem("righticonlinkto").Value;
        LevelCompletePopup.LeftIcon1TextureURL = xmlDoc.SelectNodes("gameconfigs/menupopup")[0].Attributes.GetNamedItem("lefticon1linkto").Value;
        LevelCompletePopup.RightIcon1TextureURL = xmlDoc.SelectNodes("gameconfigs/menupopup")[0].Attributes.GetNamedItem("righticon1linkto").Value;
        LevelCompletePopup.thirdIconTextureURL = xmlDoc.SelectNodes("gameconfigs/menupopup")[0].Attributes.GetNamedItem("thirdiconlinkto").Value;
		LevelCompletePopup.thirdIcon1TextureURL = xmlDoc.SelectNodes("gameconfigs/menupopup")[0].Attributes.GetNamedItem("thirdicon1linkto").Value;

        StartCoroutine(saveLevelCompleteTextures());

        LevelFailPopup.LeftIconURL = xmlDoc.SelectNodes("gameconfigs/levelfailpopup")[0].Attributes.GetNamedItem("leftlinkto").Value;
        LevelFailPopup.RightIconURL = xmlDoc.SelectNodes("gameconfigs/levelfailpopup")[0].Attributes.GetNamedItem("rightlinkto").Value;
        LevelFailPopup.LeftIcon1URL = xmlDoc.SelectNodes("gameconfigs/levelfailpopup")[0].Attributes.GetNamedItem("left1linkto").Value;
        LevelFailPopup.RightIcon1URL = xmlDoc.SelectNodes("gameconfigs/levelfailpopup")[0].Attributes.GetNamedItem("right1linkto").Value;

		LevelFailPopup.ThirdIconURL = xmlDoc.SelectNodes("gameconfigs/levelfailpopup")[0].Attributes.GetNamedItem("thirdlinkto").Value;
		LevelFailPopup.ThirdIcon1URL = xmlDoc.SelectNodes("gameconfigs/levelfailpopup")[0].Attributes.GetNamedItem("third1linkto").Value;

        LevelFailPopup.LeftIconTextureURL = xmlDoc.SelectNodes("gameconfigs/levelfailpopup")[0].Attributes.GetNamedItem("lefticonlinkto").Value;
        LevelFailPopup.RightIconTextureURL = xmlDoc.SelectNodes("gameconfigs/levelfailpopup")[0].Attributes.GetNamedItem("righticonlinkto").Value;
        LevelFailPopup.LeftIcon1TextureURL = xmlDoc.SelectNodes("gameconfigs/levelfailpopup")[0].Attributes.GetNamedItem("lefticon1linkto").Value;
        LevelFailPopup.RightIcon1TextureURL = xmlDoc.SelectNodes("gameconfigs/levelfailpopup")[0].Attributes.GetNamedItem("righticon1linkto").Value;
        
		LevelFailPopup.thirdIconTextureURL = xmlDoc.SelectNodes("gameconfigs/levelfailpopup")[0].Attributes.GetNamedItem("thirdiconlinkto").Value;
		LevelFailPopup.thirdIcon1TextureURL = xmlDoc.SelectNodes("gameconfigs/levelfailpopup")[0].Attributes.GetNamedItem("thirdicon1linkto").Value;
        
        StartCoroutine(saveLevelFailTextures());

	}

    /// <summary>
    /// Publishes the menu popup URLs into the static slots, then downloads its six icon images one
    /// after another in the order left, right, third, left1, right1, third1. A failed download
    /// leaves that texture field untouched and moves on to the next.
    /// </summary>
    public IEnumerator saveMenuTextures()
    {
		Texture1url = MenuPopup.LeftIconTextureURL;
		link1url = MenuPopup.LeftIconURL;
		Texture2url = MenuPopup.RightIconTextureURL;
		link2url = MenuPopup.RightIconURL;
		Texture3url = MenuPopup.LeftIcon1TextureURL;
		link3url = MenuPopup.LeftIcon1URL;
		Texture4url = MenuPopup.RightIcon1TextureURL;
		link4url = MenuPopup.RightIcon1URL;
		Texture5url = MenuPopup.thirdIconTextureURL;
		link5url = MenuPopup.ThirdIconURL;
		Texture6url = MenuPopup.thirdIcon1TextureURL;
		link6url = MenuPopup.ThirdIcon1URL;

        WWW www = new WWW(MenuPopup.LeftIconTextureURL);
        yield return www;
        if (www.error == null)
        {
            MenuPopup.LeftIconTexture = www.texture;
        }

        www = new WWW(MenuPopup.RightIconTextureURL);
        yield return www;
        if (www.error == null)
        {
            MenuPopup.RightIconTexture = www.texture;
        }

		www = new WWW(MenuPopup.thirdIconTextureURL);
		yield return www;
		if (www.error == null)
		{
			MenuPopup.ThirdIconTexture = www.texture;
		}

        www = new WWW(MenuPopup.LeftIcon1TextureURL);
        yield return www;
        if (www.error == null)
        {
            MenuPopup.LeftIcon1Texture = www.texture;
        }

        www = new WWW(MenuPopup.RightIcon1TextureURL);
        yield return www;
        if (www.error == null)
        {
            MenuPopup.RightIcon1Texture = www.texture;
        }

		www = new WWW(MenuPopup.thirdIcon1TextureURL);
		yield return www;
		if (www.error == null)
		{
			MenuPopup.ThirdIcon1Texture = www.texture;
		}
    }

    /// <summary>
    /// Same sequence as saveMenuTextures, applied to LevelCompletePopup; its static slot writes
    /// replace the menu popup values.
    /// </summary>
    public IEnumerator saveLevelCompleteTextures()
    {
		Texture1url = LevelCompletePopup.LeftIconTextureURL;
		link1url = LevelCompletePopup.LeftIconURL;
		Texture2url = LevelCompletePopup.RightIconTextureURL;
		link2url = LevelCompletePopup.RightIconURL;
		Texture3url = LevelCompletePopup.LeftIcon1TextureURL;
		link3url = LevelCompletePopup.LeftIcon1URL;
		Texture4url = LevelCompletePopup.RightIcon1TextureURL;
		link4url = LevelCompletePopup.RightIcon1URL;
		Texture5url    = LevelCompletePopup.thirdIconTextureURL;
		link5url = LevelCompletePopup.ThirdIconURL;
		Texture6url = LevelCompletePopup.thirdIcon1TextureURL;
		link6url = LevelCompletePopup.ThirdIcon1URL;

        WWW www = new WWW(LevelCompletePopup.LeftIconTextureURL);
        yield return www;
        if (www.error == null)
        {
            LevelCompletePopup.LeftIconTexture = www.texture;
        }

        www = new WWW(LevelCompletePopup.RightIconTextureURL);
        yield return www;
        if (www.error == null)
        {
            LevelCompletePopup.RightIconTexture = www.texture;
        }

		www = new WWW(LevelCompletePopup.thirdIconTextureURL);
		yield return www;
		if (www.error == null)
		{
			LevelCompletePopup.ThirdIconTexture = www.texture;
		}

        www = new WWW(LevelCompletePopup.LeftIcon1TextureURL);
        yield return www;
        if (www.error == null)
        {
            LevelCompletePopup.LeftIcon1Texture = www.texture;
        }

        www = new WWW(LevelCompletePopup.RightIcon1TextureURL);
        yield return www;
        if (www.error == null)
        {
            LevelCompletePopup.RightIcon1Texture = www.texture;
        }

		www = new WWW(LevelCompletePopup.thirdIcon1TextureURL);
		yield return www;
		if (www.error == null)
		{
			LevelCompletePopup.ThirdIcon1Texture = www.texture;
		}
    }

    /// <summary>
    /// Same sequence as saveMenuTextures, applied to LevelFailPopup; it runs last of the three, so
    /// its URLs remain in the static slots.
    /// </summary>
    public IEnumerator saveLevelFailTextures()
    {		
		Texture1url = LevelFailPopup.LeftIconTextureURL;
		link1url = LevelFailPopup.LeftIconURL;
		Texture2url = LevelFailPopup.RightIconTextureURL;
		link2url = LevelFailPopup.RightIconURL;
		Texture3url = LevelFailPopup.LeftIcon1TextureURL;
		link3url = LevelFailPopup.LeftIcon1URL;
		Texture4url = LevelFailPopup.RightIcon1TextureURL;
		link4url = LevelFailPopup.RightIcon1URL;
		Texture5url    = LevelFailPopup.thirdIconTextureURL;
		link5url = LevelFailPopup.ThirdIconURL;
		Texture6url = LevelFailPopup.thirdIcon1TextureURL;
		link6url = LevelFailPopup.ThirdIcon1URL;

        WWW www = new WWW(LevelFailPopup.LeftIconTextureURL);
        yield return www;
        if (www.error == null)
        {
            LevelFailPopup.LeftIconTexture = www.texture;
        }

        www = new WWW(LevelFailPopup.RightIconTextureURL);
        yield return www;
        if (www.error == null)
        {
            LevelFailPopup.RightIconTexture = www.texture;
        }

		www = new WWW(LevelFailPopup.thirdIconTextureURL);
		yield return www;
		if (www.error == null)
		{
			LevelFailPopup.ThirdIconTexture = www.texture;
		}

        www = new WWW(LevelFailPopup.LeftIcon1TextureURL);
        yield return www;
        if (www.error == null)
        {
            LevelFailPopup.LeftIcon1Texture = www.texture;
        }

        www = new WWW(LevelFailPopup.RightIcon1TextureURL);
        yield return www;
        if (www.error == null)
        {
            LevelFailPopup.RightIcon1Texture = www.texture;
        }

		www = new WWW(LevelFailPopup.thirdIcon1TextureURL);
		yield return www;
		if (www.error == null)
		{
			LevelFailPopup.ThirdIcon1Texture = www.texture;
		}
    }

    /// <summary>
    /// Every path that leaves this scene goes through here: the offline branch, the no-ad branch, a
    /// failed ad download and both ad buttons.
    /// </summary>
    public IEnumerator LoadNextLevel(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        Application.LoadLevel("MainMenu");
    }

    /// <summary>
    /// Picks the ad image for the current orientation from the mpad node and downloads it. On
    /// success it builds the overlay; on failure it falls back to the timed scene load.
    /// </summary>
    private IEnumerator showMenuAd()
    {        
        if (isMenuAdShown)
        {
            yield break;
        }
        if (AdIDs.IsPortraitGame)
        {
            MenuAdImageURL = xmlDoc.SelectNodes("gameconfigs/mpad")[0].Attributes.GetNamedItem("img1").Value;
        }
        else
        {
            MenuAdImageURL = xmlDoc.SelectNodes("gameconfigs/mpad")[0].Attributes.GetNamedItem("img2").Value;
        }        
        WWW www = new WWW(MenuAdImageURL);
        yield return www;
        if (www.error == null)
        {
            MenuAdTexture = www.texture;
            // Set before createObj so a later call to showMenuAd returns early even if the overlay
            // already exists.
            isMenuAdShown = true;
            createObj();
        }
        else
        {
            StartCoroutine(LoadNextLevel(AdIDs.NextLevelLoadTime));
        }
    }

    /// <summary>
    /// Reads the ad's target from the mpad "linkto" attribute. The scene load is scheduled first,
    /// but even with zero wait it runs no earlier than a later frame, so OpenURL is called before
    /// the scene changes.
    /// </summary>
    public void LoadMarketURL()
	{
        string url = xmlDoc.SelectNodes("gameconfigs/mpad")[0].Attributes.GetNamedItem("linkto").Value;
        StartCoroutine(LoadNextLevel(0f));
        Application.OpenURL(url);
    }

    /// <summary>
    /// Leaves a half-second pause before "MainMenu" loads.
    /// </summary>
    public void CloseMenuAd()
	{
        StartCoroutine(LoadNextLevel(0.5f));
    }

    /// <summary>
    /// Does nothing if a MenuAdButtonHandler already exists. Otherwise it instantiates the MenuAd
    /// prefab, stretches its first renderer to the full orthographic view, and moves the second
    /// renderer toward the right edge. Example: orthographicSize 5 and aspect 1.6 give a height of
    /// 10 and a width of 16; the second renderer's x becomes 8 minus its own x scale. The prefab
    /// needs at least two renderers, in that hierarchy order.
    /// </summary>
    private void createObj()
    {
        MenuAdButtonHandler MenuAdObj = FindObjectOfType<MenuAdButtonHandler>();
        if (MenuAdObj)
        {
            return;
        }

        GameObject obj =
            Instantiate(Resources.Load("Prefabs/MenuAd")) as GameObject;
        Renderer[] MenuAdRenderer = obj.GetComponentsInChildren<Renderer>();

        float dist = Camera.main.orthographicSize * 2.0f;
        float camWidth = Camera.main.aspect * dist;
        MenuAdRenderer[0].transform.localScale = new Vector3(camWidth, dist, 1f);
        MenuAdRenderer[0].material.mainTexture = MenuAdTexture;
        MenuAdRenderer[1].transform.position = new Vector3(camWidth / 2f - MenuAdRenderer[1].transform.localScale.x, MenuAdRenderer[1].transform.position.y, MenuAdRenderer[1].transform.position.z);
    }

    /// <summary>
    /// Loads the fallback document from Resources. XML parse errors are logged through
    /// BribeviaDebug; any other exception, such as a null asset when the name matches no resource,
    /// is logged only as "Exception ".
    /// </summary>
    private void LoadLocalXML()
    {
        try
        {
            xmlDoc = new XmlDocument();
            // Resources.Load takes a path without its extension, so "config.xml" becomes "config".
            // The trimmed name is written back into AdIDs, so later calls and SaveAdDetails see
            // the shortened value.
            if (AdIDs.Resources_XML_FileName.EndsWith(".xml"))
            {
                AdIDs.Resources_XML_FileName = AdIDs.Resources_XML_FileName.Substring(0, AdIDs.Resources_XML_FileName.Length - 4);
            }
            TextAsset asset = (TextAsset)Resources.Load(AdIDs.Resources_XML_FileName);
            xmlDoc.LoadXml(asset.text);
        }
        catch (XmlException ex)
        {
            BribeviaDebug.LogError("Bribevia XML reading error please check resources xml file name with the name you have given " + ex.Message);
        }
        catch (Exception)
        {
			Debug.Log("Exception ");
        }
    }

    /// <summary>
    /// Opens EditorDetails.xml under the project's Resources folder and writes each AdIDs value
    /// into every element with the matching name under adsetup. Elements that are missing are not
    /// created. The file is saved back in place at the end.
    /// </summary>
    public static void SaveAdDetails()
    {
        string filepath = Application.dataPath + "/Resources/EditorDetails.xml";
        XmlDocument EditorDetails = new XmlDocument();
        EditorDetails.Load(filepath);

        // The leading "//" matches adsetup elements at any depth, whereas GetAdDetails reads only
        // a top-level adsetup through the relative path "adsetup/...".
        XmlNodeList node = EditorDetails.SelectNodes("//adsetup/AdmobID");
        foreach (XmlNode item in node)
        {
            item.InnerText = AdIDs.Admob_ID;
        }

        node = EditorDetails.SelectNodes("//adsetup/AppodealKey");
        foreach (XmlNode item in node)
        {
            item.InnerText = AdIDs.AppodealKey;
        }

        node = EditorDetails.SelectNodes("//adsetup/XmlUrl");
        foreach (XmlNode item in node)
        {
            item.InnerText = AdIDs.XML_Url;
        }
        node = EditorDetails.SelectNodes("//adsetup/BackUpXmlUrl");
        foreach (XmlNode item in node)
        {
            item.InnerText = AdIDs.Backup_XML_Url;
        }
        node = EditorDetails.SelectNodes("//adsetup/LocalXmlFileName");
        foreach (XmlNode item in node)
        {
            item.InnerText = AdIDs.Resources_XML_FileName;
        }
        node = EditorDetails.SelectNodes("//adsetup/XmlID");
        foreach (XmlNode item in node)
        {
            item.InnerText = AdIDs.Xml_ID.ToString();
        }
        node = EditorDetails.SelectNodes("//adsetup/IsPortraitGame");
        foreach (XmlNode item in node)
        {
            item.InnerText = AdIDs.IsPortraitGame.ToString();
        }
        node = EditorDetails.SelectNodes("//adsetup/NextLevel");
        foreach (XmlNode item in node)
        {
            item.InnerText = AdIDs.NextLevel;
        }
        node = EditorDetails.SelectNodes("//adsetup/LevelLoadTime");
        foreach (XmlNode item in node)
        {
            item.InnerText = AdIDs.NextLevelLoadTime.ToString();
        }
        node = EditorDetails.SelectNodes("//adsetup/AdDelayTime");
        foreach (XmlNode item in node)
        {
            item.InnerText = AdIDs.AdDelayTime.ToString();
        }
        node = EditorDetails.SelectNodes("//adsetup/ClientID");
        foreach (XmlNode item in node)
        {
            item.InnerText = AdIDs.ClientID;
        }
        node = EditorDetails.SelectNodes("//adsetup/LeaderBoardID");
        foreach (XmlNode item in node)
        {
            item.InnerText = AdIDs.LeaderBoardID;
        }
        node = EditorDetails.SelectNodes("//adsetup/MarketLink");
        foreach (XmlNode item in node)
        {
            item.InnerText = AdIDs.GameUrl;
        }
        node = EditorDetails.SelectNodes("//adsetup/GameName");
        foreach (XmlNode item in node)
        {
            item.InnerText = AdIDs.GameName;
        }
        node = EditorDetails.SelectNodes("//adsetup/GameCaption");
        foreach (XmlNode item in node)
        {
            item.InnerText = AdIDs.GameCaption;
        }
        node = EditorDetails.SelectNodes("//adsetup/GameIconURL");
        foreach (XmlNode item in node)
        {
            item.InnerText = AdIDs.IconURL;
        }
        node = EditorDetails.SelectNodes("//adsetup/GameDescription");
        foreach (XmlNode item in node)
        {
            item.InnerText = AdIDs.Description;
        }
        node = EditorDetails.SelectNodes("//adsetup/GamePackageName");
        foreach (XmlNode item in node)
        {
            item.InnerText = AdIDs.GamePackageName;
        }

        node = EditorDetails.SelectNodes("//adsetup/GoogleIABKey");
        foreach (XmlNode item in node)
        {
            item.InnerText = AdIDs.GoogleIABKey;
        }

        EditorDetails.Save(filepath);
    }

    /// <summary>
    /// Reads the EditorDetails text asset and copies each element into AdIDs. Every element must
    /// exist, and XmlID, IsPortraitGame and LevelLoadTime must be valid int, bool and float text,
    /// or the call throws.
    /// </summary>
    public static void GetAdDetails()
    {
        XmlDocument EditorDetails = new XmlDocument();
        string xmlData = (Resources.Load("EditorDetails") as TextAsset).text;
        EditorDetails.LoadXml(xmlData);
        AdIDs.Admob_ID = EditorDetails.SelectNodes("adsetup/AdmobID")[0].InnerText;
        AdIDs.AppodealKey = EditorDetails.SelectNodes("adsetup/AppodealKey")[0].InnerText;
        AdIDs.XML_Url = EditorDetails.SelectNodes("adsetup/XmlUrl")[0].InnerText;
        AdIDs.Backup_XML_Url = EditorDetails.SelectNodes("adsetup/BackUpXmlUrl")[0].InnerText;
        AdIDs.Resources_XML_FileName = EditorDetails.SelectNodes("adsetup/LocalXmlFileName")[0].InnerText;
        AdIDs.Xml_ID = int.Parse(EditorDetails.SelectNodes("adsetup/XmlID")[0].InnerText);
        AdIDs.IsPortraitGame = bool.Parse(EditorDetails.SelectNodes("adsetup/IsPortraitGame")[0].InnerText);
        AdIDs.NextLevel = EditorDetails.SelectNodes("adsetup/NextLevel")[0].InnerText;
        AdIDs.NextLevelLoadTime = float.Parse(EditorDetails.SelectNodes("adsetup/LevelLoadTime")[0].InnerText);
        AdIDs.ClientID = EditorDetails.SelectNodes("adsetup/ClientID")[0].InnerText;
        AdIDs.LeaderBoardID = EditorDetails.SelectNodes("adsetup/LeaderBoardID")[0].InnerText;
        AdIDs.GameUrl = EditorDetails.SelectNodes("adsetup/MarketLink")[0].InnerText;
        AdIDs.GameName = EditorDetails.SelectNodes("adsetup/GameName")[0].InnerText;
        AdIDs.GameCaption = EditorDetails.SelectNodes("adsetup/GameCaption")[0].InnerText;
        AdIDs.IconURL = EditorDetails.SelectNodes("adsetup/GameIconURL")[0].InnerText;
        AdIDs.Description = EditorDetails.SelectNodes("adsetup/GameDescription")[0].InnerText;
        AdIDs.GamePackageName = EditorDetails.SelectNodes("adsetup/GamePackageName")[0].InnerText;
        AdIDs.GoogleIABKey = EditorDetails.SelectNodes("adsetup/GoogleIABKey")[0].InnerText;
    }

    public static bool IsInternetAvailable()
    {
        if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork || Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Rebuilds the overlay from the MenuAdTexture already downloaded, with the same guard against
    /// creating a second MenuAdButtonHandler.
    /// </summary>
    public void showMenuAddisplay()
    {
        createObj();
    }

	/// <summary>
	/// Both default to the text "false" and change only when the lowercase promo node carries the
	/// matching attribute.
	/// </summary>
	public static string startbutton="false";
	public static string ratingpop="false";
}

// The start: does the host's part that Unity would do. Scenes and prefabs are engine data, so this
// builds each scene's objects with the game's own scripts, runs frames, presses what a player
// presses and delivers the triggers the ride hits, following the scene each script asks for.
using System;
using System.Linq;
using UnityEngine;
using ZenFulcrum.Track;

static GameObject Make(string name, GameObject parent = null)
{
    GameObject go = new GameObject(name);
    if (parent != null) go.transform.parent = parent.transform;
    return go;
}

static void RunUntil(string scene)
{
    for (int frame = 0; frame < 300 && Application.loadedLevelName != scene; frame++) Engine.RunFrames(1, 0.1f);
    Console.WriteLine("== " + Application.loadedLevelName);
}

static CoasterSelection MainMenu()
{
    Engine.Clear();
    Make("Popups").AddComponent<PopupManager>().watchvideobar = Make("WatchVideoBar");
    CoasterSelection selection = Make("Selection").AddComponent<CoasterSelection>();
    selection.Costs = new[] { 0, 100, 200 };
    selection.loading = Make("Loading");
    selection.Nocash = Make("Nocash");
    selection.Nocash.SetActive(false);
    selection.bikes = Enumerable.Range(1, 3).Select(n => Make("Coaster" + n)).ToArray();
    foreach (GameObject coaster in selection.bikes)
    {
        CoasterInfoScript info = coaster.AddComponent<CoasterInfoScript>();
        info.locks = Make("locks", coaster);
        info.buy = Make("buy", coaster);
        info.play = Make("play", coaster);
        info.costlabel = Make("costlabel", coaster);
    }
    Engine.RunFrames(1, 0.1f);
    return selection;
}

// Splash: the shipped ad setup and settings; nothing is served here, so the bundled file is read.
Make("Main Camera").tag = "MainCamera";
GameObject.Find("Main Camera").AddComponent<Camera>();
OBMENOReadXML splash = Make("Splash").AddComponent<OBMENOReadXML>();
RunUntil("MainMenu");
Console.WriteLine("Publisher: " + splash.PublisherName + ", more games: " + splash.MoreGamesURL);

CoasterSelection menu = MainMenu();
menu.MoreCars();
Engine.RunFrames(1, 0.1f);
menu.BuyButton();
Console.WriteLine("Buying Coaster2 with " + PlayerPrefs.GetInt("TotalCash") + " cash, no-cash panel shown: " + menu.Nocash.activeSelf);
menu.NoCash();
menu.PreviousCars();
menu.StartGame();
RunUntil("Gameplay");

Engine.Clear();
GameObject[] shown = Enumerable.Range(1, 3).Select(n => Make("Coaster" + n)).ToArray();
Make("Coasters").AddComponent<CoasterControllerScript>().Coasters = shown;
Make("BGA");
GameObject cart = Make("Cart");
cart.AddComponent<TrackCart>();
cart.AddComponent<Rigidbody>();
Make("Main camera", cart);
GameObject stopFollow = Make("StopFollow", cart);
stopFollow.AddComponent<LookCamera>().target = cart.transform;
stopFollow.GetComponent<LookCamera>().enabled = false;
CrashScript crash = cart.AddComponent<CrashScript>();
crash.AnimMan = Make("AnimMan");
crash.AnimMan.AddComponent<Animator>();
crash.AnimFem = Make("AnimFem");
crash.AnimFem.AddComponent<Animator>();
crash.stop_Follow = stopFollow;
crash.Levelcoins = new[] { 150, 200 };
TrackCart.movementvalue = 5;
Engine.RunFrames(10, 0.1f);
Console.WriteLine("Coaster shown: " + shown.Single(c => c.activeSelf).name + ", cart at z " + cart.transform.position.z);
GameObject dink = Make("Cheer");
dink.tag = "dink";
cart.SendMessage("OnTriggerEnter", dink.AddComponent<BoxCollider>());
Console.WriteLine("Ambience on: " + (GameObject.Find("BGA") != null) + ", AnimMan plays " + crash.AnimMan.GetComponent<Animator>().playedState);
Engine.RunFrames(10, 0.1f);
cart.SendMessage("OnTriggerEnter", Make("Hitend").AddComponent<BoxCollider>());
RunUntil("LevelComplete");
Console.WriteLine("Coins paid: " + PlayerPrefs.GetInt("LevelCash") + ", TotalCash: " + PlayerPrefs.GetInt("TotalCash") + ", Level: " + PlayerPrefs.GetInt("Level"));

menu = MainMenu();
menu.MoreCars();
Engine.RunFrames(1, 0.1f);
menu.BuyButton();
menu.bikes[1].GetComponent<CoasterInfoScript>().yupdate();
Console.WriteLine("Unlocked: " + string.Join(", ", menu.bikes.Where(c => PlayerPrefs.GetInt(c.name + "Locked") == 1).Select(c => c.name))
    + "; Coaster2 shows play: " + menu.bikes[1].GetComponent<CoasterInfoScript>().play.activeSelf + "; cash left: " + PlayerPrefs.GetInt("TotalCash"));

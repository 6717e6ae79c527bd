/*
 * Builds the main menu by hand and checks coaster selection, buying and lock display against
 * PlayerPrefs. MainMenu wires a PopupManager and a CoasterSelection over three coasters and runs
 * one frame. Shown and LockDisplay then read back which coaster is active and which of its lock
 * children show, while each test drives the selection's button methods and checks the stored keys.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The MainMenu scene: a CoasterSelection over Coaster1..3, a PopupManager and the panels.</summary>
public class MainMenuTests : SceneTest
{
    GameObject[] coasters;
    CoasterSelection selection;
    GameObject watchVideoBar;

    /// <summary>
    /// Call this before the other helpers, which read the fields it sets; SelectedCoaster is stored
    /// before the frame runs so the saved choice is the one shown first.
    /// </summary>
    void MainMenu(int selected)
    {
        PlayerPrefs.SetInt("SelectedCoaster", selected);
        PopupManager popups = Make("Popups").AddComponent<PopupManager>();
        watchVideoBar = popups.watchvideobar = Make("WatchVideoBar");
        selection = Make("Selection").AddComponent<CoasterSelection>();
        selection.Costs = new[] { 0, 100, 300 };
        selection.loading = Make("Loading");
        selection.Nocash = Make("Nocash");
        selection.Nocash.SetActive(false);
        coasters = selection.bikes = Enumerable.Range(1, 3).Select(n => Make("Coaster" + n)).ToArray();
        foreach (GameObject coaster in coasters)
        {
            CoasterInfoScript info = coaster.AddComponent<CoasterInfoScript>();
            info.locks = Make("locks", coaster);
            info.buy = Make("buy", coaster);
            info.play = Make("play", coaster);
            info.costlabel = Make("costlabel", coaster);
        }
        Frames(0.1f);
    }

    int[] Shown()
    {
        return Enumerable.Range(0, coasters.Length).Where(i => coasters[i].activeSelf).ToArray();
    }

    /// <summary>
    /// A locked coaster reads true, true, true, false and an unlocked one reads false, false,
    /// false, true.
    /// </summary>
    static bool[] LockDisplay(GameObject coaster)
    {
        CoasterInfoScript info = coaster.GetComponent<CoasterInfoScript>();
        return new[] { info.locks.activeSelf, info.costlabel.activeSelf, info.buy.activeSelf, info.play.activeSelf };
    }

    [Fact]
    public void SelectionShowsTheSavedCoasterWrapsBothWaysAndStartsTheGame()
    {
        MainMenu(1);
        Assert.Equal(new[] { 1 }, Shown());
        // Two steps forward from index 1 wrap past the last coaster to 0, and each move is stored
        // as SelectedCoaster.
        selection.MoreCars();
        selection.MoreCars();
        Assert.Equal(new[] { 0 }, Shown());
        Assert.Equal(0, PlayerPrefs.GetInt("SelectedCoaster"));
        selection.PreviousCars();
        Assert.Equal(new[] { 2 }, Shown());
        Assert.Equal(2, PlayerPrefs.GetInt("SelectedCoaster"));

        selection.StartGame();
        Assert.True(selection.loading.activeSelf);
        Assert.Equal("Gameplay", Application.loadedLevelName);
    }

    [Fact]
    public void BuyingSpendsTheCostAndUnlocksOrShowsTheNoCashPanel()
    {
        PlayerPrefs.SetInt("TotalCash", 150);
        MainMenu(1);
        // With 150 cash and Coaster2 costing 100, buying leaves 50, sets Coaster2Locked to 1 and
        // retags the coaster UnLocked.
        selection.BuyButton();
        Assert.Equal((50, 1, "UnLocked"), (PlayerPrefs.GetInt("TotalCash"), PlayerPrefs.GetInt("Coaster2Locked"), coasters[1].tag));
        Assert.False(selection.Nocash.activeSelf);
        coasters[1].GetComponent<CoasterInfoScript>().yupdate();
        Assert.Equal(new[] { false, false, false, true }, LockDisplay(coasters[1]));

        selection.MoreCars();
        Frames(0.1f);
        // Coaster3 costs 300 but only 50 remains, so the cash and its lock key stay unchanged and
        // the Nocash panel opens until NoCash closes it.
        selection.BuyButton();
        Assert.Equal((50, 0, "Locked"), (PlayerPrefs.GetInt("TotalCash"), PlayerPrefs.GetInt("Coaster3Locked"), coasters[2].tag));
        Assert.True(selection.Nocash.activeSelf);
        selection.NoCash();
        Assert.False(selection.Nocash.activeSelf);
    }

    [Fact]
    public void LockedCoastersShowLockCostBuyAndTheWatchVideoBarAndCoaster1IsAlwaysUnlocked()
    {
        MainMenu(1);
        Assert.Equal(new[] { true, true, true, false }, LockDisplay(coasters[1]));
        Assert.True(watchVideoBar.activeSelf);

        // Coaster1 (index 0) is expected unlocked with no stored key, and showing it hides the
        // watch-video bar.
        selection.PreviousCars();
        Frames(0.1f);
        Assert.Equal(new[] { false, false, false, true }, LockDisplay(coasters[0]));
        Assert.False(watchVideoBar.activeSelf);
    }

    [Fact]
    public void GameplayShowsOnlyTheSelectedCoaster()
    {
        // Gameplay reads the same SelectedCoaster key; 2 selects the third object, Coaster3.
        PlayerPrefs.SetInt("SelectedCoaster", 2);
        GameObject[] shown = Enumerable.Range(1, 3).Select(n => Make("Coaster" + n)).ToArray();
        Make("Coasters").AddComponent<CoasterControllerScript>().Coasters = shown;
        Frames(0.1f);
        Assert.Equal(new[] { false, false, true }, shown.Select(c => c.activeSelf));
    }
}

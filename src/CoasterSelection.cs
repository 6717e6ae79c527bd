/*
 * Drives the coaster shop. The SelectedCoaster index in PlayerPrefs chooses which bikes entry is
 * shown and which Costs entry applies. Buying spends TotalCash and marks a coaster unlocked under
 * the same name-plus-Locked key that CoasterInfoScript reads.
 */
using UnityEngine;


public class CoasterSelection : MonoBehaviour {

    public int[] Costs;

    public GameObject FirstCoaster;
    public GameObject loading;
    public GameObject[] bikes;

    public GameObject Nocash;

    public static CoasterSelection mainy;

 
	// Use this for initialization
	void Start () {

        loading.SetActive(false);

        mainy = this;

         for(int i = 0; i < bikes.Length; i++)
             {
                 bikes[i].SetActive(false);
             }
 
         bikes[PlayerPrefs.GetInt("SelectedCoaster")].SetActive(true);
         
         LockCheck();
	}

	// Update is called once per frame
	void Update () {
	}

     public void MoreCars()
     {
        // Steps forward with wrap-around. With three bikes, index 2 becomes 0.
        if(PlayerPrefs.GetInt("SelectedCoaster")<bikes.Length-1)
         {
             PlayerPrefs.SetInt("SelectedCoaster", PlayerPrefs.GetInt("SelectedCoaster") + 1);
         }
         else
         {
             PlayerPrefs.SetInt("SelectedCoaster", 0);
         }

         for(int i = 0; i < bikes.Length; i++)
         {
             bikes[i].SetActive(false);
         }

         bikes[PlayerPrefs.GetInt("SelectedCoaster")].SetActive(true);
     }

     public void PreviousCars()
     {
         // Steps backward with wrap-around. With three bikes, index 0 becomes 2.
         if(PlayerPrefs.GetInt("SelectedCoaster")>0)
         {
             PlayerPrefs.SetInt("SelectedCoaster", PlayerPrefs.GetInt("SelectedCoaster") - 1);
         }
         else
         {
             PlayerPrefs.SetInt("SelectedCoaster", bikes.Length - 1);
         }

         for(int i = 0; i < bikes.Length; i++)
         {
             bikes[i].SetActive(false);
         }

         bikes[PlayerPrefs.GetInt("SelectedCoaster")].SetActive(true);
     }


     public void LockCheck()
     {
         if (GameObject.FindGameObjectWithTag("UnLocked") == null)
         {
         }
     }

     public void BuyButton()
     {

         // Costs is indexed the same way as bikes, so it needs an entry for every selectable
         // index.
         int currentCost = Costs[PlayerPrefs.GetInt("SelectedCoaster")];

         int currentCash = PlayerPrefs.GetInt("TotalCash");

         if (currentCash >= currentCost)
         {
             // Example: 500 cash and a cost of 300 leave 200 saved.
             currentCash = currentCash - currentCost;
             PlayerPrefs.SetInt("TotalCash", currentCash);
             // This takes whichever object currently carries the Locked tag, which
             // CoasterInfoScript assigns, and stores 1 under that object's name plus "Locked".
             GameObject newCar = GameObject.FindGameObjectWithTag("Locked");
             newCar.tag = "UnLocked";
             PlayerPrefs.SetInt(newCar.name + "Locked", 1);
         }
         else
         {
             Nocash.SetActive(true);
         }
     }


    public void StartGame()
    {

        // The loading object is shown before the scene load starts.
        loading.SetActive(true);
        Application.LoadLevel("Gameplay");

    }

    public void NoCash()
    {
        Nocash.SetActive(false);
    }

}

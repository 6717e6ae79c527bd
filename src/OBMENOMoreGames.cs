using UnityEngine;

/// <summary>
/// Holds the more-games and exit page links that OBMENOReadXML reads from the settings.
/// </summary>
public class OBMENOMoreGames : MonoBehaviour {

    [HideInInspector]
    public string MoreGamesURL;
    [HideInInspector]
    public string ExitPageURL;
}

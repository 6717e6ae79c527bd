using UnityEngine;

/// <summary>
/// Marks the menu ad prefab; OBMENOReadXML finds it to show the ad only once.
/// </summary>
public class MenuAdButtonHandler : MonoBehaviour {

}

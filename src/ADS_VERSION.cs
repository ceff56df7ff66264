/*
 * Holds inspector-set ad object arrays and scene names; Awake does nothing.
 */
using UnityEngine;

public class ADS_VERSION : MonoBehaviour {
	public GameObject[] adsMenu;
	public GameObject[] adsGame;
	public string levelNameMenu = "Menu";
	public string levelNameGame = "Game";
	void Awake () {
	}
}

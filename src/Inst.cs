using UnityEngine;

public class Inst : MonoBehaviour {

	public GameObject All;
	// Use this for initialization

	void Start () {
		// Clone keeps the prefab's own position and rotation; throws if All is unassigned.
		GameObject.Instantiate(All);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

/*
 * Shows btn1 whenever any object in menu is active and hides it otherwise, checked every frame.
 */
using UnityEngine;

public class ShowHide : MonoBehaviour {
	public GameObject[] menu;
	public GameObject btn1;
	public GameObject btn2;
	bool b;
	int i;
	
	void Update ()
	{
		b = false;
		foreach(GameObject m in menu)
		{
			if(m.activeSelf) b = true;
		}
		if(b==true)
		{
			if(btn1.activeSelf==false) btn1.SetActive(true);
		}
		else
		{
			if(btn1.activeSelf==true) btn1.SetActive(false);
		}
	}
}

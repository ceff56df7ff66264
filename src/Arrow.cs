/*
 * Points at tr while tr is over 60 units away, and otherwise hides itself by scaling to zero.
 */
using UnityEngine;

public class Arrow : MonoBehaviour
{
	public Transform tr;
	void Update () {
		if(Vector3.Distance(transform.position,tr.position)>60){
			transform.LookAt(tr.position);
			transform.localScale=new Vector3(1f,1f,1f);
		}
		else  transform.localScale=new Vector3(0f,0f,0f);

	}
}

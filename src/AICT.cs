/*
 * Drives a NavMesh car between the spawn positions held by the FinderForPlayer object. Each time
 * it picks the nearest one more than 20 units away, at a random whole speed from 5 to 14.
 */
using UnityEngine;
using UnityEngine.AI;
public class AICT : MonoBehaviour
{
	NavMeshAgent mnagent;
	Transform trpl;
	public FinderForPlayer fndr;
	float dmin,dt;
	int id;
	public Vector3 dst;
	int iprev;
	void Start () {
		fndr=GameObject.Find("FinderForPlayer").GetComponent<FinderForPlayer>();
		dmin=999999;
		id=0;
		for(int a=0;a<fndr.vspawns.Length;a++){
			dt=Vector3.Distance(transform.position,fndr.vspawns[a]);
			if(dt<dmin && dt>20) {
				dmin=dt;
				id=a;
			}
		}
		dst=fndr.vspawns[id];
		iprev=id;
		mnagent=GetComponent<NavMeshAgent>();
		mnagent.speed=Random.Range(5, 15);

		mnagent.SetDestination(dst);
	}
	void OnBecameInvisible() {

		// Runs when no camera renders the car any more.
		Destroy (this.gameObject);
		Debug.Log ("DeleteCar");
	}
	void OnTriggerEnter(Collider col){
		if(col.CompareTag("Spawn")){
			dmin=999999;
			for(int a=0;a<fndr.vspawns.Length;a++){
				dt=Vector3.Distance(transform.position,fndr.vspawns[a]);
				// Skipping iprev rules out the point picked last time. The 20-unit floor rules out
				// the point the car is touching.
				if(dt<dmin && dt>20 && iprev!=a) {
					dmin=dt;
					id=a;
				}
			}
			iprev=id;
			dst=fndr.vspawns[id];
			mnagent.speed=Random.Range(5, 15);
			mnagent.SetDestination(dst);
		}
	}

}

/*
 * Drives a bandit car around the Spawn-tagged points, chasing the nearest free one and taking a
 * new target on touching it. It counts as lost when it gets over 800 units from the player car.
 * Each touched spawn gets a 15-unit tdelay cooldown, and FindNewTarget skips spawns whose tdelay
 * is not zero. Rams from the player cost the bandit health and give the player score.
 */
using UnityEngine;
using UnityEngine.AI;
public class Bandit : MonoBehaviour
{
	public int health;
 public GameObject fire;
	public GameObject fire2;
	NavMeshAgent mnagent;
	Transform trpl;
	int t;
	float ft;
	pPlayer pl;
	bool isdead;
	float ct;
	float rad;
	Vector3 vdest;
  Vector3[] vspawns;
	pSpawn[] pspawns;
  int indPrevSpawn;
  int indCurSpawn;
	float dmin,dt;
  int[] spcounter;
  public float tmr;
  GameObject[] gos;
	int mnojtl;
  void Awake () {
		// The current car index scales both the bandit's speed and the score paid per hit.
		mnojtl=PlayerPrefs.GetInt("CurrentCar");
      health=100;
        rad=9f;
      t=Random.Range(0,10);
        trpl=GameObject.Find("PlayerCar"+PlayerPrefs.GetInt("CurrentCar")).transform;
		pl=GameObject.Find("PlayerCar"+PlayerPrefs.GetInt("CurrentCar")).GetComponent<pPlayer>();
      mnagent=GetComponent<NavMeshAgent>();

         gos=GameObject.FindGameObjectsWithTag("Spawn");
        pspawns= new pSpawn[gos.Length];
        vspawns= new Vector3[gos.Length];
      spcounter= new int[gos.Length];

        for(int a=0;a<gos.Length;a++){
            // Each target is offset up to 9 units on x and z, so bandits don't all aim at the
            // exact spawn centre.
            vspawns[a]=gos[a].transform.position+new Vector3(Random.Range(-rad,rad),0f,Random.Range(-rad,rad));
            pspawns[a]=gos[a].GetComponent<pSpawn>();
        spcounter[a]=0;
        }
      vdest=FindNewTarget();
	}
    void Update () {
		if(isdead){
			mnagent.speed = 0;
			mnagent.angularSpeed=0;
		}
		else{
        tmr-=Time.deltaTime;
        if(tmr<0) tmr=0;

		 ft-=Time.deltaTime;
      if(ft<0)  ft=0;

        // t counts frames, so the distance check runs once every 21 frames. Its random start
        // staggers different bandits.
        t++;

        //проигрыш!
      if(t>20){
        t=0;
        if(Vector3.Distance(trpl.position,transform.position) >800){

          Debug.Log("YOU LOSE!!!");
          Destroy(this.gameObject);
        }
      }


          Debug.DrawLine(transform.position, vdest, Color.yellow);
         mnagent.SetDestination(vdest);
		}
    }
    public Vector3 FindNewTarget(){
        //найдем ближайший спавн,который нам подходит
        int ind=indPrevSpawn;
        dmin=999999f;
        for(int a=0;a<vspawns.Length;a++){
            dt=Vector3.Distance(transform.position, vspawns[a]);
            // A candidate must be off cooldown, be neither the previous nor the current target,
            // and be more than 5 units away.
            if(dt<dmin && pspawns[a].tdelay==0 && a!=indPrevSpawn && a!=indCurSpawn && dt>5f){
                dmin=dt;
                ind=a;
            }
        }
        // Reached only when nothing qualified and ind kept its start value, indPrevSpawn. The second
        // pass drops the distance rule and the previous-point rule.
        if(ind==indPrevSpawn){
            dmin=999999f;
            for(int a=0;a<vspawns.Length;a++){
                dt=Vector3.Distance(transform.position, vspawns[a]);
                if(dt<dmin && pspawns[a].tdelay==0 && a!=indCurSpawn ){
                    dmin=dt;
                    ind=a;
                }
            }
        }
   // A point picked more than twice is swapped for a random one. Its count resets only after it
   // goes past 4.
   if(spcounter[ind]>2){
            if(spcounter[ind]>4){
                spcounter[ind]=0;
            }
            ind=Random.Range(0,spcounter.Length);

        }
        Debug.DrawLine(vspawns[indPrevSpawn], vspawns[indPrevSpawn] + new Vector3(0,5,0), Color.red,5f);
        indPrevSpawn=indCurSpawn;
        indCurSpawn=ind;
          tmr=1f;

         // Example: a roll of 4, car index 2 and health 100 give 4 + 2 + 14.29 = 20.29.
         mnagent.speed = Random.Range(0,10)+mnojtl+health/7f;
          spcounter[ind]++;
      // Offsets are re-rolled after the choice, so the returned point and later searches use fresh
      // jitter.
      for(int a=0;a<gos.Length;a++){
            vspawns[a]=gos[a].transform.position+new Vector3(Random.Range(-rad,rad),0f,Random.Range(-rad,rad));
        }
        return vspawns[ind];
    }

    void OnTriggerEnter(Collider col){
        if(col.CompareTag("Spawn")){
            if(col.GetComponent<pSpawn>().tdelay<=0) {
                col.GetComponent<pSpawn>().tdelay=15f;
                vdest=FindNewTarget();
            }
        }
    }
    void OnTriggerExit(Collider col){
        if(col.CompareTag("Spawn")){
        }
    }
	void OnCollisionEnter(Collision col){
		if (!isdead) {
			if (col.gameObject.CompareTag ("Player")) {
				// ft limits damage to one hit per 0.1 seconds. Each hit costs 3 health and pays 5
				// + 2 × car index score.
				if (ft <= 0f) {
					ft=0.1f;
					health-=3;
          pl.scores+=5+2*mnojtl;
					GameObject.Find ("sndDamage").GetComponent<AudioSource> ().Play ();
				}
			}
		}
	}
}

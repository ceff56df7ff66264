/*
 * Controls an enemy car. Each frame it caps speed by distance to the player, fires when a sphere
 * cast hits the player, and turns the car into a burning wreck once health reaches zero. It also
 * keeps a health bar and a ground marker updated. Aggro cars follow the player car's own waypoint
 * container. Killing a non-aggro car counts toward the win check and, in survival, gives score,
 * mission time and a level rise.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using System;

public class BotCarController : MonoBehaviour
{
  //userData
  public float maxHealth = 100f;

  public GameObject playerObj;
  public WeaponController weaponController;
  public float currentHealth;
  private RCCAICarController carController;
  public GameObject firePrefab;
  public Transform player;
  public float distance;
  public float slowDistance;
  public float slowRate;
  public float normalRate;
  public RectTransform hpBarTr;
  public Image fillHp;
  private Transform cam;
  public Transform pointCanvas;
  public bool isAggro;
  private RCCAICarController aiCar;
  public pPlayer localPlayer;
  public Arrow arrow;

  void Start ()
  {
    
       aiCar = GetComponent<RCCAICarController>();
       if(isAggro){
        // Using the player car's waypoints as the route makes this car chase the player. It also
        // loses its ground marker.
        aiCar.waypointsContainer=FinderForPlayer.Instance.playerCars [FinderForPlayer.Instance.curCar].GetComponent<RCCAIWaypointsContainer>();
        aiCar.nextWaypointPassRadius=4;
           
            pointCanvas.gameObject.SetActive(false);
       }
    // Example: an enemyPower of 3 gives 130 health.
    maxHealth = 100 + 10 * FinderForPlayer.Instance.enemyPower;
    currentHealth = maxHealth;
     // Both terms simplify to the level plus a constant. At level 5, slowRate is 23 and normalRate
     // is 51, and the +2 per survival kill speeds up bots started later.
     slowRate = 33 - (15 - FinderForPlayer.Instance.playerInfo.LevelCurrent);
     normalRate = 66 - (20 - FinderForPlayer.Instance.playerInfo.LevelCurrent);
    player = FinderForPlayer.Instance.playerCars [FinderForPlayer.Instance.curCar].transform;
    carController = GetComponent<RCCAICarController> ();
    if (cam == null)
    {

      cam = FindObjectOfType<RCCCarCamera> ().transform;
    }
    // Detached from the car, the marker no longer turns with it. UpdatePoint places it each frame,
    // and OnDestroy removes it.
    pointCanvas.parent = null;
    localPlayer = player.GetComponent<pPlayer> ();
    arrow = localPlayer.arrow;
  }
  public void Attack ()
  {
    RaycastHit raycastHit;
    if (currentHealth > 0)
    {
      // The cast has a radius of 10, starts one unit ahead and reaches twice the current weapon's
      // range. A cast that hits nothing leaves the firing state as it was.
      if (Physics.SphereCast (transform.position + transform.forward, 10, transform.forward, out raycastHit, weaponController.weapons [weaponController.currentWeaponId].range * 2))
      {
        if (raycastHit.collider.gameObject.tag == "Player")
        {
          weaponController.SetFire (true);
        }
        else
        {
          weaponController.SetFire (false);
        }
      }
    }

  }
  public void CheckDistance ()
  {
        if(!isAggro){
    if (player)
    {
      distance = (player.position - transform.position).magnitude;
      // Cars farther than slowDistance are held to slowRate, and nearer ones to normalRate.
      if (distance > slowDistance)
      {
        carController. maximumSpeed = slowRate;
      }
      else
      {
        carController. maximumSpeed = normalRate;
      }
    }
        }
  }
  public void CheckHealth ()
  {
    if (currentHealth <= 0 && !CompareTag ("Wall"))
    {
      // Runs once per death: the wreck is tagged Wall below, so neither water nor fire on it runs
      // this branch again.
      SpawnEnemyCar.Instance.civCars.Remove (gameObject);
      if (!isAggro)
      {
        Destroy (pointCanvas.gameObject);
        FinderForPlayer.Instance.CheckWin ();
        if (FinderForPlayer.Instance.isSurvival)
        {
          // Example: an enemyPower of 2 pays 25 to 59 score, since Random.Range(15, 50) on ints
          // stops at 49.
          FinderForPlayer.Instance.playerCars [FinderForPlayer.Instance.curCar].GetComponent<pPlayer> ().scores += (int)(UnityEngine.Random.Range (15, 50) + FinderForPlayer.Instance.enemyPower * 5);
          FinderForPlayer.Instance.timerMission.s += (int)FinderForPlayer.Instance.survivalTimerAdd;
          FinderForPlayer.Instance.playerInfo.LevelCurrent+=2;
        }
       
      }
      fillHp.transform.parent.gameObject.SetActive (false);
      GameObject fire = Instantiate (firePrefab, transform.position + transform.up, Quaternion.identity);
      fire.transform.parent = transform;
      gameObject.tag = "Wall";
      var rBody = GetComponent<Rigidbody> ();
      rBody.velocity = Vector3.zero;
      rBody.drag = 1;
      Destroy (GetComponentInChildren<NavMeshAgent> ());
      // The upward force and torque throw and flip the wreck, now that its drag is set to 1.
      rBody.AddRelativeForce (Vector3.up * 500000);
      rBody.AddTorque (Vector3.right * 1000000);
      Destroy (GetComponent<RCCCarControllerV2> ());
      Destroy (GetComponent<RCCAICarController> ());
      Destroy (weaponController);
      currentHealth = 100;
      // The wreck is removed after 10 seconds, and OnDestroy then clears its marker and its
      // civCars entry.
      Destroy (gameObject, 10);
    }
  }

  void OnDestroy ()
  {
    if (pointCanvas != null)
    {
      Destroy (pointCanvas.gameObject);
    }
    SpawnEnemyCar.Instance.civCars.Remove (gameObject);
  }

  public void UpdateHealthScreen ()
  {
    hpBarTr.LookAt (cam);
    // The bar shows only while the arrow is scaled to zero, meaning the player is within 60 units.
    if (arrow.gameObject.transform.localScale.x <= 0f)
    {
      if (!fillHp.transform.parent.transform.parent.gameObject.activeSelf)
      {
        fillHp.transform.parent.transform.parent.gameObject.SetActive (true);
      }
      fillHp.fillAmount = currentHealth / maxHealth;
    }
    else
    {
      if (fillHp.transform.parent.transform.parent.gameObject.activeSelf)
      {
        fillHp.transform.parent.transform.parent.gameObject.SetActive (false);
      }    
    }
  }

  public void UpdatePoint ()
  {
    if (pointCanvas != null)
    {
      RaycastHit hit;
      Ray ray = new Ray (transform.position, Vector3.down);
      if (Physics.Raycast (ray, out hit, 100))
      {
        // The marker sits one unit above the ground found by a downward ray of up to 100 units. If
        // nothing is hit, it stays where it was.
        pointCanvas.transform.position = new Vector3 (transform.position.x, hit.point.y + 1, transform.position.z);
      }
    }
  }

  void Update ()
  {
    CheckDistance ();
    Attack ();
    CheckHealth ();
    UpdateHealthScreen ();
    UpdatePoint ();
  }


  void OnTriggerEnter (Collider coll)
  {
    if (coll.CompareTag ("Wat"))
    {
      // Touching water sets health to zero, so the next CheckHealth wrecks the car.
      currentHealth = 0;
    }

  }
}

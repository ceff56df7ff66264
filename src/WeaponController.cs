using UnityEngine;

/// <summary>
/// While firing, the current weapon hits the first collider straight ahead within its range, for
/// energy damage a second. On the player's car every weapon's energy is the ship's damage stat.
/// </summary>
public class WeaponController : MonoBehaviour
{
    [System.Serializable]
    public class Weapon
    {
        public float range;
        public float energy;
    }

    public Weapon[] weapons;
    public int currentWeaponId;
    bool fire;

    void Start()
    {
        pPlayer player = GetComponent<pPlayer>();
        if (player != null)
        {
            foreach (Weapon weapon in weapons)
            {
                weapon.energy = player.damageOther;
            }
        }
    }

    public void SetFire(bool on)
    {
        fire = on;
    }

    void Update()
    {
        RaycastHit hit;
        Weapon weapon = weapons[currentWeaponId];
        if (fire && Physics.Raycast(transform.position, transform.forward, out hit, weapon.range))
        {
            BotCarController bot = hit.collider.GetComponent<BotCarController>();
            pPlayer player = hit.collider.GetComponent<pPlayer>();
            if (bot != null)
            {
                bot.currentHealth -= weapon.energy * Time.deltaTime;
            }
            else if (player != null)
            {
                player.GetDamage(weapon.energy * Time.deltaTime, true, false);
            }
        }
    }
}

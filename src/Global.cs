using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The vehicle table and the selected vehicle. The selection is the saved "CurrentCar" that the
/// game scene reads, and each vehicle's levels are read back from the keys TrainSelect.SaveAll writes.
/// </summary>
public static class Global
{
    public class Ship
    {
        public string name;
        public int price;
        public int health;
        public int speed;
        public float rotationspeed;
        public float damage;
        public int healthLvl;
        public int speedLvl;
        public int rotationspeedLvl;
        public int damageLvl;
        public int maxch;

        public Ship(string name, int price, int health, int speed, float rotationspeed, float damage, int maxch)
        {
            this.name = name;
            this.price = price;
            this.health = health;
            this.speed = speed;
            this.rotationspeed = rotationspeed;
            this.damage = damage;
            this.maxch = maxch;
            healthLvl = PlayerPrefs.GetInt(name + "healthLvl");
            speedLvl = PlayerPrefs.GetInt(name + "speedLv");
            rotationspeedLvl = PlayerPrefs.GetInt(name + "rotationspeedLvl");
            damageLvl = PlayerPrefs.GetInt(name + "damageLvl");
        }
    }

    public class ShipTable : IEnumerable<Ship>
    {
        readonly List<Ship> list = new List<Ship>();

        public int Length { get { return list.Count; } }
        public Ship this[int i] { get { return list[i]; } }
        public Ship this[string name] { get { return list.Find(s => s.name == name); } }

        public void Add(Ship ship)
        {
            list.Add(ship);
        }

        public IEnumerator<Ship> GetEnumerator()
        {
            return list.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return list.GetEnumerator();
        }
    }

    public static ShipTable ships = new ShipTable
    {
        new Ship("Rover", 0, 100, 12, 1f, 10f, 6),
        new Ship("Raider", 2000, 150, 14, 1.1f, 15f, 7),
        new Ship("Titan", 5000, 200, 16, 1.2f, 20f, 8),
    };

    public static int TrainSelect
    {
        get { return PlayerPrefs.GetInt("CurrentCar"); }
        set { PlayerPrefs.SetInt("CurrentCar", value); }
    }

    static Global()
    {
        // The upgrade table that TrainSelect reads, levels 1 to 8, written where it is missing. Every
        // value is above the best base stat, so an upgrade never lowers a stat.
        for (int level = 1; level <= 8; level++)
        {
            if (!PlayerPrefs.HasKey(level + "durprice"))
            {
                PlayerPrefs.SetInt(level + "durprice", 200 * level);
                PlayerPrefs.SetInt(level + "speedprice", 200 * level);
                PlayerPrefs.SetInt(level + "manprice", 150 * level);
                PlayerPrefs.SetInt(level + "damprice", 250 * level);
                PlayerPrefs.SetInt(level + "durval", 200 + 25 * level);
                PlayerPrefs.SetInt(level + "speedval", 16 + level);
                PlayerPrefs.SetFloat(level + "manval", 1.2f + 0.1f * level);
                PlayerPrefs.SetFloat(level + "damval", 20f + 5f * level);
            }
        }
    }
}

/*
 * Minimap that turns with the player's yaw and moves each blip in gr to its index-paired target's
 * ground-plane offset from pltr, scaled by coaf, coloring only targets in range.
 */
using UnityEngine;
using UnityEngine.UI;

public class Radar : MonoBehaviour
{
    public GameObject[] gr;
    public Transform pltr;
    pPlayer plc;
    GameObject[] targets;
    GameObject[] waterballs;
    const float MAXR = 150;
    public float distance;
    public float coaf;
    Color calpha;
    bool up;
    void Start()
    {
        calpha = new Color(1, 1, 1, 0);
        Transform pls = GameObject.Find("PlayerCar" + PlayerPrefs.GetInt("CurrentCar")).transform;
        targets = GameObject.FindGameObjectsWithTag("FIRE");
        waterballs = GameObject.FindGameObjectsWithTag("Waterball");
        gr = GameObject.FindGameObjectsWithTag("radar");
    }


    float x;
    float y;
    float a;
    void Update()
    {
        if (!up)
        {
            targets = GameObject.FindGameObjectsWithTag("FIRE");
            up = true;
        }

    	// Re-scans FIRE objects on frames 1, 201, 401 and so on.
    	if(Time.frameCount%200==1) targets = GameObject.FindGameObjectsWithTag("FIRE");
		
    	a = pltr.transform.rotation.eulerAngles.y;
        transform.rotation = Quaternion.Euler(0, 0, a);
		

        // Every blip starts transparent each frame, so blips without an in-range target stay
        // hidden.
        for (int i = 0; i < gr.Length; i++)
        {
            gr[i].GetComponent<Image>().color = calpha;
        }
        for (int i = 0; i < targets.Length; i++)
        {
            if (targets[i] != null && i < gr.Length)
            {
            
                Vector3 duv = targets[i].transform.position - pltr.position;
                // distance is compared with the squared offset, so it holds the range squared:
                // 2500 means 50 units.
                if (duv.sqrMagnitude < distance)
                {
                    if (targets[i].gameObject.GetComponent<Coin>() == false) gr[i].GetComponent<Image>().color = Color.red;
                    else gr[i].GetComponent<Image>().color = Color.blue;
                }
                else
                {
                    gr[i].GetComponent<Image>().color = calpha;
                }

                a = pltr.rotation.eulerAngles.y;
                // World x and z become local x and y; with coaf 10, an offset of (30, 0, -20) puts
                // the blip at (3, -2).
                gr[i].transform.localPosition = new Vector3(duv.x / coaf, duv.z / coaf, 0);
            }
        }
    }
}

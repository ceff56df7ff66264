/*
 * Every five seconds, counts objects tagged Police and lights stars: more than 15 gives five, more
 * than 10 four, more than 7 three, more than 5 two, more than 3 one, and otherwise none. For
 * example, 9 police light three stars.
 */
using UnityEngine;

public class pStars : MonoBehaviour {

    public GameObject[] star;
    float t;
    int x;

    void Update () {
        t += Time.deltaTime;
        if (t > 5)
        {
            t = 0;
            x = GameObject.FindGameObjectsWithTag("Police").Length;
            // star needs at least five entries.
            if (x > 15) for (int i = 0; i < 5; i++) star[i].SetActive(true);
            else if (x > 10)
            {
                for (int i = 0; i < 4; i++) star[i].SetActive(true);
                for (int i = 4; i < 5; i++) star[i].SetActive(false);
            }
            else if (x > 7)
            {
                for (int i = 0; i < 3; i++) star[i].SetActive(true);
                for (int i = 3; i < 5; i++) star[i].SetActive(false);
            }
            else if (x > 5)
            {
                for (int i = 0; i < 2; i++) star[i].SetActive(true);
                for (int i = 2; i < 5; i++) star[i].SetActive(false);
            }
            else if (x > 3)
            {
                for (int i = 0; i < 1; i++) star[i].SetActive(true);
                for (int i = 1; i < 5; i++) star[i].SetActive(false);
            }
            else for (int i = 0; i < 5; i++) star[i].SetActive(false);
        }
    }
}

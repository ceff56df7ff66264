/*
 * Floats the object upward at 1.5 units per second and destroys it once t drops below zero.
 */
using UnityEngine;

public class pScoreText : MonoBehaviour {
    public float t;
    void Update () {
        t -= Time.deltaTime;
        if (t < 0) Destroy(gameObject);
        transform.position += new Vector3(0, 1.5f * Time.deltaTime, 0);
	}
}

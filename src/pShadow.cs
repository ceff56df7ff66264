/*
 * Keeps the object under the player at height -0.13, copying position and yaw only.
 */
using UnityEngine;

public class pShadow : MonoBehaviour {

    public Transform player;

    void Update () {
        transform.position = new Vector3(player.position.x, -.13f, player.position.z);
        transform.rotation = Quaternion.Euler(0, player.rotation.eulerAngles.y, 0);
	}
}

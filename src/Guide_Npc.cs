/*
 * Turns the npc about its z axis by a tiny amount scaled by frame time.
 */
using UnityEngine;

public class Guide_Npc : MonoBehaviour {

	void Update () {
		transform.Rotate (Vector3.forward, 0.001f * Time.deltaTime);
	}
}

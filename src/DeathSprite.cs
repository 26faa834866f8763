/*
 * Removes its own object four seconds after it starts.
 */
using UnityEngine;

public class DeathSprite : MonoBehaviour {

	void Start () {
		Invoke ("DestroySprite", 4f);
	}

	void DestroySprite () {
		Destroy (gameObject);
	}
}

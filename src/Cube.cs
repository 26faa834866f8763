/*
 * Plays the block's sprite animation each time the player or an npc collides with it; the
 * animation stays disabled from Start until the first hit.
 */
using UnityEngine;

public class Cube : MonoBehaviour {

	public enum Dir{									
		UP = 0,			
		DOWN = 1,			
		LEFT = 2,			
		RIGHT = 3,			
	}
	public Dir dir;
	private int dis;
	private UISpriteAnimation spriteAnim;

	void Start () {
		spriteAnim = GetComponent <UISpriteAnimation> ();
		spriteAnim.enabled = false;
	}

	void OnCollisionEnter2D (Collision2D other) {
		if (other.transform.tag == "Player" || other.transform.tag == "npc") {
			if (spriteAnim.enabled == false) {
				spriteAnim.enabled = true;
			}

			spriteAnim.Play ();
		}
	}
}

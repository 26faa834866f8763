/*
 * Kill zone for the tutorial player. An npc entering it is destroyed and the kill count is set
 * from which npc it was. 0.2 seconds later, a follow-up shows the count and moves the tutorial to
 * its next prompt.
 */
using UnityEngine;

public class Guide_AttackScope : MonoBehaviour {

	Guide_Player guide_player;

	void Start () {
		guide_player = transform.parent.parent.GetComponent<Guide_Player> ();
	}

	void OnTriggerEnter2D (Collider2D other) {
		if (other.tag == "npc") {
			// Destroy takes effect at the end of the frame, so other.name can still be read below.
			Destroy (other.gameObject);

			if (other.name == "npc_0") {
				guide_player.rewardSystem.serialKill = 1;
				Invoke ("KillNpc_0", 0.2f);
			} else if (other.name == "npc_1") {
				guide_player.rewardSystem.serialKill = 2;
				Invoke ("KillNpc_1", 0.2f);
			} else {
				guide_player.rewardSystem.serialKill = 3;
				Invoke ("KillNpc", 0.2f);
			}
		}
	}

	void KillNpc_0 () {
		guide_player.Kill ();
		guide_player.guide_Face.ShowGuide (new Vector3 (-150, -500, 0), new Vector3 (-150, -350, 0));
		guide_player.viewCircle.enabled = false;
	}

	void KillNpc_1 () {
		guide_player.Kill ();
		guide_player.step = 1;
		guide_player.guide_Face.HideGuide ();
		guide_player.guide_Face.label.SetActive (true);
	}

	void KillNpc () {
		guide_player.Kill ();
		guide_player.stop = true;
		guide_player.guide_Face.ShowGuide (new Vector3 (-290, 350, 0), new Vector3 (-290, 450, 0));
		guide_player.guide_Face.label.SetActive (false);
	}
}

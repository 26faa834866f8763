/*
 * Builds a live top-three leaderboard from every npc and the player. Start collects the objects,
 * fills the score entries after 0.1 seconds, then re-sorts and redraws the three rank rows every
 * second from 0.3 seconds on, so the entries exist before the first sort. Sorting reads each
 * role's current timer from its component, so the order follows the timers as they change.
 */
using System.Collections.Generic;
using UnityEngine;

public class Billboard : MonoBehaviour {

	/// <summary>
	/// The npc objects in the order the tag search returns them, then the player last.
	/// </summary>
	private List<GameObject> allPlayer = new List<GameObject>();
	private Transform[] rank = new Transform[3];
	/// <summary>
	/// Rank reads every slot, so ForeachRoles must fill all eight before the first sort.
	/// </summary>
	public Score[] score = new Score[8];

	void Start(){
		rank [0] = transform.Find ("rank_0");
		rank [1] = transform.Find ("rank_1");
		rank [2] = transform.Find ("rank_2");

		GameObject[] npcs = GameObject.FindGameObjectsWithTag ("npc");

		foreach (GameObject npc in npcs) {
			allPlayer.Add (npc);
		}
		allPlayer.Add (GameObject.FindGameObjectWithTag ("Player"));

		Invoke ("ForeachRoles", 0.1f);
		InvokeRepeating ("Rank", 0.3f, 1);
	}

	void ForeachRoles(){
		for (int i = 0; i < score.Length; i++) {
			if (allPlayer [i].tag == "Player") {
				score [i] = new Score ();
				score [i].Name = PlayerPrefs.GetString ("name");
				score [i].Timer = allPlayer [i].GetComponent<PlayerController> ().timer;
				score [i].Role = allPlayer [i].transform;
			} else if (allPlayer [i].tag == "npc") {
				score [i] = new Score ();
				score [i].Name = allPlayer [i].GetComponent<NpcAI> ().myName;
				score [i].Timer = allPlayer [i].GetComponent<NpcAI> ().timer;
				score [i].Role = allPlayer [i].transform;
			}
		}
	}

	public void Rank(){
		// Bubble sort in descending timer order: a pair swaps when the left timer is smaller, so
		// timers 3 then 7 become 7 then 3. The Player branch reads the next entry as an npc, which
		// holds while only one object is tagged Player.
		for (int i = 0; i < score.Length - 1; i++) {
			for (int j = 0; j < score.Length - i - 1; j++) {
				if (score[j].Role.tag == "Player") {
					if (score[j].Role.GetComponent <PlayerController>().timer < score[j + 1].Role.GetComponent <NpcAI>().timer) {
						Score temp = score[j];
						score[j] = score[j + 1];
						score[j + 1] = temp;
					}
				} else if(score[j].Role.tag == "npc" && score[j+1].Role.tag == "Player"){
					if (score[j].Role.GetComponent <NpcAI>().timer < score[j + 1].Role.GetComponent <PlayerController>().timer) {
						Score temp = score[j];
						score[j] = score[j + 1];
						score[j + 1] = temp;
					}
				} else if(score[j].Role.tag == "npc" && score[j+1].Role.tag == "npc"){
					if (score [j].Role.GetComponent <NpcAI> ().timer < score [j + 1].Role.GetComponent <NpcAI> ().timer) {
						Score temp = score[j];
						score[j] = score[j + 1];
						score[j + 1] = temp;
					}
				}
			}
		}

		for (int i = 0; i < rank.Length; i++) {
			Rank rankScript = rank [i].GetComponent<Rank> ();
			rankScript.role = score [i].Role;
			rankScript.nameLabel.text = score [i].Name;

			if (rankScript.role.tag == "Player") {
				rankScript.timerLabel.text = rankScript.role.GetComponent<PlayerController> ().timer.ToString ();
			} else {
				rankScript.timerLabel.text = rankScript.role.GetComponent<NpcAI> ().timer.ToString ();
			}

			if (rankScript.nameLabel.text == PlayerPrefs.GetString ("name")) {
				rankScript.nameLabel.color = Color.red;
				rankScript.rankLabel.color = Color.red;
				rankScript.timerLabel.color = Color.red;
			} else {
				rankScript.nameLabel.color = new Color (0.4f, 0.4f, 0.4f, 1f);
				rankScript.rankLabel.color = new Color (0.4f, 0.4f, 0.4f, 1f);
				rankScript.timerLabel.color = new Color (0.4f, 0.4f, 0.4f, 1f);
			}
		}
	}
}

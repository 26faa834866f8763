/*
 * Eases the camera toward the player each physics step, and can snap it to a given position.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour {

	private Transform Player;
	private Vector2 targetPos;
	private float smoothness = 10f;

	void Start () {
		Player = GameObject.FindGameObjectWithTag ("Player").transform;
	}

	void FixedUpdate () {
		// Covers a fixed share of the remaining gap each step: 0.02 s × 10 gives 0.2 of it.
		this.transform.localPosition = Vector2.Lerp (this.transform.localPosition, Player.localPosition, Time.deltaTime * smoothness);
	}

	public void FollowToRebirthPos(Vector2 pos){
		this.transform.localPosition = pos;
	}
}

/*
 * Tutorial steering: on press, turns the player's body sprite from this control's position toward
 * the touch point and shows the touch sprite there, hiding it on release. Unlike the in-game
 * control, it does not move to the touch point and reacts to presses only, not drags.
 */
using UnityEngine;

public class Guide_Operate : MonoBehaviour {

	private Transform player;
	private Guide_Player guide_player;
	private Vector2 dir;
	private UIEventListener listener;
	private UISprite touchSprite;
	private Transform body;
	private Vector3 mouseScreenPos;

	void Start () {
		player = GameObject.FindGameObjectWithTag ("Player").transform;
		guide_player = player.GetComponent <Guide_Player>();
		body = player.Find ("bodySprite");
		listener = GetComponent <UIEventListener>();
		touchSprite = transform.Find ("touchSprite").GetComponent<UISprite>();
	}

	void Update () {
		if (Input.GetMouseButtonDown (0)) {
			mouseScreenPos = UICamera.currentCamera.ScreenToWorldPoint (Input.mousePosition);
			dir = transform.position - mouseScreenPos;
			body.up = -dir;

			touchSprite.transform.up = -dir;
			touchSprite.transform.position = mouseScreenPos;
			touchSprite.enabled = true;

		} else if (Input.GetMouseButtonUp (0)) {
			touchSprite.enabled = false;
		}
	}
}

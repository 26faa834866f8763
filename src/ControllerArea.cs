/*
 * Turns the player by dragging. A press moves this control to the touch point, and each drag event
 * points the player and the touch sprite from that point toward the finger. Releasing hides the
 * sprite.
 */
using UnityEngine;

public class ControllerArea : MonoBehaviour {

	private Transform player;
	private PlayerController playerController;
	private Vector2 dir;
	private UIEventListener listener;
	private UISprite touchSprite;
	private Vector3 mouseScreenPos;

	void Start () {
		player = GameObject.FindGameObjectWithTag ("Player").transform;
		playerController = player.GetComponent <PlayerController>();
		listener = GetComponent <UIEventListener>();
		touchSprite = transform.Find ("touchSprite").GetComponent<UISprite>();
	}

	void Update () {
		if (Input.GetMouseButtonDown (0)) {
			transform.position = UICamera.currentCamera.ScreenToWorldPoint (Input.mousePosition);
		}

		if (Input.GetMouseButtonUp (0)) {
			touchSprite.enabled = false;
		}
	}

	void OnGUI () {
		// No steering while the player is damaged or time is stopped, as when the game-over panel
		// is up.
		if (playerController.isDamage || Time.timeScale == 0) {
			return;
		}

		if (Event.current.type == EventType.MouseDrag) {
			if (!UICamera.currentCamera) {
				return;
			}
		
			mouseScreenPos = UICamera.currentCamera.ScreenToWorldPoint (Input.mousePosition);
			dir = transform.position - mouseScreenPos;
			player.up = -dir;

			touchSprite.transform.up = -dir;
			touchSprite.transform.position = mouseScreenPos;
			touchSprite.enabled = true;
		}
	}
}

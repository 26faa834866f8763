/*
 * Scripted tutorial player. Three taps must come in order, bottom-right, top-right, then top-left,
 * and each fires an attack and moves the hand prompt. After the third, FixedUpdate moves the
 * player, handles later taps and checks the attack zone each step. Guide_Face, Guide_AttackScope
 * and the triggers below start and stop movement through stop.
 */
using UnityEngine;

public class Guide_Player : MonoBehaviour {

	public Guide_RewardSystem rewardSystem;
	public Guide_Face guide_Face;
	private Rigidbody2D rgd;
	private AudioSource attackAudio;
	private Vector2 dir;
	private float speed = 0.5f;
	public bool stop = true;
	public int step;
	public CircleCollider2D viewCircle;
	private UILabel nameLabel;

	/// <summary>
	/// Counts the scripted taps done, from 0 to 3; each tap is accepted only in its turn.
	/// </summary>
	private int mouseTouch = 0;
	private Vector2 mousePos;
	/// <summary>
	/// Set by Update on any press, and cleared in FixedUpdate once mouseTouch has reached 3.
	/// </summary>
	private bool tapped;
	private Vector2 beforePos;
	private Vector2 curPos;

	void Awake () {
		Application.targetFrameRate = 75;
	}

	void Start () {
		rewardSystem = GetComponent <Guide_RewardSystem> ();
		guide_Face = transform.parent.Find ("Camera").GetComponent<Guide_Face> ();
		attackAudio = GetComponent <AudioSource> ();
		attackAudio.time = 0.2f;
		attackAudio.volume = PlayerPrefs.GetFloat ("music_1");
		rgd = GetComponent <Rigidbody2D> ();
		viewCircle = GetComponent <CircleCollider2D> ();
		dir = new Vector2 (-1, 1).normalized;
		nameLabel = transform.Find ("nameLabel").GetComponent <UILabel>();
		nameLabel.text = PlayerPrefs.GetString ("name");

		guide_Face.ShowGuide (new Vector3 (150, -700, 0), new Vector3 (150, -550, 0));
	}

	void Update () {
		if (Input.GetMouseButtonDown (0)) {
			mousePos = UICamera.currentCamera.ScreenToWorldPoint (Input.mousePosition);
			tapped = true;

			// Regions are in UI camera world units; a tap in the right region but out of turn does
			// nothing.
			if (mousePos.x > 0.4f && mousePos.y < 0.4f) {
				if (mouseTouch == 0) {
					mouseTouch = 1;
					rewardSystem.Attack ();
					attackAudio.Play ();
					guide_Face.ShowGuide (new Vector3 (150, -450, 0), new Vector3 (150, -300, 0));
				}
			} else if (mousePos.x > 0.4f && mousePos.y > 0.4f) {
				if (mouseTouch == 1) {
					mouseTouch = 2;
					rewardSystem.Attack ();
					attackAudio.Play ();
					guide_Face.ShowGuide (new Vector3 (-150, -450, 0), new Vector3 (-150, -300, 0));
				}
			} else if (mousePos.x < 0.4f && mousePos.y > 0.4f) {
				if (mouseTouch == 2) {
					guide_Face.HideGuide ();
					mouseTouch = 3;
					stop = false;
					rewardSystem.Attack ();
					attackAudio.Play ();
				}
			}
				
		}
	}

	void FixedUpdate () {
		// Until the scripted taps finish, the player neither moves nor checks the attack zone.
		if (mouseTouch < 3) {
			return;
		}

		Move ();

		// After the taps, the first two kills need a tap in the left side area shown by the hand;
		// after that any tap attacks.
		// A tap is kept by Update until the next physics step, which may come a frame later.
		if (tapped) {
			tapped = false;
			if (rewardSystem.serialKill == 0) {
				// Uses the position that Update saved with the tap, because FixedUpdate does not
				// sample the pointer itself.
				if (mousePos.x < -0.2f && mousePos.y < 0.2f) {
					rewardSystem.Attack ();
					attackAudio.Play ();
				}
			} else if (rewardSystem.serialKill == 1) {
				if (mousePos.x < -0.2f && mousePos.y > 0.2f) {
					rewardSystem.Attack ();
					attackAudio.Play ();
				}
			} else {
				rewardSystem.Attack ();
				attackAudio.Play ();
			}
		}

		rewardSystem.TriggerAttackScope ();
	}

	void Move () {
		if (stop) {
			return;
		}

		beforePos = transform.localPosition;
		// Translate works in the player's local space; at 0.5 units per second with a 0.02 s step,
		// it moves 0.01 units.
		transform.Translate (dir * speed * Time.deltaTime);
		curPos = transform.localPosition;
	}

	void OnCollisionEnter2D (Collision2D other) {
		if (other.collider.tag == "wall" || other.collider.tag == "npc") {
			// Reflects the last actual step rather than dir. For example, moving (-0.71, 0.71)
			// into a wall with normal (1, 0) turns to (0.71, 0.71).
			Vector2 inDir = curPos - beforePos;
			dir = Vector2.Reflect (inDir, other.contacts [0].normal).normalized;
		}
	}

	void OnTriggerEnter2D (Collider2D other) {
		if (other.tag == "npc") {
			// The player halts when an npc enters its trigger; on the first step, the hand points
			// at the spot to tap.
			stop = true;

			if (step == 0) {
				guide_Face.ShowGuide (new Vector3 (-150, -700, 0), new Vector3 (-150, -550, 0));
			}
		}
	}

	public void Kill () {
		guide_Face.ShowSerialKill (rewardSystem.serialKill);
	}
}

/*
 * Runs the in-game overlay for the player. It shows the end panel and stops time once the player
 * is damaged, flashes the kill-streak count, and handles pause, resume and return to the menu.
 * Pausing deactivates the player object rather than stopping time, and resuming restores the
 * velocity saved at pause.
 */
using UnityEngine;

public class GameFace : MonoBehaviour {

	private GameObject player;
	private PlayerController playerController;
	private RewardSystem rewardSystem;
	private GameObject accountFace;
	private UILabel serialKillLabel;
	private TweenAlpha serialKillAlpha;
	private AudioSource bgAudio;

	private UIButton pauseBtn;
	private UIButton startBtn;
	private UIButton backBtn;
	private GameObject pauseFace;
	private Vector2 playerVelocity;

	void Start () {
		player = GameObject.FindGameObjectWithTag ("Player");
		playerController = player.GetComponent<PlayerController> ();
		rewardSystem = player.GetComponent<RewardSystem> ();

		accountFace = transform.Find ("accountFace").gameObject;
		serialKillLabel = transform.Find ("serialKillLabel").GetComponent<UILabel> ();
		serialKillAlpha = serialKillLabel.GetComponent<TweenAlpha> ();

		pauseBtn = transform.Find ("pauseBtn").GetComponent<UIButton> ();
		pauseFace = transform.Find ("pauseFace").gameObject;
		startBtn = pauseFace.transform.Find ("startBtn").GetComponent<UIButton> ();
		backBtn = pauseFace.transform.Find ("backBtn").GetComponent<UIButton> ();
		// The delegates bind by method name, so renaming a handler method means changing its
		// string here too.
		pauseBtn.onClick.Add (new EventDelegate (this, "OnPauseClick"));
		startBtn.onClick.Add (new EventDelegate (this, "OnStartClick"));
		backBtn.onClick.Add (new EventDelegate (this, "OnBackClick"));

		bgAudio = transform.parent.GetComponent<AudioSource> ();
		bgAudio.volume = PlayerPrefs.GetFloat ("music_1");
	}

	void Update () {
		// The activeSelf check makes this run once, on the first frame the player is damaged.
		if (playerController.isDamage && !accountFace.activeSelf) {
			accountFace.SetActive (true);
			Time.timeScale = 0;
		}
	}

	public void ShowSerialKill (int serialKill) {
		// A streak of 3 reads "x3".
		serialKillLabel.text = "x" + serialKill.ToString ();
		serialKillAlpha.PlayForward ();
		Invoke ("HideSerialKill", 1f);
	}

	void HideSerialKill () {
		serialKillAlpha.PlayReverse ();
	}

	void OnPauseClick () {
		Menu.BtnMusicManager(pauseBtn);
		pauseFace.SetActive (true);
		// Saved before deactivation so that OnStartClick can give the player the same motion back.
		playerVelocity = player.GetComponent<Rigidbody2D> ().velocity;
		player.SetActive (false);
	}

	void OnStartClick () {
		Menu.BtnMusicManager(startBtn);
		pauseFace.SetActive (false);
		player.SetActive (true);
		player.GetComponent<Rigidbody2D> ().velocity = playerVelocity;
	}

	void OnBackClick () {
		Menu.BtnMusicManager(backBtn);
		UnityEngine.SceneManagement.SceneManager.LoadSceneAsync ("Menu");
	}
}

/*
 * Tutorial overlay: a mark and a tweening hand point at where to tap next, a label flashes the
 * kill count, and the back button returns to the menu. Guide_Player and Guide_AttackScope drive it
 * through ShowGuide, HideGuide, ShowSerialKill and label.
 */
using UnityEngine;

public class Guide_Face : MonoBehaviour {

	Guide_Player guide_player;
	UISprite mark;
	GameObject hand;
	TweenPosition handTweenPos;

	UILabel serialKillLabel;
	TweenAlpha serialKillAlpha;

	public GameObject label;

	UIButton backBtn;

	/// <summary>
	/// References are set in Awake because Guide_Player calls ShowGuide from its Start, and Awake
	/// runs before Start in the scene.
	/// </summary>
	void Awake () {
		guide_player = transform.parent.Find ("Player").GetComponent<Guide_Player> ();

		mark = transform.Find ("mark").GetComponent<UISprite> ();
		hand = transform.Find ("hand").gameObject;
		handTweenPos = hand.GetComponent<TweenPosition> ();

		serialKillLabel = transform.Find ("serialKillLabel").GetComponent<UILabel> ();
		serialKillAlpha = serialKillLabel.GetComponent<TweenAlpha> ();

		backBtn = transform.Find ("backBtn").GetComponent <UIButton>();
		backBtn.onClick.Add (new EventDelegate (this, "OnBackClick"));

		label = transform.Find ("Label").gameObject;
	}

	public void ShowSerialKill (int serialKill) {
		serialKillLabel.text = "x" + serialKill.ToString ();
		serialKillAlpha.PlayForward ();
		Invoke ("HideSerialKill", 1f);
	}

	void HideSerialKill () {
		serialKillAlpha.PlayReverse ();
	}

	public void ShowGuide (Vector3 handFrom, Vector3 handTo) {
		mark.enabled = true;
		hand.SetActive (true);
		handTweenPos.from = handFrom;
		handTweenPos.to = handTo;
		handTweenPos.PlayForward ();
	}

	public void HideGuide () {
		mark.enabled = false;
		hand.SetActive (false);
		// Hiding the guide also lets the tutorial player move again.
		guide_player.stop = false;
	}

	void OnBackClick () {
		// The tutorial counts as done only after the third kill; the menu loads either way.
		if (guide_player.rewardSystem.serialKill >= 3) {
			PlayerPrefs.SetInt ("guide", 1);
		}
		
		UnityEngine.SceneManagement.SceneManager.LoadSceneAsync ("Menu");
	}
}

using UnityEngine;

/// <summary>
/// Holds the game frozen for a moment at scene start, then unpauses and removes itself.
/// </summary>
public class GameWait : MonoBehaviour {

	private float timer = 0.3f;

	void Start () {
		Time.timeScale = 0;
	}

	// Update is called once per frame
	void Update () {
		// Counts down by a fixed step per frame, because deltaTime is zero while timeScale is 0.
		timer -= 0.02f;

		if (timer <= 0) {
			Time.timeScale = 1;
			Destroy (GetComponent<GameWait>());
		}
	}
}

/*
 * Writes default settings on the first launch only; the doOnce flag reads 0 when unset and is then
 * saved as 1.
 */
using UnityEngine;

public class DoOnce : MonoBehaviour {

	void Awake () {
		if (PlayerPrefs.GetInt ("doOnce") == 0) {
			PlayerPrefs.SetInt ("doOnce", 1);

		} else {
			return;
		}

		PlayerPrefs.SetFloat ("music_0", 1);
		PlayerPrefs.SetFloat ("music_1", 0.5f);
		PlayerPrefs.SetInt ("changeName", 0);
		PlayerPrefs.SetInt ("gold", 0);
		PlayerPrefs.SetInt ("role_0_skin_0", 1);
		PlayerPrefs.SetString ("useSkin", "role_0_skin_0");
	}
}

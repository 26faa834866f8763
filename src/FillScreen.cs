/*
 * Sets the background's width to fit the screen's aspect ratio at its height, and the logo's width
 * to match.
 */
using UnityEngine;

public class FillScreen : MonoBehaviour {

	private UI2DSprite bgSprite;

	void Awake () {
		bgSprite = transform.Find ("BgSprite").GetComponent<UI2DSprite> ();

		UIRoot ur = FindObjectOfType<UIRoot> ();

		if (ur != null) {
			// For a 1920×1080 screen, scale is 0.5625, so a height of 640 gives a width of
			// ceil(1137.8) = 1138.
			float scale = (float)Screen.height / Screen.width;
			bgSprite.width = Mathf.CeilToInt (bgSprite.height / scale);

			if (transform.Find ("gameLogo") != null) {
				transform.Find ("gameLogo").GetComponent <UI2DSprite> ().width = bgSprite.width;
			}
		}
	}
}

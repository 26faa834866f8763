using UnityEngine;

/// <summary>
/// Shop panel; shows the stored gold.
/// </summary>
public class ShopFace : MonoBehaviour {

	private UILabel goldLabel;

	void Awake () {
		goldLabel = transform.Find ("goldLabel").GetComponent<UILabel> ();
	}

	public void UpdateGoldShow () {
		goldLabel.text = PlayerPrefs.GetInt ("gold").ToString ();
	}
}

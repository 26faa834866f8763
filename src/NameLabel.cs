/*
 * Shows a name on a UILabel with a given color and local position, caching the label in Awake.
 */
using UnityEngine;

public class NameLabel : MonoBehaviour {

    UILabel label;

	// Use this for initialization
	void Awake () {
        label = GetComponent<UILabel>();

	}
	public void	LeaveName(string myName, Color color, Vector2 pos) {
        label.text = myName;
        label.color = color;
        label.transform.localPosition = pos;
    }
}

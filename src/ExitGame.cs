/*
 * Ends the analytics session on quit or pause, and starts a new one on resume.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ExitGame : MonoBehaviour {

	void OnApplicationQuit() {
		TalkingDataGA.OnEnd ();
	}

	void OnApplicationPause(bool paused) {
		if (paused){
			TalkingDataGA.OnEnd ();
		} else {
			TalkingDataGA.OnStart("YOUR_TALKINGDATA_APP_ID",string.Empty);
		}
	}
}

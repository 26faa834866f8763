/*
 * Starts two analytics sessions at launch, then loads the Menu scene asynchronously after 1.5
 * seconds.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CompanyLogo : MonoBehaviour {

	void Start () {
		TalkingDataGA.OnStart ("YOUR_TALKINGDATA_APP_ID", "AppStore");
		Umeng.Analytics.StartWithAppKeyAndChannelId ("YOUR_UMENG_APP_KEY", "AppStore");
		Invoke ("NextScene", 1.5f);
	}

	void NextScene () {
		SceneManager.LoadSceneAsync("Menu");
	}

}

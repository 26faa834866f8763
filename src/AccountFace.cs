/*
 * Fills in an end-of-round result panel. Start looks up child widgets by name and finds the
 * player's place in the sibling Billboard's score list. It then uses that place to award and save
 * gold, and uses the player's timer to pick a medal sprite. The buttons play a click sound and
 * load a scene asynchronously.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AccountFace : MonoBehaviour {

    private UIButton backBtn;
    private UIButton playBtn;
    private UIButton shareBtn;
    private UILabel nameLabel;
    private UILabel timerLabel;
    private UILabel goldLabel;
    private UISprite medalSprite;


    /// <summary>
    /// 1-based position of the player in the Billboard list; it stays 0 when no entry's Role is the
    /// player's transform, which yields zero gold.
    /// </summary>
    private int rank;
    private PlayerController playerController;
    // Use this for initialization
    void Start () {
        backBtn = transform.Find("backBtn").GetComponent<UIButton>();
        playBtn = transform.Find("playBtn").GetComponent<UIButton>();
        shareBtn = transform.Find("shareBtn").GetComponent<UIButton>();
        nameLabel = transform.Find("nameLabel").GetComponent<UILabel>();
        timerLabel = transform.Find("timerLabel").GetComponent<UILabel>();
        goldLabel = transform.Find("goldLabel").GetComponent<UILabel>();

        backBtn.onClick.Add(new EventDelegate(this, "OnBackClick"));
        playBtn.onClick.Add(new EventDelegate(this, "OnPlayClick"));
        shareBtn.onClick.Add(new EventDelegate(this, "OnShareClick"));

        medalSprite= transform.Find("medalSprite").GetComponent<UISprite>();
        // The player is found under this panel's grandparent, so the panel must sit two levels
        // below the object that holds Player.
        playerController = transform.parent.parent.Find("Player").GetComponent<PlayerController>();

        nameLabel.text = PlayerPrefs.GetString("name");
        int tempRank = 0;
        // Entries are counted in list order, so the first entry is rank 1; only a match sets the
        // timer text, otherwise timerLabel keeps its scene text.
        foreach (Score item in transform.parent.Find("Billboard").GetComponent<Billboard>().score)
        {
            tempRank++;
            if (playerController.transform == item.Role)
            {
                timerLabel.text = playerController.timer.ToString();
                rank = tempRank;
            }
        }
        // Both calls read rank and the player's timer, so they must stay after the loop.
        GetGoldReward();
        ShowMedalSprite();
    }

    private void GetGoldReward() {
        if (rank == 1)
        {
            goldLabel.text ="3";
        }
        else if (rank == 2)
        {
            goldLabel.text = "2";
        }
        else if (rank == 3)
        {
            goldLabel.text = "1";
        }
        else
        {
            goldLabel.text = "0";
        }
        // The reward is parsed back from the label and added to the saved total, so each run of
        // Start adds it again.
        PlayerPrefs.SetInt("gold",PlayerPrefs.GetInt("gold")+int.Parse( goldLabel.text));
    }

    private void ShowMedalSprite() {
        // The timer falls into 30-unit buckets: 75 fails the first two tests and passes the third,
        // picking the third medal, and anything above 120 gets the fifth.
        if (playerController.timer <= 30)
        {
            medalSprite.spriteName = "结算图标1";
        }
        else if (playerController.timer > 30 && playerController.timer <= 60)
        {
            medalSprite.spriteName = "结算图标2";
        }
        else if (playerController.timer > 60 && playerController.timer <= 90)
        {
            medalSprite.spriteName = "结算图标3";
        }
        else if (playerController.timer > 90 && playerController.timer <= 120)
        {
            medalSprite.spriteName = "结算图标4";
        }
        else
        {
            medalSprite.spriteName = "结算图标5";
        }
        medalSprite.MakePixelPerfect();
    }

    void OnBackClick()
    {
        Menu.BtnMusicManager(backBtn);
        SceneManager.LoadSceneAsync("Menu");
    }
    void OnPlayClick()
    {
        Menu.BtnMusicManager(playBtn);
        SceneManager.LoadSceneAsync("Game");
        // Time.timeScale persists across scene loads, so resetting it lets the Game scene run at
        // normal speed.
        Time.timeScale = 1;
    }
    void OnShareClick() {
        Menu.BtnMusicManager(shareBtn);
    }

}

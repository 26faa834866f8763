/*
 * Main menu controller. Start resets the time scale, then finds each button under btnBar and
 * attaches its click handler. Every handler first calls BtnMusicManager, so the click sound plays
 * at the stored volume. Battle loads the Game scene asynchronously. Shop, rule and set each
 * activate their panel and play its TweenPosition forward, and the shop also refreshes its gold
 * display. Share and special-price only set the sound volume.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;


public class Menu : MonoBehaviour {

    private Transform btnBar;
    private UIButton battleBtn, shopBtn, ruleBtn, shareBtn, setBtn, specialPriceBtn;
    private GameObject shopFace, setFace, rule;

    private UIButton adsBtn;

    // Use this for initialization
    void Start () {
        // Time.timeScale survives scene loads, so a value left over from the Game scene would
        // otherwise carry into the menu.
        Time.timeScale = 1f;


        //注册按钮事件
        btnBar = transform.Find("btnBar");

        //开始按键
        battleBtn = btnBar.Find("battleBtn").GetComponent<UIButton>();
        battleBtn.onClick.Add(new EventDelegate(this, "OnBattleClick"));

        //商店按钮
        shopBtn = btnBar.Find("shopBtn").GetComponent<UIButton>();
        shopBtn.onClick.Add(new EventDelegate(this, "OnShopClick"));

        shopFace = transform.Find("shopFace").gameObject;
        rule = transform.Find("rule").gameObject;

        //规则按钮
        ruleBtn = btnBar.Find("ruleBtn").GetComponent<UIButton>();
        ruleBtn.onClick.Add(new EventDelegate(this, "OnRuleClick"));

        //分享按钮
        shareBtn = btnBar.Find("shareBtn").GetComponent<UIButton>();
        shareBtn.onClick.Add(new EventDelegate(this, "OnShareClick"));

        //设置按钮
        setBtn = btnBar.Find("setBtn").GetComponent<UIButton>();
        setBtn.onClick.Add(new EventDelegate(this, "OnSetClick"));

        setFace = transform.Find("setFace").gameObject;

        //特价按钮
        specialPriceBtn = btnBar.Find("specialPriceBtn").GetComponent<UIButton>();
        specialPriceBtn.onClick.Add(new EventDelegate(this, "OnSpecialPriceClick"));
    }
    /// <summary>
    /// Coroutine that deactivates go after the given number of seconds; it has effect only when
    /// started through StartCoroutine.
    /// </summary>
    public IEnumerator HidePanel(float time, GameObject go)
    {
        yield return new WaitForSeconds(time);
        go.SetActive(false);
    }

    private void OnBattleClick()
    {
        BtnMusicManager(battleBtn);
        // The load runs in the background, and the menu stays on screen until the new scene
        // activates.
        SceneManager.LoadSceneAsync("Game");
    }

    private void OnShopClick()
    {
        BtnMusicManager(shopBtn);
        shopFace.SetActive(true);
        shopFace.GetComponent<TweenPosition>().PlayForward();
        // The gold display is refreshed after activation so the panel shows the current amount
        // each time it opens.
        shopFace.GetComponent<ShopFace>().UpdateGoldShow();
    }

    private void OnRuleClick()
    {
        BtnMusicManager(ruleBtn);
        rule.SetActive(true);
        rule.GetComponent<TweenPosition>().PlayForward();
    }

    private void OnSetClick()
    {
        BtnMusicManager(setBtn);
        setFace.SetActive(true);
        setFace.GetComponent<TweenPosition>().PlayForward();

    }
    private void OnShareClick()
    {
        BtnMusicManager(shareBtn);
    }

    private void OnSpecialPriceClick()
    {
        BtnMusicManager(specialPriceBtn);
    }


    //给按钮时间添加按钮声音
    public static void BtnMusicManager(UIButton btn)
    {
        // Static so other screens can use it, as InputNameFace does; it reads the volume from the
        // music_0 key at click time and gets 0 if nothing was saved.
        btn.GetComponent<UIPlaySound>().volume = PlayerPrefs.GetFloat("music_0");
    }
}

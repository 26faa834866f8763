/*
 * Drives the host's Logo and Menu scenes through the HostTest base: each test starts a scene on a
 * fresh run, issues commands such as wait, click, type, pause and show, then checks the reported
 * lines, the stored PlayerPrefs and the scene tree. Said() empties the report buffer on each call,
 * so every assertion sees only what was reported since the previous one.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests : HostTest
{
    [Fact]
    public void SplashStartsBothSessionsThenTheMenuFollows()
    {
        Start("Logo");
        Run("wait 1.4");
        var said = Said();
        Assert.Contains("TalkingDataGA: session started", said);
        Assert.Contains("Umeng.Analytics: session started", said);
        // At 1.4 seconds both sessions have started but Menu has not loaded; by 1.6 it has, so the
        // switch falls between the two waits.
        Assert.DoesNotContain("scene Menu loaded", said);
        Run("wait 0.2");
        Assert.Contains("scene Menu loaded", Said());
    }

    [Fact]
    public void SessionEndsOnPauseAndQuitAndStartsOnResume()
    {
        Start("Menu");
        Run("wait 0.1", "pause");
        // Trim drops the trailing newline, so pausing must report exactly one line.
        Assert.Equal("TalkingDataGA: session ended", Said().Trim());
        Run("resume");
        Assert.StartsWith("TalkingDataGA: session started", Said());
        // Quit is expected to return false and to report the session's end.
        Assert.False(Host.Commands.Run("quit"));
        Assert.Equal("TalkingDataGA: session ended", Said().Trim());
    }

    [Fact]
    public void FirstLaunchWritesTheDefaultsOnce()
    {
        Start("Logo");
        Assert.Equal(1f, PlayerPrefs.GetFloat("music_0"));
        Assert.Equal(0.5f, PlayerPrefs.GetFloat("music_1"));
        Assert.Equal(1, PlayerPrefs.GetInt("role_0_skin_0"));
        Assert.Equal("role_0_skin_0", PlayerPrefs.GetString("useSkin"));
        PlayerPrefs.SetInt("gold", 5);
        // Reloading Logo leaves gold at 5, which is how the test tells that the defaults are
        // written only on the first launch.
        Engine.LoadScene("Logo");
        Assert.Equal(5, PlayerPrefs.GetInt("gold"));
    }

    [Fact]
    public void NameEntryRefusesAnEmptyNameAndStoresAGivenOneForGood()
    {
        Start("Menu");
        Run("click Menu/inputNameFace/randomNameBtn");
        // A random name must be one of the lines of Resources/Name.txt beside the test binaries.
        var names = File.ReadAllText(Path.Combine(System.AppContext.BaseDirectory, "Resources", "Name.txt")).Split('\n');
        Assert.Contains(Find("inputNameFace/nameLabel").GetComponent<UIInput>().value, names);
        // Confirming an empty name must leave the entry panel on screen.
        Run("type Menu/inputNameFace/nameLabel", "click Menu/inputNameFace/confirmBtn");
        Assert.Contains("Menu/inputNameFace", Show());
        Run("type Menu/inputNameFace/nameLabel Ada Lovelace", "click Menu/inputNameFace/confirmBtn");
        Assert.Equal("Ada Lovelace", PlayerPrefs.GetString("name"));
        Assert.DoesNotContain("Menu/inputNameFace", Show());
        // After a reload the stored name keeps the panel away.
        Engine.LoadScene("Menu");
        Run("wait 0.1");
        Assert.Null(Find("inputNameFace"));
    }

    [Fact]
    public void MenuButtonsOpenTheirPanelsAtTheStoredVolume()
    {
        Start("Menu");
        // The prefs are set after Start, so the panels and the click sound must read them when
        // used.
        PlayerPrefs.SetFloat("music_0", 0.3f);
        PlayerPrefs.SetInt("gold", 7);
        Run("click Menu/btnBar/shopBtn", "click Menu/btnBar/ruleBtn", "click Menu/btnBar/setBtn", "wait 0.5");
        var shown = Show();
        Assert.Contains("Menu/shopFace/goldLabel: \"7\"", shown);
        Assert.Contains("Menu/shopFace: sprite shopFace at (0, 0)", shown);
        Assert.Contains("Menu/rule: sprite rule at (0, 0)", shown);
        Assert.Contains("Menu/setFace: sprite setFace at (0, 0)", shown);
        Run("click Menu/btnBar/shareBtn");
        Assert.Equal("click sound at volume 0.3", Said().Trim());
        Run("click Menu/btnBar/battleBtn");
        Assert.Equal("click sound at volume 0.3\nscene Game loaded", Said().Trim());
    }

    [Fact]
    public void BackgroundFitsTheScreenAndTheRuleViewportFitsItsCorners()
    {
        Start("Logo");
        var shown = Show();
        Assert.Contains("Logo/bg/BgSprite: 1080 x 1920", shown);
        Assert.Contains("Logo/bg/gameLogo: 1080 x 400", shown);

        Engine.LoadScene("Menu");
        Run("wait 0.1");
        Assert.DoesNotContain("ruleCamera", Show());
        Run("click Menu/btnBar/ruleBtn", "wait 0.5");
        // The viewport is given as fractions of the screen.
        Assert.Contains("Menu/ruleCamera: camera rect (0.13, 0.135, 0.741, 0.729)", Show());

        // Menu.HidePanel: the panel goes after its delay, and the viewport's camera with it.
        var menu = Scene.transform.GetComponent<Menu>();
        menu.StartCoroutine(menu.HidePanel(0.5f, Find("rule").gameObject));
        // Waiting 0.4 and then 0.2 more brackets the 0.5 delay: the camera is still there at 0.4
        // and gone by 0.6.
        Run("wait 0.4");
        Assert.Contains("ruleCamera", Show());
        Run("wait 0.2");
        Assert.DoesNotContain("ruleCamera", Show());
        Assert.False(Find("rule").gameObject.activeSelf);
    }

    [Fact]
    public void LeaveNameSetsTextTintAndPlace()
    {
        Start("Menu");
        var label = new GameObject("leftName");
        label.transform.SetParent(Scene.transform, false);
        label.AddComponent<UILabel>();
        label.AddComponent<NameLabel>();
        // A short wait advances the scene before LeaveName is called.
        Run("wait 0.02");
        label.GetComponent<NameLabel>().LeaveName("Ada", Color.red, new Vector2(10, 20));
        // The shown line carries the text, the position and the tint together.
        Assert.Contains("Menu/leftName: \"Ada\" at (10, 20) (red)", Show());
    }
}

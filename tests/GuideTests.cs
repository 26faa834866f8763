/*
 * Tests the Guide tutorial scene: screen taps at set points advance its steps in order, moving the
 * player to kill npc_0, npc_1 and npc_2 while the hand sprite moves between steps, and the back
 * button returns to Menu.
 */
using UnityEngine;
using Xunit;

public class GuideTests : HostTest
{
    static Vector3 PlayerAt => GameObject.FindGameObjectWithTag("Player").transform.localPosition;

    [Fact]
    public void TutorialIsFinishedByTaps()
    {
        Start("Guide");
        Run("tap 1000 200", "wait 0.2", "tap 1000 1800", "wait 0.2", "tap 100 1800", "wait 0.5");
        Assert.NotEqual(Vector3.zero, PlayerAt);
        var stoppedAt = PlayerAt;
        Run("wait 0.2");
        // Between steps the player stands still until the next tap.
        Assert.Equal(stoppedAt, PlayerAt);
        Assert.Contains("Guide/Camera/hand: sprite hand at (-150, -550)", Show());

        Run("tap 60 736", "wait 0.5");
        Assert.Null(Find("npc_0"));
        Assert.Contains("serialKillLabel: \"x1\"", Show());
        Run("tap 60 1237", "wait 0.6");
        Assert.Null(Find("npc_1"));
        Assert.Contains("serialKillLabel: \"x2\"", Show());
        Assert.NotEqual(stoppedAt, PlayerAt);

        Run("tap 100 1800", "wait 0.5");
        Assert.Null(Find("npc_2"));
        var shown = Show();
        Assert.Contains("Guide/Camera/hand: sprite hand at (-290, 450)", shown);
        Assert.Contains("weaponPoint_1: sprite", shown);
        Run("click Guide/Camera/backBtn");
        Assert.Equal(1, PlayerPrefs.GetInt("guide"));
        Assert.Contains("scene Menu loaded", Said());
    }

    [Fact]
    public void OpeningTapsCountOnlyInOrderAndAnEarlyBackLeavesItUndone()
    {
        Start("Guide");
        // Skipping the first tap leaves the later ones without effect, so the player stays at the
        // origin.
        Run("tap 100 1800", "tap 1000 1800", "wait 0.5");
        Assert.Equal(Vector3.zero, PlayerAt);
        Run("click Guide/Camera/backBtn");
        Assert.Equal(0, PlayerPrefs.GetInt("guide"));
        Assert.Contains("scene Menu loaded", Said());
    }
}

/*
 * Plays the Game scene through the HostTest helpers, which start a scene (in some tests with the
 * player's name), run scripted waits, drags and clicks, and read back what is shown or reported.
 * Each test then checks fighters, labels, weapons, leaderboard, pause and result screens through
 * the scene objects and PlayerPrefs.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests : HostTest
{
    /// <summary>
    /// Tag lookups skip objects that are not active in the hierarchy, so Player is null while the
    /// round is switched off behind the pause screen.
    /// </summary>
    static GameObject Player => GameObject.FindGameObjectWithTag("Player");
    static GameObject[] Npcs => GameObject.FindGameObjectsWithTag("npc");

    /// <summary>Stills the round: the player at the centre, the npcs on a ring out of each other's reach.</summary>
    static void Calm()
    {
        Place(Player, 0, 0);
        // Seven points 0.9 rad apart on a 500 px circle: i = 1 lands near (311, 392), and
        // neighbours, the wrap from i = 6 to i = 0 included, stay about 427 px or more apart.
        for (int i = 0; i < 7; i++) Place(Npcs[i], 500 * (float)System.Math.Cos(i * 0.9), 500 * (float)System.Math.Sin(i * 0.9));
    }

    /// <summary>Puts a fighter at a place (pixels), standing still.</summary>
    static void Place(GameObject fighter, float x, float y)
    {
        fighter.transform.localPosition = new Vector3(x, y);
        fighter.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
    }

    [Fact]
    public void RoundStartsFrozenThenFightersDriftAndBounceOffTheWalls()
    {
        Start("Game");
        // The round is still frozen at timeScale 0 at 0.2 s and running by 0.4 s, when every
        // fighter drifts at speed 0.5.
        Run("wait 0.2");
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(Vector3.zero, Player.transform.localPosition);
        Run("wait 0.2");
        Assert.Equal(1, Time.timeScale);
        Assert.All(Npcs.Append(Player), f => Assert.Equal(0.5f, f.GetComponent<Rigidbody2D>().velocity.magnitude, 3));

        var wall = Find("wall_RIGHT").GetComponent<UISprite>();
        // Set at x = 560 and heading right at 0.5, the player must bounce off the right wall
        // within 0.3 s, ending below x = 620 with non-positive x velocity, and the wall's sprite
        // must have left wall_00.
        Player.transform.localPosition = new Vector3(560, 0);
        Player.GetComponent<Rigidbody2D>().velocity = new Vector2(0.5f, 0);
        Run("wait 0.3");
        Assert.True(Player.transform.localPosition.x < 620);
        Assert.True(Player.GetComponent<Rigidbody2D>().velocity.x <= 0);
        Assert.NotEqual("wall_00", wall.spriteName);
        var camera = Find("Camera").localPosition;
        Assert.True(camera.x > 300, "the camera follows the player");
    }

    [Fact]
    public void DragTurnsThePlayerFromWhereTheFingerLandedButNotWhileFrozen()
    {
        Start("Game");
        // The drag starts at the screen centre (540, 960) while the round is still frozen, so the
        // angle stays 0.
        Run("wait 0.02", "drag 540 960 540 700");
        Assert.Equal(0, Player.transform.localEulerAngles.z);
        // A rightward drag of 200 px gives an angle of -90, and Turn((0, 1), -90) = (1, 0), so the
        // first weapon's up points along +x.
        Run("wait 0.3", "drag 300 300 500 300");
        Assert.Equal(-90, Player.transform.localEulerAngles.z, 1);
        Assert.Equal(1, Player.transform.Find("weaponPoint_0").up.x, 3);
    }

    [Fact]
    public void NpcsHaveDistinctNamesNeverThePlayersAndLabelsStayOverThem()
    {
        Start("Game", "Ember");
        Player.transform.localPosition = new Vector3(200, 100);
        Run("wait 1");
        var labels = Npcs.Select(n => n.GetComponent<NpcAI>().nameLabel).ToList();
        var names = labels.Select(l => l.GetComponent<UILabel>().text).ToList();
        Assert.Equal(7, names.Distinct().Count());
        Assert.DoesNotContain("Ember", names);
        // A label follows in Update, so it trails its fighter by at most a frame's move (9.6 px).
        var labelled = Npcs.Select(n => (n.transform, n.GetComponent<NpcAI>().nameLabel)).Append((Player.transform, Player.GetComponent<PlayerController>().nameLabel.transform));
        Assert.All(labelled, l => Assert.InRange(((Vector2)(l.Item2.localPosition - l.Item1.localPosition - new Vector3(0, 70))).magnitude, 0, 10));
    }

    [Fact]
    public void ASpikeKillsAndTheVictimRespawnsUnderANewName()
    {
        Start("Game", "Ada");
        Run("wait 0.4");
        var victim = Npcs[0].GetComponent<NpcAI>();
        var oldName = victim.nameLabel.GetComponent<UILabel>().text;
        Calm();
        // Placed 130 px straight above the centred, unturned player, the victim meets the player's
        // weapon and dies within one frame, counting as the first kill.
        Place(victim.gameObject, 0, 130);
        Run("wait 0.02");
        Assert.True(victim.isDamage);
        Assert.Equal(1, Player.GetComponent<PlayerController>().killCount);
        Assert.Equal(1, PlayerPrefs.GetInt("total"));
        Assert.Equal(1, PlayerPrefs.GetInt("highest"));
        var marker = Find("deathSprite").gameObject;
        Run("wait 0.1");
        Assert.StartsWith("Game/Camera/serialKillLabel: \"x1\"", Line("Game/Camera/serialKillLabel"));

        // About 1.0 s after the kill the victim is back under a new name with its attack scope
        // off; 2.1 s after it the respawn is over and the scope is on again.
        Run("wait 0.9");
        Assert.False(victim.isDamage);
        Assert.True(victim.isRebirth);
        Assert.False(victim.GetComponent<RewardSystem>().attackScope_0.enabled);
        Assert.NotEqual(oldName, victim.nameLabel.GetComponent<UILabel>().text);
        Run("wait 1.1");
        Assert.False(victim.isRebirth);
        Assert.True(victim.GetComponent<RewardSystem>().attackScope_0.enabled);
        Assert.True(marker);
        Run("wait 2");
        Assert.False(marker);
    }

    [Fact]
    public void NoKillByTheDeadNorOfTheRespawning()
    {
        Start("Game");
        Run("wait 0.4");
        var victim = Npcs[0].GetComponent<NpcAI>();
        // A respawning npc is not killed even when put straight onto the weapon.
        victim.isRebirth = true;
        Calm();
        Place(victim.gameObject, 0, 130);
        Run("wait 0.02");
        Assert.False(victim.isDamage);

        victim.isRebirth = false;
        Player.GetComponent<PlayerController>().isDamage = true;
        // With the player dead, the victim is moved away for a frame and back, and still survives.
        Place(victim.gameObject, 0, 300);
        Run("wait 0.02");
        Place(victim.gameObject, 0, 130);
        Run("wait 0.02");
        Assert.False(victim.isDamage);
    }

    [Fact]
    public void WeaponTiersFollowTheStreak()
    {
        Start("Game");
        Run("wait 0.1");
        var weapons = Enumerable.Range(0, 3).Select(i => Player.transform.Find("weaponPoint_" + i)).ToArray();
        // Two characters per weapon, S for a shown sprite and B for an enabled collider, for
        // weapons 0 to 2.
        string Tier() => string.Concat(weapons.Select(w => (w.GetComponent<UISprite>().enabled ? "S" : "-") + (w.GetComponent<BoxCollider2D>().enabled ? "B" : "-")));
        var player = Player.GetComponent<PlayerController>();
        Assert.Equal("SB----", Tier());
        player.Kill();
        Assert.Equal("SB----", Tier());
        // The second kill swaps weapon 0 for weapons 1 and 2, and by seven kills all three are
        // out, weapon 0 with a collider 75 high.
        player.Kill();
        Assert.Equal("--SBSB", Tier());
        for (int i = 0; i < 5; i++) player.Kill();
        Assert.Equal("SBSBSB", Tier());
        Assert.Equal("大突刺_00", weapons[0].GetComponent<UISprite>().spriteName);
        Assert.Equal(75, weapons[0].GetComponent<BoxCollider2D>().size.y);
        // Damage hides every weapon sprite but leaves the colliders enabled.
        player.Damage();
        Assert.Equal("-B-B-B", Tier());
    }

    [Fact]
    public void LeaderboardShowsTheTopThreeByTimeWithThePlayerInRed()
    {
        Start("Game", "Ada");
        Run("wait 0.5");
        Calm();
        // Timers of 0 to 6 for the npcs and 20 for the player rank the player first, npc 6 second
        // and npc 5 third.
        for (int i = 0; i < 7; i++) Npcs[i].GetComponent<NpcAI>().timer = i;
        Player.GetComponent<PlayerController>().timer = 20;
        Run("wait 1");
        var shown = Show();
        Assert.Matches("\"Ada\".*\\(red\\)$", Line("Game/Camera/Billboard/rank_0/name"));
        Assert.Contains("\"" + Npcs[6].GetComponent<NpcAI>().myName + "\"", Line("Game/Camera/Billboard/rank_1/name"));
        Assert.Contains("\"" + Npcs[5].GetComponent<NpcAI>().myName + "\"", Line("Game/Camera/Billboard/rank_2/name"));

        // Once killed, npc 6 is off the board 1.5 s later.
        Npcs[6].GetComponent<NpcAI>().Damage();
        Run("wait 1.5");
        Assert.DoesNotContain(Npcs[6].GetComponent<NpcAI>().myName, Show());
    }

    [Fact]
    public void PauseKeepsTheVelocityAndBackGoesToTheMenu()
    {
        Start("Game");
        Run("wait 0.5");
        var velocity = Player.GetComponent<Rigidbody2D>().velocity;
        Run("click Game/Camera/pauseBtn");
        Assert.Null(Player);
        Assert.True(Find("Camera/pauseFace").gameObject.activeSelf);
        Run("wait 1", "click Game/Camera/pauseFace/startBtn");
        Assert.Equal(velocity, Player.GetComponent<Rigidbody2D>().velocity);
        Run("click Game/Camera/pauseBtn", "click Game/Camera/pauseFace/backBtn");
        Assert.Contains("scene Menu loaded", Said());
    }

    [Fact]
    public void ResultScreenRanksRewardsAndPlaysAgain()
    {
        Start("Game", "Ada");
        // Gold starts at 5; the result reward of 3 shown on goldLabel brings it to 8.
        PlayerPrefs.SetInt("gold", 5);
        Run("wait 0.5");
        Calm();
        foreach (var npc in Npcs) npc.GetComponent<NpcAI>().timer = 0;
        Player.GetComponent<PlayerController>().timer = 40;
        Run("wait 1");
        Player.GetComponent<PlayerController>().timer = 45;
        // Dying ends the round: time stops and the result screen shows the player's name, time 45
        // and a medal sprite.
        Player.GetComponent<PlayerController>().Damage();
        Run("wait 0.1");
        Assert.Equal(0, Time.timeScale);
        var shown = Show();
        Assert.Contains("accountFace/nameLabel: \"Ada\"", shown);
        Assert.Contains("accountFace/timerLabel: \"45\"", shown);
        Assert.Contains("accountFace/goldLabel: \"3\"", shown);
        Assert.Contains("accountFace/medalSprite: sprite 结算图标2", shown);
        Assert.Equal(8, PlayerPrefs.GetInt("gold"));
        Run("click Game/Camera/accountFace/playBtn");
        Assert.Contains("scene Game loaded", Said());
        Run("wait 0.5");
        Assert.Equal(1, Time.timeScale);
    }
}

/*
 * Checks the narrator's typed lines, the death lines, the score milestones, the random kill lines,
 * and effects tied to the death count. Tests set Manager._deathNumbers or _playerScore just below
 * a threshold, then cause one death or one kill. Shown returns null when the named text is not
 * displayed.
 */
using UnityEngine;
using Xunit;

public class NarratorTests : Play
{
    static void KillTheMeleeEnemy()
    {
        // Walking to the part and firing up once kills the melee enemy, which is worth 10 points.
        WalkToPart();
        Hold(0.04f, "VerticalOrientation=1");
    }

    [Fact]
    public void TheNarratorTypesItsLinesAndMilestonesShowAtTheScore()
    {
        Hold(1.3f);
        string typed = Shown("NarratorText");
        // At 1.3 s the line is still being typed: a prefix of "Welcome home." with more than one
        // character. It is complete at 1.8 s and cleared by 2.8 s.
        Assert.True(typed.Length > 1 && typed.Length < 13 && "Welcome home.".StartsWith(typed), typed);
        Hold(0.5f);
        Assert.Equal("Welcome home.", Shown("NarratorText"));
        Hold(1);
        Assert.Null(Shown("NarratorText"));

        Manager._deathNumbers = 2;
        WalkToPart();
        Hold(0.3f, "Vertical=1");
        for (int i = 0; i < 300 && Shown("NarratorText") != "Death line 3"; i++) Hold(0.02f);
        Assert.Equal("Death line 3", Shown("NarratorText"));
        Assert.Equal(3, Manager._deathNumbers);
        Hold(1);

        // 90 + 10 lands exactly on 100. The milestone text stays for about 4 s: still there at 3.9
        // s, gone by 4.1 s.
        Manager._playerScore = 90;
        KillTheMeleeEnemy();
        Assert.Equal("100", Shown("PlayerScoreText"));
        Assert.Equal("Score 100 line", Shown("MilestoneText"));
        Hold(3.9f);
        Assert.Equal("Score 100 line", Shown("MilestoneText"));
        Hold(0.2f);
        Assert.Null(Shown("MilestoneText"));
    }

    [Fact]
    public void AMilestoneNeedsTheScoreToLandExactlyOnIt()
    {
        // 95 + 10 = 105 passes 100 without landing on it, so no milestone shows.
        Manager._playerScore = 95;
        KillTheMeleeEnemy();
        Assert.Equal("105", Shown("PlayerScoreText"));
        Assert.Null(Shown("MilestoneText"));
    }

    [Fact]
    public void RandomLinesShowOnKillsAndTurnRedFromEighteenDeaths()
    {
        // Seeding Random before Boot(0) makes the chosen line the same on every run.
        Random.InitState(1);
        Engine.Boot(0);
        KillTheMeleeEnemy();
        Assert.StartsWith("Random line", Shown("RandomLine"));
        var randomLine = GameScene.texts.Find(t => t.gameObject.name == "RandomLine");
        Assert.Equal(Color.white.ToString(), randomLine.color.ToString());
        Assert.Equal(1, Saw("sound RandomVoice"));
        Hold(1.1f);
        Assert.Null(Shown("RandomLine"));

        // At 18 deaths, the gunner's kill shows a red Dark line and plays DarkVoice.
        Manager._deathNumbers = 18;
        Hold(2.4f, "Horizontal=1");
        Hold(0.6f);
        AimAt(GameObject.FindGameObjectWithTag("EnemyGun").transform);
        Assert.StartsWith("Dark line", Shown("RandomLine"));
        Assert.Equal(Color.red.ToString(), randomLine.color.ToString());
        Assert.Equal(1, Saw("sound DarkVoice"));
    }

    [Fact]
    public void TheGunHidesAtEightDeathsOnlyAndTheLightsTurnRedFromNineteen()
    {
        // Going from 7 to 8 deaths hides the gun, and a shot then plays no Gun particles. The
        // ninth death shows it again and the light is still green.
        Manager._deathNumbers = 7;
        Die();
        Assert.Equal(1, Saw("hide Gun"));
        Hold(0.04f, "HorizontalOrientation=1");
        Assert.Equal(0, Saw("particles Gun"));
        Die();
        Assert.Equal(1, Saw("show Gun"));
        Assert.Equal(Color.green.ToString(), GameScene.homeLight.color.ToString());

        // Going from 18 to 19 deaths turns the home light red.
        Manager._deathNumbers = 18;
        Die();
        Assert.Equal(Color.red.ToString(), GameScene.homeLight.color.ToString());
    }

    [Fact]
    public void AtElevenDeathsThePlayerIsFrozenWhileTheNarratorSpeaks()
    {
        // The eleventh death disables PlayerControls, so holding right for 1 s leaves the player
        // at the origin.
        Manager._deathNumbers = 10;
        Die();
        var controls = GameScene.player.GetComponent<PlayerControls>();
        Assert.False(controls.enabled);
        Hold(1, "Horizontal=1");
        Assert.Equal(Vector3.zero, Player.position);
        var said = new System.Collections.Generic.List<string>();
        // Records the narrator text once a frame for up to 900 frames (18 s) until control
        // returns. The last entry is read on the frame control comes back, so said[^2] is the text
        // just before that.
        for (int i = 0; i < 900 && !controls.enabled; i++) { Hold(0.02f); said.Add(Shown("NarratorText")); }
        Assert.Contains("Death line 11", said);
        Assert.Contains("...", said);
        Assert.Equal("Je ne peux plus tenir ! C'est comme si quelque chose m'en empêcher !", said[^2]);
        Assert.True(controls.enabled);
        Hold(1, "Horizontal=1");
        Assert.True(Player.position.x > 1);
    }
}

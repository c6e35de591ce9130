/*
 * Checks the death sequence, the noise and glitch videos, and how parts of the level are spawned
 * and removed, reading Parts and Manager._deathNumbers. Waits poll in 0.02 s frames under a frame
 * cap, so a case that never happens fails instead of looping.
 */
using UnityEngine;
using Xunit;

public class LevelTests : Play
{
    [Fact]
    public void DeathPlaysTheGlitchCountsSendsHomeAndRemovesThePart()
    {
        WalkToPart();
        // Entering the part turns Noise on, and it stays on through the first 0.3 s of walking up.
        Assert.Equal(1, Saw("video Noise on"));
        Hold(0.3f, "Vertical=1");
        Assert.Equal(0, Saw("video Noise off"));
        // Polls for at most 200 frames, which is 4 s.
        for (int i = 0; i < 200 && Manager._deathNumbers == 0; i++) Hold(0.02f);
        Assert.Equal(1, Saw("video Noise off"));
        Assert.Equal(1, Manager._deathNumbers);
        Assert.Equal(1, Saw("video Glitch on"));
        Hold(0.2f);
        // 0.2 s after the death the player is at the origin. Glitch ends by 0.7 s, and the part is
        // removed within 1.1 s more.
        Assert.Equal(Vector3.zero, Player.position);
        Hold(0.5f);
        Assert.Equal(1, Saw("video Glitch off"));
        Assert.Single(Parts);
        Hold(1.1f);
        Assert.Empty(Parts);
    }

    [Fact]
    public void GlitchDebugEndsTheVideoOnceItHasShownTwoSecondsInAll()
    {
        // Two earlier deaths make the next one the third.
        Die();
        Die();
        Assert.Equal(2, Manager._deathNumbers);
        WalkToPart();
        Hold(0.3f, "Vertical=1");
        Engine.notes.Clear();
        for (int i = 0; i < 200 && Saw("video Glitch on") == 0; i++) Hold(0.02f);
        int frames = 0;
        for (; frames < 100 && Saw("video Glitch off") == 0; frames++) Hold(0.02f);
        // 26 to 31 frames is 0.52 to 0.62 s. If each earlier glitch ran about 0.7 s, as in the
        // test above, this gives 0.7 + 0.7 + 0.6 ≈ 2 s in all.
        Assert.InRange(frames, 26, 31);
    }

    [Fact]
    public void PartsChainEndToEndAndTheDoorStartsAFreshOne()
    {
        // The first part is at (10, 0, 0). Entering it destroys it and spawns a fresh one at the
        // same spot.
        var first = Assert.Single(Parts);
        Assert.Equal(new Vector3(10, 0, 0), first.transform.position);
        WalkToPart();
        Assert.True(first == null);
        var fresh = Assert.Single(Parts);
        Assert.Equal(new Vector3(10, 0, 0), fresh.transform.position);

        // Walking right to x ≈ 50 reaches the fresh part's far end, where the next part appears at
        // (50, 0, 0). The one behind is removed 1.1 s later.
        for (int i = 0; i < 500 && Player.position.x < 49; i++) Hold(0.02f, "Horizontal=1");
        Assert.InRange(Player.position.x, 50, 50.2f);
        Assert.Equal(2, Parts.Length);
        Assert.Equal(new Vector3(50, 0, 0), Parts[1].transform.position);
        Hold(1.1f);
        Assert.True(fresh == null);
        Assert.Single(Parts);
    }

    [Fact]
    public void TheDestructorRemovesItsWorkshopFarWestAndTheCarHidesCartons()
    {
        Hold(4);
        // Within 4 s the car has hidden two cartons.
        Assert.Equal(2, Saw("hide Carton"));
        // After 120 s walking west the workshop still stands, and by 140 s it has been destroyed
        // exactly once.
        Hold(120, "Horizontal=-1");
        Assert.True(GameObject.Find("OldWorkshop") != null);
        Hold(20, "Horizontal=-1");
        Assert.True(GameObject.Find("OldWorkshop") == null);
        Assert.Equal(1, Saw("destroy OldWorkshop"));
    }
}

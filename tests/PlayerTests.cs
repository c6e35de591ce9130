/*
 * Checks movement, footsteps, aiming and firing, and the hold-to-act buttons. Inputs are either
 * held through Hold, or set once with Input.Set and stepped with Engine.Frame so that each frame's
 * notes can be read on their own.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayerTests : Play
{
    [Fact]
    public void AxesMoveThePlayerWithARampFacingTheRunWithFootstepsAboutEveryTwoUnits()
    {
        Hold(1, "Horizontal=1");
        // One second holding right reaches x = 3.7, turns the player to +x and starts the running
        // animation.
        Assert.Equal(3.7f, Player.position.x, 2);
        Assert.Equal(Vector3.right, Player.forward);
        Assert.Equal(1, Saw("anim Player isRunning=True"));

        var steps = new List<float>();
        // Holds left for 500 frames. Notes are cleared every frame so Saw sees that frame's
        // footstep only, and x is recorded at each step.
        Input.Set("Horizontal", -1);
        for (int i = 0; i < 500; i++)
        {
            Engine.notes.Clear();
            Engine.Frame();
            if (Saw("sound FootstepSound") == 1) steps.Add(Player.position.x);
        }
        // Each gap is a - b because x falls while moving left. There must be 18 to 30 gaps, each
        // 1.5 to 2.5 units long, with a spread above 0.2.
        var gaps = steps.Zip(steps.Skip(1), (a, b) => a - b).ToList();
        Assert.InRange(gaps.Count, 18, 30);
        Assert.All(gaps, g => Assert.InRange(g, 1.5f, 2.5f));
        Assert.True(gaps.Max() - gaps.Min() > 0.2f, "the step length varies");
    }

    [Fact]
    public void AimTurnsTheCrosshairAndFiresOnceAPushWithShakeParticlesAndReload()
    {
        var crosshair = Player.Find("Crosshair");
        Hold(0.02f);
        // With no aim input, the crosshair's local left points along world +z.
        Assert.Equal(Vector3.forward, crosshair.rotation * Vector3.left);

        // Two frames of aiming right turn the player to +x and fire once, with three Gun particle
        // notes and a shake gain of 10. 0.08 s later the shake is back to 0 and the reload alpha
        // is 0.2 to 0.4.
        Hold(0.04f, "HorizontalOrientation=1");
        Assert.Equal(Vector3.forward, crosshair.rotation * Vector3.left);
        Assert.Equal(Vector3.right, Player.forward);
        Assert.Equal(1, Saw("sound ShotSound"));
        Assert.Equal(3, Saw("particles Gun"));
        Assert.Equal(10, GameScene.shake.m_AmplitudeGain);
        Hold(0.08f, "HorizontalOrientation=1");
        Assert.Equal(0, GameScene.shake.m_AmplitudeGain);
        Assert.InRange(GameScene.reloadMaterial.color.a, 0.2f, 0.4f);

        // A new push during the reload does not fire. After 0.5 s more the alpha is 1.5 to 1.6 and
        // ReloadSparks has played, and the next push fires.
        Hold(0.2f);
        Hold(0.02f, "HorizontalOrientation=1");
        Assert.Equal(1, Saw("sound ShotSound"));
        Hold(0.5f);
        Assert.InRange(GameScene.reloadMaterial.color.a, 1.5f, 1.6f);
        Assert.Equal(1, Saw("particles ReloadSparks"));
        Hold(0.02f, "HorizontalOrientation=1");
        Assert.Equal(2, Saw("sound ShotSound"));
    }

    [Fact]
    public void HoldingTheAimStickFiresOnceUntilItDropsBelowHalf()
    {
        // -0.6 still counts as held, so returning to -1 does not fire. Only dropping below half,
        // to -0.4, lets the next -1 fire.
        Hold(1, "VerticalOrientation=-1");
        Hold(0.1f, "VerticalOrientation=-0.6");
        Hold(0.1f, "VerticalOrientation=-1");
        Assert.Equal(1, Saw("sound ShotSound"));
        Hold(0.1f, "VerticalOrientation=-0.4");
        Hold(0.1f, "VerticalOrientation=-1");
        Assert.Equal(2, Saw("sound ShotSound"));
    }

    [Fact]
    public void HoldingBackToLobbyTwoSecondsSendsThePlayerHomeAndRestartReloadsTheScene()
    {
        Hold(1, "Horizontal=1");
        // 1.9 s of BackToLobby shows the prompt without moving the player. At 2.1 s the player is
        // home, and the prompt is gone 0.1 s after release.
        Hold(1.9f, "BackToLobby=1");
        Assert.Equal("Hold to go back home", Shown("LobbyPrompt"));
        Assert.NotEqual(Vector3.zero, Player.position);
        Hold(0.2f, "BackToLobby=1");
        Assert.Equal(Vector3.zero, Player.position);
        Hold(0.1f);
        Assert.Null(Shown("LobbyPrompt"));

        Hold(1, "Horizontal=1");
        var before = GameScene.player;
        Engine.notes.Clear();
        // 2.1 s of RestartGame reloads scene 0 with a new player object at the origin.
        Hold(2.1f, "RestartGame=1");
        Assert.Equal(1, Saw("scene 0"));
        Assert.NotSame(before, GameScene.player);
        Assert.Equal(Vector3.zero, Player.position);
    }
}

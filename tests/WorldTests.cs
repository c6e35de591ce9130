/*
 * Checks the music pitches, the camera, cursor and car, nav-mesh source collection, and the
 * TextMesh Pro sample components. Most checks hold inputs and then read objects through GameScene.
 * The validator and dropdown tests call the components directly, without advancing time.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class WorldTests : Play
{
    [Fact]
    public void HomeMusicRisesInsideHomeAndTheMainTracksComeBackOutside()
    {
        Hold(1);
        // At 1 s both tracks are at a pitch near 0.5. At 2.1 s, with the player still home, main
        // is at 0 and home at 1.
        Assert.InRange(GameScene.mainMusic.pitch, 0.45f, 0.55f);
        Assert.InRange(GameScene.homeMusic.pitch, 0.45f, 0.55f);
        Hold(1.1f);
        Assert.Equal(0, GameScene.mainMusic.pitch);
        Assert.Equal(1, GameScene.homeMusic.pitch);
        // Two seconds walking out and two standing swap them: main goes to 1 and home to 0.
        // mainMusic2 stays under 0.5 until deaths are set to 20.
        Hold(2, "Horizontal=1");
        Hold(2);
        Assert.Equal(1, GameScene.mainMusic.pitch);
        Assert.Equal(0, GameScene.homeMusic.pitch);
        Assert.True(GameScene.mainMusic2.pitch < 0.5f);
        Manager._deathNumbers = 20;
        Hold(3);
        Assert.Equal(1, GameScene.mainMusic2.pitch);
    }

    [Fact]
    public void TheCameraFollowsTheCarLoopsTheCursorHidesAndTheOverlayIsHiddenOnAwake()
    {
        Assert.Equal(1, Saw("hide GlitchOverlay"));
        Hold(1, "Horizontal=1", "Vertical=1");
        // The camera stays at an offset of (0, 20, -10) from the player.
        Assert.Equal(Player.position + new Vector3(0, 20, -10), GameScene.camera.position);
        Assert.False(Cursor.visible);
        float farthest = 0;
        // Over 6 s the car's farthest x is 209 to 210.5, and it ends up back below 150.
        for (int i = 0; i < 300; i++)
        {
            Hold(0.02f);
            farthest = System.Math.Max(farthest, GameScene.car.position.x);
        }
        Assert.InRange(farthest, 209, 210.5f);
        Assert.True(GameScene.car.position.x < 150);
    }

    [Fact]
    public void NavMeshSourcesListTheEnabledMeshesAndTerrainsSkippingDestroyedOnes()
    {
        var sources = new List<NavMeshBuildSource>();
        // Collect refills the list it is given. Floor contributes a Mesh source whose sourceObject
        // is its shared mesh, followed by a Terrain.
        NavMeshSourceTag.Collect(ref sources);
        Assert.Equal(new[] { NavMeshBuildSourceShape.Mesh, NavMeshBuildSourceShape.Terrain }, sources.ConvertAll(s => s.shape));
        var floor = GameObject.Find("Floor");
        Assert.Same(floor.GetComponent<MeshFilter>().sharedMesh, sources[0].sourceObject);

        // Disabling the tag leaves only the terrain. So does destroying the MeshFilter, after one
        // frame lets Unity's deferred Destroy take effect.
        floor.GetComponent<NavMeshSourceTag>().enabled = false;
        NavMeshSourceTag.Collect(ref sources);
        Assert.Equal(NavMeshBuildSourceShape.Terrain, Assert.Single(sources).shape);
        floor.GetComponent<NavMeshSourceTag>().enabled = true;
        Object.Destroy(floor.GetComponent<MeshFilter>());
        Hold(0.02f);
        NavMeshSourceTag.Collect(ref sources);
        Assert.Equal(NavMeshBuildSourceShape.Terrain, Assert.Single(sources).shape);
    }

    [Fact]
    public void TheValidatorsKeepDigitsAndFormatAPhoneNumberRefusingOtherCharacters()
    {
        string digits = "", phone = "";
        int digitPos = 0, phonePos = 0;
        // From "a1b2-3" the digit validator keeps only 1, 2 and 3.
        foreach (char c in "a1b2-3")
        {
            new TMP_DigitValidator().Validate(ref digits, ref digitPos, c);
        }
        Assert.Equal("123", digits);
        // Ten digits are formatted as (123) 456-7890. A non-digit returns char 0 and leaves the
        // text unchanged.
        foreach (char c in "1234567890") new TMP_PhoneNumberValidator().Validate(ref phone, ref phonePos, c);
        Assert.Equal("(123) 456-7890", phone);
        Assert.Equal((char)0, new TMP_PhoneNumberValidator().Validate(ref phone, ref phonePos, 'x'));
        Assert.Equal("(123) 456-7890", phone);
    }

    [Fact]
    public void TheDropdownSampleShowsTheSelectedValuesOrAnError()
    {
        // Values 1 and 2 are reported on the line after "Selected values:". A value of -1 on the
        // placeholder dropdown reports an error instead.
        GameScene.dropdownWithoutPlaceholder.value = 1;
        GameScene.dropdownWithPlaceholder.value = 2;
        GameScene.dropdownSample.OnButtonClick();
        Assert.Equal("Selected values:\n1 - 2", GameScene.dropdownText.text);
        GameScene.dropdownWithPlaceholder.value = -1;
        GameScene.dropdownSample.OnButtonClick();
        Assert.Equal("Error: Please make a selection", GameScene.dropdownText.text);
    }
}

public class FirstMechanicTests : Play
{
    /// <summary>
    /// Boots scene 1 instead of scene 0.
    /// </summary>
    public FirstMechanicTests() : base(1) { }

    [Fact]
    public void AimTurnsThePlayerAndFiresWhileHeldAndTheOtherControlsWork()
    {
        Hold(1, "Horizontal=1");
        Assert.Equal(3.7f, Player.position.x, 2);
        // Aiming left for 0.6 s faces the player to -x and fires twice while held. A push in scene
        // 0 fires only once.
        Hold(0.6f, "HorizontalOrientation=-1");
        Assert.Equal(Vector3.left, Player.forward);
        Assert.Equal(2, Saw("sound ShotSound"));
        // 2.1 s of BackToLobby sends the player home here too.
        Hold(2.1f, "BackToLobby=1");
        Assert.Equal(Vector3.zero, Player.position);
    }
}

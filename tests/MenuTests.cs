/*
 * Checks the exit menu, the exit text and the scene-change triggers. Walking down for 1.5 s opens
 * the menu and disables PlayerControls and Manager. After that a menu button acts only once it has
 * been held for five seconds, so the holds are timed just under and just over that.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : Play
{
    static void WalkIntoTheExitMenu()
    {
        Hold(1.5f, "Vertical=-1");
        Assert.Equal("Hold right to quit, left to go on", Shown("ExitMenuPanel"));
        Assert.False(GameScene.player.GetComponent<PlayerControls>().enabled);
        Assert.False(Manager.enabled);
    }

    [Fact]
    public void TheExitMenuQuitsOnRightAndLoadsSceneOneOnLeft()
    {
        WalkIntoTheExitMenu();
        // 4.9 s of holding right does nothing, and 5.1 s quits.
        Hold(4.9f, "RightButton=1");
        Assert.False(Engine.quit);
        Hold(0.2f, "RightButton=1");
        Assert.True(Engine.quit);

        // Boot(0) restarts scene 0 so the left button can be tried from a fresh menu. 5.1 s of
        // left loads scene 1, whose player has PlayerInputs_1er_Méca.
        Engine.Boot(0);
        WalkIntoTheExitMenu();
        Hold(5.1f, "LeftButton=1");
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.NotNull(GameScene.player.GetComponent<PlayerInputs_1er_Méca>());
    }

    [Fact]
    public void ReleasingBothMenuButtonsOrSwitchingClearsTheTimers()
    {
        WalkIntoTheExitMenu();
        // Each hold is only 3 s: a 0.1 s release and each switch of button restart the count. So
        // 12 s of holding neither quits nor loads a scene.
        Hold(3, "RightButton=1");
        Hold(0.1f);
        Hold(3, "RightButton=1");
        Hold(3, "LeftButton=1");
        Hold(3, "RightButton=1");
        Assert.False(Engine.quit);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void ExitGameShowsItsTextOnceTheHomeCrateBreaksAndQuitsAfterFiveSecondsInside()
    {
        // The shot that breaks the home crate shows the exit text, which is gone 5 s later.
        Hold(0.04f, "VerticalOrientation=1");
        Assert.Equal("Exit text", Shown("ExitText"));
        Hold(5);
        Assert.Null(Shown("ExitText"));

        // Walking down-left for 1.5 s goes inside. There, pushing right no longer moves the
        // player, the QuitPrompt animation plays, and quit happens between 4.5 and 5.5 s.
        Hold(1.5f, "Horizontal=-1", "Vertical=-1");
        Hold(0.1f);
        Vector3 inside = Player.position;
        Hold(4.4f, "Horizontal=1");
        Assert.Equal(inside, Player.position);
        Assert.Equal(1, Saw("anim QuitPrompt QuitGame"));
        Assert.False(Engine.quit);
        Hold(1);
        Assert.True(Engine.quit);
    }

    [Fact]
    public void LoadNextLevelSendsThePlayerToTheLevelStartAndSceneChangeLoadsTheNextScene()
    {
        // Walking up for 1.6 s triggers the move. The player has not reached (10, 0, 0) 0.5 s
        // later, but is there after 0.8 s more.
        Hold(1.6f, "Vertical=1");
        Hold(0.5f);
        Assert.NotEqual(new Vector3(10, 0, 0), Player.position);
        Hold(0.8f);
        Assert.Equal(new Vector3(10, 0, 0), Player.position);

        // Setting the flag directly makes scene 1 active one frame later.
        GameObject.Find("SceneChange").GetComponent<SceneChange>()._changeScene = true;
        Hold(0.02f);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
    }
}

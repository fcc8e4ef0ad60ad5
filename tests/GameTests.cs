/*
 * Checks the game by playing Main through Program.Load and Program.Hold and then reading
 * positions, carried items, twins, the camera, the backgrounds, the score and the restart. xUnit
 * makes a new instance per test, so the constructor reloads Main, which empties Engine.objects
 * first. Frame counts follow the expected player speed of 0.1 per frame.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One class, so that no two tests share the stand-in's static scene.
public class GameTests
{
    readonly GameMaster gameMaster;
    readonly GameObject player;

    public GameTests()
    {
        Program.Load();
        gameMaster = Object.FindObjectOfType<GameMaster>();
        player = gameMaster.player;
    }

    /// <summary>
    /// Only x and y are compared, to three decimals, which absorbs the float error from stepping
    /// 0.1 a frame.
    /// </summary>
    static void At(GameObject gameObject, float x, float y)
    {
        Assert.Equal(x, gameObject.transform.position.x, 3);
        Assert.Equal(y, gameObject.transform.position.y, 3);
    }

    static Transform[] Children(GameObject gameObject) => gameObject.transform.Cast<Transform>().ToArray();

    /// <summary>
    /// An item and its twin share a name, so requiring activeSelf picks the one in play, for
    /// example the world Star while its twin is hidden.
    /// </summary>
    static GameObject Find(string name) => Engine.objects.First(g => g.name == name && g.activeSelf);

    [Fact]
    public void PlayerMovesBySpeedAndStopsAtItsBounds()
    {
        // Ten frames at 0.1 a frame reach (1, -1), and 400 frames are more than enough to reach
        // each corner.
        Program.Hold(1, -1, 10);
        At(player, 1, -1);
        Program.Hold(-1, 1, 400);
        At(player, -9, 4);
        Program.Hold(1, -1, 400);
        At(player, 9, -4);
        Assert.Equal(0, player.transform.position.z);
    }

    [Fact]
    public void PlayerCarriesOneItemAtATime()
    {
        Program.Hold(1, 0, 25);
        GameObject shell = Assert.Single(gameMaster.foundItems);
        Assert.False(shell.GetComponent<Collider2D>().enabled);
        Program.Hold(0, 1, 15);
        At(shell, 2.5f, 1.5f);
        // The player at (2.5, 1.5) also overlaps the star at (3, 2), which is 0.5 away on each
        // axis, yet the star stays put.
        At(Find("Star"), 3, 2);
        Assert.Equal(new[] { shell.transform }, Children(player));
    }

    [Fact]
    public void BoatShowsTheTwinAndFreesThePlayer()
    {
        // 80 frames right pass the shell at x 3 and reach x 8, then 30 frames down reach the boat
        // at (8, -3).
        Program.Hold(1, 0, 80);
        Program.Hold(0, -1, 30);
        Assert.True(gameMaster.homeItems[0].activeSelf);
        Assert.False(gameMaster.homeItems[1].activeSelf);
        Assert.DoesNotContain(gameMaster.foundItems[0], Engine.objects);
        Assert.Empty(Children(player));
        Program.Hold(-1, 0, 50);
        Program.Hold(0, 1, 50);
        Assert.Equal(2, gameMaster.foundItems.Count);
    }

    [Fact]
    public void HomeShowsTheTwinOfTheCarriedItemOnly()
    {
        Program.Hold(-1, 0, 80);
        Assert.DoesNotContain(gameMaster.homeItems, item => item.activeSelf);
        // 105 frames right end at x 2.5, over the shell, and 105 frames left return home to x -8.
        Program.Hold(1, 0, 105);
        Program.Hold(-1, 0, 105);
        Assert.True(gameMaster.homeItems[0].activeSelf);
        Assert.Empty(Children(player));
        GameObject star = Find("Star");
        Program.Hold(1, 0, 110);
        Program.Hold(0, 1, 20);
        Assert.Equal(new[] { star.transform }, Children(player));
    }

    [Fact]
    public void CameraFollowsThePlayerWithinItsLimits()
    {
        Program.Hold(1, 1, 10);
        At(Camera.main.gameObject, 2, 0);
        Program.Hold(1, 0, 100);
        At(Camera.main.gameObject, 6, 0);
        Program.Hold(-1, 0, 300);
        At(Camera.main.gameObject, -6, 0);
    }

    [Fact]
    public void BackgroundsMoveAgainstTheCameraByDepth()
    {
        Program.Hold(1, 0, 10);
        float near = Find("Background 1").transform.position.x;
        float far = Find("Background 2").transform.position.x;
        Assert.True(near < 0);
        Assert.Equal(2 * near, far, 5);
    }

    [Fact]
    public void ScoreRisesToExactly5332AndEndsTheGame()
    {
        Text score = Object.FindObjectOfType<Text>();
        int last = 0;
        // The loop runs at most 3000 frames, which is 60 seconds, and the score may never fall or
        // pass 5332 on any frame.
        for (int i = 0; i < 3000 && !gameMaster.isGameOver; i++)
        {
            Program.Hold(0, 0, 1);
            Assert.InRange(int.Parse(score.text), last, 5332);
            last = int.Parse(score.text);
        }
        Assert.Equal("5332", score.text);
        Assert.Equal(gameMaster.homeLocation, Camera.main.transform.position);
        Assert.DoesNotContain(player, Engine.objects);
        // The end image and the button show on the 250th frame after the game ends, which is five
        // seconds at 0.02 per frame.
        Program.Hold(0, 0, 249);
        Assert.False(gameMaster.endImage.activeSelf || gameMaster.restartButton.activeSelf);
        Program.Hold(0, 0, 1);
        Assert.True(gameMaster.endImage.activeSelf && gameMaster.restartButton.activeSelf);
    }

    [Fact]
    public void RestartReloadsTheSceneOnceTheButtonShows()
    {
        Program.Hold(1, 0, 10);
        Program.PressRestart();
        Assert.Same(gameMaster, Object.FindObjectOfType<GameMaster>());
        Program.Hold(0, 0, 3000);
        Program.PressRestart();
        // One frame lets the reloaded scene's scripts run Awake and Start before the checks.
        Program.Hold(0, 0, 1);
        GameMaster restarted = Object.FindObjectOfType<GameMaster>();
        Assert.False(restarted.isGameOver);
        Assert.Equal("0", Object.FindObjectOfType<Text>().text);
        At(restarted.player, 0, 0);
    }
}

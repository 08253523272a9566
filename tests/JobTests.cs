/*
 * Plays the game through Example as a player would: each test gets fresh engine state, drives
 * frames with key and button words, and checks the returned screen and what was printed. The
 * constructor sends console output to a StringWriter and loads MainMenu through Example.Start.
 * Play keeps only the last screen, Throw places the ball and sets its velocity directly, and Count
 * tallies printed "scene:", "sound:" and "trigger:" lines. Because the engine is static, tests
 * must run one at a time.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine's state is static: one game at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test for each job of the game, played through the start as a player drives it.
public class JobTests
{
    /// <summary>
    /// Holds only what the engine prints; screens from Frame are kept in screen, not written here.
    /// </summary>
    readonly StringWriter output = new StringWriter();
    string screen;

    public JobTests()
    {
        // Redirected before Start so that the first "scene: MainMenu" line is also captured.
        Console.SetOut(output);
        Example.Start();
    }

    void Play(string line, int frames = 1)
    {
        for (int i = 0; i < frames; i++)
        {
            screen = Example.Frame(line);
        }
    }

    void Game()
    {
        // Loads the game directly, skipping the menu and its transition, then plays one frame so
        // the scene has run once.
        SceneManager.LoadScene("MainGame");
        Play("");
    }

    static Rigidbody2D Ball => Example.ball.GetComponent<Rigidbody2D>();

    /// <summary>
    /// Rigidbody2D.position reads the transform, so the next physics step starts from the new
    /// place.
    /// </summary>
    static void Throw(float x, float y, float speedX, float speedY)
    {
        Example.ball.transform.position = new Vector3(x, y, 0);
        Ball.velocity = new Vector2(speedX, speedY);
    }

    /// <summary>
    /// Splitting "a x a" on "a" gives three parts, so two occurrences are counted.
    /// </summary>
    int Count(string text) => output.ToString().Split(text).Length - 1;

    [Fact]
    public void MenuPlaysTheBallThenPlayLoadsTheGameAndQuitQuits()
    {
        // 1000 frames of 0.02 seconds each play 20 seconds of the menu's own rally.
        Play("", 1000);
        Assert.True(Count("sound: touchAPaddle") >= 3);
        Assert.Equal(0, Count("pointWon"));
        Play("Play");
        // The click's frame plus 98 more still show MainMenu; the 100th frame shows MainGame.
        Play("", 98);
        Assert.Contains("trigger: Start", output.ToString());
        Assert.False(Example.ball.sound.enabled);
        Assert.StartsWith("MainMenu", screen);
        Play("");
        Assert.StartsWith("MainGame", screen);
        SceneManager.LoadScene("MainMenu");
        Play("Quit");
        Assert.True(Application.hasQuit);
    }

    [Fact]
    public void SpaceServesTheWaitingBallDiagonally()
    {
        Game();
        Play("", 10);
        Assert.EndsWith("ball=0.00,0.00 PlayerPaddle=0.00 ComputerPaddle=0.00 score=0:0 warning", screen);
        Assert.True(Example.gameManager.inPause);
        Play("Space");
        Assert.DoesNotContain("warning", screen);
        Assert.False(Example.gameManager.inPause);
        Assert.Equal(3f, Math.Abs(Ball.velocity.x), 3);
        Assert.InRange(Math.Abs(Ball.velocity.y), 3f, 3.15f);
    }

    [Fact]
    public void ArrowsMoveThePlayerPaddleUpFirstAndNotPastTheLimits()
    {
        Game();
        var paddle = Example.paddles[0].transform;
        // Six frames reach 0.72, so each frame moves the paddle 0.12 and Up wins when both arrows
        // are held. One DownArrow frame then gives 0.60, and an empty frame leaves it there.
        Play("UpArrow", 5);
        Play("UpArrow DownArrow");
        Assert.Equal(0.72f, paddle.position.y, 3);
        Play("DownArrow");
        Play("");
        Assert.Equal(0.6f, paddle.position.y, 3);
        Play("UpArrow", 100);
        Assert.Equal(4.08f, paddle.position.y, 3);
        Play("DownArrow", 100);
        Assert.Equal(-4.08f, paddle.position.y, 3);
        // A paddle placed just past the limit is neither moved further down nor pulled back.
        paddle.position = new Vector3(-8, -4.1f, 0);
        Play("DownArrow", 5);
        Assert.Equal(-4.1f, paddle.position.y, 3);
    }

    [Theory]
    [InlineData("MainGame", 1, 1)]
    [InlineData("MainMenu", 0, -1)]
    public void ComputerPaddleFollowsTheComingBallThenRestsNearZero(string scene, int paddleIndex, int side)
    {
        SceneManager.LoadScene(scene);
        var paddle = Example.paddles[paddleIndex].transform;
        // In MainGame (side 1) the ball starts at x=2 and heads for the right paddle. At 0.06 per
        // frame it covers 2.4 units in 40 frames and never reaches the paddle, which should have
        // followed it to y≈3.
        Throw(side * 2, 3, side * 3, 0);
        Play("", 40);
        Assert.InRange(paddle.position.y, 2.8f, 3.2f);
        Throw(0, 3, -side * 3, 0);
        Play("", 40);
        float rest = paddle.position.y;
        Assert.InRange(rest, -0.5f, 0.5f);
        Play("", 20);
        // Exact equality checks that the resting paddle no longer moves at all.
        Assert.Equal(rest, paddle.position.y);
    }

    [Fact]
    public void BallSoundsOnContactsAndPaddlesPushIt()
    {
        Game();
        // The ball reaches the top border's inner edge at y=5 within about 6 frames. Before the
        // serve no sound is printed; after Space the same contact sounds and the engine flips y to
        // -3.
        Throw(0, 4.5f, 0, 3);
        Play("", 10);
        Assert.Equal(0, Count("sound:"));
        Play("Space");
        Throw(0, 4.5f, 0, 3);
        Play("", 10);
        Assert.Equal(1, Count("sound: touchABorder"));
        Assert.Equal(-3f, Ball.velocity.y, 3);
        Throw(-7.5f, 0, -3, 0);
        Play("UpArrow", 3);
        Assert.Equal(1, Count("sound: touchAPaddle"));
        Assert.Equal(3f + 0.1f + 0.06f, Ball.velocity.x, 3);
    }

    [Fact]
    public void PointsAreShownAndServedAwayFromTheBorder()
    {
        Game();
        Play("Space", 2);
        // The ball's edge at 9.05 overlaps the right border on the next step, which scores for the
        // player and puts the ball back at the centre.
        Throw(8.9f, -3, 3, 0);
        Play("");
        Assert.Equal(1, Count("sound: pointWon"));
        Assert.Contains("ball=0.00,0.00", screen);
        Assert.EndsWith("score=1:0", screen);
        // The warning appears between the 46th and 55th frame after the point.
        Play("", 45);
        Assert.DoesNotContain("warning", screen);
        Play("", 10);
        Assert.EndsWith("warning", screen);
        Play("Space");
        Assert.True(Ball.velocity.x < 0);
        Throw(-8.9f, 3, -3, 0);
        Play("", 60);
        Assert.EndsWith("score=1:1 warning", screen);
        Play("Space");
        Assert.True(Ball.velocity.x > 0);
    }

    [Fact]
    public void EscapePausesDuringPlayOnly()
    {
        Game();
        Play("Escape");
        Play("Resume");
        Play("Escape");
        Assert.DoesNotContain("pause", screen);
        Play("Space");
        Play("Escape");
        Assert.EndsWith("pause", screen);
        string frozen = screen;
        Play("UpArrow", 60);
        Assert.Equal(frozen, screen);
        Play("Escape");
        Assert.DoesNotContain("pause", screen);
        Assert.NotEqual(frozen, screen);
        Throw(8.9f, -3, 3, 0);
        Play("");
        // Coroutine waits shrink by Step times timeScale, so while paused the wait for the next
        // serve does not advance, and the warning comes only after Resume.
        Play("Escape");
        Play("", 100);
        Assert.EndsWith("score=1:0 pause", screen);
        Play("Resume");
        Play("", 50);
        Assert.EndsWith("score=1:0 warning", screen);
    }

    [Theory]
    [InlineData(8.9f, "YOU WON!")]
    [InlineData(-8.9f, "COMPUTER WON!")]
    public void TenPointsEndTheGame(float border, string winner)
    {
        Game();
        for (int i = 0; i < 10; i++)
        {
            // A speed equal to the start x carries the ball 0.178 in one step, into the border, so
            // each loop adds one point.
            Throw(border, 3, border, 0);
            Play("");
        }
        Assert.EndsWith("winner=" + winner, screen);
        Assert.Equal(0f, Time.timeScale);
        Play("Escape");
        Assert.DoesNotContain("pause", screen);
    }

    [Fact]
    public void RestartAndMenuLoadTheirScenesAfterTheTransition()
    {
        Game();
        for (int i = 0; i < 10; i++)
        {
            Throw(8.9f, 3, 3, 0);
            Play("");
        }
        // Counts two game loads: the first in Game and the one after the Restart transition.
        Play("Restart", 100);
        Assert.Equal(2, Count("scene: MainGame"));
        Assert.EndsWith("score=0:0 warning", screen);
        Play("Space");
        Play("Escape");
        Play("Menu", 100);
        Assert.StartsWith("MainMenu", screen);
    }
}

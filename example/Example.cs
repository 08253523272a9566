// The start: does the engine's part for the MainMenu and MainGame scenes on the stand-in of
// stubs/. It builds each scene's objects and inspector values, runs a frame for each line of
// standard input (key names are held, other words click the shown button of that label) and
// prints what the screen shows.
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public static class Example
{
    // The loaded scene's objects that the screen shows.
    public static BallScript ball;
    public static GameManager gameManager;
    public static paddleScript[] paddles;
    static GameObject warning;
    static List<(GameObject panel, string label, Action click)> buttons;

    public static void Main()
    {
        Start();
        string line;
        while (!Application.hasQuit && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine(Frame(line));
        }
    }

    public static void Start()
    {
        SceneManager.Register("MainMenu", BuildMenu);
        SceneManager.Register("MainGame", BuildGame);
        // Start resets these because engine state is static and a game that has ended leaves
        // timeScale at 0, so a restart after that would otherwise run frozen.
        Time.timeScale = 1f;
        Application.hasQuit = false;
        SceneManager.LoadScene("MainMenu");
    }

    public static string Frame(string line)
    {
        var keys = new List<KeyCode>();
        // Words are handled in order. Button clicks run at once, before the frame is played, so a
        // click acts before that frame's FixedUpdate and Update. Enum.TryParse is case-sensitive
        // and also accepts numeric strings as key codes.
        foreach (string word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
        {
            if (Enum.TryParse(word, out KeyCode key))
            {
                keys.Add(key);
            }
            else
            {
                // When no button matches, FirstOrDefault gives a default tuple whose click is
                // null, so unknown words do nothing. A button on a hidden panel cannot be clicked;
                // "Resume", for example, works only while the pause menu is shown.
                buttons.FirstOrDefault(b => b.label == word && b.panel.activeSelf).click?.Invoke();
            }
        }
        Engine.Frame(keys);

        var at = ball.transform.position;
        // Example screen: "MainGame ball=0.00,0.00 PlayerPaddle=0.00 ComputerPaddle=0.00 score=0:0
        // warning". Paddles show only their y.
        string screen = $"{SceneManager.current} ball={at.x:0.00},{at.y:0.00}";
        foreach (var paddle in paddles)
        {
            screen += $" {paddle.gameObject.name}={paddle.transform.position.y:0.00}";
        }
        // Uses Object's implicit bool, so the score, warning, pause and winner parts appear only
        // in MainGame, where gameManager is set.
        if (gameManager)
        {
            screen += $" score={gameManager.playerText.text}:{gameManager.compText.text}"
                + (warning.activeSelf ? " warning" : "") + (gameManager.pauseMenu.activeSelf ? " pause" : "")
                + (gameManager.winnerMenu.activeSelf ? " winner=" + gameManager.winnerText.text : "");
        }
        return screen;
    }

    static void BuildMenu()
    {
        // Cleared so that menu frames skip the score part, and so that BuildField(null) marks the
        // ball as in the menu and adds no scoring borders.
        gameManager = null;
        var loader = BuildField(null);
        // Both menu paddles are computer-driven. Computer reads Example.ball, so BuildField must
        // run first.
        paddles = new paddleScript[] { Computer("LeftPaddle", -8f), Computer("RightPaddle", 8f) };
        var menu = new GameObject("Menu");
        // Both buttons sit on the Menu object, which is never hidden, so they can be clicked on
        // any menu frame.
        buttons = new List<(GameObject, string, Action)> { (menu, "Play", loader.LaunchGame), (menu, "Quit", loader.QuitGame) };
    }

    static void BuildGame()
    {
        var manager = gameManager = new GameObject("GameManager").AddComponent<GameManager>();
        manager.playerText = Text("0");
        manager.compText = Text("0");
        manager.winnerText = Text("");
        manager.pauseMenu = new GameObject("PauseMenu");
        manager.winnerMenu = new GameObject("WinnerMenu");
        manager.pauseMenu.SetActive(false);
        manager.winnerMenu.SetActive(false);
        warning = new GameObject("WarningText");
        // BuildField creates the ball and the left and right borders' scoring, which needs
        // manager, so manager.ball can only be set after this call.
        manager.sceneLoader = BuildField(manager);
        manager.ball = ball;
        // The player's paddle is first; the tests read it as paddles[0].
        paddles = new paddleScript[] { Paddle<PlayerPaddle>("PlayerPaddle", -8f), Computer("ComputerPaddle", 8f) };
        buttons = new List<(GameObject, string, Action)>();
        // Restart and Menu are offered on both panels, while Resume exists only on the pause
        // panel.
        foreach (var panel in new[] { manager.pauseMenu, manager.winnerMenu })
        {
            buttons.Add((panel, "Restart", manager.RestartGame));
            buttons.Add((panel, "Menu", manager.QuitGame));
        }
        buttons.Add((manager.pauseMenu, "Resume", manager.CloseMenu));
    }

    // A field 18 wide and 10 high inside four borders, the ball, and the scene's transition,
    // whose audio is the ball's.
    static SceneTransition BuildField(GameManager manager)
    {
        Box("TopBorder", 0f, 5.5f, 20f, 1f);
        Box("BottomBorder", 0f, -5.5f, 20f, 1f);
        var left = Box("LeftBorder", -9.5f, 0f, 1f, 10f);
        var right = Box("RightBorder", 9.5f, 0f, 1f, 10f);
        // The ball hitting the left border scores for the computer and the right border for the
        // player. The menu's borders have no Score, so its ball only bounces.
        if (manager)
        {
            ScoreTo(left, manager.ComputerScores);
            ScoreTo(right, manager.PlayerScores);
        }
        var gameObject = Box("Ball", 0f, 0f, 0.3f, 0.3f);
        // A body that is not kinematic, so the engine moves it and it bounces off every other box,
        // borders and paddles alike.
        gameObject.AddComponent<Rigidbody2D>();
        ball = gameObject.AddComponent<BallScript>();
        ball.sound = gameObject.AddComponent<AudioSource>();
        ball.inMenu = !manager;
        ball.gameManager = manager;
        ball.warningText = manager ? warning : null;
        ball.touchAPaddle = new AudioClip { name = "touchAPaddle" };
        ball.touchABorder = new AudioClip { name = "touchABorder" };
        ball.pointWon = new AudioClip { name = "pointWon" };

        var loader = new GameObject("SceneTransition").AddComponent<SceneTransition>();
        loader.transition = loader.gameObject.AddComponent<Animator>();
        // The transition shares the ball's AudioSource, so whatever it does to soundBox also
        // affects the ball's sounds.
        loader.soundBox = ball.sound;
        return loader;
    }

    static void ScoreTo(GameObject border, Action scores)
    {
        var score = border.AddComponent<Score>();
        // The trigger is created here because Score calls it and nothing else builds it.
        score.scoreTrigger = new EventTrigger.TriggerEvent();
        // The event data is dropped; only the scoring method is called.
        score.scoreTrigger.AddListener(_ => scores());
    }

    static ComputerPaddle Computer(string name, float x)
    {
        var paddle = Paddle<ComputerPaddle>(name, x);
        paddle.ballBody = ball.GetComponent<Rigidbody2D>();
        return paddle;
    }

    static T Paddle<T>(string name, float x) where T : paddleScript, new()
    {
        var gameObject = Box(name, x, 0f, 0.5f, 1.5f);
        // Kinematic, so the engine's physics stops a paddle only at bodiless boxes such as the
        // borders and never moves it on contact with the ball.
        gameObject.AddComponent<Rigidbody2D>().isKinematic = true;
        gameObject.AddComponent<BouncySurface>().bounceStrength = 5f;
        // AddComponent needs T to have a parameterless constructor, hence the new() constraint on
        // Paddle.
        return gameObject.AddComponent<T>();
    }

    static GameObject Box(string name, float x, float y, float width, float height)
    {
        var gameObject = new GameObject(name);
        gameObject.transform.position = new Vector3(x, y, 0f);
        // The size is the full width and height around the centre; the engine halves each to
        // measure overlap. For example, the left border at -9.5 with width 1 has its inner edge at
        // -9.
        gameObject.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
        return gameObject;
    }

    static TextMeshProUGUI Text(string text)
    {
        var label = new GameObject("Text").AddComponent<TextMeshProUGUI>();
        label.text = text;
        return label;
    }
}

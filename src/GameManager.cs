/*
 * Keeps both scores, relaunches the ball after each point, and drives pause, menu and end-of-game
 * state through Time.timeScale and the inPause flag, which BallScript reads each frame. Score
 * triggers call PlayerScores or ComputerScores, and each one shows the new count and starts a
 * coroutine that recenters, waits and relaunches the ball. Update handles Escape for the pause
 * menu and checks whether either side has reached ten points.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

//Gère le score et le temps du jeu
public class GameManager : MonoBehaviour
{
    
    private int playerScore = 0, CompScore = 0;
    public TextMeshProUGUI playerText, compText;
    public BallScript ball;
    public GameObject pauseMenu;

    public GameObject winnerMenu;
    public TextMeshProUGUI winnerText;

    /// <summary>
    /// Starts true so the ball waits for Space before its first launch; BallScript's launch
    /// coroutine clears it.
    /// </summary>
    public bool inPause = true;
    private bool inMenu = false;

    public SceneTransition sceneLoader;

    private void Awake()
    {
        inPause = true;
        inMenu = false;
        playerScore = 0;
        CompScore = 0;
    }

    //Méthode exécutée par le trigger de Score
    public void PlayerScores()
    {
        playerScore++;
        GameManager.ModifyText(playerText, playerScore.ToString());
        StartCoroutine(WaitAndLaunchBall(ball));
    }

    public void ComputerScores()
    {
        CompScore++;
        GameManager.ModifyText(compText, CompScore.ToString());
        StartCoroutine(WaitAndLaunchBall(ball));
    }
    public static void ModifyText(TextMeshProUGUI score, string text)
    {
        score.text = text;
    }

    IEnumerator WaitAndLaunchBall(BallScript ball)
    {
        // The side is read before Stop recenters the ball, so a ball at x = 2 gives -1 and is sent
        // toward the negative side.
        int x = ball.transform.position.x > 0 ? -1 : 1; //On envoi la balle du côté où elle a scoré
        ball.Stop();
        // WaitForSeconds uses scaled time, so this wait stalls while timeScale is 0.
        yield return new WaitForSeconds(1);
        ball.InitForce(x);
    }

    public void ResetScore()
    {
        CompScore = 0;
        playerScore = 0;
    }
    void StopTime()
    {
        Time.timeScale = 0f;
        inPause = true;
}

    public void LaunchTime()
    {
        Time.timeScale = 1f;
        inPause = false;
    }

    //Menu to pause
    public void OpenMenu()
    {
        StopTime();
        inMenu = true;
        pauseMenu.SetActive(true);
    }

    public void CloseMenu()
    {
        LaunchTime();
        inMenu = false;
        pauseMenu.SetActive(false);
    }

    public void RestartGame()
    {
        ResetScore();
        // Time scale is restored first, because the scene transition waits in scaled time and
        // would never finish at 0.
        LaunchTime();
        sceneLoader.LaunchGame();
    }

    public void QuitGame()
    {
        ResetScore();
        LaunchTime();
        sceneLoader.GoMenu();
    }

    public void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape opens the menu only during play; while paused without the menu, such as
            // before launch or after a win, it does nothing.
            if (!inMenu && !inPause)
            {
                OpenMenu();
            }
            else if (inMenu)
            {
                CloseMenu();
            }
        }

        //End of the game
        if (playerScore == 10)
        {
            Time.timeScale = 0f;
            inPause = true;
            winnerMenu.SetActive(true);
            winnerText.text = "YOU WON!";
            return;
        }
        if (CompScore == 10)
        {
            Time.timeScale = 0f;
            inPause = true;
            winnerMenu.SetActive(true);
            winnerText.text = "COMPUTER WON!";
        }
    }

}

/*
 * Plays the "Start" transition animation and disables the sound source. After two seconds it loads
 * the game or menu scene by name, while QuitGame closes the application.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneTransition : MonoBehaviour
{
    public Animator transition;
    public AudioSource soundBox;

    public void LaunchGame()
    {
        StartCoroutine(LoadGame());
    }

    public void GoMenu()
    {
        StartCoroutine(LoadMenu());
    }

    public void QuitGame()
    {
        Application.Quit();
    }
    IEnumerator LoadGame()
    {
        soundBox.enabled = false;
        transition.SetTrigger("Start");
        // This wait runs in scaled time, so Time.timeScale must be nonzero or the scene never
        // loads.
        yield return new WaitForSeconds(2);
        SceneManager.LoadScene("MainGame");
    }

    IEnumerator LoadMenu()
    {
        soundBox.enabled = false;
        transition.SetTrigger("Start");
        yield return new WaitForSeconds(2);
        SceneManager.LoadScene("MainMenu");
    }
}

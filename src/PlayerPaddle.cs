/*
 * Drives the player's paddle from the arrow keys each physics step; Up wins over Down, and no key
 * sleeps the body.
 */
using UnityEngine;

/**
 * Controleur utilisateur de la raquette
 */
public class PlayerPaddle : paddleScript
{
    private void FixedUpdate()
    {
        if (Input.GetKey(KeyCode.UpArrow))
        {
            GoUp(.1f);
        }
        else if (Input.GetKey(KeyCode.DownArrow))
        {
            GoDown();
        }
        else
        {
            Sleep();
        }
    }
}

using UnityEngine;

/**
 * Script qui regroupe tout ce qui est nécéssaire pour bouger les raquettes du jeu
 * PlayerPaddle et ComputerPaddle
 */

public class paddleScript : MonoBehaviour
{
    public float speed = 6;
    protected Rigidbody2D body;

    public void Awake()
    {
        body = GetComponent<Rigidbody2D>();
    }

    //Faire bouger le paddle vers le Haut ou Bas
    protected void GoDown()
    {
        // Movement is blocked once the paddle is past y = -4; the paddle is not clamped, but it
        // stops there.
        if (transform.position.y > -4) //Si on est pas en bas
        {
            body.velocity = new Vector3(0, -speed, 0);
        }
        else
        {
            body.velocity = Vector3.zero;
        }
    }

    /// <summary>
    /// The velocity argument is ignored; speed is always used.
    /// </summary>
    protected void GoUp(float velocity = .1f)
    {
        if (transform.position.y < 4) //Si on est pas en haut
        {
            body.velocity = new Vector3(0, speed, 0);
        }
        else
        {
            body.velocity = Vector3.zero;
        }
    }

    protected void Sleep()
    {
        // Putting the body to sleep halts the paddle when no move is requested.
        body.Sleep();
    }
}

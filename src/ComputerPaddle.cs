using UnityEngine;

/**
 * Script qui s'occuper de controller la raquette qui dépande d'un ordinateur (IA).
 * Suit en Y le mouvement de la balle pour être toujours à sa hauteur (le plus possible du moins).
 */
public class ComputerPaddle : paddleScript
{
    public Rigidbody2D ballBody;


    private void FixedUpdate()
    {
        // The same logic is mirrored for a paddle on either side of the centre line.
        if (transform.position.x > 0)
        {
            // The paddle tracks the ball only while it moves toward this side and has crossed a
            // threshold drawn at random each step between 3.8 and 4.2 from the centre.
            if (ballBody.velocity.x * transform.position.x > 0 && ballBody.position.x > -Random.Range(3.8f, 4.2f))
            {
                MoveToBallY();

            }
            else if (transform.position.y >= -0.5f && transform.position.y <= 0.5f) //Quand on est à peu près à 0, rebouge pas (sinon à chaque object qui passe IA devient débile)
            {
                // Near the centre the paddle stays still so it does not react to every passing
                // object.
                body.Sleep();
            }
            else if (ballBody.position.x < Random.Range(3.8f, 4.2f)) //Si ball passe derrière mais encore pas là ou faudrait etre
            {
                // Otherwise it drifts back toward y = 0 until it is within 0.5 of it.
                GoToZero();
            }
            else
            {
                body.Sleep();
            }
        }
        else
        {
            if (ballBody.velocity.x * transform.position.x > 0 && ballBody.position.x < Random.Range(3.8f, 4.2f))
            {
                MoveToBallY();
            }
            else if (transform.position.y >= -0.5f && transform.position.y <= 0.5f) //Quand on est à peu près à 0, rebouge pas (sinon à chaque object qui passe IA devient débile)
            {
                body.Sleep();
            }
            else if (ballBody.position.x > -Random.Range(3.8f, 4.2f)) //Si ball passe derrière mais encore pas là ou faudrait etre
            {
                GoToZero();
            }
            else
            {
                body.Sleep();
            }
        }
    }

    /// <summary>
    /// Moves at full speed, so it can overshoot and swing around the ball's height.
    /// </summary>
    private void MoveToBallY()
    {
        if (ballBody.transform.position.y > transform.position.y)
        {
            GoUp(.1f);
        }
        else if (ballBody.transform.position.y < transform.position.y)
        {
            GoDown();
        }
    }

    private void GoToZero()
    {
        if (transform.position.y > 0)
        {
            GoDown();
        }
        else if (transform.position.y < 0)
        {
            GoUp(.1f);
        }
    }
}

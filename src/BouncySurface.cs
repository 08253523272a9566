/*
 * Pushes the ball away along the contact normal when it hits this object. If this object has its
 * own Rigidbody2D, it also adds a sideways push based on that body's vertical speed.
 */
using UnityEngine;

//Comportement de la balle quand elle se cogne contre la donjon
public class BouncySurface : MonoBehaviour
{
    public float bounceStrength;
    public Rigidbody2D body;
    private void Awake()
    {
        if (GetComponent<Rigidbody2D>())
        {
            body = GetComponent<Rigidbody2D>();
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        
        if (collision.gameObject.name == "Ball")
        {
            BallScript ballScript = collision.gameObject.GetComponent<BallScript>();
            Vector2 normal = collision.GetContact(0).normal;

            ballScript.AddForce(-normal.x, -normal.y, bounceStrength);
            if (body)
            {
                // For example, a body moving at y velocity -6 adds 3 to the ball's x force; Abs
                // keeps it positive.
                ballScript.AddForce(Mathf.Abs(body.velocity.y) / 2, 0f, 1f);
            }
        }
    }
}

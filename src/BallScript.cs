using System.Collections;
using UnityEngine;

/**
 * Script qui implémente le mouvement de la balle (force et TP initial)
 * et son comportement quand elle entre en collision (sons ou triggers et TP overOut)
 */

public class BallScript : MonoBehaviour
{
    private Rigidbody2D ballBody;
    public GameObject warningText;
    public int ballSpeed = 150;

    public GameManager gameManager;
    public AudioSource sound;

    public AudioClip touchAPaddle, touchABorder, pointWon;

    public bool inPause, inMenu;

    private void Awake()
    {
        sound.enabled = true;

        if (warningText)
        {
            warningText.SetActive(true);
        }
        // The ball's own Rigidbody2D and AudioSource replace whatever was assigned in the
        // inspector; the sound line above still uses the inspector value.
        ballBody = GetComponent<Rigidbody2D>();
        sound = GetComponent<AudioSource>();

        // Horizontal launch side: +1 or -1 with equal chance.
        int x = Random.value < 0.5f ? 1 : -1;
        if (gameManager)
        {
            inPause = gameManager.inPause;
        }
        else
        {
            inPause = false;
        }
        // Awake already puts the ball at the origin and serves it, so the first serve needs no
        // call from GameManager.
        InitForce(x);
    }

    private void Update()
    {
        if (gameManager)
        {
            inPause = gameManager.inPause;
        }
    }

    //Envoi la balle dans un direction aléatoire au début du jeu
    public void InitForce(int x)
    {
        Stop();
        // The vertical part always has a magnitude between 1 and 1.05, so the serve is always
        // diagonal and never flat.
        float y = Random.value < 0.5f ? Random.Range(-1f, -1.05f) : Random.Range(1f, 1.05f);

        // Outside the menu scene the serve waits for Space; in the menu scene it is launched at
        // once.
        if (!inMenu)
        {
            warningText.SetActive(true);
            StartCoroutine(LaunchWhenKeyDown(x, y));
        }
        else
        {
            AddForce(x, y, ballSpeed);
        }
    }

    public void AddForce(float x, float y, float speed = 1f)
    {
        ballBody.AddForce(new Vector2(x, y) * speed);
    }

    //Reset la position de la balle
    public void Stop()
    {
        transform.position = Vector3.zero;
        ballBody.velocity = Vector3.zero;
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        // While paused, collisions make no sound.
        if (!inPause)
        {
            if (collision.gameObject.name.Contains("Paddle")) //Si l'object est paddle ou dash
            {
                sound.PlayOneShot(touchAPaddle);
            }
            else if (collision.gameObject.name == "LeftBorder" || collision.gameObject.name == "RightBorder")
            {
                sound.PlayOneShot(pointWon);
            }
            else //Si un border
            {
                sound.PlayOneShot(touchABorder);
            }
        }
    }

    IEnumerator LaunchWhenKeyDown(float x, float y)
    {
        // Polls once per frame until Space is pressed.
        while (!Input.GetKeyDown(KeyCode.Space))
        {
            yield return null;
        }

        warningText.SetActive(false);
        // Pressing Space is what ends the pause that GameManager starts in.
        gameManager.inPause = false;
        ballBody.AddForce(new Vector2(x, y) * ballSpeed);
    }

}

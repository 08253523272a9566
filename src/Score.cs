using UnityEngine;
using TMPro;
using UnityEngine.EventSystems;

//Score de l'ordinateur ou du joueur (assigné dans l'inspecteur)
public class Score : MonoBehaviour
{
    /// <summary>
    /// Set in the inspector to the GameManager method for the side that scores.
    /// </summary>
    public EventTrigger.TriggerEvent scoreTrigger;

    private void OnCollisionEnter2D(Collision2D collision)
    {
        // Matches on the object's name, so the ball must be named exactly "Ball".
        if (collision.gameObject.name == "Ball")
        {
            BaseEventData eventData = new BaseEventData(EventSystem.current);
            scoreTrigger.Invoke(eventData);
        }
    }

}

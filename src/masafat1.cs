/*
 * Counts down the number shown in scoreText each time this trigger meets an object tagged Respawn.
 * It then destroys that object so it is counted only once.
 */
using UnityEngine;
using TMPro;

public class masafat1 : MonoBehaviour
{
    public TextMeshProUGUI scoreText; 

    void Start()
    {

    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Respawn"))
        {
            AddCA();
            Destroy(collision.gameObject);
        }
    }

    public void AddCA()
    {
        // The text itself holds the count; int.Parse throws an exception if the text is not a
        // plain integer.
        int currentScore = int.Parse(scoreText.text);
        currentScore--; 
        scoreText.text = currentScore.ToString();
    }
    void UpdateScoreText()
    {
    }
}

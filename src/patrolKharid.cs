/*
 * Records ownership of the Patrol car as a count saved under CAR5, and shows b1 only when that
 * count is exactly 1. Update reloads the count every frame; MoneySaver.KharidPatrol raises it
 * through AddCA after charging 12000.
 */
using UnityEngine;
using TMPro;

public class patrolKharid : MonoBehaviour
{
    public TextMeshProUGUI scoreText;
    private int score;
    public GameObject b1;

    void Update()
    {
        LoadScore();
        UpdateScoreText();
        OnZero();
        OnOne();
    }
    void OnZero()
    {
        if (score == 0)
    {
        b1.SetActive(false);
    }
    }
    void OnOne()
    {
        // A count of 2 or more, or one below 0, matches neither check, so b1 keeps whatever state
        // it last had.
        if (score == 1)
    {
        b1.SetActive(true);

    }
    
    }

    public void AddCA()
    {
        score++;
        SaveScore();
        UpdateScoreText();
    }
    public void RemoveCA()
    {
        score--;
        SaveScore();
        UpdateScoreText();
    }
    void UpdateScoreText()
    {
        scoreText.text = score.ToString();
    }
    void SaveScore()
    {
        PlayerPrefs.SetInt("CAR5", score);
        PlayerPrefs.Save();
    }
    void LoadScore()
    {
        score = PlayerPrefs.GetInt("CAR5", 0);
    }
}

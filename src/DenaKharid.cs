/*
 * Tracks whether the Dena car is owned as a count saved under CAR2, and shows b1 only while that
 * count is 1. Update reloads the count every frame; MoneySaver.KharidDena calls AddCA after
 * charging 8000.
 */
using UnityEngine;
using TMPro;

public class DenaKharid : MonoBehaviour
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
        // A count of 2 or more, or one below 0, matches neither check, so b1 keeps its last state.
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
        PlayerPrefs.SetInt("CAR2", score);
        PlayerPrefs.Save();
    }
    void LoadScore()
    {
        score = PlayerPrefs.GetInt("CAR2", 0);
    }
}

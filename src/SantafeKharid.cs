/*
 * Shows b1 once the Santafe car has been bought at least once, using a purchase count saved under
 * CAR7. Update reloads the count every frame and applies the checks; MoneySaver.SantafePatrol
 * calls AddCA after charging 12000.
 */
using UnityEngine;
using TMPro;

public class SantafeKharid : MonoBehaviour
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
        if (score == 1)
    {
        b1.SetActive(true);
    }
    // Counts from 2 through 7 also activate b1, so repeated purchases keep it shown. A count of 8
    // or more, or one below 0, matches nothing and leaves b1 as it was.
    if (score == 2)
    {
        b1.SetActive(true);

    }
    if (score == 3)
    {
        b1.SetActive(true);

    }
    if (score == 4)
    {
        b1.SetActive(true);

    }
    if (score == 5)
    {
        b1.SetActive(true);

    }
    if (score == 6)
    {
        b1.SetActive(true);

    }
    if (score == 7)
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
        PlayerPrefs.SetInt("CAR7", score);
        PlayerPrefs.Save();
    }
    void LoadScore()
    {
        score = PlayerPrefs.GetInt("CAR7", 0);
    }
}

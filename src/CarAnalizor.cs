/*
 * Shows one car model at a time out of seven GameObjects, chosen by an index saved in PlayerPrefs
 * under CARANALIZOR. Every frame, Update reloads the index, shows it in scoreText and runs the
 * seven checks; only the check equal to the index changes anything. AddCA and RemoveCA step the
 * index and save it at once, so the next frame's reload picks up the new value.
 */
using UnityEngine;
using TMPro;

public class CarAnalizor : MonoBehaviour
{
    public TextMeshProUGUI scoreText; 
    private int score;
    public GameObject car405;
    public GameObject pars;
    public GameObject samand;
    public GameObject dena;
    public GameObject patrol;
    public GameObject otagh70;
    public GameObject santafe;
    public GameObject prebutton;
    public GameObject nextbutton;

/// <summary>
/// Reloading from PlayerPrefs each frame makes the stored value the single source of truth, so an
/// in-memory change that was not saved is overwritten on the next frame.
/// </summary>
void Update()
    {
        LoadScore();
        UpdateScoreText();
        OnZero();
        OnOne();
        OnTwo();
        OnThree();
        OnFour();
        OnFive();
        OnSix();
    }

    /// <summary>
    /// Index 0 shows car405 and hides the previous button, and index 6 shows santafe and hides the
    /// next button; indexes 1 to 5 show both buttons.
    /// </summary>
    void OnZero()
    {
        if (score == 0)
    {
        car405.SetActive(true);
        pars.SetActive(false);
        samand.SetActive(false);
        dena.SetActive(false);
        patrol.SetActive(false);
        otagh70.SetActive(false);
        santafe.SetActive(false);
        prebutton.SetActive(false);
        nextbutton.SetActive(true);

    }
    }
    void OnOne()
    {
        if (score == 1)
    {
        car405.SetActive(false);
        pars.SetActive(true);
        samand.SetActive(false);
        dena.SetActive(false);
        patrol.SetActive(false);
        otagh70.SetActive(false);
        santafe.SetActive(false);
        prebutton.SetActive(true);
        nextbutton.SetActive(true);

    }
    }
    void OnTwo()
    {
        if (score == 2)
    {
        car405.SetActive(false);
        pars.SetActive(false);
        samand.SetActive(true);
        dena.SetActive(false);
        patrol.SetActive(false);
        otagh70.SetActive(false);
        santafe.SetActive(false);
        prebutton.SetActive(true);
        nextbutton.SetActive(true);
    }
    }
    void OnThree()
    {
        if (score == 3)
    {
        car405.SetActive(false);
        pars.SetActive(false);
        samand.SetActive(false);
        dena.SetActive(true);
        patrol.SetActive(false);
        otagh70.SetActive(false);
        santafe.SetActive(false);
        prebutton.SetActive(true);
        nextbutton.SetActive(true);

    }
    }
    void OnFour()
    {
        if (score == 4)
    {
        car405.SetActive(false);
        pars.SetActive(false);
        samand.SetActive(false);
        dena.SetActive(false);
        patrol.SetActive(true);
        otagh70.SetActive(false);
        santafe.SetActive(false);
        prebutton.SetActive(true);
        nextbutton.SetActive(true);

    }
    }
    void OnFive()
    {
        if (score == 5)
    {
        car405.SetActive(false);
        pars.SetActive(false);
        samand.SetActive(false);
        dena.SetActive(false);
        patrol.SetActive(false);
        otagh70.SetActive(true);
        santafe.SetActive(false);
        prebutton.SetActive(true);
        nextbutton.SetActive(true);

    }
    }
    void OnSix()
    {
        if (score == 6)
    {
        car405.SetActive(false);
        pars.SetActive(false);
        samand.SetActive(false);
        dena.SetActive(false);
        patrol.SetActive(false);
        otagh70.SetActive(false);
        santafe.SetActive(true);
        prebutton.SetActive(true);
        nextbutton.SetActive(false);

    }
    }




    /// <summary>
    /// There is no bounds check. Values outside 0 to 6 match no branch, so the objects stay as the
    /// last matching branch left them.
    /// </summary>
    public void AddCA()
    {
        score++; 
        SaveScore(); 
        UpdateScoreText();
    }
    /// <summary>
    /// Decrementing from 0 stores -1, which appears in scoreText while the display stays on car405.
    /// </summary>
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
        PlayerPrefs.SetInt("CARANALIZOR", score);
        PlayerPrefs.Save();
    }
    void LoadScore()
    {
        // An absent key gives index 0, the first car.
        score = PlayerPrefs.GetInt("CARANALIZOR", 0);
    }
}

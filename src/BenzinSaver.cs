/*
 * Keeps a fuel balance, saved in PlayerPrefs under the key Benzin, and spends it to launch one of
 * ten mission scenes. Start loads the stored balance (500 if none exists) and shows it. Each
 * MissionN method checks a threshold, charges a cost and loads its scene, or opens BenzinPanel
 * when the balance is short. Every mission call then raises the balance to at least 10, saves it
 * and refreshes the text. AddBenzin1 lets MoneySaver add 1000 fuel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

public class BenzinSaver : MonoBehaviour
{
    public TextMeshProUGUI scoreText;
    /// <summary>
    /// These are the scene names passed to SceneManager.LoadScene, and each must be in the build
    /// settings for the load to succeed.
    /// </summary>
    private string mission1 = "Marhaleh1";
    private string mission2 = "Marhaleh2";
    private string mission3 = "Marhaleh3";
    private string mission4 = "Marhaleh4";
    private string mission5 = "Marhaleh5";
    private string mission6 = "Marhaleh6";
    private string mission7 = "Marhaleh7";
    private string mission8 = "Marhaleh8";
    private string mission9 = "Marhaleh9";
    private string mission10 = "Marhaleh10";
    /// <summary>
    /// The balance is written to PlayerPrefs only by SaveScore, and is read back only in Start.
    /// </summary>
    private int score;
    public GameObject BenzinPanel;
    
    private void Start()
    {
        LoadScore();
        UpdateScoreText();
    }

     public void Mission1()
    {
        // A balance of 10 or more pays 10 and loads the first mission. Below 10 nothing is charged
        // and no panel is shown. Example: 12 becomes 2, and the floor below then raises it to 10.
        if (score > 9)
        {
            AddScore(-10);
            // LoadScene switches scenes on the next frame, so the floor, the save and the text
            // update below still run first.
            SceneManager.LoadScene(mission1);
        }

        // The floor runs whether or not the mission started, so these methods never save a balance
        // below 10.
        if (score < 10)
        {
            score = 10;
        }
        
        SaveScore();
        UpdateScoreText();
    }

    public void Mission2()
    {
        // Example: 55 pays 50 and leaves 5, which the floor then raises to 10. A balance of 40
        // opens BenzinPanel and, being at least 10, is kept unchanged.
        if (score > 49)
        {
            AddScore(-50);
            SceneManager.LoadScene(mission2);
        }
        else
        {
            BenzinPanel.SetActive(true) ;
        }

        if (score < 10)
        {
            score = 10;
        }
        
        SaveScore();
        UpdateScoreText();
    }

    public void Mission3()
    {
        if (score > 69)
        {
            AddScore(-70);
            SceneManager.LoadScene(mission3);
        }
        else
        {
            BenzinPanel.SetActive(true) ;
        }

        if (score < 10)
        {
            score = 10;
        }
        
        SaveScore();
        UpdateScoreText();
    }

    public void Mission4()
    {
        if (score > 79)
        {
            AddScore(-80);
            SceneManager.LoadScene(mission4);
        }
        else
        {
            BenzinPanel.SetActive(true) ;
        }

        if (score < 10)
        {
            score = 10;
        }
        
        SaveScore();
        UpdateScoreText();
    }

    public void Mission5()
    {
        if (score > 29)
        {
            AddScore(-30);
            SceneManager.LoadScene(mission5);
        }
        else
        {
            BenzinPanel.SetActive(true) ;
        }

        if (score < 10)
        {
            score = 10;
        }
        
        SaveScore();
        UpdateScoreText();
    }

    public void Mission6()
    {
        // Missions six to ten require 80, 90, 100, 120 and 150 in turn, but AddScore(0) leaves the
        // balance unchanged, so entering them costs nothing.
        if (score > 79)
        {
            AddScore(0);
            SceneManager.LoadScene(mission6);
        }
        else
        {
            BenzinPanel.SetActive(true) ;
        }

        if (score < 10)
        {
            score = 10;
        }
        
        SaveScore();
        UpdateScoreText();
    }

    public void Mission7()
    {
        if (score > 89)
        {
            AddScore(0);
            SceneManager.LoadScene(mission7);
        }
        else
        {
            BenzinPanel.SetActive(true) ;
        }

        if (score < 10)
        {
            score = 10;
        }
        
        SaveScore();
        UpdateScoreText();
    }

    public void Mission8()
    {
        if (score > 99)
        {
            AddScore(0);
            SceneManager.LoadScene(mission8);
        }
        else
        {
            BenzinPanel.SetActive(true) ;
        }

        if (score < 10)
        {
            score = 10;
        }
        
        SaveScore();
        UpdateScoreText();
    }

    public void Mission9()
    {
        if (score > 119)
        {
            AddScore(0);
            SceneManager.LoadScene(mission9);
        }
        else
        {
            BenzinPanel.SetActive(true) ;
        }

        if (score < 10)
        {
            score = 10;
        }
        
        SaveScore();
        UpdateScoreText();
    }
    public void Mission10()
    {
        if (score > 149)
        {
            AddScore(0);
            SceneManager.LoadScene(mission10);
        }
        else
        {
            BenzinPanel.SetActive(true) ;
        }

        if (score < 10)
        {
            score = 10;
        }
        
        SaveScore();
        UpdateScoreText();
    }

    /// <summary>
    /// Adds 1000 and saves at once with no floor step; MoneySaver.KharidBenzin calls this after
    /// taking 100 money.
    /// </summary>
    public void AddBenzin1()
    {
        AddScore(1000);
        SaveScore();
        UpdateScoreText();
    }

    public void AddScore(int points)
    {
        // Clamps at zero, so a cost larger than the balance leaves 0 instead of a negative value.
        score += points;


        if (score < 0) // اگر مقدار score کمتر از صفر باشد
        {
            score = 0; // تنظیم score به صفر
        }
    }

    void UpdateScoreText()
    {
        scoreText.text = score.ToString();
    }

    void SaveScore()
    {
        PlayerPrefs.SetInt("Benzin", score);
        PlayerPrefs.Save();
    }

    void LoadScore()
    {
        // A missing key yields the default 500, so a first run starts with 500 fuel.
        score = PlayerPrefs.GetInt("Benzin", 500);
    }
}

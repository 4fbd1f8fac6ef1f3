/*
 * Keeps a money balance, saved in PlayerPrefs under Money, that is earned at finish lines and
 * spent on cars and fuel. Start loads the balance (1000 if none exists) and shows it. A collision
 * with an object tagged FinishLine1 to FinishLine10 credits that line's reward, saves and loads
 * WinScene. Each purchase method checks a price, deducts it, then tells the matching ownership
 * script through AddCA, or BenzinSaver through AddBenzin1, and saves. When money is short, car
 * purchases open PoolPanel.
 */
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;
public class MoneySaver : MonoBehaviour
{
    public TextMeshProUGUI scoreText;
    private string newSceneName = "WinScene";
    /// <summary>
    /// The balance is loaded only in Start, then kept in memory and written after each change, so
    /// other readers of Money see a change only after SaveScore.
    /// </summary>
    private int score;
    public GameObject PoolPanel;
    
    private void Start()
    {
        LoadScore();
        UpdateScoreText();
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        // The tags are checked one by one, but a GameObject carries a single tag, so at most one
        // reward and one load happen per collision. Example: starting from 1000, FinishLine3 adds
        // 2000 and saves 3000 before WinScene loads.
        if (collision.gameObject.CompareTag("FinishLine1"))
        {
            AddMoney1();
            // AddMoney saves before this load, so the reward is kept in WinScene.
            SceneManager.LoadScene(newSceneName);
        }
        if (collision.gameObject.CompareTag("FinishLine2"))
        {
            AddMoney2();
            SceneManager.LoadScene(newSceneName);
        }
        if (collision.gameObject.CompareTag("FinishLine3"))
        {
            AddMoney3();
            SceneManager.LoadScene(newSceneName);
        }
        if (collision.gameObject.CompareTag("FinishLine4"))
        {
            AddMoney4();
            SceneManager.LoadScene(newSceneName);
        }
        if (collision.gameObject.CompareTag("FinishLine5"))
        {
            AddMoney5();
            SceneManager.LoadScene(newSceneName);
        }
        if (collision.gameObject.CompareTag("FinishLine6"))
        {
            AddMoney6();
            SceneManager.LoadScene(newSceneName);
        }
        if (collision.gameObject.CompareTag("FinishLine7"))
        {
            AddMoney7();
            SceneManager.LoadScene(newSceneName);
        }
        if (collision.gameObject.CompareTag("FinishLine8"))
        {
            AddMoney8();
            SceneManager.LoadScene(newSceneName);
        }
        if (collision.gameObject.CompareTag("FinishLine9"))
        {
            AddMoney9();
            SceneManager.LoadScene(newSceneName);
        }
        if (collision.gameObject.CompareTag("FinishLine10"))
        {
            AddMoney10();
            SceneManager.LoadScene(newSceneName);
        }
    }

    public void AddMoney1()
    {
        AddScore(100);
        SaveScore();
        UpdateScoreText();
    }
    public void AddMoney2()
    {
        AddScore(1000);
        SaveScore();
        UpdateScoreText();
    }
    public void AddMoney3()
    {
        AddScore(2000);
        SaveScore();
        UpdateScoreText();
    }
    public void AddMoney4()
    {
        AddScore(2500);
        SaveScore();
        UpdateScoreText();
    }
    public void AddMoney5()
    {
        AddScore(4000);
        SaveScore();
        UpdateScoreText();
    }
    public void AddMoney6()
    {
        AddScore(3500);
        SaveScore();
        UpdateScoreText();
    }
    public void AddMoney7()
    {
        AddScore(5000);
        SaveScore();
        UpdateScoreText();
    }
    public void AddMoney8()
    {
        AddScore(7000);
        SaveScore();
        UpdateScoreText();
    }
    public void AddMoney9()
    {
        AddScore(10000);
        SaveScore();
        UpdateScoreText();
    }
    public void AddMoney10()
    {
        AddScore(15000);
        SaveScore();
        UpdateScoreText();
    }

    public void KharidPars()
    {
        // The test score > 2999 means a balance of exactly 3000 is enough, and that purchase
        // leaves 0.
        if(score > 2999)
        {
            AddScore(-3000);
            // A ParsKharid must exist in the current scene. The money is deducted before this call
            // but saved only after it returns.
            FindAnyObjectByType<ParsKharid>().AddCA();
            SaveScore();
            UpdateScoreText();
        }
        else
        {
            PoolPanel.SetActive(true);
        }
        
    }

    public void KharidSamand()
    {
        if(score > 4999)
        {
            AddScore(-5000);
            FindAnyObjectByType<SamandKharid>().AddCA();
            SaveScore();
            UpdateScoreText();
        }
        else
        {
            PoolPanel.SetActive(true);
        }
        
    }
    public void KharidDena()
    {
        if(score > 7999)
        {
            AddScore(-8000);
            FindAnyObjectByType<DenaKharid>().AddCA();
            SaveScore();
            UpdateScoreText();
        }
        else
        {
            PoolPanel.SetActive(true);
        }
        
    }
    public void KharidPatrol()
    {
        if(score > 11999)
        {
            AddScore(-12000);
            FindAnyObjectByType<patrolKharid>().AddCA();
            SaveScore();
            UpdateScoreText();
        }
        else
        {
            PoolPanel.SetActive(true);
        }
        
    }
    /// <summary>
    /// OtaghPatrol and SantafePatrol cost the same 12000 as KharidPatrol, but they increment
    /// OtaghKharid and SantafeKharid.
    /// </summary>
    public void OtaghPatrol()
    {
        if(score > 11999)
        {
            AddScore(-12000);
            FindAnyObjectByType<OtaghKharid>().AddCA();
            SaveScore();
            UpdateScoreText();
        }
        else
        {
            PoolPanel.SetActive(true);
        }
        
    }
    public void SantafePatrol()
    {
        if(score > 11999)
        {
            AddScore(-12000);
            FindAnyObjectByType<SantafeKharid>().AddCA();
            SaveScore();
            UpdateScoreText();
        }
        else
        {
            PoolPanel.SetActive(true);
        }
        
    }

    public void KharidBenzin()
    {
        // Unlike the car purchases, a short balance here does nothing and opens no panel. Here 100
        // money buys 1000 fuel through AddBenzin1.
        if(score > 99)
        {
            AddScore(-100);
            FindAnyObjectByType<BenzinSaver>().AddBenzin1();
            SaveScore();
            UpdateScoreText();
        }
    }

    public void AddScore(int points)
    {
        score += points;


        // Purchases never reach this clamp, because each one first checks that the balance covers
        // the price.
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
        PlayerPrefs.SetInt("Money", score);
        PlayerPrefs.Save();
    }

    void LoadScore()
    {
        // A missing key starts a new player with 1000.
        score = PlayerPrefs.GetInt("Money", 1000);
    }
}

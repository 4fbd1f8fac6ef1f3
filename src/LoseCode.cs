/*
 * Loads LoseScene as soon as this object's 2D collider touches an object tagged Ground.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoseCode : MonoBehaviour
{
    private string newSceneName = "LoseScene";
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Ground"))
        {
            SceneManager.LoadScene(newSceneName);
        }
    }
}

/*
 * Reloads the active scene by name; DontDestroyOnLoad objects like Music survive.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class RestartCode : MonoBehaviour
{
    public void OnButtonClick()
    {
        // Reload the current scene
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
}

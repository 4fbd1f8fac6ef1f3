/*
 * Loads the scene named newSceneName when the left mouse button is pressed while the pointer lies
 * inside the screen rectangle of clickableArea.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ClickChangeScene : MonoBehaviour
{
    public string newSceneName = "NewSceneName";
    public RectTransform clickableArea; // ناحیه قابل کلیک

    void Update()
    {
        // چک کردن کلیک ماوس
        if (Input.GetMouseButtonDown(0))
        {
            Vector2 mousePosition = Camera.main.ScreenPointToRay(Input.mousePosition).origin;
            // The raw pixel position of the mouse is tested against the rect's area on screen,
            // with no camera argument passed.
            if (RectTransformUtility.RectangleContainsScreenPoint(clickableArea, Input.mousePosition))
            {
                SceneManager.LoadScene(newSceneName);
            }
        }
    }
}

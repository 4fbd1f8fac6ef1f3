using UnityEngine;

public class ClickClosePanel : MonoBehaviour
{
    public RectTransform clickableArea; // The RectTransform defining the clickable area
    public GameObject BenzinPanel; // The BenzinPanel GameObject (set it in the Inspector)

    private void Update()
    {
        // Fires once per press; the panel closes only when the press lands inside clickableArea,
        // and clicks elsewhere leave it open.
        if (Input.GetMouseButtonDown(0)) // Check for left mouse button click
        {
            // Convert the mouse position to a ray
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

            // Check if the mouse position is within the clickable RectTransform area
            if (RectTransformUtility.RectangleContainsScreenPoint(clickableArea, Input.mousePosition))
            {
                // Close the BenzinPanel GameObject
                BenzinPanel.SetActive(false);
            }
        }
    }
}

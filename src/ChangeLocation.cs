using UnityEngine;

/// <summary>
/// Sets a world-space position, so parent transforms do not offset newPosition.
/// </summary>
public class ChangeLocation : MonoBehaviour
{
    public GameObject objectToMove; // Reference to the GameObject to be moved

    // The new position for the GameObject
    public Vector3 newPosition;

    // Called when the button is clicked
    public void OnButtonClick()
    {
        // Move the GameObject to the new position
        objectToMove.transform.position = newPosition;
    }
}

/*
 * While the left button is held, a press inside each screen rectangle spins one tire and turns the
 * body the opposite way; both rectangles can act in one frame.
 */
using UnityEngine;

public class CarMovement : MonoBehaviour
{
    [SerializeField] private float Speed = 12000f;
    [SerializeField] private float RotationSpeed = 9000f;
    [SerializeField] private Rigidbody2D Tire1;
    [SerializeField] private Rigidbody2D Tire;
    [SerializeField] private Rigidbody2D Car;
    public RectTransform clickableArea;
    public RectTransform clickableArea2;

    private void Update()
    {
        if (Input.GetMouseButton(0))
        {
            //Back   
            if (RectTransformUtility.RectangleContainsScreenPoint(clickableArea, Input.mousePosition))
            {
                // Scaled by deltaTime: at 60 fps the defaults give -200 tire torque and +150 body
                // torque per frame.
                Tire1.AddTorque(-Speed * Time.deltaTime);
                Car.AddTorque(RotationSpeed * Time.deltaTime);
            }

            //Forward
            if (RectTransformUtility.RectangleContainsScreenPoint(clickableArea2, Input.mousePosition))
            {
                // Mirror of the back case on the other tire.
                Tire.AddTorque(Speed * Time.deltaTime);
                Car.AddTorque(-RotationSpeed * Time.deltaTime);
            }
        }
    }
}

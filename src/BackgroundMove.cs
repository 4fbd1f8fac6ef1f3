/*
 * Each frame places the background body at Target plus its start offset, shifted against this
 * object's x movement since the last frame.
 */
using UnityEngine;

public class BackgroundMove : MonoBehaviour
{
    private float previousX = 0;

    [SerializeField] private Rigidbody background;
    public Transform Target;
    private Vector3 Offset;

    void Start()
    {
        previousX = transform.position.x;
        Offset = transform.position - Target.position;
    }

    private void Update()
    {
        var distance = transform.position.x - previousX;
        // E.g. a 0.5 move right gives (-0.5, 0, 0).
        var velocity = Vector3.left * distance;
        background.MovePosition(velocity + Target.position + Offset);
        previousX = transform.position.x;
    }
}

/*
 * Keeps this object at the offset from Target measured in Start, so it copies only Target's
 * movement.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    public Transform Target;
    private Vector3 Offset;

    private void Start()
    {
        Offset = transform.position - Target.position;
    }

    void Update()
    {
        transform.position = Target.position + Offset;
    }
}

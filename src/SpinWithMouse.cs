using UnityEngine;

/// <summary>
/// Turns a model about its vertical axis while the collider this sits on is dragged (the role
/// select and create screens set target to the shown player).
/// </summary>
public class SpinWithMouse : MonoBehaviour
{
    public Transform target;
    public float speed = 1f;

    void OnDrag(Vector2 delta)
    {
        Transform t = target != null ? target : transform;
        t.Rotate(new Vector3(0f, -0.5f * delta.x * speed, 0f));
    }
}

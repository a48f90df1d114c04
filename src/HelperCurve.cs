using UnityEngine;

/// <summary>
/// Flies its object (in local space) along a curve from StartPoint to EndPoint at Speed (the share
/// of the path per second), bending it to one side in the plane normal to axis. On arrival it tells
/// uiController, with OnEnd(the object's name), and removes itself. UIGuide uses it to fly a newly
/// opened function button to its place.
/// </summary>
public class HelperCurve : MonoBehaviour
{
    public enum AXIS
    {
        Z,
    }

    public enum OffsetDir
    {
        Left_Right,
    }

    public enum OffsetDirection
    {
        Up,
        Down,
        Left,
        Right,
    }

    /// <summary>
    /// The sideways bend of the curve, as a share of the distance flown (DropEp bends as much).
    /// </summary>
    const float Bend = 0.3f;

    public IUIController uiController;
    public Vector3 StartPoint;
    public Vector3 EndPoint;
    public float Speed = 1f;
    public AXIS axis = AXIS.Z;

    Bezier bezier;

    void Update()
    {
        if (bezier == null)
        {
            bezier = new Bezier(StartPoint, EndPoint, Speed, axis, new Vector2(0f, Bend), OffsetDir.Left_Right);
            transform.localPosition = StartPoint;
            return;
        }
        transform.localPosition = bezier.UpdatePos();
        if (bezier.bEnd)
        {
            if (uiController != null)
            {
                uiController.OnEnd(gameObject.name);
            }
            Destroy(this);
        }
    }
}

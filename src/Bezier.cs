using UnityEngine;

/// <summary>
/// A quadratic Bezier path from a start point to an end point, walked at a fixed rate: speed is
/// the share of the path covered per second (1 takes one second). The control point sits beside
/// the midpoint of the straight line: offset.x moves it along the line and offset.y out to the
/// side, both as fractions of the line's length. The side is chosen either in the plane normal to
/// an axis (left or right of the travel direction, or either at random) or in world space (up,
/// down, left or right of the travel direction).
/// </summary>
public class Bezier
{
    Vector3 p0;
    Vector3 p1;
    Vector3 p2;
    float speed;
    float t;
    Vector2 offset;
    bool planar;
    HelperCurve.AXIS axis;
    HelperCurve.OffsetDir dir;
    HelperCurve.OffsetDirection direction;

    /// <summary>
    /// True once the path has reached its end point.
    /// </summary>
    public bool bEnd;

    public Bezier(Vector3 start, Vector3 end, float speed, HelperCurve.AXIS axis, Vector2 offset, HelperCurve.OffsetDir dir)
    {
        p0 = start;
        p2 = end;
        this.speed = speed;
        this.axis = axis;
        this.offset = offset;
        this.dir = dir;
        planar = true;
        Reset();
    }

    public Bezier(Vector3 start, Vector3 end, float speed, Vector2 offset, HelperCurve.OffsetDirection direction)
    {
        p0 = start;
        p2 = end;
        this.speed = speed;
        this.offset = offset;
        this.direction = direction;
        planar = false;
        Reset();
    }

    /// <summary>
    /// Goes back to the start point and places the control point again (a random side is drawn
    /// anew).
    /// </summary>
    public void Reset()
    {
        t = 0f;
        bEnd = false;
        Vector3 line = p2 - p0;
        float length = line.magnitude;
        Vector3 forward = length > 0f ? line / length : Vector3.zero;
        p1 = p0 + line * (0.5f + offset.x) + SideDirection(forward) * (offset.y * length);
    }

    Vector3 SideDirection(Vector3 forward)
    {
        if (planar)
        {
            Vector3 left = Vector3.Cross(AxisVector(axis), forward).normalized;
            switch (dir)
            {
                case HelperCurve.OffsetDir.Left_Right:
                    return Random.value < 0.5f ? left : -left;
            }
            return left;
        }
        Vector3 right = Vector3.Cross(Vector3.up, forward);
        right = right.sqrMagnitude > 1E-6f ? right.normalized : Vector3.right;
        switch (direction)
        {
            case HelperCurve.OffsetDirection.Up:
                return Vector3.up;
            case HelperCurve.OffsetDirection.Down:
                return Vector3.down;
            case HelperCurve.OffsetDirection.Left:
                return -right;
            default:
                return right;
        }
    }

    static Vector3 AxisVector(HelperCurve.AXIS a)
    {
        switch (a)
        {
            case HelperCurve.AXIS.Z:
                return Vector3.forward;
        }
        return Vector3.forward;
    }

    /// <summary>
    /// The point of the path at t (0 start, 1 end).
    /// </summary>
    public Vector3 GetPoint(float time)
    {
        float u = 1f - time;
        return p0 * (u * u) + p1 * (2f * u * time) + p2 * (time * time);
    }

    /// <summary>
    /// Advances by this frame's share of the path and returns the new point; the last step lands
    /// exactly on the end point and sets bEnd.
    /// </summary>
    public Vector3 UpdatePos()
    {
        if (!bEnd)
        {
            t += speed * Time.deltaTime;
            if (t >= 1f || speed <= 0f)
            {
                t = 1f;
                bEnd = true;
            }
        }
        return bEnd ? p2 : GetPoint(t);
    }
}

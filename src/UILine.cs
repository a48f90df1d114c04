/*
 * Draws a polyline through a LineRenderer from points in the x-z plane.
 */
using UnityEngine;

public class UILine : MonoBehaviour {
    public LineRenderer lr;

    public void Hide() {
        lr.enabled = false;
    }

	private Vector3 offset = Vector3.zero;
    public void DrawLine(Vector3[] vs,Vector3 offset,float sc,int index) {
        // The stored offset is taken from the first call while it is still zero and is kept
        // afterwards.
        if (Vector3.zero.Equals(this.offset)) {
            this.offset = offset;
        }
        lr.enabled = true;
        // Points from index onward become vertices, so five points from index 2 give three.
        lr.SetVertexCount(vs.Length - index);
        Vector3 dv;
        for (int i = index; i < vs.Length; i++) {
            // Negative indices have no source point and are skipped.
            if (i < 0) {
                continue;
            }
            dv.x = vs[i].x;
            dv.y = vs[i].z;
            dv.z = -30;
            lr.SetPosition(i - index, sc * (dv + this.offset));
        }
    }
}

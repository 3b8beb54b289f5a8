/*
 * Extensions for CurvySpline. One returns the last control point, forcing a refresh when the list
 * is still empty. The others turn a spline-wide tf into a segment and local tf, then interpolate
 * between that segment's control point and the next one.
 */
using UnityEngine;

public static class CurvySplineExtension {

    public static CurvySplineSegment LastControlPoint (this CurvySpline spline) {

        if (spline.ControlPoints.Count == 0) {
            spline.RefreshImmediately();
        }

        // With no control points even after a refresh, ControlPointCount - 1 is -1 and the index
        // throws.
        return spline.ControlPoints[spline.ControlPointCount - 1];

    }

    public static Quaternion OrientationFromControlPoints (this CurvySpline spline, float tf) {

        float LocalTF = 0.0f;
        CurvySplineSegment StartCP = spline.TFToSegment(tf, out LocalTF);
        CurvySplineSegment EndCP = StartCP.NextControlPoint;
       
        // Slerp uses the control points' own transforms, so the result ignores the curve's
        // tangents.
        return Quaternion.Slerp(StartCP.transform.rotation, EndCP.transform.rotation, LocalTF);

    }

    public static Vector3 PositionFromControlPoints (this CurvySpline spline, float tf) {

        float LocalTF = 0.0f;
        CurvySplineSegment StartCP = spline.TFToSegment(tf, out LocalTF);
        CurvySplineSegment EndCP = StartCP.NextControlPoint;

        // A straight line between the two control points, not the curve.
        return Vector3.Lerp(StartCP.transform.position, EndCP.transform.position, LocalTF);

    }
}

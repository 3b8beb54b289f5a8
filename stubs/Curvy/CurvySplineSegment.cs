// Stand-in for the spline library's CurvySplineSegment: a control point, linked to the next by its spline's refresh.
using UnityEngine;

public class CurvySplineSegment : MonoBehaviour {
	public CurvySplineSegment NextControlPoint;
}

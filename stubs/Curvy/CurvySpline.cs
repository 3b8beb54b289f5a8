// Stand-in for the spline library's CurvySpline: its control points are its CurvySplineSegment children, and TF (0..1) spreads evenly over the segments between them.
using System.Collections.Generic;
using UnityEngine;

public class CurvySpline : MonoBehaviour {
	public List<CurvySplineSegment> ControlPoints = new List<CurvySplineSegment>();

	public int ControlPointCount {
		get { return ControlPoints.Count; }
	}

	public void RefreshImmediately() {
		ControlPoints.Clear();
		foreach (Transform child in transform) {
			CurvySplineSegment point = child.GetComponent<CurvySplineSegment>();
			if (point != null) {
				ControlPoints.Add(point);
			}
		}
		for (int i = 0; i < ControlPoints.Count; i++) {
			ControlPoints[i].NextControlPoint = i + 1 < ControlPoints.Count ? ControlPoints[i + 1] : null;
		}
	}

	/// <summary>
	/// The segment starting at the control point that TF falls after, and TF's place along it.
	/// </summary>
	public CurvySplineSegment TFToSegment(float tf, out float localTF) {
		int segments = ControlPointCount - 1;
		float position = Mathf.Clamp01(tf) * segments;
		int index = Mathf.Min((int)position, segments - 1);
		localTF = position - index;
		return ControlPoints[index];
	}
}

/*
 * Runs in Awake, also in the editor through ExecuteInEditMode. It passes world and local rotation,
 * as Euler angles in degrees, and position to DEBUG.LOG, one line per vector.
 */
using UnityEngine;

[ExecuteInEditMode]
public class PrintObjectStats : MonoBehaviour {

	void Awake() {
        PrintVector("rot", transform.rotation.eulerAngles);
        PrintVector("local rot", transform.localRotation.eulerAngles);
        PrintVector("pos", transform.position);
        PrintVector("local pos", transform.localPosition);
	}

    private void PrintVector(string tag, Vector3 vector) {
        DEBUG.LOG(tag + ": " + vector.x + ", " + vector.y + ", " + vector.z);
    }

}

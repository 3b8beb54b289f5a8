/*
 * Tests whether a world point, or a GameObject's position, lies outside the camera's viewport
 * widened by margin on every side, or behind the camera.
 */
using UnityEngine;

public static class CameraExtension {
    
    public static bool RoughlyOffScreen(this Camera cam, GameObject obj, float margin = 0.0f)   {
        return RoughlyOffScreen(cam, obj.transform.position, margin);
    }

    public static bool RoughlyOffScreen(this Camera cam, Vector3 worldPos, float margin = 0.0f) {

        Vector3 viewportPos = cam.WorldToViewportPoint(worldPos);

        float min = 0.0f - margin;
        float max = 1.0f + margin;

        // Example: margin 0.1 accepts x and y from -0.1 to 1.1. Depth z only fails below -margin,
        // so points behind the camera count as off screen.
        if (viewportPos.x < min || viewportPos.x > max ||
            viewportPos.y < min || viewportPos.y > max ||
            viewportPos.z < min) {
            return true;
        }

        return false;

    }

}

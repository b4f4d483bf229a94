/*
 * Places an object at one of nine screen anchor points, optionally inset by a pixel offset, by
 * converting that screen point to world space through a camera. The eight public overloads for
 * GameObject and Transform fill in Camera.main or a zero offset as defaults and forward to
 * DoScreenPlacement. The object's depth relative to the camera is passed along so the converted
 * point lands in its current plane.
 */
using UnityEngine;

/// <summary>
/// Rows run top to bottom, each listed left to right.
/// </summary>
public enum ScreenPosition {
    UpperLeft, UpperMiddle, UpperRight,
    Left, Middle, Right,
    LowerLeft, LowerMiddle, LowerRight
}

public static class ScreenPlacementExtension {

    public static void ScreenPlacement(this GameObject target, ScreenPosition position) {
        DoScreenPlacement(target.transform, position, Vector2.zero, Camera.main);
    }

    public static void ScreenPlacement(this GameObject target, ScreenPosition position, Camera renderingCamera) {
        DoScreenPlacement(target.transform, position, Vector2.zero, renderingCamera);
    }

    public static void ScreenPlacement(this GameObject target, ScreenPosition position, Vector2 pixelsFromEdge) {
        DoScreenPlacement(target.transform, position, pixelsFromEdge, Camera.main);
    }

    public static void ScreenPlacement(this GameObject target, ScreenPosition position, Vector2 pixelsFromEdge, Camera renderingCamera) {
        DoScreenPlacement(target.transform, position, pixelsFromEdge, renderingCamera);
    }

    public static void ScreenPlacement(this Transform target, ScreenPosition position) {
        DoScreenPlacement(target.transform, position, Vector2.zero, Camera.main);
    }

    public static void ScreenPlacement(this Transform target, ScreenPosition position, Camera renderingCamera) {
        DoScreenPlacement(target.transform, position, Vector2.zero, renderingCamera);
    }

    public static void ScreenPlacement(this Transform target, ScreenPosition position, Vector2 pixelsFromEdge) {
        DoScreenPlacement(target.transform, position, pixelsFromEdge, Camera.main);
    }

    public static void ScreenPlacement(this Transform target, ScreenPosition position, Vector2 pixelsFromEdge, Camera renderingCamera) {
        DoScreenPlacement(target.transform, position, pixelsFromEdge, renderingCamera);
    }


    private static void DoScreenPlacement(this Transform target, ScreenPosition position, Vector2 pixelsFromEdge, Camera renderingCamera) {
        Vector3 gOPosition = Vector3.zero;
        // The distance along z from the camera to the object becomes the screen point's z. For an
        // unrotated camera facing +z, the result keeps the object's z: a camera at -10 and an
        // object at 0 give 10.
        float distanceToCamera = -renderingCamera.transform.position.z + target.position.z;

        // Offsets push inward: x counts from the left edge, right of centre, or leftward from the
        // right edge; y counts down from the top, down from centre, or up from the bottom.
        // Example: UpperRight on 1920x1080 with offset (20, 30) gives the screen point (1900,
        // 1050).
        switch (position) {
            case ScreenPosition.UpperLeft:
                gOPosition = renderingCamera.ScreenToWorldPoint(new Vector3(pixelsFromEdge.x, Screen.height - pixelsFromEdge.y, distanceToCamera));
                break;
            case ScreenPosition.UpperMiddle:
                // Screen.width / 2 is integer division, so an odd width of 1081 gives 540.
                gOPosition = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width / 2 + pixelsFromEdge.x, Screen.height - pixelsFromEdge.y, distanceToCamera));
                break;
            case ScreenPosition.UpperRight:
                gOPosition = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width - pixelsFromEdge.x, Screen.height - pixelsFromEdge.y, distanceToCamera));
                break;
            case ScreenPosition.Left:
                gOPosition = renderingCamera.ScreenToWorldPoint(new Vector3(pixelsFromEdge.x, Screen.height / 2 - pixelsFromEdge.y, distanceToCamera));
                break;
            case ScreenPosition.Middle:
                gOPosition = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width / 2 + pixelsFromEdge.x, Screen.height / 2 - pixelsFromEdge.y, distanceToCamera));
                break;
            case ScreenPosition.Right:
                gOPosition = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width - pixelsFromEdge.x, Screen.height / 2 - pixelsFromEdge.y, distanceToCamera));
                break;
            case ScreenPosition.LowerLeft:
                gOPosition = renderingCamera.ScreenToWorldPoint(new Vector3(pixelsFromEdge.x, pixelsFromEdge.y, distanceToCamera));
                break;
            case ScreenPosition.LowerMiddle:
                gOPosition = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width / 2 + pixelsFromEdge.x, pixelsFromEdge.y, distanceToCamera));
                break;
            case ScreenPosition.LowerRight:
                gOPosition = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width - pixelsFromEdge.x, pixelsFromEdge.y, distanceToCamera));
                break;
        }

        // The whole position is replaced, z included; a position value outside the nine names
        // leaves it at the world origin.
        target.transform.position = gOPosition;
    }
}

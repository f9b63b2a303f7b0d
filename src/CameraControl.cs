/*
 * Switches one camera between a full-screen view and a small inset view. Only the IsMainCamera
 * setter applies depth, viewport and culling mask, so writing the isMainCamera field directly
 * changes the flag but leaves the camera as it was.
 */
using UnityEngine;

public class CameraControl : MonoBehaviour {
    public Camera myCamera;
    public bool isMainCamera=false;
    public bool IsMainCamera {
        get {
            return isMainCamera;
        }
        set {
            isMainCamera = value;
            if (isMainCamera) {
                myCamera.depth = 0;
                myCamera.rect = new Rect(0, 0, 1, 1);
                myCamera.cullingMask = 8960;
            }
            else {
                // Depth 1 draws after the depth 0 camera, so this view overlays it in a viewport
                // spanning x 0 to 0.4 and y 0.68 to 0.99.
                myCamera.depth = 1;
                myCamera.rect = new Rect(0, 0.68f, 0.4f, 0.31f);
                myCamera.cullingMask = 256;
            }
        }
    }
}

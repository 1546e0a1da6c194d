/*
 * Publishes this camera's camera-to-world matrix as the global shader property _Camera2World just
 * before each cull, so shaders read the current frame's value.
 */
using UnityEngine;

public class CameraToWorld : MonoBehaviour
{
    Camera mainCamera;
    void Start()
    {
        mainCamera = GetComponent<Camera>();      
    }
    void OnPreCull()
    {             
        Shader.SetGlobalMatrix("_Camera2World", mainCamera.cameraToWorldMatrix);
    }

}

/*
 * Points the scene's Cinemachine virtual camera at the player at Start and on request. The camera
 * is looked up on every call, so after a scene load the new scene's camera is the one found.
 */
using Cinemachine;
using UnityEngine;

public class CameraController : Singleton<CameraController>
{
    private CinemachineVirtualCamera cinemachineVirtualCamera;
    

    private void Start()
    {
        SetPlayerCameraFollow();
    }

    public void SetPlayerCameraFollow()
    {
        cinemachineVirtualCamera = FindObjectOfType<CinemachineVirtualCamera>();
        
        cinemachineVirtualCamera.Follow = Singleton<PlayerStateManager>.Instance.transform;
    }
}

/*
 * Keeps the camera at the player's position plus the offset it had at Awake, and resetCamera
 * returns it to that offset.
 */
using UnityEngine;

public class CameraManager : ManagerBase
{
    private Vector3 startPosition;

    void Awake()
    {
        startPosition = transform.position;
    }

    void Update()
    {
        transform.position = playerManager.transform.position + startPosition;
    }

    public void resetCamera()
    {
        transform.position = startPosition;
    }
}
